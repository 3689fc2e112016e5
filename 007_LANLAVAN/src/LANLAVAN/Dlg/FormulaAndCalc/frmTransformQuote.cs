/*
 * Rewrites the cell references in the formulas of a chosen range to one absolute/relative style.
 * Load fills the range box with the selection. OK checks the range, limits it to the sheet's used
 * area and rewrites each formula cell through ConvertReference, all between
 * RunExcelApiActionsStart and RunExcelApiActionsEnd, then closes. ConvertReference works on text
 * only, applying the shared s_reference regex to the parts of a formula outside string literals.
 */
#region Using directives

using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.KExtensions;

#endregion

namespace LANLAVAN.Dlg.FormulaAndCalc
{
    public partial class FrmTransformQuote : FrmBase
    {
        private System.ComponentModel.IContainer components;
        private LANLAVAN.CustomControls.KRefEdit refRange;
        private Label lblRange;
        private Label lblDescription;
        private Label lblLine;
        private Label lblOption;
        private RadioButton radOption1;
        private RadioButton radOption2;
        private RadioButton radOption3;
        private RadioButton radOption4;
        private Button btnOK;
        private Button btnCancel;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FrmTransformQuote()
        {
            InitializeComponent();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 区域默认为当前选区
        /// </summary>
        private void FrmTransformQuote_Load(object sender, EventArgs e)
        {
            Range selection = Connect.ExcelApp.Selection as Range;
            if (selection != null)
            {
                this.refRange.SelectRange = selection;
            }
        }

        /// <summary>
        /// 把区域中各公式的 A1 引用改为所选的引用方式（选项 1–4 同 XlReferenceType：绝对、行绝对、列绝对、相对）
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Range range = this.refRange.SelectRange;
            if (range == null)
            {
                MessageBox.Show(this, "请选择有效的区域。", this.Text);
                return;
            }
            // When the application-state check fails, the dialog stays open and no formula is
            // changed.
            if (!KApplication.CurrentSatisfyCondition(true, true, false, false, true, false, false, true))
            {
                return;
            }
            // Any state other than options 1–3 checked falls back to mode 4.
            int mode = this.radOption1.Checked ? 1 : this.radOption2.Checked ? 2 : this.radOption3.Checked ? 3 : 4;
            // Intersecting with UsedRange keeps a whole-column selection from visiting every empty
            // row; Intersect gives null when the two don't overlap, which the check below handles.
            Range used = Connect.ExcelApp.Intersect(range, range.Worksheet.UsedRange);
            try
            {
                KApplication.RunExcelApiActionsStart();
                if (used != null)
                {
                    foreach (Range cell in used.Cells)
                    {
                        // HasFormula comes back as object, so Equals compares it without a cast.
                        if (true.Equals(cell.HasFormula))
                        {
                            cell.Formula = ConvertReference((string)cell.Formula, mode);
                        }
                    }
                }
            }
            finally
            {
                // The finally block pairs the end call with the start call even when a formula
                // write throws.
                KApplication.RunExcelApiActionsEnd();
            }
            this.Close();
        }

        /// <summary>
        /// 公式中（引号内的文字除外）的 A1 单元格引用改写为：1 $A$1，2 A$1，3 $A1，4 A1
        /// </summary>
        public static string ConvertReference(string formula, int mode)
        {
            // Splitting on the double quote puts text outside string literals at even indexes and
            // literal contents at odd ones, so only even parts are rewritten. Example, mode 2:
            // =SUM(A1,$B$2)&"C3" splits into =SUM(A1,$B$2)&, C3 and an empty part; the first
            // becomes =SUM(A$1,B$2)&, and the join gives =SUM(A$1,B$2)&"C3".
            string[] parts = formula.Split('"');
            for (int i = 0; i < parts.Length; i += 2)
            {
                parts[i] = s_reference.Replace(parts[i], m =>
                {
                    // Existing dollar signs (groups 1 and 3) are dropped and replaced by mode;
                    // group 2 is the column letters and group 4 the row digits.
                    string col = (mode == 1 || mode == 3 ? "$" : "") + m.Groups[2].Value;
                    string row = (mode == 1 || mode == 2 ? "$" : "") + m.Groups[4].Value;
                    return col + row;
                });
            }
            return string.Join("\"", parts);
        }

        /// <summary>
        /// Matches one to three letters then one to seven digits, each with an optional $. The
        /// lookbehind rejects a match inside a longer name or number, and the lookahead rejects one
        /// followed by a word character or '(', so a function name such as LOG10( is left alone.
        /// </summary>
        private static readonly Regex s_reference = new Regex(@"(?<![A-Za-z0-9_.$])(\$?)([A-Za-z]{1,3})(\$?)([0-9]{1,7})(?![A-Za-z0-9_(])");

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.refRange = new LANLAVAN.CustomControls.KRefEdit();
            this.lblRange = new Label();
            this.lblDescription = new Label();
            this.lblLine = new Label();
            this.lblOption = new Label();
            this.radOption1 = new RadioButton();
            this.radOption2 = new RadioButton();
            this.radOption3 = new RadioButton();
            this.radOption4 = new RadioButton();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // refRange
            // 
            this.refRange.Location = new Point(95, 43);
            this.refRange.Name = "refRange";
            this.refRange.Size = new Size(179, 22);
            this.refRange.TabIndex = 1;
            // 
            // lblRange
            // 
            this.lblRange.AutoSize = true;
            this.lblRange.Location = new Point(18, 48);
            this.lblRange.Name = "lblRange";
            this.lblRange.Size = new Size(71, 12);
            this.lblRange.TabIndex = 1;
            this.lblRange.Text = "区域：";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new Point(18, 23);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(185, 12);
            this.lblDescription.TabIndex = 1;
            this.lblDescription.Text = "转换区域中公式的单元格引用方式";
            // 
            // lblLine
            // 
            this.lblLine.BackColor = SystemColors.ButtonShadow;
            this.lblLine.Location = new Point(64, 96);
            this.lblLine.Name = "lblLine";
            this.lblLine.Size = new Size(210, 1);
            this.lblLine.TabIndex = 10;
            // 
            // lblOption
            // 
            this.lblOption.AutoSize = true;
            this.lblOption.Location = new Point(18, 90);
            this.lblOption.Name = "lblOption";
            this.lblOption.Size = new Size(53, 12);
            this.lblOption.TabIndex = 9;
            this.lblOption.Text = "转换为";
            // 
            // radOption1
            // 
            this.radOption1.AutoSize = true;
            this.radOption1.Checked = true;
            this.radOption1.Location = new Point(47, 117);
            this.radOption1.Name = "radOption1";
            this.radOption1.Size = new Size(149, 16);
            this.radOption1.TabIndex = 2;
            this.radOption1.TabStop = true;
            this.radOption1.Text = "绝对引用（$A$1）";
            this.radOption1.UseVisualStyleBackColor = true;
            // 
            // radOption2
            // 
            this.radOption2.AutoSize = true;
            this.radOption2.Location = new Point(47, 152);
            this.radOption2.Name = "radOption2";
            this.radOption2.Size = new Size(137, 16);
            this.radOption2.TabIndex = 3;
            this.radOption2.Text = "行绝对列相对（A$1）";
            this.radOption2.UseVisualStyleBackColor = true;
            // 
            // radOption3
            // 
            this.radOption3.AutoSize = true;
            this.radOption3.Location = new Point(47, 187);
            this.radOption3.Name = "radOption3";
            this.radOption3.Size = new Size(143, 16);
            this.radOption3.TabIndex = 4;
            this.radOption3.Text = "行相对列绝对（$A1）";
            this.radOption3.UseVisualStyleBackColor = true;
            // 
            // radOption4
            // 
            this.radOption4.AutoSize = true;
            this.radOption4.Location = new Point(47, 222);
            this.radOption4.Name = "radOption4";
            this.radOption4.Size = new Size(143, 16);
            this.radOption4.TabIndex = 5;
            this.radOption4.Text = "相对引用（A1）";
            this.radOption4.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(20, 265);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(199, 265);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.cancel_Click);
            // 
            // FrmTransformQuote
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(302, 309);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.radOption4);
            this.Controls.Add(this.radOption3);
            this.Controls.Add(this.radOption2);
            this.Controls.Add(this.radOption1);
            this.Controls.Add(this.lblLine);
            this.Controls.Add(this.lblOption);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblRange);
            this.Controls.Add(this.refRange);
            this.Name = "FrmTransformQuote";
            this.Text = "转换引用";
            this.Load += new EventHandler(this.FrmTransformQuote_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
