/*
 * When a workbook is picked in the combo box, hides every sheet of that workbook except its active
 * one and relabels the matching list box rows. Sheets whose names are listed in _filterSheetNames
 * under their workbook's name become very hidden and all others plain hidden. The active workbook
 * is read through the application's Sheets, and any other through its window's workbook.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using LANLAVAN.Common;
using LANLAVAN.Units;
using LANLAVAN.Dlg.Common;

namespace LANLAVAN.Dlg.View
{
    public partial class FrmWorkbookSheetShowHide : FrmBase
    {
        private void cmbWorkbook_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Detached so the row rewrites below don't re-enter the list handler; the finally
            // block reattaches it, even after the early return.
            lsbSheets.SelectedIndexChanged -= lsbSheets_SelectedIndexChanged;
            Worksheet sheet;
            try
            {
                // Paired with RunExcelApiActionsEnd in the finally block, so it runs however the
                // method exits.
                CommFunc.RunExcelApiActionsStart();
                string activeSheetName = string.Empty;
                // Takes the combo text from its third character on and uses it as the window name.
                string wbName = VBString.Mid(cmbWorkbook.Text, 3);
                // Sheets can't be shown under a hidden workbook window, so nothing is changed in
                // that case.
                if (!CommFunc.HasVisibleWindow()
                    || !this.ExcelApp.Windows[wbName].Visible)
                {
                    MessageBoxExt.Show("你选择的目标工作簿已经被隐藏，无法显示其下的工作表", this);
                    return ;
                }
                if (CommFunc.GetWorkbookFromWindow(this.ExcelApp.Windows[wbName]).Name
                    == this.ExcelApp.ActiveWorkbook.Name)
                {
                    #region "在当前活动的目标工作簿上操作"
                    activeSheetName = CommFunc.GetActiveSheet().Name;
                    // Chart sheets fail the Worksheet cast, become null and are skipped.
                    foreach (var m in (this.ExcelApp.Sheets as dynamic))
                    {
                        sheet = m as Worksheet;
                        // The active sheet stays visible, so the workbook keeps at least one
                        // visible sheet.
                        if (sheet == null || sheet.Name == activeSheetName)
                        {
                            continue;
                        }
                        if (_filterSheetNames[CommFunc.GetWorkbookFromWorksheet(
                            sheet).Name].ContainsKey(sheet.Name))
                        {
                            // Very hidden sheets can't be unhidden from Excel's own Unhide dialog.
                            sheet.Visible = XlSheetVisibility.xlSheetVeryHidden;
                        }
                        else
                        {
                            sheet.Visible = XlSheetVisibility.xlSheetHidden;
                        }
                        //重绘界面
                        lsbSheets.Items[sheet.Index - 1] = "显示" + VBString.Mid(lsbSheets.Items[sheet.Index - 1].ToString(), 3);
                    }
                    #endregion
                }
                else
                {
                    #region "设置目标工作簿的活动表名称"
                    activeSheetName = CommFunc.GetWorkbookFromWindow(
                        this.ExcelApp.Windows[wbName]
                        ).ActiveSheet.Name;
                    // Iterated as dynamic, so chart sheets are not filtered out here, unlike the
                    // active-workbook branch.
                    foreach(dynamic m in CommFunc.GetWorkbookFromWindow(this.ExcelApp.Windows[wbName]).Sheets)
                    {
                        if (m.Name != activeSheetName)
                        {
                            if (_filterSheetNames[
                                    CommFunc.GetWorkbookFromWorksheet(m).Name
                                ].ContainsKey(m.Name))
                            {
                                m.Visible = XlSheetVisibility.xlSheetVeryHidden;
                            }
                            else
                            {
                                m.Visible = XlSheetVisibility.xlSheetHidden;
                            }
                            // Sheet Index is 1-based and the rows follow sheet order, so Index 1
                            // maps to row 0.
                            lsbSheets.Items[m.Index - 1] = "显示"
                                + VBString.Mid(lsbSheets.Items[m.Index - 1].ToString(), 3);
                        }
                    }
                    #endregion
                }
            }
            finally
            {
                CommFunc.RunExcelApiActionsEnd();
                lsbSheets.SelectedIndexChanged += lsbSheets_SelectedIndexChanged;
            }
        }
    }
}
