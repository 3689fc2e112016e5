/*
 * Three commands share the singleton RememberLogic and the static flag s_isNavigating. Pressing
 * btnRemember clears the history, sets IsOpen, seeds it from the current cell selection and
 * subscribes to SheetSelectionChange, whose handler records each later worksheet selection.
 * Releasing clears the history and leaves the handler detached. btnPrevious and btnNext move
 * through the history with the flag raised, so their own jumps are not recorded. None of the three
 * calls LastClickEvent.SetMethod, so the repeat command never replays them.
 */
using LANLAVAN.Model;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.IKActions;
using SymeLia.Common.KExtensions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// 记忆位置开关（切换按钮）：按下时从当前选区开始记下每次选区改变，btnPrevious / btnNext 在记下的位置间后退、前进；
    /// 弹起时停止记忆并清空。按钮状态由 Ribbon.getPressed 读 RememberLogic.IsOpen。
    /// </summary>
    [KActionUI(Ids = "btnRemember")]
    public class RememberAction : KActionBase, IKAction
    {
        /// <summary>
        /// 后退/前进时的选区改变是跳转，不是新的访问，不记下
        /// </summary>
        internal static bool s_isNavigating;

        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }

            RememberLogic rememberLogic = RememberLogic.GetSingleInstance();
            AppEvents_Event appEvents = Connect.ExcelApp;
            // 先解除，重复按下时不会挂接两次
            appEvents.SheetSelectionChange -= ExcelApp_SheetSelectionChange;
            // Clearing on both press and release means each press starts an empty history, and a
            // release leaves nothing for Previous or Next to visit.
            rememberLogic.Clear();
            RememberLogic.IsOpen = actionContext.IsPress;
            if (RememberLogic.IsOpen)
            {
                // The as cast gives null when the selection is not a cell range, for example a
                // shape; then no start point is seeded, but the handler is still attached below.
                Range selection = Connect.ExcelApp.Selection as Range;
                if (selection != null)
                {
                    rememberLogic.Start((Worksheet)Connect.ExcelApp.GetActiveSheet(), selection);
                }
                appEvents.SheetSelectionChange += ExcelApp_SheetSelectionChange;
            }
            return true;
        }

        private static void ExcelApp_SheetSelectionChange(object Sh, Range Target)
        {
            Worksheet sheet = Sh as Worksheet;
            // A selection change on a non-worksheet sheet gives a null sheet and is ignored, as
            // are changes made while navigating or after the toggle is released.
            if (RememberLogic.IsOpen && !s_isNavigating && sheet != null)
            {
                RememberLogic.GetSingleInstance().DoRemember(sheet, Target);
            }
        }
    }

    /// <summary>
    /// 回到上一个记下的位置
    /// </summary>
    [KActionUI(Ids = "btnPrevious")]
    public class RememberPreviousAction : KActionBase, IKAction
    {
        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }

            // The flag is raised before Previous so that any selection change raised while it runs
            // is skipped by the handler. The finally block lowers it even if Previous throws;
            // otherwise recording would stay off.
            RememberAction.s_isNavigating = true;
            try
            {
                RememberLogic.GetSingleInstance().Previous();
            }
            finally
            {
                RememberAction.s_isNavigating = false;
            }
            return true;
        }
    }

    /// <summary>
    /// 前进到后退前的位置
    /// </summary>
    [KActionUI(Ids = "btnNext")]
    public class RememberNextAction : KActionBase, IKAction
    {
        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }

            // Same guard as the previous-position command.
            RememberAction.s_isNavigating = true;
            try
            {
                RememberLogic.GetSingleInstance().Next();
            }
            finally
            {
                RememberAction.s_isNavigating = false;
            }
            return true;
        }
    }
}
