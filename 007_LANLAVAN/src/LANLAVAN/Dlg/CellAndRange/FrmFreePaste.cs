/*
 * Shows a paste-special dialog and replays the current Excel clipboard onto the selected range.
 * The load handler sets up the panels, and two radio buttons then switch which panel is shown in
 * the same spot. In "选择粘贴内容" mode the checkboxes build a list of paste types. In "粘贴方式" mode the
 * selected option gives a single type. The OK handler then calls PasteSpecial once per type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmFreePaste : FrmBase
    {
        /// <summary>
        /// Names of the six pnlFormat checkboxes. They must match control names exactly, because
        /// they are used as keys into pnlFormat.Controls.
        /// </summary>
        private string[] allItemNames;

        public FrmFreePaste()
        {
            this.InitializeComponent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Form_FreePaste_Load(object sender, EventArgs e)
        {
            // If this check fails, the method returns early and allItemNames stays null, which
            // rdoChooseAll_CheckedChanged tolerates.
            if (!SymeLia.Common.KExtensions.KApplication.CurrentSatisfyCondition(true, true, true, true, true, true, true, null))
                return;

            this.pnlFormat.Visible = true;
            this.pnlFilter.Visible = false;

            // The designer places pnlFilter to the right of the client area, so it is moved onto
            // pnlFormat's position and the two panels swap visibility in place.
            this.pnlFilter.Top = this.pnlFormat.Top;
            this.pnlFilter.Left = this.pnlFormat.Left;
            this.allItemNames = new string[] { "chkValueFilter", "chkFormulaFilter","chkFontFilter", "chkBackgroundFilter",
                "chkWithValidation","chkWithComment"};
        }

        /// <summary>
        /// 把复制的单元格按选定的内容粘贴到选区：
        /// “选择粘贴内容”时依次粘贴数值/公式、格式（字体、背景）、有效性、批注；“粘贴方式”时按所选方式粘贴一次
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Range target = SymeLia.Common.Connect.ExcelApp.Selection as Range;
            // A CutCopyMode of 0 means nothing is on Excel's copy clipboard, so there is nothing
            // to paste.
            if (target == null || SymeLia.Common.Connect.ExcelApp.CutCopyMode == 0)
            {
                MessageBox.Show(this, "请先复制要粘贴的单元格，再选中目标区域。", this.Text);
                return;
            }

            List<XlPasteType> pastes = new List<XlPasteType>();
            if (this.rdoChooseAll.Checked)
            {
                // Formulas take precedence, so values are pasted only when formulas are unchecked.
                // With the default state (all boxes checked), the list is formulas, formats,
                // validation and comments: four pastes.
                if (this.chkFormulaFilter.Checked)
                {
                    pastes.Add((XlPasteType)(-4123)); // xlPasteFormulas（含常量）
                }
                else if (this.chkValueFilter.Checked)
                {
                    pastes.Add(XlPasteType.xlPasteValues);
                }
                // Font and background both map to one formats paste, so either box pastes all
                // formatting.
                if (this.chkFontFilter.Checked || this.chkBackgroundFilter.Checked)
                {
                    pastes.Add(XlPasteType.xlPasteFormats);
                }
                if (this.chkWithValidation.Checked)
                {
                    pastes.Add((XlPasteType)6); // xlPasteValidation
                }
                if (this.chkWithComment.Checked)
                {
                    pastes.Add((XlPasteType)(-4144)); // xlPasteComments
                }
            }
            else
            {
                // Falls through to paste all when only rdoOption1 is checked.
                pastes.Add(this.rdoOption2.Checked ? XlPasteType.xlPasteValuesAndNumberFormats
                    : this.rdoOption3.Checked ? (XlPasteType)11 // xlPasteFormulasAndNumberFormats
                    : this.rdoOption4.Checked ? (XlPasteType)7 // xlPasteAllExceptBorders
                    : this.rdoOption5.Checked ? XlPasteType.xlPasteColumnWidths
                    : this.rdoOption6.Checked ? XlPasteType.xlPasteFormats
                    : XlPasteType.xlPasteAll);
            }

            try
            {
                // The finally block guarantees the matching end call runs even if a PasteSpecial
                // throws.
                SymeLia.Common.KExtensions.KApplication.RunExcelApiActionsStart();
                foreach (XlPasteType paste in pastes)
                {
                    // chkClear.Checked is passed as SkipBlanks, and Transpose is always false.
                    target.PasteSpecial(paste, XlPasteSpecialOperation.xlPasteSpecialOperationNone, this.chkClear.Checked, false);
                }
            }
            finally
            {
                SymeLia.Common.KExtensions.KApplication.RunExcelApiActionsEnd();
            }
            this.Close();
        }

        private void rdoChooseAll_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdoChooseAll.Checked)
            {
                this.pnlFormat.Visible = true;
                this.pnlFilter.Visible = false;

                // Leaving "粘贴方式" resets every content checkbox to checked.
                foreach (string itemName in this.allItemNames ?? new string[0])
                {
                    ((CheckBox)this.pnlFormat.Controls[itemName]).Checked = true;                    
                }
            }
        }

        private void rdoFormat_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdoFormat.Checked)
            {                
                this.pnlFormat.Visible = false;
                this.pnlFilter.Visible = true;
            }

        }

        private void chkClear_CheckedChanged(object sender, EventArgs e)
        {
            // This reads chkValueFilter, not chkClear, to decide the comment checkbox state.
            if (this.chkValueFilter.Checked)
            {
                this.chkWithComment.Enabled = true;
                this.chkWithValidation.Checked = false;
            }
            else
            {
                if (!this.chkWithValidation.Checked)
                {
                    this.chkWithComment.Enabled = false;
                    this.chkWithComment.Checked = false;
                }
            }
        }

        private void chkWithValidation_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkWithValidation.Checked)
            {
                this.chkWithComment.Enabled = true;
                // Setting chkClear here raises chkClear_CheckedChanged. If chkValueFilter is
                // checked, that handler unchecks validation, which re-enters this method through
                // the else branch.
                this.chkClear.Checked = true;
            }
            else
            {
                if (this.chkClear.Checked)
                {
                    this.chkWithComment.Enabled = false;
                    this.chkWithComment.Checked = false;
                }
            }
        }
    }
}
