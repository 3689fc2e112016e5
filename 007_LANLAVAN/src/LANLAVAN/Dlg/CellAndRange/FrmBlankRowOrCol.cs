/*
 * A dialog that inserts blank rows or blank columns into the chosen range at a fixed spacing, and
 * remembers its inputs between openings. The constructor fills the range box from the current
 * selection and then loads any saved inputs; closing the form saves them again. On confirm,
 * btnDoIt_Click reads the direction, spacing and count, then inserts the blanks from the last
 * group back to the first. ToShortStr turns a 1-based column number into letters, so the insert
 * targets can be written as A1-style addresses.
 */
#pragma warning disable 0219

using SymeLia.Common.KExtensions;
using LANLAVAN.Model;

namespace LANLAVAN.Dlg.CellAndRange
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Microsoft.Office.Interop.Excel;
    using LANLAVAN.Language;
    using SymeLia.Common;
    using SymeLia.Common.Units;

    public partial class FrmBlankRowOrCol : FrmBase
    {
        /// <summary>
        ///     构造方法
        /// </summary>
        public FrmBlankRowOrCol()
        {
            InitializeComponent();
            // The full type name is the key used to save and load this form's inputs, so it must
            // be set before Init calls LoadWinformInfo.
            CurrentClassName = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName;
            Init();
        }

        /// <summary>
        /// 初始化：默认插入空白行，区域取当前选区，再恢复上次保存的输入
        /// </summary>
        private void Init()
        {
            // Checking this radio fires radIsBlankRow_CheckedChanged, which sets lblTag and shows
            // the row picture before any saved state is loaded.
            this.radIsBlankRow.Checked = true;
            if (KRange.SelectionIsRange())
            {
                // Only a cell selection is copied into the range box; any other kind of selection
                // leaves it empty.
                this.xRefSelectRange.SelectRange = (Range)Connect.ExcelApp.Selection;
            }
            // Saved inputs are loaded after the defaults, so they override both the row default
            // and the selection range.
            LoadWinformInfo(CurrentClassName);
        }

        private void FrmBlankRowOrCol_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Inputs are saved on every close, whether it comes from confirm, the close button or
            // the window frame.
            SaveWinformInfo(CurrentClassName);
        }

        /// <summary>
        ///     在区域内每隔 numInvert 行（列）插入 numRowCount 个空白行（列），只插在各组之间
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnDoIt_Click(object sender, EventArgs e)
        {
            Range range = this.xRefSelectRange.SelectRange;
            if (range == null)
            {
                // Returning here keeps the dialog open so the user can pick a range.
                MessageBox.Show(this, "请选择有效的区域。", this.Text);
                return;
            }
            // If this check fails the method returns without a message of its own and without
            // touching the sheet.
            if (!KApplication.CurrentSatisfyCondition(KCommFunc.KTrue, KCommFunc.KTrue, KCommFunc.KFalse, KCommFunc.KFalse, KCommFunc.KTrue, KCommFunc.KFalse, KCommFunc.KFalse, true))
            {
                return;
            }

            bool isRow = this.radIsBlankRow.Checked;
            int interval = (int)this.numInvert.Value;
            int count = (int)this.numRowCount.Value;
            // total is the number of rows or columns to split into groups, and first is the sheet
            // index where the range starts.
            int total = isRow ? range.Rows.Count : range.Columns.Count;
            int first = isRow ? range.Row : range.Column;
            Worksheet sheet = range.Worksheet;

            try
            {
                // The matching RunExcelApiActionsEnd sits in the finally block, so it runs even if
                // an insert throws.
                KApplication.RunExcelApiActionsStart();
                // 从后往前插入，前面各组的位置不受影响
                for (int n = (total - 1) / interval; n >= 1; n--)
                {
                    // With first = 5, total = 10 and interval = 3, n runs 3, 2, 1 and at is 14,
                    // 11, then 8. The groups 5–7, 8–10, 11–13 and 14 each get blanks before them,
                    // except the first. If total ≤ interval, n starts at 0 and nothing is
                    // inserted. If total is a multiple of interval, no blank follows the last
                    // group.
                    int at = first + n * interval;
                    if (isRow)
                    {
                        // Selecting rows at to at + count − 1 in column A and inserting their
                        // entire rows puts count blank rows directly above row at.
                        sheet.Range[ToShortStr(1) + at, ToShortStr(1) + (at + count - 1)].EntireRow.Insert(XlInsertShiftDirection.xlShiftDown);
                    }
                    else
                    {
                        // The column form builds the same span from column letters, such as "K1"
                        // to "L1" for at = 11 and count = 2.
                        sheet.Range[ToShortStr(at) + "1", ToShortStr(at + count - 1) + "1"].EntireColumn.Insert((XlInsertShiftDirection)(-4161)); // xlShiftToRight
                    }
                }
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd();
            }
            // The form closes only after a successful run. If an insert throws, the exception
            // leaves the method before this line.
            this.Close();
        }

        /// <summary>
        ///     关闭当前窗口
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 转换为Name推断公式
        /// </summary>
        /// <param name="count"> </param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private String ToShortStr(Int64 count)
        {
            string str = "";
            while (count > 0)
            {
                count = count - 1;
                // This is bijective base 26, with A standing for 1 and no zero digit. For 28: 27 %
                // 26 = 1 gives "B" and the remaining count is 1, then 0 % 26 gives "A", so the
                // result is "AB". Zero or a negative number returns an empty string.
                str = Convert.ToChar((count%26 + Convert.ToInt32('A'))) + str;
                count = count/26;
            }
            return str;
        }

        /// <summary>
        /// 保存窗口位置信息
        /// </summary>
        /// <returns> </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool SaveWinformInfo(string className)
        {
            #region 保存位置信息

            // When saving is turned off globally, nothing is written and the method still returns
            // true.
            if (!SymeLia.Common.Connect.ExcelToolsInfo.IsSaveWinformInfo)
            {
                return true;
            }

            var baseInfo = new BlankRowOrColModel();
            // The range is saved as an address string and turned back into a Range by
            // KCommFunc.GetRangeFormStr when the form loads.
            baseInfo.SelectRangeAddress = xRefSelectRange.SelectRange.GetAddress();
            baseInfo.IsBlankRow = radIsBlankRow.Checked;
            baseInfo.IsBlankColumn = RadIsBlankColumn.Checked;
            baseInfo.Invert = numInvert.Value;
            baseInfo.RowCount = numRowCount.Value;

            SaveWinformInfo<BlankRowOrColModel>(CurrentClassName, baseInfo);

            #endregion

            return true;
        }

        /// <summary>
        ///     加载窗口位置信息
        /// </summary>
        /// <returns> </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool LoadWinformInfo(string className)
        {
            #region 加载位置信息

            if (!SymeLia.Common.Connect.ExcelToolsInfo.IsSaveWinformInfo)
            {
                return true;
            }

            // A null result means nothing has been saved for this key yet, so the defaults set in
            // Init stay.
            var baseInfo = GetWinformInfo<BlankRowOrColModel>(CurrentClassName);

            if (baseInfo == null)
            {
                return true;
            }

            this.xRefSelectRange.SelectRange = KCommFunc.GetRangeFormStr(baseInfo.SelectRangeAddress);
            this.radIsBlankRow.Checked = baseInfo.IsBlankRow;
            this.RadIsBlankColumn.Checked = baseInfo.IsBlankColumn;
            // NumericUpDown throws if Value is outside its 1–10000 limits, so saved values must
            // stay in that range.
            this.numInvert.Value = baseInfo.Invert;
            this.numRowCount.Value = baseInfo.RowCount;
            #endregion

            return true;
        }

        /// <summary>
        /// 切换对象
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void radIsBlankRow_CheckedChanged(object sender, EventArgs e)
        {
            // This handler also runs when the radio is unchecked, so it acts only on the checked
            // side and leaves the other handler to update the shared label and pictures.
            if (this.radIsBlankRow.Checked)
            {
                this.lblTag.Text = WinFormHelper.GetValue("从前往后");

                // 切换图片
                pBoxBlankHorizonta.Visible = true;
                // Both pictures sit at the same spot, so exactly one is visible at a time.
                pBoxBlankVertical.Visible = false;
            }
        }

        /// <summary>
        /// 切换对象
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RadIsBlankColumn_CheckedChanged(object sender, EventArgs e)
        {
            if (this.RadIsBlankColumn.Checked)
            {
                this.lblTag.Text = WinFormHelper.GetValue("从上往下");

                // 切换图片
                pBoxBlankHorizonta.Visible = false;
                // This keeps the row picture hidden and shows the column picture, the reverse of
                // the row handler.
                pBoxBlankVertical.Visible = true;
            }
        }
    }
}
