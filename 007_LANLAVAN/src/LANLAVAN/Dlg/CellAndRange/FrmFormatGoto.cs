/*
 * Implements a dialog that selects, in a chosen range, every cell whose chosen format properties
 * match those of a sample cell. Picking a sample stores its top-left cell and rewrites the check
 * box captions to show that cell's current values. On OK, each cell of the search range is
 * compared with the sample on the checked properties only, and the matches are joined with Union
 * and selected. Most check boxes are reached by name through a recursive search of the control
 * tree. The propagateSelectAll flag lets the "all" box and the individual boxes update each other
 * without the change bouncing back.
 */
using LANLAVAN;
using LANLAVAN.CustomControls;
using LANLAVAN.Melretro.KLocalhost;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmFormatGoto : FrmBase
    {
        private System.ComponentModel.IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private CheckBox chkAll;
        private GroupBox grpNumberFormat;
        private CheckBox chkStyle;
        private CheckBox chkNumberFormat;
        private GroupBox grpAlignment;
        private CheckBox chkVerticalAlignment;
        private CheckBox chkHorizontalAlignment;
        private GroupBox grpFill;
        private CheckBox chkFill;
        private GroupBox grpFont;
        private CheckBox chkFontName;
        private CheckBox chkFontSize;
        private GroupBox grpOther;
        private CheckBox chkOther1;
        private CheckBox chkOther2;
        private Button btnOk;
        private Button btnCancel;
        private CheckBox chkFontColor;
        private CheckBox chkFontStyle;
        private CheckBox chkOther3;
        private KRefEdit refSample;
        private KRefEdit refRange;
        private Label lblHint;
        /// <summary>
        /// When false, chkAll_CheckedChanged leaves the individual boxes alone. It starts false, so
        /// the first change of chkAll before any UpdateSelectAll call does not propagate, and the
        /// handler then sets it to true.
        /// </summary>
        private bool propagateSelectAll;
        /// <summary>
        /// Top-left cell of the sample selection; null until a sample is picked, which blocks OK.
        /// </summary>
        private Excel.Range sampleCell;
        /// <summary>
        /// Read from refRange only when OK is pressed, so the picker's value at that moment is
        /// used.
        /// </summary>
        private Excel.Range searchRange;
        /// <summary>
        /// Maps the integer value of an XlHAlign member to its localized caption; filled on Load
        /// and read by ShowSampleFormat.
        /// </summary>
        private Dictionary<int, string> horizontalAlignmentNames;
        private Dictionary<int, string> verticalAlignmentNames;

        /// <summary>
        /// Follows the designer pattern: container components are released only on an explicit
        /// dispose, then the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public FrmFormatGoto()
        {
            // The dictionaries are created before InitializeComponent so they exist before any
            // designer-wired handler can run.
            horizontalAlignmentNames = new Dictionary<int, string>();
            verticalAlignmentNames = new Dictionary<int, string>();
            InitializeComponent();
        }

        /// <summary>
        /// Routes Click from these ten boxes to FormatCheckBox_Click so the "all" box is
        /// re-evaluated after each change.
        /// </summary>
        private void BindCheckBoxEvents()
        {
            this.chkOther3.Click += new System.EventHandler(this.FormatCheckBox_Click);
            this.chkHorizontalAlignment.Click += new System.EventHandler(this.FormatCheckBox_Click);
            this.chkFontSize.Click += new System.EventHandler(this.FormatCheckBox_Click);
            this.chkFontName.Click += new System.EventHandler(this.FormatCheckBox_Click);
            this.chkFontColor.Click += new System.EventHandler(this.FormatCheckBox_Click);
            this.chkFontStyle.Click += new System.EventHandler(this.FormatCheckBox_Click);
            this.chkFill.Click += new System.EventHandler(this.FormatCheckBox_Click);
            this.chkVerticalAlignment.Click += new System.EventHandler(this.FormatCheckBox_Click);
            this.chkStyle.Click += new System.EventHandler(this.FormatCheckBox_Click);
            this.chkNumberFormat.Click += new System.EventHandler(this.FormatCheckBox_Click);
        }

        private void FormatCheckBox_Click(object sender, EventArgs e)
        {
            // Only a newly checked box hides the hint; UpdateSelectAll is called in both cases.
            if ((((CheckBox)(sender))).Checked)
            {
                this.lblHint.Visible = false;
            }

            this.UpdateSelectAll();
        }

        private void ShowSampleFormat()
        {
            // With xlErrorHandler, a user interrupt in Excel surfaces as a trappable error instead
            // of stopping the interop calls below.
            g_xlApp.EnableCancelKey = Excel.XlEnableCancelKey.xlErrorHandler;

            // Each caption is a localized label joined to the sample's current value, so the user
            // sees what will be matched.
            this.chkNumberFormat.Text = string.Format(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(43010), LANLAVAN.Language.WinFormHelper.GetValue(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(43030)), this.sampleCell.NumberFormatLocal);
            this.chkStyle.Text = LANLAVAN.Language.WinFormHelper.GetValue(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(43046)) + eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(43060) + (((Excel.Style)(this.sampleCell.Style))).NameLocal;
            // The alignment is cast to int and looked up in the dictionary, so its value must be
            // one of the keys added by FillHorizontalAlignmentNames.
            this.chkHorizontalAlignment.Text = horizontalAlignmentNames[((int)(this.sampleCell.HorizontalAlignment))];
            this.chkVerticalAlignment.Text = verticalAlignmentNames[((int)(this.sampleCell.VerticalAlignment))];
            this.chkFontSize.Text = (LANLAVAN.Language.WinFormHelper.GetValue(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(43068)) + eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(43060)) + this.sampleCell.Font.Size;
            this.chkFontName.Text = (LANLAVAN.Language.WinFormHelper.GetValue(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(43090)) + eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(43060)) + this.sampleCell.Font.Name;
            this.chkFontStyle.Text = (LANLAVAN.Language.WinFormHelper.GetValue(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(43112)) + eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(43060)) + this.sampleCell.Font.FontStyle;
            this.chkFontColor.Text = (LANLAVAN.Language.WinFormHelper.GetValue(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(43144)) + eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(43060)) + this.sampleCell.Font.Color;
		}

        /// <summary>
        /// The dictionaries are filled first because ShowSampleFormat indexes them as soon as a
        /// sample is shown.
        /// </summary>
        private void FrmFormatGoto_Load(object sender, EventArgs e)
        {
            FillHorizontalAlignmentNames();
            FillVerticalAlignmentNames();
            // 默认以活动单元格为样本，在已用区域中查找
            Excel.Range activeCell = g_xlApp.ActiveCell;
            // With no active cell both pickers stay empty, and OK then shows the missing-selection
            // message.
            if (activeCell != null)
            {
                refRange.SelectRange = activeCell.Worksheet.UsedRange;
                refSample.SelectRange = activeCell;
            }
        }

        private void refSample_RegionChange(object sender, EventArgs e)
        {
            Excel.Range sample = refSample.SelectRange;
            if (sample != null)
            {
                // Only the first cell of the selection is used; for example, a sample of B2:D5
                // compares against B2 alone.
                this.sampleCell = (Excel.Range)sample.Cells[1, 1];
                ShowSampleFormat();
            }
        }

        /// <summary>
        /// 在查找区域中选中与样本单元格的所有勾选格式都相同的单元格
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.searchRange = refRange.SelectRange;
            if (this.sampleCell == null || this.searchRange == null)
            {
                MessageBoxExt.Show("请选择样本单元格和查找区域！", this);
                return;
            }

            Excel.Range found = null;
            // Every cell of the range is checked with its own interop reads, so the time grows
            // with the size of the range, such as the whole used range set on Load.
            foreach (Excel.Range cell in this.searchRange.Cells)
            {
                if (SameFormat(cell, this.sampleCell))
                {
                    // The first match starts the result, and later matches are merged with Union;
                    // for example, if A1 and A3 of A1:A3 match, found becomes A1 and then
                    // Union(A1, A3).
                    found = found == null ? cell : g_xlApp.Union(found, cell);
                }
            }
            if (found == null)
            {
                MessageBoxExt.Show("没有找到格式相同的单元格！", this);
                return;
            }
            // The dialog closes only after a successful selection; on both message paths it stays
            // open.
            found.Select();
            this.Close();
        }

        /// <summary>
        /// 勾选的每项格式上 cell 与 sample 相同（未勾选任何项时所有单元格都相同）
        /// </summary>
        private bool SameFormat(Excel.Range cell, Excel.Range sample)
        {
            // Each clause passes when its box is unchecked, so only checked properties are
            // compared. Values are compared with object.Equals on the boxed interop results; for
            // example, with only the font size box checked, font sizes of 11 and 11 match and 11
            // and 12 do not. Style is the one property compared through its local name.
            return (!chkNumberFormat.Checked || Equals(cell.NumberFormat, sample.NumberFormat))
                && (!chkStyle.Checked || ((Excel.Style)cell.Style).NameLocal == ((Excel.Style)sample.Style).NameLocal)
                && (!chkHorizontalAlignment.Checked || Equals(cell.HorizontalAlignment, sample.HorizontalAlignment))
                && (!chkVerticalAlignment.Checked || Equals(cell.VerticalAlignment, sample.VerticalAlignment))
                && (!chkFill.Checked || Equals(cell.Interior.Color, sample.Interior.Color))
                && (!chkFontName.Checked || Equals(cell.Font.Name, sample.Font.Name))
                && (!chkFontSize.Checked || Equals(cell.Font.Size, sample.Font.Size))
                && (!chkFontColor.Checked || Equals(cell.Font.Color, sample.Font.Color))
                && (!chkFontStyle.Checked || Equals(cell.Font.FontStyle, sample.Font.FontStyle))
                && (!chkOther1.Checked || Equals(cell.MergeCells, sample.MergeCells))
                && (!chkOther2.Checked || Equals(cell.Font.Underline, sample.Font.Underline))
                && (!chkOther3.Checked || Equals(cell.Font.Strikethrough, sample.Font.Strikethrough));
        }

        /// <summary>
        /// 在控件集合（含子控件）中按名称找控件，找不到时 currentControl 不变
        /// </summary>
        private void GetControl(Control.ControlCollection controls, string name, ref Control currentControl)
        {
            // Depth-first search: each control is checked, then its children, before the next
            // sibling.
            foreach (Control control in controls)
            {
                if (control.Name == name)
                {
                    currentControl = control;
                    return;
                }
                // The recursion writes through the same ref, so a non-null value means a match was
                // found deeper down and the search stops. Callers pass null so this test is only
                // true after a real match.
                GetControl(control.Controls, name, ref currentControl);
                if (currentControl != null)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Closes without selecting anything.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FillHorizontalAlignmentNames()
        {
            // Clearing first lets the method run again without Add throwing on duplicate keys.
            horizontalAlignmentNames.Clear();
            horizontalAlignmentNames.Add((int)Excel.XlHAlign.xlHAlignRight, LANLAVAN.Language.WinFormHelper.GetValue(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(43168)));
            horizontalAlignmentNames.Add((int)Excel.XlHAlign.xlHAlignLeft, LANLAVAN.Language.WinFormHelper.GetValue(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(43216)));
            horizontalAlignmentNames.Add((int)Excel.XlHAlign.xlHAlignJustify, LANLAVAN.Language.WinFormHelper.GetValue(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(43262)));
            horizontalAlignmentNames.Add((int)Excel.XlHAlign.xlHAlignDistributed, LANLAVAN.Language.WinFormHelper.GetValue(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(43314)));
            horizontalAlignmentNames.Add((int)Excel.XlHAlign.xlHAlignCenter, LANLAVAN.Language.WinFormHelper.GetValue(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(43374)));
            horizontalAlignmentNames.Add((int)Excel.XlHAlign.xlHAlignGeneral, LANLAVAN.Language.WinFormHelper.GetValue(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(43424)));
            horizontalAlignmentNames.Add((int)Excel.XlHAlign.xlHAlignFill, LANLAVAN.Language.WinFormHelper.GetValue(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(43476)));
            horizontalAlignmentNames.Add((int)Excel.XlHAlign.xlHAlignCenterAcrossSelection, LANLAVAN.Language.WinFormHelper.GetValue(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(43522)));
		}

		private void FillVerticalAlignmentNames()
        {
            // Only five vertical alignment values get captions here; ShowSampleFormat looks up the
            // sample's value among these keys.
            verticalAlignmentNames.Clear();
            verticalAlignmentNames.Add((int)Excel.XlVAlign.xlVAlignTop, LANLAVAN.Language.WinFormHelper.GetValue(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(43602)));
            verticalAlignmentNames.Add((int)Excel.XlVAlign.xlVAlignJustify, LANLAVAN.Language.WinFormHelper.GetValue(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(43646)));
            verticalAlignmentNames.Add((int)Excel.XlVAlign.xlVAlignDistributed, LANLAVAN.Language.WinFormHelper.GetValue(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(43698)));
            verticalAlignmentNames.Add((int)Excel.XlVAlign.xlVAlignCenter, LANLAVAN.Language.WinFormHelper.GetValue(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(43758)));
            verticalAlignmentNames.Add((int)Excel.XlVAlign.xlVAlignBottom, LANLAVAN.Language.WinFormHelper.GetValue(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(43808)));
		}

		private void ToggleAll_Click(object sender, EventArgs e)
        {
            // Flips the single check box whose name this key resolves to.
            ToggleCheckBox(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(35540));
        }

        /// <summary>
        /// Does nothing when no control has the name, or when the named box is disabled. A control
        /// found by the name is cast to CheckBox.
        /// </summary>
        private void ToggleCheckBox(string value)
        {
            Control currentControl = null;
            GetControl(this.Controls, value, ref currentControl);

            if(currentControl != null)
            {
                CheckBox cb = (CheckBox)currentControl;
                // Disabled boxes keep their state, so a toggle never changes a property the user
                // cannot edit.
                if(cb.Enabled)
                {
                    // Changing Checked in code raises CheckedChanged on that box but not Click, so
                    // FormatCheckBox_Click does not run from here.
                    cb.Checked = !cb.Checked;
                }
            }
        }

        private void UpdateSelectAll()
        {
            g_xlApp.EnableCancelKey = Excel.XlEnableCancelKey.xlErrorHandler;

            // Cleared so that setting chkAll.Checked below, which raises chkAll_CheckedChanged
            // when the value changes, does not push the value back onto the individual boxes.
            this.propagateSelectAll = false;
            Boolean b = true;

            // Names of the twelve boxes that "all" covers; chkAll_CheckedChanged keeps the same
            // list.
            List<string> il = new List<string>();
            il.Add(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42620));
            il.Add(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42346));
            il.Add(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42298));
            il.Add(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42192));
            il.Add(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42148));
            il.Add(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42102));
            il.Add(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42056));
            il.Add(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42490));
            il.Add(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42582));
            il.Add(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(17574));
            il.Add(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42394));
            il.Add(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(41772));

            // The first unchecked box settles the result, so chkAll ends up checked only when all
            // twelve are checked.
            foreach (var i in il)
            {
                Control currentControl = null;
                GetControl(this.Controls, i, ref currentControl);
                // Each listed name is expected to resolve to a CheckBox in the form's control
                // tree.
                if(((CheckBox)currentControl).Checked == false)
                {
                    b = false;
                    break;
                }
            }

            this.chkAll.Checked = b;
            // Restored so that a later user change to chkAll propagates again.
            this.propagateSelectAll = true;

            // The hint is hidden after any change to an individual box.
            this.lblHint.Visible = false;
        }

        private void chkAll_CheckedChanged(object sender, EventArgs e)
        {
            List<string> il = new List<string>();

            g_xlApp.EnableCancelKey = Excel.XlEnableCancelKey.xlErrorHandler;

            il.AddRange(new string[]{
                eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42620)
                , eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42346)
                , eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42298)
                , eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42192)
                , eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42148)
                , eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42102)
                , eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42056)
                , eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42490)
                , eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42582)
                , eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(17574)
                , eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42394)
                , eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(41772)
            });

            // False only while UpdateSelectAll is syncing chkAll, or before the first propagation;
            // in that case only the flag is reset.
            if (this.propagateSelectAll)
            {
                Boolean b = this.chkAll.Checked;
                foreach (var i in il)
                {
                    Control currentControl = null;
                    GetControl(this.Controls, i, ref currentControl);

                    // Unlike UpdateSelectAll, names that resolve to no control are skipped here.
                    if(currentControl != null)
                    {
                        ((CheckBox)currentControl).Checked = b;
                    }
                }
            }

            // Set on both paths, which ends the suppression that UpdateSelectAll started.
            this.propagateSelectAll = true;
        }

        /// <summary>
        /// The hint's visibility follows chkOther1 directly: it is shown while that box is checked
        /// and hidden otherwise.
        /// </summary>
        private void ShowHint_CheckedChanged(object sender, EventArgs e)
        {
            this.lblHint.Visible = this.chkOther1.Checked;
        }

        /// <summary>
        /// Each box in the group is flipped on its own; for example, if two of the three are
        /// checked, after a click only the third is.
        /// </summary>
        private void ToggleOtherGroup_Click(object sender, EventArgs e)
        {
            foreach(String f in new List<String>(){
                eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(17574)
                , eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42394)
                , eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(41772) }){
                ToggleCheckBox(f);
            }
        }

        /// <summary>
        /// The fill group holds a single box, so only that one is flipped.
        /// </summary>
        private void ToggleFillGroup_Click(object sender, EventArgs e)
        {
            ToggleCheckBox(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42490));
        }

        private void ToggleAlignmentGroup_Click(object sender, EventArgs e)
        {
            // The two alignment boxes are flipped independently, not set to a common state.
            foreach(String f in new List<String>(){
                eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42346)
                , eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42298) }){
                ToggleCheckBox(f);
            }
        }

        private void ToggleFontGroup_Click(object sender, EventArgs e)
        {
            // Each of the four font boxes is flipped separately, and disabled ones stay as they
            // are.
            foreach(String f in new List<String>(){
                eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42192)
                , eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42148)
                , eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42102)
                , eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42056) }){
                ToggleCheckBox(f);
            }
        }

        private void ToggleNumberGroup_Click(object sender, EventArgs e)
        {
            // Flips the two boxes of the number group, each by its own current state.
            foreach(String f in new List<String>(){
                eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42620)
                , eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(42582) }){
                ToggleCheckBox(f);
            }
        }

        /// <summary>
        /// Toggles the same box as ToggleAll_Click, through the mouse-click event.
        /// </summary>
        private void ToggleAll_MouseClick(object sender, MouseEventArgs e)
        {
            ToggleCheckBox(eFt30YwSFYNtqEDVJD.es1bfhmY2lVdDBEZ2O.PgkV0SyDJ4(35540));
        }
    }
}
