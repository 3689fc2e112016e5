using System;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;

namespace LANLAVAN.Dlg.View
{
    public partial class FrmWorkbookSheetShowHide : FrmBase
    {
        #region General Util

        private void btnNoCurrentSheet_Click(object sender, EventArgs e)
        {
            lstWorksheet.SelectedIndexChanged -= lstWorksheet_SelectedIndexChanged;
            try
            {
                KApplication.RunExcelApiActionsStart();
                string strSheetName = string.Empty;
                string wbName = VBString.Mid(lstWorkbook.Text, 3);
                if (!KApplication.HasVisibleWindow() || !gxlApp.Windows[wbName].Visible)
                {
                    MessageBoxExt.Show("this_function_only_active_workbook_effective", this);
                    return;
                }
                if (gxlApp.Windows[wbName].GetWorkbookFromWindow().Name == gxlApp.ActiveWorkbook.Name)
                {
                    strSheetName = Connect.ExcelApp.GetActiveSheet().Name;
                    foreach (object sheetItem in gxlApp.Sheets)
                    {
                        Worksheet wkSheet = sheetItem as Worksheet;
                        if (wkSheet != null && wkSheet.Name != strSheetName)
                        {
                            if (mdicVeryHidden[wkSheet.GetWorkbookFromWorksheet().Name].ContainsKey(wkSheet.Name))
                            {
                                wkSheet.Visible = XlSheetVisibility.xlSheetVeryHidden;
                            }
                            else
                            {
                                wkSheet.Visible = XlSheetVisibility.xlSheetHidden;
                            }
                            lstWorksheet.Items[wkSheet.Index - 1] = "* " + VBString.Mid(lstWorksheet.Items[wkSheet.Index - 1].ToString(), 3);
                        }
                    } //end For Each
                }
                else
                {
                    strSheetName = KCommFunc.GetWorkSheetFromActiveSheet(gxlApp.Windows[wbName].ActiveSheet).Name;
                    foreach (dynamic shItem in gxlApp.Windows[wbName].GetWorkbookFromWindow().Sheets)
                    {
                        if (shItem.Name != strSheetName)
                        {
                            if (mdicVeryHidden[shItem.Parent.Name].ContainsKey(shItem.Name))
                            {
                                shItem.Visible = XlSheetVisibility.xlSheetVeryHidden;
                            }
                            else
                            {
                                shItem.Visible = XlSheetVisibility.xlSheetHidden;
                            }
                            lstWorksheet.Items[shItem.Index - 1] = "* " + VBString.Mid(lstWorksheet.Items[shItem.Index - 1].ToString(), 3);
                        }
                    } //end For Each
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd();
                lstWorksheet.SelectedIndexChanged += lstWorksheet_SelectedIndexChanged;
            }
        }

        #endregion
    }
}
