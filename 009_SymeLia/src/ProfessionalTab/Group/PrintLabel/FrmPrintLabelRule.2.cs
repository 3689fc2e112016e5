/*
 * Lets the user pick a cell of the label template and say what is printed there: a plain field, a
 * picture, a barcode, a QR code built from several fields, or a page-count text. On load, every
 * field-type group is stacked in one place and the drop-downs are filled from Fields. If
 * OutputRule is given, the editor is filled from it and locked to its existing cell. Changing
 * cbxFieldType shows only the matching group. btnOK_Click stores the chosen cell's 1-based
 * position in CurrentPos when Status is ModifyRule, then sets IsOk. GetCurrentRule turns the
 * visible inputs into a Functions.PrintLabel.OutputRule.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SymeLia.Common;

namespace SymeLia.ProfessionalTab.Group.PrintLabel
{
    public partial class FrmPrintLabelRule : LANLAVAN.Dlg.FrmBase
    {
      
        public FrmPrintLabelRule()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Moves the group onto grpQrCode's spot and hides it. The groups sit apart in the designer
        /// but share one place at run time, and cbxFieldType_SelectedIndexChanged shows one at a
        /// time.
        /// </summary>
        private void SetVisibleFalse(GroupBox groupBox)
        {
            groupBox.Top = grpQrCode.Top;
            groupBox.Left = grpQrCode.Left;
            groupBox.Visible = false;
        }

        /// <summary>
        /// Runs in two modes: with OutputRule null the form opens with no type selected and every
        /// group hidden; otherwise it is filled from that rule.
        /// </summary>
        private void FrmAddPrintLabelRule_Load(object sender, EventArgs e)
        {
            SetVisibleFalse(grpBarCode);
            SetVisibleFalse(grpCommon);
            SetVisibleFalse(grpTotal);
            grpQrCode.Visible = false;
            
            // The same Fields list fills all four pickers, so each rule type offers the same field
            // names.
            cbxCommonField.Items.Clear();
            foreach (string str in Fields)
            {
                cbxCommonField.Items.Add(str);
            }

            cbxBarCodeField.Items.Clear();
            foreach (string str in Fields)
            {
                cbxBarCodeField.Items.Add(str);
            }

            cbxFields4Total.Items.Clear();
            foreach (string str in Fields)
            {
                cbxFields4Total.Items.Add(str);
            }

            lstSource.Items.Clear();
            lstTarget.Items.Clear();
            foreach (string str in Fields)
            {
                lstSource.Items.Add(str);
            }

            // Everything below fills the form from an existing rule.
            if (OutputRule == null)
                return;

            var o = OutputRule.OutputRuleType;
            refEdit.SelectRange = GetOldRange();
            refEdit.Enabled = false;
            // The drop-down index matches the enum's integer value for the first four types;
            // TotalDetailsRule is mapped to index 4 explicitly. Setting the index fires
            // cbxFieldType_SelectedIndexChanged, which shows the matching group for the barcode,
            // QR and total branches below.
            cbxFieldType.SelectedIndex = o == Functions.PrintLabel.OutputRuleType.TotalDetailsRule ? 4 : (int)OutputRule.OutputRuleType;
            if (o == Functions.PrintLabel.OutputRuleType.CommonRule
                || o == Functions.PrintLabel.OutputRuleType.PictureRule)
            {
                grpBarCode.Visible = false;
                grpQrCode.Visible = false;
                grpTotal.Visible = false;
                grpCommon.Visible = true;
                // SelectedItem only takes effect if the stored name is among the Fields just
                // added; otherwise the selection stays empty.
                cbxCommonField.SelectedItem = OutputRule.OuputRule.OutputFieldName;
            }
            else if (o == Functions.PrintLabel.OutputRuleType.BarCodeRule)
            {
                var r = ((Functions.PrintLabel.BarCodeOutputRule)OutputRule.OuputRule);
                cbxBarCodeField.SelectedItem = r.OutputFieldName;
                // The barcode type is matched by its enum name, which must equal one of the
                // cbxBarCodeType items.
                cbxBarCodeType.SelectedItem = r.BarcodeFormat.ToString();
            }
            else if (o == Functions.PrintLabel.OutputRuleType.QrCodeRule)
            {
                var r = ((Functions.PrintLabel.QrCodeOutputRule)OutputRule.OuputRule);
                foreach (var str in r.Fields)
                {
                    lstTarget.Items.Add(str);
                }
                // cbxInterval is a DropDownList, so this Text only sticks if it matches one of its
                // items.
                cbxInterval.Text = r.IntervalSpace;
            }
            else if (o == Functions.PrintLabel.OutputRuleType.TotalDetailsRule)
            {
                var r = ((Functions.PrintLabel.TotalDetailsInputputRule)OutputRule.OuputRule);
                cbxFields4Total.SelectedItem = r.OutputFieldName;
                cbxSpec4Total.Text = r.SeparatorString;
                ckxTotalInfront.Checked = r.TotalNumberInFront;
            }
        }

        /// <summary>
        /// Walks the template range's cells in order and counts from 1. For example, CurrentPos 3
        /// returns the third cell. If CurrentPos is 0, negative or past the last cell, it throws.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Range GetOldRange()
        {
            int pos = 0;
            foreach (Microsoft.Office.Interop.Excel.Range range in this.TemplateSelectRange.Cells)
            {
                if (++pos == CurrentPos)
                {
                    return range;
                }
            }
            throw new Exception("GetOldRange! " + CurrentPos.ToString());
        }

        /// <summary>
        /// Indexes 0 and 1 (plain text and picture) share grpCommon, since both need only one field
        /// name; 2 is barcode, 3 is QR, 4 is the page-count group.
        /// </summary>
        private void cbxFieldType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbxFieldType.SelectedIndex == 0
                || cbxFieldType.SelectedIndex == 1)
            {
                grpCommon.Visible = true;
                grpBarCode.Visible = false;
                grpQrCode.Visible = false;
                grpTotal.Visible = false;
            }
            else if (cbxFieldType.SelectedIndex == 2)
            {
                grpCommon.Visible = false;
                grpBarCode.Visible = true;
                grpQrCode.Visible = false;
                grpTotal.Visible = false;
            }
            else if (cbxFieldType.SelectedIndex == 3)
            {
                grpCommon.Visible = false;
                grpBarCode.Visible = false;
                grpTotal.Visible = false;
                grpQrCode.Visible = true;
            }
            else if (cbxFieldType.SelectedIndex == 4)
            {
                grpCommon.Visible = false;
                grpBarCode.Visible = false;
                grpQrCode.Visible = false;
                grpTotal.Visible = true;
            }
        }

        /// <summary>
        /// Only in ModifyRule mode, the first cell of the picked range is located inside
        /// TemplateSelectRange. Cells are matched by A1 address, and its 1-based position is
        /// written back to CurrentPos, the value GetOldRange reads.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (Status == Functions.PrintLabel.FrmPrintLabelRuleStatus.ModifyRule)
            {
                Microsoft.Office.Interop.Excel.Range selected = null;
                foreach (var r in refEdit.SelectRange.Cells)
                {
                    selected = (Microsoft.Office.Interop.Excel.Range)r;
                    break;
                }
                int pos = 0;
                foreach (Microsoft.Office.Interop.Excel.Range range in this.TemplateSelectRange.Cells)
                {
                    ++pos;
                    // The comparison is on address text, not object identity, because each COM
                    // Range from the enumeration is a separate object.
                    if (range.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing)
                        == selected.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing))
                    {
                        break;
                    }
                }
                this.CurrentPos = pos;
            } 
            IsOk = true;
            this.Close();
        }

        /// <summary>
        /// Returns true when nothing is chosen, after showing the "field name cannot be empty"
        /// message, so callers can simply return null.
        /// </summary>
        private Boolean SelectItemIsNull(Object item)
        {
            Boolean r = item == null;
            if (item == null)
            {
                SymeLia.Common.MessageBoxExt.Show("字段名不能为空！", null);
            }
            return r;
        }

        /// <summary>
        /// 根据选中的类别得出输出项，如果出现错误则返回 null
        /// </summary>
        /// <returns></returns>
        public Functions.PrintLabel.OutputRule GetCurrentRule()
        {
            // If no type is selected, no branch runs and this default rule is returned rather than
            // null.
            var ruleProperty = new Functions.PrintLabel.OutputRule();

            if (cbxFieldType.SelectedIndex == 0)
            {
                if (SelectItemIsNull(cbxCommonField.SelectedItem))
                    return null;
                ruleProperty.OutputRuleType = Functions.PrintLabel.OutputRuleType.CommonRule;
                ruleProperty.OuputRule = new Functions.PrintLabel.CommonInputOuputRule()
                {
                    OutputFieldName = cbxCommonField.SelectedItem.ToString(),
                };
            }
            else if (cbxFieldType.SelectedIndex == 1)
            {
                if (SelectItemIsNull(cbxCommonField.SelectedItem))
                    return null;
                ruleProperty.OutputRuleType = Functions.PrintLabel.OutputRuleType.PictureRule;
                ruleProperty.OuputRule = new Functions.PrintLabel.PictureOutputRule()
                {
                    OutputFieldName = cbxCommonField.SelectedItem.ToString(),
                };
            }
            else if (cbxFieldType.SelectedIndex == 2)
            {
                if (SelectItemIsNull(cbxBarCodeField.SelectedItem))
                    return null;
                if (SelectItemIsNull(cbxBarCodeType.SelectedItem))
                    return null;
                ruleProperty.OutputRuleType = Functions.PrintLabel.OutputRuleType.BarCodeRule;
                ruleProperty.OuputRule = new Functions.PrintLabel.BarCodeOutputRule()
                {
                    OutputFieldName = cbxBarCodeField.SelectedItem.ToString(),
                    BarcodeFormat = (ZXing.BarcodeFormat)Enum.Parse(typeof(ZXing.BarcodeFormat), cbxBarCodeType.SelectedItem.ToString())
                };
            }
            else if (cbxFieldType.SelectedIndex == 3)
            {
                if (lstTarget.Items.Count == 0)
                {
                    SymeLia.Common.MessageBoxExt.Show("选中的二维码的列名不能为空！", null);
                    return null;
                }
                ruleProperty.OutputRuleType = Functions.PrintLabel.OutputRuleType.QrCodeRule;
                List<String> fields = new List<string>();
                // Field order in lstTarget is kept, so the QR text joins fields in the order they
                // were added.
                foreach (var str in lstTarget.Items)
                {
                    fields.Add(str.ToString());
                }
                ruleProperty.OuputRule = new Functions.PrintLabel.QrCodeOutputRule()
                {
                    Fields = fields,
                    IntervalSpace = cbxInterval.Text.Trim(),
                    IsQrCustom = false,
                };
            }
            else if (cbxFieldType.SelectedIndex == 4)
            {
                if (SelectItemIsNull(cbxFields4Total.SelectedItem))
                    return null;
                ruleProperty.OutputRuleType = Functions.PrintLabel.OutputRuleType.TotalDetailsRule;
                ruleProperty.OuputRule = new Functions.PrintLabel.TotalDetailsInputputRule
                {
                    OutputFieldName = cbxFields4Total.SelectedItem.ToString(),
                    SeparatorString = cbxSpec4Total.Text,
                    TotalNumberInFront = ckxTotalInfront.Checked
                };
            }
            return ruleProperty;
        }

        /// <summary>
        /// Copies rather than moves the selected field. The source list keeps it, and adding it
        /// twice puts it in the QR field list twice.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (lstSource.SelectedItem == null)
                return;
            lstTarget.Items.Add(lstSource.SelectedItem);
        }

        private void btnSubtract_Click(object sender, EventArgs e)
        {
            // Removes the selected entry from the target list only. The source list is not
            // touched.
            lstTarget.Items.Remove(lstTarget.SelectedItem);
        }
    }
}
