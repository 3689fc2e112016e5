/*
 * Handles the hide button on the sheet show/hide dialog. After a precondition check, it finds the
 * workbook named in the combo box and walks all of its sheets, changing the visibility of hidden
 * and very hidden ones and rewriting the matching list entries. Very hidden sheets change only
 * after the user confirms with OK. The visible-sheets list's selection-changed handler stays
 * detached for the whole run, and the finally block restores it along with screen updating.
 */
#pragma warning disable 1591

using System.Windows.Forms;

namespace LANLAVAN.Dlg.View
{
    partial class FrmWorkbookSheetShowHide
    {
        /// <summary>
        /// 列表隐藏按钮按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbxHide_Click(object sender, System.EventArgs e)
        {
            try
            {
                //参数验证
                lstVisibleSheets.SelectedIndexChanged -= this.lstVisibleSheets_SelectedIndexChanged;
                if (!LANLAVAN.Units.CommFunc.CurrentSatisfyCondition(m_true, null, null, null, null, m_true, m_true, null))
                {
                    return;
                }

                #region 变量初始化

                string g_book, currentSheet;
                int visible;
                Microsoft.Office.Interop.Excel.Workbook workbook;

                #endregion

                #region 获取当前工作簿及工作表数据

                // Both texts carry a two-character prefix in front of the name, so Mid from
                // position 3 leaves just the name.
                g_book = LANLAVAN.Units.VBString.Mid(cmbWorkbook.Text, 3);
                currentSheet = LANLAVAN.Units.VBString.Mid(lstVisibleSheets.Text, 3);
                // The workbook is reached through its window, so g_book must match a window
                // caption of xlApp.
                workbook = xlApp.Windows[g_book].Parent as Microsoft.Office.Interop.Excel.Workbook;
                object temp = workbook.Sheets[currentSheet];

                #endregion

                #region 批量执行API开始

                LANLAVAN.Units.CommFunc.RunExcelApiActionsStart(
                    Microsoft.Office.Interop.Excel.XlEnableCancelKey.xlErrorHandler,
                    false,
                    false,
                    false);

                #endregion

                #region 处理工作表的显示状态

                foreach (dynamic obj in workbook.Sheets)
                {
                    visible = (int)obj.Visible;

                    switch (visible)
                    {
                        case (int)Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetHidden:
                            obj.Visible = LANLAVAN.Units.CommFunc.GetSheetVisible;
                            // Sheet Index is 1-based while list items are 0-based, so sheet 3 maps
                            // to item 2. This assumes the list holds every sheet in workbook
                            // order.
                            this.lstVisibleSheets.Items[obj.Index - 1] = "隐:"
                                + LANLAVAN.Units.VBString.Mid(this.lstVisibleSheets.Items[obj.Index - 1].ToString(), 3);
                            break;
                        case (int)Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVeryHidden:
                            string message = LANLAVAN.Language.WarningHelper.GetText(LANLAVAN.Language.WarningTexts.STRING_HIDE_CONFIRM, obj.Name);
                            DialogResult result = LANLAVAN.Dlg.Common.MessageBoxExt.Show(message,
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Question, this);
                            if (result == DialogResult.OK)
                            {
                                obj.Visible = LANLAVAN.Units.CommFunc.GetSheetVisible;
                                this.lstVisibleSheets.Items[obj.Index - 1] = "隐:"
                                    + LANLAVAN.Units.VBString.Mid(this.lstVisibleSheets.Items[obj.Index - 1].ToString(), 3);
                            }
                            break;
                        default: break;
                    }
                }

                #endregion
            }
            finally
            {
                #region 批量执行API结束

                // Runs on every exit path, including the early return and any exception from the
                // loop.
                g_xlApp.ScreenUpdating = true;
                this.lstVisibleSheets.SelectedIndexChanged += this.lstVisibleSheets_SelectedIndexChanged;

                #endregion
            }
        }
    }
}
