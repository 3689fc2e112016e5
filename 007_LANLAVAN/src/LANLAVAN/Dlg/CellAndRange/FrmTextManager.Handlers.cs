/*
 * Event handlers for a dialog that edits the text of cells in the current Excel selection. On
 * load, all option panels are stacked at one spot and the case-change mode is set as the default.
 * Each radio button shows its own panel and stores the chosen mode in m_operationMode. The OK
 * handler then checks the workbook, limits the selection to the used range and deals with filtered
 * sheets. It calls the operation for the stored mode between two calls to m_UndoUtilities, so the
 * edit is recorded for undo.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using SymeLia.Common;
using SymeLia.Common.Units;
using SymeLia.Common.KExtensions;
using System.Windows.Forms;
using KRangeExtensions = SymeLia.Common.KExtensions.KRangeExtensions;
using MessageBoxExt = LANLAVAN.Melretro.KLocalhost.MessageBoxExt;
using SymeLia.Common.ApiDiff;

namespace LANLAVAN.Dlg.CellAndRange
{
    /// <summary>
    /// 编辑文本窗体类
    /// </summary>
    public partial class FrmTextManager : FrmBase
    {
        /// <summary>
        /// 退出按钮单击
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">参数</param>
        private void btnQuit_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 数据区选择按钮单击
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">参数</param>
        private void btnSelectDataRegion_Click(object sender, System.EventArgs e)
        {
            // A null result leaves the Excel selection as it was; btnOK_Click later reads
            // g_xlApp.Selection, so selecting here is what sets the target of the operation.
            Range rngSelected = KCommFunc.GetRangeFromInputBox(this, "");
            if (rngSelected != null)
            {
                rngSelected.Select();
            }
        }

        /// <summary>
        /// 窗体加载事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">参数</param>
        private void FrmTextManager_Load(object sender, System.EventArgs e)
        {
            // Each option panel is moved to the case panel's position, so they overlap and only
            // the visible one is seen; showing one hides the others through SetPanShowAndHide.
            panChangeUpperAndLower.Visible = true;
            panAddText.Visible = false;
            panAddText.Top = panChangeUpperAndLower.Top;
            panAddText.Left = panChangeUpperAndLower.Left;
            panDeleteText.Visible = false;
            panDeleteText.Top = panChangeUpperAndLower.Top;
            panDeleteText.Left = panChangeUpperAndLower.Left;
            panDeleteSpecChar.Visible = false;
            panDeleteSpecChar.Top = panChangeUpperAndLower.Top;
            panDeleteSpecChar.Left = panChangeUpperAndLower.Left;
            panDeleteBlank.Visible = false;
            panDeleteBlank.Top = panChangeUpperAndLower.Top;
            panDeleteBlank.Left = panChangeUpperAndLower.Left;
            // These defaults match the case panel shown above, because btnOK_Click chooses the
            // operation from m_operationMode and m_changeTheCaseOption, not from which panel is
            // visible.
            m_operationMode = OperationModeFunction.Change_the_case;
            m_changeTheCaseOption = ChangeTheCaseOption.All_caps;
        }

        /// <summary>
        /// 设置界面上各Panel显隐 
        /// </summary>
        /// <param name="isChangeUpperLower">改大小写Panel</param>
        /// <param name="isAddText">添加文本Panel</param>
        /// <param name="isDeleteText">删除字符Panel</param>
        /// <param name="isDeleteBlank">删除空格Panel</param>
        /// <param name="isDeleteSpecChar">删除特殊字符</param>
        private void SetPanShowAndHide(bool isChangeUpperLower, bool isAddText, bool isDeleteText, bool isDeleteBlank, bool isDeleteSpecChar)
        {
            // Every caller passes exactly one true flag, so one panel shows at a time.
            panChangeUpperAndLower.Visible = isChangeUpperLower;
            panAddText.Visible = isAddText;
            panDeleteText.Visible = isDeleteText;
            panDeleteBlank.Visible = isDeleteBlank;
            panDeleteSpecChar.Visible = isDeleteSpecChar;
        }

        /// <summary>
        /// 修改大小写单选按钮选中事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">参数</param>
        private void radChangeUpLow_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radChangeUpLow.Checked)
            {
                // The panel changes only when this button becomes checked, while the mode below is
                // assigned on each change event of the button.
                SetPanShowAndHide(true, false, false, false, false);
            }
            m_operationMode = OperationModeFunction.Change_the_case;
        }

        /// <summary>
        /// 增加文本单选按钮选中事件
        /// 清空界面上相关的UI
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">参数</param>
        private void radAddText_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radAddText.Checked)
            {
                SetPanShowAndHide(false, true, false, false, false);
            }
            m_operationMode = OperationModeFunction.Add_text;
            // Switching to add-text empties the position lists and the input box, so no value from
            // an earlier mode carries over.
            cbxPosizition.Items.Clear();
            cmbDeletePosition.Items.Clear();
            txtInputText.Text = string.Empty;
        }

        /// <summary>
        /// 删除文本单选按钮选中事件
        /// 清空界面上相关的UI
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">参数</param>
        private void radDeleteText_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radDeleteText.Checked)
            {
                SetPanShowAndHide(false, false, true, false, false);
            }
            m_operationMode = OperationModeFunction.Delete_text;
            // Delete-text clears both position lists and the character-count list.
            cbxPosizition.Items.Clear();
            cmbDeletePosition.Items.Clear();
            cmbCharCount.Items.Clear();
        }

        /// <summary>
        /// 删除空格单选按钮选中事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">参数</param>
        private void radDeleteBlank_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radDeleteBlank.Checked)
            {
                SetPanShowAndHide(false, false, false, true, false);
            }
            m_operationMode = OperationModeFunction.Remove_the_space;
        }

        /// <summary>
        /// 删除特殊字符单选按钮选中事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">参数</param>
        private void radDeleteSpecChar_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radDeleteSpecChar.Checked)
            {
                SetPanShowAndHide(false, false, false, false, true);
            }
            m_operationMode = OperationModeFunction.Delete_special_characters;
        }

        /// <summary>
        /// 取得区域单元格最大长度
        /// </summary>
        /// <param name="rngM">区域</param>
        /// <returns>返回最大长度</returns>
        public int GetMaxLen(Range rngM)
        {
            // The range is measured by an Excel formula rather than by reading each cell, e.g. for
            // A1:A3 the string is "MAX(LEN(A1:A3))". Address[0, 0] gives a relative address
            // without a sheet name, which Evaluate resolves against the active sheet.
            int result = 0;
            KApiDiff.AdaptEnableCancelKey(XlEnableCancelKey.xlErrorHandler);
            // One formula cannot cover several areas, so a multi-area range is evaluated area by
            // area and the largest value is kept. For example, areas A1:A3 with lengths 2, 5, 1
            // and C1:C2 with lengths 7, 0 give 5 and then 7, so 7 is returned.
            if (rngM.Areas.Count == 1)
            {
                result = Convert.ToInt32(g_xlApp.Evaluate(string.Format("MAX(LEN({0}))", rngM.Address[0, 0])));
            }
            else
            {
                foreach (Range rng in rngM.Areas)
                {
                    int maxLength = Convert.ToInt32(g_xlApp.Evaluate(string.Format("MAX(LEN({0}))", rng.Address[0, 0])));
                    if (maxLength > result)
                    {
                        result = maxLength;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 取得完整区域名称
        /// </summary>
        /// <param name="rngSource">被取得信息区域</param>
        /// <returns>完整区域名称</returns>
        public string GetFullRef(Range rngSource)
        {
            // Joins book, sheet and relative address with "|" and uppercases the result. For
            // example, book "Data.xlsx", sheet "Sheet1" and range A1:B2 give
            // "DATA.XLSX|SHEET1|A1:B2", so names that differ only in case give the same string.
            string splTag = "|";
            return Strings.UCase(rngSource.GetWorkbookFromRange().Name + splTag + rngSource.GetWorksheetFromRange().Name + splTag + rngSource.Address[0, 0]);
        }

        /// <summary>
        /// 确定按钮单击
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">参数</param>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // filterFlag marks a selection that is wholly hidden by a filter, which gets a
            // message. specialCellFlag marks a user who declined to go on, which aborts silently.
            bool filterFlag = false;
            bool specialCellFlag = false;
            if (!new KCondition().CheckCurrentWorkbook(true).CheckActiveSheetProtect(false).CheckVisibleWindow(true).Build())
            {
                return;
            }
            // Intersecting with UsedRange keeps the work to cells that can hold data, e.g. a whole
            // selected column shrinks to its used rows. When the two ranges do not overlap,
            // Intersect returns null, and that value is passed on to SelectionIsBlank.
            Range selectRange = g_xlApp.Intersect(g_xlApp.Selection as Range, Connect.ExcelApp.GetActiveSheet().UsedRange) as Range;
            if (SelectionIsBlank(selectRange))
            {
                MessageBoxExt.Show("select_regions_all_blank_cells_unable_perform_operation", this);
                return;
            }
            if (selectRange.Cells.Count > 1)
            {
                if (Connect.ExcelApp.GetActiveSheet().FilterMode)
                {
                    // If the filtered selection still has visible cells, the user chooses between
                    // working on just those (Yes narrows selectRange with SpecialCells) and
                    // stopping. With no visible cells the operation is refused.
                    if (HasVisibleCells(selectRange))
                    {
                        if (MessageBoxExt.Show("sheet_is_filter_this_tool_ignore_hide_cells_contiue", MessageBoxButtons.YesNo, MessageBoxIcon.Question, this) == DialogResult.Yes)
                        {
                            selectRange = selectRange.SpecialCells(XlCellType.xlCellTypeVisible);
                        }
                        else
                        {
                            specialCellFlag = true;
                        }
                    }                    
                    else {                        
                        filterFlag = true;
                    }
                }
            }
            else
            {
                Worksheet cSheet = g_xlApp.ActiveSheet as Worksheet;
                // A single cell cannot be checked for visible cells the same way, so it counts as
                // hidden when its sheet is filtered and its row height is 0.
                if ((cSheet != null && cSheet.FilterMode) && Convert.ToInt32(selectRange.RowHeight) == 0)
                {
                    filterFlag = true;
                }
            }
            if (!filterFlag && !specialCellFlag)
            {
                // The undo state is saved before any cell changes and attached after the chosen
                // operation, so the edits are registered under the Undo_btnTextHandle action.
                m_UndoUtilities.SaveRangeInfo(null, null);
                switch (m_operationMode)
                {
                    case OperationModeFunction.Change_the_case:
                        // All caps, all lowercase and word initials go through ChangeCase, while
                        // sentence initials and case toggling each use their own routine.
                        switch (m_changeTheCaseOption)
                        {
                            case ChangeTheCaseOption.All_caps:
                            case ChangeTheCaseOption.All_lowercase:
                            case ChangeTheCaseOption.Capital_capital_of_the_word_iinitials:
                                ChangeCase(selectRange);
                                break;
                            case ChangeTheCaseOption.Capital_of_sentence_initials:
                                SentenceCaps(selectRange);
                                break;
                            case ChangeTheCaseOption.Switch_to_case:
                                ToggleCase(selectRange);
                                break;
                        }
                        break;
                    case OperationModeFunction.Add_text:
                        AddTextString(selectRange);
                        break;
                    case OperationModeFunction.Delete_text:
                        DelTextCharacters(selectRange);
                        break;
                    case OperationModeFunction.Remove_the_space:
                        DelSpace(selectRange);
                        break;
                    case OperationModeFunction.Delete_special_characters:
                        DelSpeicalCharacters(selectRange);
                        break;
                }
                m_UndoUtilities.AttachUndoRangeInfo(Language.UndoAction.Undo_btnTextHandle);
            }
             else
            {
                // Only the fully hidden case shows a message; when specialCellFlag is set the user
                // has already answered No, so nothing more is shown.
                if (filterFlag)
                {
                    MessageBoxExt.Show("sheet_is_filter_this_tool_ignore_hide_cells_contiue_but_current_region_is_show_cells", this);
                }
             }
        }
    }
}
