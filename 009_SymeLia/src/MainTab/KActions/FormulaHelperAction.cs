/*
 * Ribbon action formula_helper. When the base Invoke check passes, it records Do as the last click
 * handler and shows the FrmFormulaHelper window centred over Excel, logging any failure.
 */
using System;
using System.Reflection;
using LANLAVAN.Dlg;
using SymeLia.Common.IKActions;
using SymeLia.ProfessionalTab.Group.Formula.FormulaHelper;
using log4net;

namespace SymeLia.MainTab.KActions
{
    [KActionUI(Ids = "formula_helper")]
    public class FormulaHelperAction : KActionBase, IKAction
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// A false result from the base check returns before LastClickEvent is updated.
        /// </summary>
        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }
            LastClickEvent.SetMethod(new ClickButtonEvent(Do), actionContext);
            return this.Do();
        }

        private bool Do()
        {
            try
            {
                // Any exception from getting or showing the window is caught below and logged.
                FrmBase.GetCurrentWindow(typeof (FrmFormulaHelper)).Show2ExcelCenter();
            }
            catch (Exception e) 
            {
                // After a logged failure the action still reports success.
                log.Error(e);
            }
            return true;
        }
     }
}
