/*
 * A ribbon button action that delegates to FromCurrentPostionStartActionImpl. After the base
 * check, it registers Do on LastClickEvent and runs it.
 */
using SymeLia.Common;
using SymeLia.Common.IKActions;
using SymeLia.MainTab.KActionsImpl;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

namespace SymeLia.MainTab.KActions
{
    [KActionUI(Ids = "btnFromCurrentPostionStart")]
    public class FromCurrentPostionStartAction : KActionBase, IKAction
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
            FromCurrentPostionStartActionImpl fromCurrentPostionStartImpl = new FromCurrentPostionStartActionImpl();
            // A new implementation object is created on each run. Its method returns nothing here,
            // so Do reports success whether or not anything changed.
            fromCurrentPostionStartImpl.DoFormCurrentPositionStart();

            return true;
        }
    }
}
