/*
 * Compares the non-empty cell texts of two chosen Excel ranges and fills three list boxes: texts
 * found in both, texts only in range one, and texts only in range two. The OK handler runs the
 * comparison between the KApplication start and end calls. DoCompare reads both ranges through
 * GetItems and stores the two unique-text dictionaries in fields. The form's Load handler sets the
 * initial colour picker value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using SymeLia.Common.KExtensions;

using Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmRepeatItemAndNoRepeatItem : FrmBase
    {
        #region Constructors

        public FrmRepeatItemAndNoRepeatItem()
            : base()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Event handlers

        private void FrmRepeatItemAndNoRepeatItem_Load(object sender, System.EventArgs e)
        {
            // s_DefaultValue is read as a packed ARGB integer.
            this.colorSelect.SelectedColor = Color.FromArgb(s_DefaultValue);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false, null);
                this.DoCompare();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                // This runs in finally, so the end call still happens when DoCompare throws; the
                // exception is only logged.
                KApplication.RunExcelApiActionsEnd(true, true, true, null);
            }
        }

        #endregion Event handlers

        /// <summary>
        /// 比较两个区域的值（按显示为文字的值，空单元格不计）：两区域都有的列入相同项，
        /// 只在区域一或区域二中的分别列入各自的唯一项，并记下供标记颜色用
        /// </summary>
        private void DoCompare()
        {
            this.rangeOne = this.refRangeOne.SelectRange;
            this.rangeTwo = this.refRangeTwo.SelectRange;
            // If either reference box has no range, a message is shown and earlier lists and
            // dictionaries are left as they were.
            if (this.rangeOne == null || this.rangeTwo == null)
            {
                MessageBox.Show(this, "请选择要比较的两个区域。", this.Text);
                return;
            }

            List<string> itemsOne = GetItems(this.rangeOne);
            List<string> itemsTwo = GetItems(this.rangeTwo);
            // The lists keep cell order for output, and the sets give fast membership tests;
            // matching uses default string equality, so it is case-sensitive.
            HashSet<string> setOne = new HashSet<string>(itemsOne);
            HashSet<string> setTwo = new HashSet<string>(itemsTwo);

            this.rangeOneUniqueDict = new Dictionary<string, int>();
            this.rangeTwoUniqueDict = new Dictionary<string, int>();
            this.lstSameItem.Items.Clear();
            this.lstRangeOneUnique.Items.Clear();
            this.lstlstRangeTowUnique.Items.Clear();
            foreach (string item in itemsOne)
            {
                if (setTwo.Contains(item))
                {
                    // Duplicates are dropped, so with itemsOne [a, b, a] and itemsTwo [a, c], the
                    // same-item list gets "a" once, range one's unique list gets "b" and range
                    // two's gets "c".
                    if (!this.lstSameItem.Items.Contains(item))
                    {
                        this.lstSameItem.Items.Add(item);
                    }
                }
                else if (!this.rangeOneUniqueDict.ContainsKey(item))
                {
                    // The value is the item's first-seen order among unique items, so "b" above
                    // maps to 0.
                    this.rangeOneUniqueDict.Add(item, this.rangeOneUniqueDict.Count);
                    this.lstRangeOneUnique.Items.Add(item);
                }
            }
            foreach (string item in itemsTwo)
            {
                if (!setOne.Contains(item) && !this.rangeTwoUniqueDict.ContainsKey(item))
                {
                    this.rangeTwoUniqueDict.Add(item, this.rangeTwoUniqueDict.Count);
                    this.lstlstRangeTowUnique.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// 区域（已用部分）中非空单元格的值，按行依次
        /// </summary>
        private List<string> GetItems(Range range)
        {
            List<string> items = new List<string>();
            // Intersecting with UsedRange stops a whole-column selection from visiting every empty
            // cell, and Intersect gives null when the ranges do not overlap.
            Range used = g_xlApp.Intersect(range, range.Worksheet.UsedRange);
            if (used == null)
            {
                return items;
            }
            foreach (Range cell in used.Cells)
            {
                string text = SymeLia.Common.Units.KCommFunc.ExcelValueToString(cell.Value);
                // Empty texts are skipped, so blank cells never count as an item.
                if (text.Length > 0)
                {
                    items.Add(text);
                }
            }
            return items;
        }
    }
}
