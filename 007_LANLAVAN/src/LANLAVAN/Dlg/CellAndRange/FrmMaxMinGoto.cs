/*
 * Finds the largest or smallest numeric cells in a chosen worksheet range and can select them in
 * Excel. On load the range box is filled from the current selection. OK reads it and passes it to
 * FindMaxOrMin, which gathers numeric constants (and numeric formula results when the second
 * option is set) through SpecialCells, then scans them twice: once for the extreme value and once
 * for its cells. ShowRangeAndGoto then shows a count or a not-found message and selects the
 * result. The first-cell and defined-range radio buttons turn bUseFormulaCells on or off, and that
 * checkbox controls both the count and the message.
 */
#region Using directives

using LANLAVAN.Melretro.KLocalhost;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using Microsoft.Office.Interop.Excel;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using static SymeLia.Common.KExtensions.KApplication;

using log4net; 

#endregion

namespace LANLAVAN.Dlg.CellAndRange
{
	public partial class FrmMaxMinGoto : FrmBase
	{
        /// <summary>
        /// One logger per declaring type, shared by all instances of the form.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Holds designer components; released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpRange;
        private System.Windows.Forms.GroupBox grpOptions;
        private System.Windows.Forms.Label lblRange;
        private System.Windows.Forms.Label lblMode;
        /// <summary>
        /// When checked, ShowRangeAndGoto shows the match count in del_Lbl or shows the not-found
        /// message; useFirstCell_Click and useDefRange_Click force it off or on.
        /// </summary>
        private System.Windows.Forms.CheckBox bUseFormulaCells;
        /// <summary>
        /// When checked, the matching cells are selected after the search.
        /// </summary>
        private System.Windows.Forms.CheckBox bGetRange;
        private System.Windows.Forms.Label lblType;
        /// <summary>
        /// Index 0 means maximum; any other index means minimum.
        /// </summary>
        private System.Windows.Forms.ComboBox cboType;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.RadioButton radOption1;
        private System.Windows.Forms.RadioButton radOption2;
        private System.Windows.Forms.RadioButton useDefRange;
        /// <summary>
        /// When checked, FindMaxOrMin stops at the first matching cell instead of collecting all
        /// ties.
        /// </summary>
        private System.Windows.Forms.RadioButton useFirstCell;
        private LANLAVAN.CustomControls.KRefEdit refRange;
        private System.Windows.Forms.Label lblTip;
        /// <summary>
        /// Shows the matched-cell count; the option handlers clear it, and clicking
        /// bUseFormulaCells on hides it.
        /// </summary>
        private System.Windows.Forms.Label del_Lbl;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FrmMaxMinGoto()
		{
			this.InitializeComponent();
		}

        //事件处理方法
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void defaultCan_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void useFirstCell_Click(object sender, EventArgs e)
        {
            // First-cell mode unchecks and locks the count option, so ShowRangeAndGoto shows
            // neither a count nor a not-found message in this mode.
            if (useFirstCell.Checked)
            {
                bUseFormulaCells.Enabled = false;
                bUseFormulaCells.Checked = false;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void useDefRange_Click(object sender, EventArgs e)
        {
            // Re-enables and re-checks the option that useFirstCell_Click turned off.
            if (useDefRange.Checked)
            {
                bUseFormulaCells.Enabled = true;
                bUseFormulaCells.Checked = true;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FrmMaxMinGoto_Load(object sender, EventArgs e)
        {
            // 默认在选区中查找；只选了一个单元格时在已用区域中查找
            Range selection = g_xlApp.Selection as Range;
            if (selection != null)
            {
                // Example: clicking a single cell gives Cells.Count 1, so the search covers that
                // sheet's UsedRange instead of one cell; a multi-cell selection is used as it is.
                // When Selection is not a Range, the box keeps its default.
                refRange.SelectRange = selection.Cells.Count > 1 ? selection : selection.Worksheet.UsedRange;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnOK_Click(object sender, EventArgs e)
        {
            Range area = refRange.SelectRange;
            // With no range chosen, warn and keep the dialog open so a range can be picked.
            if (area == null)
            {
                MessageBoxExt.Show("请选择查找区域！", this);
                return;
            }
            // A null result from FindMaxOrMin takes the not-found branch with this message.
            ShowRangeAndGoto(FindMaxOrMin(area), "区域中没有数值单元格");
        }

        /// <summary>
        /// 区域中值最大（cboType 为“最小值”时最小）的数值单元格：radOption1 只看数值常量，radOption2 也看结果为数值的公式；
        /// useFirstCell 时只返回第一个。没有数值单元格时返回 null。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Range FindMaxOrMin(Range area)
        {
            // bHasNumberConstant is checked first because SpecialCells raises an error when no
            // cell matches; SpecialCells is called again here because the check returns only a
            // bool.
            Range cells = bHasNumberConstant(area) ? area.SpecialCells(XlCellType.xlCellTypeConstants, XlSpecialCellsValue.xlNumbers) : null;
            if (radOption2.Checked && bHasNumberFormula(area))
            {
                Range formulas = area.Cells.SpecialCells(XlCellType.xlCellTypeFormulas, XlSpecialCellsValue.xlNumbers);
                // When both kinds exist they are merged with Union so one scan covers constants
                // and formula results.
                cells = cells == null ? formulas : g_xlApp.Union(cells, formulas);
            }
            if (cells == null)
            {
                return null;
            }

            bool isMax = cboType.SelectedIndex == 0;
            // Seeding with the opposite extreme means the first value always replaces it;
            // double.MinValue is the most negative finite double.
            double target = isMax ? double.MinValue : double.MaxValue;
            // Example: values 3, 7 and 7 with maximum selected leave target at 7.
            foreach (Range cell in cells.Cells)
            {
                double value = Convert.ToDouble(cell.Value2);
                target = isMax ? Math.Max(target, value) : Math.Min(target, value);
            }

            Range result = null;
            foreach (Range cell in cells.Cells)
            {
                if (Convert.ToDouble(cell.Value2) == target)
                {
                    result = result == null ? cell : g_xlApp.Union(result, cell);
                    if (useFirstCell.Checked)
                    {
                        break;
                    }
                }
            }
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowRangeAndGoto(Range rngmm, string description)
        {
            // Makes a user interrupt (Esc or Ctrl+Break) reach the code as a trappable error
            // instead of halting it.
            g_xlApp.EnableCancelKey = XlEnableCancelKey.xlErrorHandler;

            if (rngmm != null)
            {
                if (bUseFormulaCells.Checked)
                {
                    // The count replaces the passed message, which is only used when nothing was
                    // found.
                    description = string.Format(LANLAVAN.Language.WinFormHelper.GetValue("公式单元格个数:{0}"), rngmm.Cells.Count);
                    del_Lbl.Visible = true;
                    del_Lbl.Text = description;
                }

                if (bGetRange.Checked && rngmm != null)
                {
                    rngmm.Select();
                }
            }
            else
            {
                // With nothing found the message appears only while the count option is on, so
                // first-cell mode reports nothing.
                if (bUseFormulaCells.Checked && !string.IsNullOrEmpty(description))
                {
                    MessageBoxExt.Show(description, this);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool bHasNumberConstant(Range rngA)
        {
            Range rngM = default(Range);
            try
            {
                // A match means at least one numeric constant exists. SpecialCells raises an error
                // instead of returning an empty range when nothing matches, and the catch turns
                // that, and any other failure, into false.
                rngM = rngA.SpecialCells(XlCellType.xlCellTypeConstants, XlSpecialCellsValue.xlNumbers);
                if (rngM != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool bHasNumberFormula(Range rngA)
        {
            Range rngM = default(Range);
            try
            {
                // Same test as bHasNumberConstant but for formulas whose result is a number;
                // formulas with text, error or logical results don't count.
                rngM = rngA.Cells.SpecialCells(XlCellType.xlCellTypeFormulas, XlSpecialCellsValue.xlNumbers);
                if (rngM != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void useFormulaCells_Click(object sender, EventArgs e)
        {
            // Hides a count from an earlier search while the option is being turned on.
            if (bUseFormulaCells.Checked)
            {
                del_Lbl.Visible = false;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void radForConstValueLastCells_CheckedChanged(object sender, EventArgs e)
        {
            // Each option handler here clears the count text so a count from an earlier search
            // isn't left showing after a setting changes.
            del_Lbl.Text = string.Empty;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void radForConstValueFirstCell_CheckedChanged(object sender, EventArgs e)
        {
            del_Lbl.Text = string.Empty;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void radusedDefCells_CheckedChanged(object sender, EventArgs e)
        {
            del_Lbl.Text = string.Empty;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void radFirstAllCells_CheckedChanged(object sender, EventArgs e)
        {
            del_Lbl.Text = string.Empty;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose call, not from the
            // finalizer; the base form releases the rest.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
