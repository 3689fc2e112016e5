/*
 * Lets the user reorder the sheets of an open workbook. Load lists the open workbooks and captures
 * the active workbook and sheet name. MoveUpLb fills lstFile in workbook order or by name, btnDown
 * moves one entry, and btnOk applies the list order to the workbook and records undo information.
 * m_oBook and m_strCurName are captured only at load or reload, so the sheet re-activated after
 * sorting is the one that was active then.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using LANLAVAN.Language;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public partial class FrmSortSheets
    {
        /// <summary>
        /// 载入：工作簿列表（选中活动工作簿），该工作簿的工作表按所选顺序列出
        /// </summary>
        void FrmSortSheets_Load(object sender, EventArgs e)
        {
            this.lstWorkBook.Items.Clear();
            foreach (_Workbook book in g_xlApp.Workbooks)
            {
                this.lstWorkBook.Items.Add(book.Name);
            }
            this.m_oBook = g_xlApp.ActiveWorkbook;
            // ActiveSheet is an untyped object that may be a chart sheet, so Name is read through
            // dynamic.
            this.m_strCurName = (string)((dynamic)g_xlApp.ActiveSheet).Name;
            this.lstWorkBook.SelectedItem = this.m_oBook.Name;
            MoveUpLb();
        }

        /// <summary>
        /// 按“与文件一致”（工作簿中的顺序）或“与名称一致”（名称的文字部分，再按数字部分）填工作表列表
        /// </summary>
        void MoveUpLb()
        {
            // With no workbook the list is left as it was.
            if (this.m_oBook == null) return;
            List<string> names = new List<string>();
            // Sheets also includes chart sheets, so they are listed and sorted along with
            // worksheets.
            foreach (dynamic sheet in this.m_oBook.Sheets)
            {
                names.Add((string)sheet.Name);
            }
            if (this.rdoOrderByName.Checked && names.Count > 0)
            {
                // SortArray 比较第 1 列（名称的非数字部分）和第 2 列（数字部分，没有数字时为 0）；第 0 列名称随行交换
                object[,] aTemp = new object[names.Count, 3];
                for (int i = 0; i < names.Count; i++)
                {
                    string digits = string.Empty;
                    foreach (char c in names[i])
                    {
                        // Every digit in the name is gathered, even if separated ("A1B2" gives
                        // "12"), up to nine digits, which always fits in an int.
                        if (char.IsDigit(c) && digits.Length < 9) digits += c;
                    }
                    aTemp[i, 0] = names[i];
                    aTemp[i, 1] = GetNonNumeric(names[i]);
                    // A name without digits gets "0", so it sorts as number 0 among names with the
                    // same text part.
                    aTemp[i, 2] = digits.Length == 0 ? "0" : digits;
                }
                // SortArray reorders aTemp in place; the names are read back from column 0.
                SortArray(aTemp);
                names.Clear();
                for (int i = 0; i < aTemp.GetLength(0); i++)
                {
                    names.Add((string)aTemp[i, 0]);
                }
            }
            this.lstFile.Items.Clear();
            foreach (string name in names)
            {
                this.lstFile.Items.Add(name);
            }
        }

        /// <summary>
        /// 下移所选工作表
        /// </summary>
        void btnDown_Click(object sender, EventArgs e)
        {
            int index = this.lstFile.SelectedIndex;
            // Does nothing when nothing is selected (-1) or the last item is selected.
            if (index < 0 || index >= this.lstFile.Items.Count - 1) return;
            object item = this.lstFile.Items[index];
            this.lstFile.Items.RemoveAt(index);
            this.lstFile.Items.Insert(index + 1, item);
            // Reselecting the moved item lets repeated clicks keep moving the same sheet down.
            this.lstFile.SelectedIndex = index + 1;
        }

        /// <summary>
        /// 刷新：重新读取工作簿和工作表
        /// </summary>
        void btnReload_Click(object sender, EventArgs e)
        {
            FrmSortSheets_Load(null, null);
        }

        /// <summary>
        /// 重置：恢复为工作簿中的顺序
        /// </summary>
        void btnReset_Click(object sender, EventArgs e)
        {
            // The radio button is set before MoveUpLb so the list is rebuilt in workbook order.
            this.rdoOrderByFile.Checked = true;
            MoveUpLb();
        }

        /// <summary>
        /// 确定：按列表顺序排列工作表（可撤销），勾选“立即保存文档”时保存工作簿
        /// </summary>
        void btnOk_Click(object sender, EventArgs e)
        {
            if (this.m_oBook == null || this.lstFile.Items.Count == 0) return;
            // An Esc or Ctrl+Break during the moves is raised as an error, which the catch below
            // logs.
            g_xlApp.EnableCancelKey = XlEnableCancelKey.xlErrorHandler;
            try
            {
                // The current order is recorded before any sheet moves, so undo can restore it.
                m_UndoUtilities.SaveSortSheetsInfo(this.m_oBook);
                // Each sheet is moved to the front from the last list entry to the first: for
                // [C,A,B], moving B, then A, then C gives C,A,B.
                for (int i = this.lstFile.Items.Count - 1; i >= 0; i--)
                {
                    // Lookup is by name, so a sheet renamed or deleted since loading throws; the
                    // catch logs it and the moves already made stay.
                    dynamic sheet = this.m_oBook.Sheets[this.lstFile.Items[i].ToString()];
                    sheet.Move(this.m_oBook.Sheets[1], Type.Missing);
                }
                m_UndoUtilities.AttachUndoSortSheetsInfo(UndoAction.Undo_btnSortSheets);
                ((dynamic)this.m_oBook.Sheets[this.m_strCurName]).Activate();
                if (this.chkIsShow.Checked)
                {
                    this.m_oBook.Save();
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged; the user sees no message.
                log.Error(ex);
            }
        }
    }
}
