/*
 * Runs the condition panel of a go-to-by-content dialog. Choosing an entry in cboGotoCondition
 * shows or hides the matching inputs, and editing them clears the tip label. Two helpers read the
 * inputs for a search: one turns the two edit boxes into an ordered pair of numbers, the other
 * reads the value from the second reference edit. Both report bad or empty input by setting a flag
 * passed by reference. Dates become OLE Automation numbers so they compare like numbers, and
 * checking hidDlg shifts the buttons and resizes the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.Reflection;
using log4net;
using SymeLia.Common;
using LANLAVAN.Language;
using LANLAVAN.CustomControls;
using SymeLia.Common.Units;

namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmContentGoto : FrmBase
    {
        private System.ComponentModel.IContainer components;
        private Label Label3;
        private GroupBox GroupBox1;
        private RadioButton RadioButton1;
        private RadioButton RadioButton2;
        private RadioButton RadioButton3;
        private Label Label4;
        private ComboBox cboGotoCondition;
        private TextBox edt1;
        private TextBox edt2;
        private Label eequal;
        private CheckBox hidDlg;
        private Button btn_EqlProDialog;
        private Button skips;
        private KRefEdit ConSkipEqlProDialogVal1;
        private KRefEdit ConSkipEqlProDialogVal2;
        private Label Label1;
        private Label Label2;
        private Label lbTips;

        /// <summary>
        /// One logger shared by all instances, named after this type.
        /// </summary>
        private static ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public FrmContentGoto()
        {
            // Records the full type name on the base form before the controls are built.
            CurrentClassName = MethodBase.GetCurrentMethod().DeclaringType.FullName;
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit dispose, while the base class is
            // disposed on every path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Shows or hides the two bound boxes and the label between them as one group.
        /// </summary>
        private void VUL(bool vVisible)
        {
            eequal.Visible = vVisible;
            edt1.Visible = vVisible;
            edt2.Visible = vVisible;
        }

        private void cboGotoCondition_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 and indexes 9 to 10 show no inputs, 1 to 2 show the two-box range, 3 to 8
            // show the second reference edit with Label1, and 11 to 12 show it with Label2. An
            // index outside 0 to 12, such as -1 when nothing is selected, changes no visibility
            // and only clears the tip.
            switch (cboGotoCondition.SelectedIndex)
            {
                case 0:
                    VUL(false);
                    ConSkipEqlProDialogVal2.Visible = false;
                    Label2.Visible = false;
                    Label1.Visible = false;
                    break;
                case 1:
                case 2:
                    VUL(true);
                    ConSkipEqlProDialogVal2.Visible = false;
                    Label2.Visible = false;
                    Label1.Visible = false;
                    break;
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                    VUL(false);
                    ConSkipEqlProDialogVal2.Visible = true;
                    Label2.Visible = false;
                    Label1.Visible = true;
                    break;
                case 9:
                case 10:
                    VUL(false);
                    ConSkipEqlProDialogVal2.Visible = false;
                    Label2.Visible = false;
                    Label1.Visible = false;
                    break;
                case 11:
                case 12:
                    VUL(false);
                    ConSkipEqlProDialogVal2.Visible = true;
                    Label2.Visible = true;
                    Label1.Visible = false;
                    break;
            }
            lbTips.Text = string.Empty;
        }

        private void closeDlg(object sender, EventArgs e)
        {
            this.Close();
        }

        private void saveEqlProDialogConfig(object sender, EventArgs e)
        {
            // When hidDlg is cleared the tip label is hidden too, and the layout shift runs for
            // both states.
            if (!hidDlg.Checked)
            {
                lbTips.Visible = false;
            }
            ToggleOptionsLayout();
        }

        private void clearTips(object sender, EventArgs e)
        {
            lbTips.Text = string.Empty;
        }

        private void edt1_TextChanged(object sender, EventArgs e)
        {
            lbTips.Text = string.Empty;
        }

        /// <summary>
        /// Returns null unless the bounds were swapped, in which case it returns the original first
        /// value. Both boxes must hold a number or a date. Otherwise the first bad box is selected,
        /// the flag is set and a message is shown, and the ref values are left unchanged.
        /// </summary>
        private object condConvertByIntCoverLargToCmpr(ref dynamic vTargetVal1, ref dynamic vTargetVal2, ref bool isExistEqlProDialogTestVal)
        {
            object num3 = null;
            if (Information.IsNumeric(edt1.Text) || Information.IsDate(edt1.Text))
            {
                if (Information.IsNumeric(edt2.Text) || Information.IsDate(edt2.Text))
                {
                    vTargetVal1 = edt1.Text;
                    vTargetVal2 = edt2.Text;
                    // Dates are turned into OLE Automation doubles first. Those then pass
                    // IsNumeric and go through CDbl, so both bounds end up as doubles whatever was
                    // typed.
                    if (Information.IsDate(vTargetVal1))
                    {
                        vTargetVal1 = Convert.ToDateTime((object)vTargetVal1).ToOADate();
                    }
                    if (Information.IsDate(vTargetVal2))
                    {
                        vTargetVal2 = Convert.ToDateTime((object)vTargetVal2).ToOADate();
                    }
                    if (Information.IsNumeric(vTargetVal1))
                    {
                        vTargetVal1 = VBConversion.CDbl(vTargetVal1);
                    }
                    if (Information.IsNumeric(vTargetVal2))
                    {
                        vTargetVal2 = VBConversion.CDbl(vTargetVal2);
                    }
                    // Orders the bounds: with edt1 "10" and edt2 "3", vTargetVal1 becomes 3,
                    // vTargetVal2 becomes 10, and 10 is returned.
                    if (vTargetVal1 > vTargetVal2)
                    {
                        num3 = vTargetVal1;
                        vTargetVal1 = vTargetVal2;
                        vTargetVal2 = num3;
                    }
                    return num3;
                }
            }
            // edt1 is checked first, so only one box is selected and only one message is shown per
            // call.
            if (!Information.IsNumeric(edt1.Text) && !Information.IsDate(edt1.Text))
            {
                edt1.SelectionStart = 0;
                edt1.SelectionLength = edt1.Text.Length;
                isExistEqlProDialogTestVal = true;
                MessageBoxExt.Show(LanguageConstants.CELLRANGE_CELLGOTO_VALIDATE2, this);
            }
            else if (!Information.IsNumeric(edt2.Text) && !Information.IsDate(edt2.Text))
            {
                edt2.SelectionStart = 0;
                edt2.SelectionLength = edt2.Text.Length;
                isExistEqlProDialogTestVal = true;
                MessageBoxExt.Show(LanguageConstants.CELLRANGE_CELLGOTO_VALIDATE2, this);
            }
            return num3;
        }

        /// <summary>
        /// Reads the text of the second reference edit as the comparison target. If that edit is
        /// empty, it puts a no-data message in vVRem13, moves focus to the edit and sets the flag,
        /// leaving vTargetVal unchanged.
        /// </summary>
        private void btnRuntimeContentSimpGoto(ref dynamic vTargetVal, ref string vVRem13, ref bool isExistEqlProDialogTestVal)
        {
            if (!string.IsNullOrEmpty(ConSkipEqlProDialogVal2.Text2.Text))
            {
                vTargetVal = ConSkipEqlProDialogVal2.Text2.Text;
                if (Information.IsNumeric(vTargetVal))
                {
                    // Numbers below 1 in magnitude are converted only if they end in "00": "0.500"
                    // becomes 0.5, while "0.5" is not converted here. Larger numbers go through a
                    // separate suffix test before conversion.
                    if (Math.Abs(VBConversion.CDbl(vTargetVal)) < 1)
                    {
                        if (Strings.Right(vTargetVal, 2) == "00" || Strings.Right(vTargetVal, 3) == "000")
                        {
                            vTargetVal = VBConversion.CDbl(vTargetVal);
                        }
                    }
                    else
                    {
                        if (!(Strings.Right(vTargetVal, 1) == "" || Strings.Right(vTargetVal, 2) == ""))
                        {
                            vTargetVal = VBConversion.CDbl(vTargetVal);
                        }
                    }
                }
                // Text that parses as a date is replaced by its OLE Automation number.
                if (Information.IsDate(vTargetVal))
                {
                    vTargetVal = Convert.ToDateTime((object)vTargetVal).ToOADate();
                }
            }
            else
            {
                vVRem13 = CommonHelper.GetValue(LanguageConstants.CELLRANGE_CELLGOTO_RUNTIME_CNTNT_NODATA);
                ConSkipEqlProDialogVal2.Focus();
                isExistEqlProDialogTestVal = true;
            }
        }

        /// <summary>
        /// When hidDlg is checked, this moves the two buttons and the checkbox down one button
        /// height and grows the form by the same amount; when it is cleared, it reverses both. Each
        /// call shifts from the current positions, so it must run exactly once per change of the
        /// check state, or the controls drift.
        /// </summary>
        private void ToggleOptionsLayout()
        {
            int height = btn_EqlProDialog.Height;
            int top = btn_EqlProDialog.Top;
            if (hidDlg.Checked)
            {
                btn_EqlProDialog.Top = top + height;
                skips.Top = top + height;
                hidDlg.Top = top + height;
                base.Height += height;
            }
            else
            {
                btn_EqlProDialog.Top = top - height;
                skips.Top = top - height;
                hidDlg.Top = top - height;
                base.Height -= height;
            }
        }
    }
}
