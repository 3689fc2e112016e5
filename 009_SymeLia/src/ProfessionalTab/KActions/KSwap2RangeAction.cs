/*
 * Ribbon action for "swap2Range" that opens the SwapRange window as a dialog. Invoke runs the base
 * check, records Do as the last click handler, and then calls Do.
 */
using SymeLia.Common.IKActions;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.FrontEnd.Cells;
using log4net;
using System;
using System.Reflection;

namespace SymeLia.ProfessionalTab.KActions
{
    /// <summary>
    /// 交换区域单元格
    /// </summary>
    [KActionUIAttribute(Ids = "swap2Range")]
    internal class KSwap2RangeAction : KActionBase, IKAction
    {
        /// <summary>
        /// 日志
        /// </summary>
        private static readonly ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override bool Invoke(ActionContext actionContext)
        {
            // If the base check fails, the method returns false and no window opens.
            if (!base.Invoke(actionContext))
            {
                return false;
            }

            // Do is stored together with this context before it runs.
            LastClickEvent.SetMethod(new ClickButtonEvent(Do), actionContext);

            return Do();
        }

        private Boolean Do()
        {
            try
            {
                var window = KWindowManager.GetInstance(typeof(SwapRange));

                // Exceptions from creating or showing the window are only logged, and Do still
                // returns true.
                KWindowManager.ShowDialog(window, true);
            }
            catch (Exception e)
            {
                log.Error(e);
            }

            return true;
        }
    }
}
