/*
 * Shows the sheet selected in the sheet list and hides every other visible sheet of the selected
 * workbook. Each list entry carries a two-character prefix, "* " for hidden and "  " for shown,
 * which the method both reads and rewrites. Sheets recorded in m_DicVeryHiddenSheets go back to
 * VeryHidden rather than plain Hidden.
 */
using System;
using System.Windows.Forms;


using Microsoft.CSharp;
using Microsoft.VisualBasic;

using Microsoft.Office.Interop.Excel;
using LANLAVAN.Units;
using LANLAVAN.Dlg.Common;
using Excel = Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Dlg.View
{
    public partial class FrmWorkbookSheetShowHide : LANLAVAN.Dlg.View.FrmBase
    {
        private void ShowSelectedSheet(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Unhooking keeps the list edits below from re-firing the selection handler, and
                // the finally block hooks it back even if an Excel call throws.
                this.lstSheets.SelectedIndexChanged -= new System.EventHandler(this.lstSheets_SelectedIndexChanged);

                if (CommFunc.CurrentSatisfyCondition(true, null, null, null, null, true, true, null))
                {
                    // Mid from position 3 drops the two-character prefix, so "* Data" gives
                    // "Data".
                    string strBookName = VBString.Mid(this.lstWorkbooks.Text, 3);
                    string strSheetName = VBString.Mid(this.lstSheets.Text, 3);
                    Workbook objBook = CommFunc.GetWorkbookFromWindow(this.m_ExcelApp.Windows[strBookName]);

                    CommFunc.RunExcelApiActionsStart(Excel.XlEnableCancelKey.xlErrorHandler, false, false, false);
                    Worksheet objSheet = objBook.Sheets[strSheetName] as Worksheet;

                    bool booCancel = false;
				    // A VeryHidden sheet is shown only after the user answers Yes; No changes
				    // nothing.
				    if (objSheet.Visible == XlSheetVisibility.xlSheetVeryHidden && 
                        MessageBoxExt.Show("程序将试图解除工作表的VeryHidden状态,该操作可能会带来无法预测的后果，尽量不要将工作表单元格中交叉引用的单元格所在的工作表解除VeryHidden状态。对于带有按钮的工作表，解除VeryHidden状态后，通过VBEditor调整单元格的大小时，可能会导致用于调整单元格大小的宏的代码消失。是否继续？",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question, this) == DialogResult.No)
				    {
					    booCancel = true;
				    }
				
				    if (! booCancel)
				    {
					    objSheet.Visible = CommFunc.GetSheetVisible;
					    this.lstSheets.Items[this.lstSheets.SelectedIndex] = "  " + strSheetName;

					    foreach (dynamic objSheetTmp in objBook.Sheets)
					    {
						    if (objSheetTmp.Name != strSheetName)
						    {
							    if (CommFunc.IsSheetVisible(objSheetTmp))
							    {
								    if (this.m_DicVeryHiddenSheets[objSheetTmp.Parent.Name].ContainsKey(objSheetTmp.Name))
								    {
									    objSheetTmp.Visible = XlSheetVisibility.xlSheetVeryHidden;
								    }
								    else
								    {
									    objSheetTmp.Visible = XlSheetVisibility.xlSheetHidden;
								    }
								
								    // Sheet Index is 1-based, so sheet 3 updates list row 2, which
								    // relies on the list rows following sheet order.
								    this.lstSheets.Items[objSheetTmp.Index - 1] = "* " + VBString.Mid(this.lstSheets.Items[objSheetTmp.Index - 1].ToString(), 3);
							    }
						    }
					    }
				    }
                }
            }
            finally
            {
                // Closes the Excel API bracket opened by RunExcelApiActionsStart.
                CommFunc.RunExcelApiActionsEnd(true, true, true);
                this.lstSheets.SelectedIndexChanged += new System.EventHandler(this.lstSheets_SelectedIndexChanged);
            }
        }
    }
}
