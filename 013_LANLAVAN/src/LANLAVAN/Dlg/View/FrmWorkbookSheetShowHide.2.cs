/*
 * Makes every sheet of the workbook chosen in the combo box visible, except the sheet selected in
 * the list, and updates the list entries to match. Workbook and sheet names are read from the
 * combo and list text after dropping a two-character prefix. Each sheet that is made visible has
 * that prefix replaced by two spaces. The list's SelectedIndexChanged handler is detached for the
 * whole run and reattached in the finally block, so rewriting items does not fire it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using LANLAVAN.Units;
using LANLAVAN.Dlg.Common;
using Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Dlg.View
{
    public partial class FrmWorkbookSheetShowHide : FrmBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnShowOthers_Click(object sender, EventArgs e)
        {
            lstSheets.SelectedIndexChanged -= lstSheets_SelectedIndexChanged;
            try
            {
                // Nothing changes unless this check passes, but the finally block still runs
                // either way.
                if (CommFunc.CurrentSatisfyCondition(true, null, null, null, null, true, true, false))
                {
                    Workbook wb;
                    String windowName = VBString.Mid(cboWorkbooks.Text, 3);
                    String sheetName = VBString.Mid(lstSheets.Text, 3);

                    wb = CommFunc.GetWorkbookFromWindow(excelApp.Windows[windowName]);
                    var st = wb.Sheets[sheetName];
                    CommFunc.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false);
                    foreach (dynamic sheet in wb.Sheets)
                    {
                        if (sheet.Name == sheetName)
                        {
                            continue;
                        }

                        // Visible holds an XlSheetVisibility value: 0 is hidden and 2 is very
                        // hidden. Visible sheets (-1) match no case and are skipped.
                        int flag = (int)sheet.Visible;
                        switch (flag)
                        {
                            case 0:
                                sheet.Visible = CommFunc.GetSheetVisible;
                                // Sheet.Index is 1-based while list items are 0-based, so sheet 3
                                // maps to item 2.
                                lstSheets.Items[sheet.Index - 1] = "  " + VBString.Mid(lstSheets.Items[sheet.Index - 1].ToString(), 3);

                                break;
                            case 2:
                                // A very hidden sheet is shown only after the user answers OK.
                                // Cancel leaves that sheet and its entry unchanged.
                                if (MessageBoxExt.Show("隐藏的工作表上存在一些文字，是否继续隐藏？", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, this) == DialogResult.OK)
                                {
                                    sheet.Visible = CommFunc.GetSheetVisible;

                                    lstSheets.Items[sheet.Index - 1] = "  " + VBString.Mid(lstSheets.Items[sheet.Index - 1].ToString(), 3);
                                }

                                break;
                        }

                    }
                }
            }
            finally
            {
                // Screen updating is turned back on even when the check fails or a step throws.
                excelApp.ScreenUpdating = true;
                lstSheets.SelectedIndexChanged += lstSheets_SelectedIndexChanged;
            }
        }
    }

}
