/*
 * Lets the user define or edit one data-mapping rule for a single cell of a label template. The
 * caller sets Status, TemplateSelectRange, Fields and, when editing, OutputRule and CurrentPos,
 * then shows the form. Load fills every field picker from Fields and, for an existing rule,
 * restores its cell, type and settings. The field-type combo switches which of four settings
 * panels is shown. btnOK_Click sets IsOk and, in Add mode, converts the chosen cell into
 * CurrentPos. GetCurrentRule then builds an OutputRule from the control values and returns null
 * after a message if a required choice is missing.
 */
using LANLAVAN.Dlg;
using LANLAVAN.Melretro.KLocalhost;
using SymeLia.Common;
using SymeLia.ProfessionalTab.Functions.PrintLabel;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZXing;

namespace SymeLia.ProfessionalTab.Group.PrintLabel
{
    public partial class FrmPrintLabelRule : FrmBase
    {
        public FrmPrintLabelRule()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 新建（Add）还是修改（Change）规则
        /// </summary>
        public Status Status { get; set; }

        /// <summary>
        /// 标签模板区域
        /// </summary>
        public Range TemplateSelectRange { get; set; }

        /// <summary>
        /// 数据源的字段名
        /// </summary>
        public List<string> Fields { get; set; }

        /// <summary>
        /// 修改时传入的规则（新建时为 null）
        /// </summary>
        public OutputRule OutputRule { get; set; }

        /// <summary>
        /// 规则所在单元格在模板区域中的序号（从 1 开始，按行）
        /// </summary>
        public int CurrentPos { get; set; }

        /// <summary>
        /// 按“确定”关闭
        /// </summary>
        public bool IsOk { get; private set; }

        private void SetVisibleFalse(System.Windows.Forms.GroupBox groupBox)
        {
            // Every settings panel is moved onto grpQrCode's spot so that whichever one is shown
            // appears in the same place inside the narrow client area, even though the designer
            // lays them out apart.
            groupBox.Top = grpQrCode.Top;
            groupBox.Left = grpQrCode.Left;
            groupBox.Visible = false;
        }

        private void FrmAddPrintLabelRule_Load(object sender, EventArgs e)
        {
            // All four panels start hidden; one becomes visible only when a field type is
            // selected.
            SetVisibleFalse(grpBarCode);
            SetVisibleFalse(grpCommon);
            SetVisibleFalse(grpTotal);
            grpQrCode.Visible = false;


            cbxCommonField.Items.Clear();
            // Fields is a precondition: a null list throws here. Every picker gets the same field
            // names, so a rule's stored field name can be matched by SelectedItem below.
            foreach (var item in Fields)
            {
                cbxCommonField.Items.Add(item);
            }

            cbxBarCodeField.Items.Clear();
            foreach (var item in Fields)
            {
                cbxBarCodeField.Items.Add(item);
            }

            cbxFields4Total.Items.Clear();
            foreach (var item in Fields)
            {
                cbxFields4Total.Items.Add(item);
            }


            // lstSource offers every field and lstTarget holds the ordered QR-code field list, so
            // the target is emptied before any stored rule refills it.
            lstSource.Items.Clear();
            lstTarget.Items.Clear();
            foreach (var item in Fields)
            {
                lstSource.Items.Add(item);
            }

            // In Add mode there is no rule to restore, so the form opens with nothing selected and
            // every panel hidden.
            if (OutputRule == null)
                return;

            #region 初始化生成规则
            var ouputRuleType = OutputRule.OutputRuleType;
            //初始化选择单元格范围引用
            refEdit.SelectRange = GetOldRange();
            // The cell of an existing rule is locked so an edit cannot move the rule to another
            // position.
            refEdit.Enabled = false;
            //初始化字段类型
            cbxFieldType.SelectedIndex = ouputRuleType == OutputRuleType.TotalDetailsRule ? 4 : (int)OutputRule.OutputRuleType;


            // Setting SelectedIndex above raises cbxFieldType_SelectedIndexChanged, which already
            // shows the matching panel; the explicit toggles here only repeat that for the common
            // and picture types. The index cast relies on the first four OutputRuleType values
            // lining up with combo items 0 to 3, while TotalDetailsRule is mapped to item 4.
            if (ouputRuleType == OutputRuleType.CommonRule || ouputRuleType == OutputRuleType.PictureRule)
            {
                grpBarCode.Visible = false;
                grpQrCode.Visible = false;
                grpTotal.Visible = false;
                grpCommon.Visible = true;

                cbxCommonField.SelectedItem = OutputRule.OuputRule.OutputFieldName;

            }
            else if (ouputRuleType == OutputRuleType.BarCodeRule)
            {
                BarCodeOutputRule barCodeOutputRule = (BarCodeOutputRule)OutputRule.OuputRule;
                cbxBarCodeField.SelectedItem = barCodeOutputRule.OutputFieldName;
                // The stored ZXing format's name matches an item string in cbxBarCodeType, which
                // is the reverse of the Enum.Parse in GetCurrentRule.
                cbxBarCodeType.SelectedItem = barCodeOutputRule.BarcodeFormat.ToString();

            }
            else if (ouputRuleType == OutputRuleType.QrCodeRule)
            {
                QrCodeOutputRule qrCodeOutputRule = (QrCodeOutputRule)OutputRule.OuputRule;
                foreach (var item in qrCodeOutputRule.Fields)
                {
                    // Restores the QR fields in their saved order, which is also the order
                    // GetCurrentRule reads them back.
                    lstTarget.Items.Add(item);
                }
                cbxInterval.Text = qrCodeOutputRule.IntervalSpace;
            }
            else if (ouputRuleType == OutputRuleType.TotalDetailsRule)
            {
                TotalDetailsInputputRule totalDetailsRule = (TotalDetailsInputputRule)OutputRule.OuputRule;
                cbxFields4Total.SelectedItem = totalDetailsRule.OutputFieldName;
                cbxSpec4Total.Text = totalDetailsRule.SeparatorString;
                ckxTotalInfront.Checked = totalDetailsRule.TotalNumberInFront;
            }
            #endregion

        }

        /// <summary>
        /// Walks the template's cells with a 1-based counter and returns the cell at CurrentPos.
        /// For a template of A1:B2 read row by row, positions 1 to 4 are A1, B1, A2 and B2, so
        /// CurrentPos 3 gives A2. A position below 1 or beyond the cell count reaches the throw.
        /// </summary>
        private Range GetOldRange()
        {
            int currentIndex = 0;
            foreach (Range range in TemplateSelectRange.Cells)
            {
                currentIndex++;
                if (currentIndex == CurrentPos)
                {
                    return range;
                }
            }

            throw new Exception("GetOldRange! " + CurrentPos.ToString());
        }

        /// <summary>
        /// Shows exactly one panel for each of the five indices. Index 0 (common) and index 1
        /// (picture) share grpCommon because both need only one field.
        /// </summary>
        private void cbxFieldType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbxFieldType.SelectedIndex == 0 || cbxFieldType.SelectedIndex == 1)
            {
                grpCommon.Visible = true;
                grpBarCode.Visible = false;
                grpQrCode.Visible = false;
                grpTotal.Visible = false;
                return;
            }

            if (cbxFieldType.SelectedIndex == 2)
            {
                grpCommon.Visible = false;
                grpBarCode.Visible = true;
                grpQrCode.Visible = false;
                grpTotal.Visible = false;
                return;

            }

            if (cbxFieldType.SelectedIndex == 3)
            {
                grpCommon.Visible = false;
                grpBarCode.Visible = false;
                grpTotal.Visible = false;
                grpQrCode.Visible = true;
                return;
            }

            if (cbxFieldType.SelectedIndex == 4)
            {
                grpCommon.Visible = false;
                grpBarCode.Visible = false;
                grpQrCode.Visible = false;
                grpTotal.Visible = true;
                return;
            }

        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.Status == Status.Add)
            {
                // Only the first cell of the user's selection counts, even if a larger area was
                // picked.
                Range range = null;
                foreach (Range item in refEdit.SelectRange.Cells)
                {
                    range = item;
                    break;
                }

                int index = 0;
                // Finds the chosen cell's 1-based position in the template by comparing A1-style
                // addresses. For example, picking B1 in template A1:B2 stops the loop at index 2.
                // In Change mode this is skipped and CurrentPos keeps the value given by the
                // caller.
                foreach (Range cell in TemplateSelectRange.Cells)
                {
                    index++;
                    if (cell.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing)
                        == range.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing))
                    {
                        break;
                    }
                }
                CurrentPos = index;
            }


            // IsOk is set before closing so the caller can tell confirmation apart from the window
            // being closed another way.
            IsOk = true;
            this.Close();

        }

        /// <summary>
        /// Returns true and shows the empty-field message when nothing is selected, so each caller
        /// can simply return null.
        /// </summary>
        private bool SelectItemIsNull(object item)
        {

            bool flag = item == null;
            if (item == null)
            {
                MessageBoxExt.Show($"字段名不能为空！");
            }
            return flag;
        }

        /// <summary>
        /// 获取生成的对应数据规则
        /// </summary>
        /// <returns></returns>
        public OutputRule GetCurrentRule()
        {
            // The rule type is chosen by cbxFieldType's index. With no type selected, none of the
            // branches runs and an OutputRule with default values is returned.
            OutputRule outputRule = new OutputRule();

            if (cbxFieldType.SelectedIndex == 0)
            {
                if (SelectItemIsNull(cbxCommonField.SelectedItem))
                {
                    return null;
                }
                outputRule.OutputRuleType = OutputRuleType.CommonRule;
                outputRule.OuputRule = new CommonInputOuputRule()
                {
                    OutputFieldName = cbxCommonField.SelectedItem.ToString(),
                };
            }
            else if (cbxFieldType.SelectedIndex == 1)
            {
                if (SelectItemIsNull(cbxCommonField.SelectedItem))
                {
                    return null;
                }
                outputRule.OutputRuleType = OutputRuleType.PictureRule;
                outputRule.OuputRule = new PictureOutputRule()
                {
                    OutputFieldName = cbxCommonField.SelectedItem.ToString()
                };

            }
            else if (cbxFieldType.SelectedIndex == 2)
            {
                if (SelectItemIsNull(cbxBarCodeField.SelectedItem))
                {
                    return null;
                }
                if (SelectItemIsNull(cbxBarCodeType.SelectedItem))
                {
                    return null;
                }

                outputRule.OutputRuleType = OutputRuleType.BarCodeRule;
                outputRule.OuputRule = new BarCodeOutputRule()
                {
                    OutputFieldName = cbxBarCodeField.SelectedItem.ToString(),
                    BarcodeFormat = (BarcodeFormat)Enum.Parse(typeof(BarcodeFormat), cbxBarCodeType.SelectedItem.ToString())
                };
            }
            else if (cbxFieldType.SelectedIndex == 3)
            {
                if (lstTarget.Items.Count == 0)
                {
                    MessageBoxExt.Show("选中的二维码的列名不能为空！");
                    return null;
                }

                outputRule.OutputRuleType = OutputRuleType.QrCodeRule;
                List<string> fields = new List<string>();
                // Field order in lstTarget is kept, and a field added twice appears twice.
                foreach (var item in lstTarget.Items)
                {
                    fields.Add(item.ToString());
                }

                outputRule.OuputRule = new QrCodeOutputRule()
                {
                    Fields = fields,
                    IntervalSpace = cbxInterval.Text.Trim(),
                    IsQrCustom = false
                };

            }
            else if (cbxFieldType.SelectedIndex == 4)
            {
                if (SelectItemIsNull(cbxFields4Total.SelectedItem))
                {
                    return null;
                }

                //当为合计 时
                outputRule.OutputRuleType = OutputRuleType.TotalDetailsRule;
                outputRule.OuputRule = new TotalDetailsInputputRule()
                {
                    OutputFieldName = cbxFields4Total.SelectedItem.ToString(),
                    SeparatorString = cbxSpec4Total.Text,
                    TotalNumberInFront = ckxTotalInfront.Checked
                };
            }

            return outputRule;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (lstSource.SelectedItem == null)
                return;
            // The item stays in lstSource, so the same field can be added more than once and
            // appends at the end of the target list.
            lstTarget.Items.Add(lstSource.SelectedItem);
        }

        private void btnSubtract_Click(object sender, EventArgs e)
        {
            // Removes only the highlighted target entry; when an item occurs twice, Remove takes
            // out its first occurrence.
            lstTarget.Items.Remove(lstTarget.SelectedItem);
        }
    }
}
