/*
 * Moves the selection to the active sheet's last cell, as Excel's SpecialCells last-cell type
 * reports it. It acts only when a workbook is open and the active sheet is a worksheet. Any
 * exception is logged rather than raised, so the action reports success either way.
 */
using SymeLia.Common;
using SymeLia.Common.IKActions;
using SymeLia.Common.KExtensions;
using log4net;
using Microsoft.Office.Interop.Excel;
using System;
using System.Reflection;
using System.Windows.Forms;

namespace SymeLia.MainTab.KActions
{
    [KActionUIAttribute(Ids = "btnGotoLast")]
    public class GotoLastAction : KActionBase, IKAction
    {
        static private ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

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
            try
            {
                // The guard leaves the selection unchanged when no workbook is open or the active
                // sheet is not a worksheet.
                if (SymeLia.Common.KExtensions.KApplication.HasOpenedWorkbook() && KSheet.IsWorksheet(Connect.ExcelApp.GetActiveSheet()))
                {
                    Range usedRange = Connect.ExcelApp.GetActiveSheet().UsedRange;
                    // The last cell belongs to the whole sheet, so starting from ActiveCell gives
                    // the same target wherever the cursor is.
                    Connect.ExcelApp.ActiveCell.SpecialCells(XlCellType.xlCellTypeLastCell).Select();
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged; Do still returns true below.
                s_log.Error(ex);
            }

            return true;
        }
    }
}
