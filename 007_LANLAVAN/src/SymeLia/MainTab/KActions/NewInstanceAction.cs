/*
 * Starts a separate Excel instance, makes it visible, adds a blank workbook and brings its window
 * to the front. The action is registered on LastClickEvent after the base check.
 */
using SymeLia.Common.IKActions;
using SymeLia.Common.Units;
using Microsoft.Office.Interop.Excel;

namespace SymeLia.MainTab.KActions
{
    [KActionUIAttribute(Ids = "newInstance")]
    public class NewInstanceAction : KActionBase, IKAction
    {
        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }

            LastClickEvent.SetMethod(Do, actionContext);

            return Do();
        }

        private bool Do()
        {
            _Application newExcel = Common.Connect.GetNewInstance();

            // The instance is made visible before a workbook is added and before its window handle
            // is brought forward.
            newExcel.Visible = true;
            newExcel.Workbooks.Add();
            // Hwnd gives the new instance's main window handle for SetForegroundWindow.
            NativeMethods.SetForegroundWindow(newExcel.Hwnd);

            return true;
        }
    }
}
