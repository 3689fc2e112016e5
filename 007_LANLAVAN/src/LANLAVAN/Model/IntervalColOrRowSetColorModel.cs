/*
 * Saves and restores the settings of the interval row or column shading dialog through
 * UserConfigHelper. Save reads the dialog's controls, writes each one as a string under its own
 * key, and then saves and reloads the user config. Load reads the same keys back into the
 * controls. Radio groups are stored by the Name of the checked button, the colour as its ARGB
 * integer, and the number and the checkbox as their string forms. The colour key alone decides
 * whether Load restores anything, so Load has an effect only after a Save has written it.
 */
using LANLAVAN.Language;
using System;
using System.Drawing;
using System.Windows.Forms;


namespace LANLAVAN.Model
{
    public class IntervalColOrRowSetColorModel : ISerializeModel
    {
        /// <summary>
        /// Config keys. Each value string equals its field name, so changing a string changes which
        /// stored setting is read.
        /// </summary>
        private string view_IntervalColOrRowSetColor_CurrentColor = "view_IntervalColOrRowSetColor_CurrentColor";
        private string view_IntervalColOrRowSetColor_SelectType = "view_IntervalColOrRowSetColor_SelectType";
        private string view_IntervalColOrRowSetColor_SelectMethod = "view_IntervalColOrRowSetColor_SelectMethod";
        public string view_IntervalColOrRowSetColor_intervalNumber = "view_IntervalColOrRowSetColor_intervalNumber";
        public string view_IntervalColOrRowSetColor_noColorKeep = "view_IntervalColOrRowSetColor_noColorKeep";

        /// <summary>
        /// The form passed in must be a FrmIntervalColOrRowSetColor, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public void Save(LANLAVAN.Dlg.FrmBase frmSpotLightSet)
        {
            var frm = (Dlg.View.FrmIntervalColOrRowSetColor)frmSpotLightSet;

            // The colour is stored as a signed ARGB integer, so opaque red is saved as -65536.
            UserConfigHelper.SetValue(view_IntervalColOrRowSetColor_CurrentColor, frm.m_btnCurrentColor.SelectedColor.ToArgb().ToString(), false, false);
            var SelectType = frm.m_radRows.Checked ? frm.m_radRows.Name : frm.m_radColumns.Name;           
            UserConfigHelper.SetValue(view_IntervalColOrRowSetColor_SelectType, SelectType, false, false);
            // If neither the conditional nor the standard formatting button is checked, the name
            // of the remove-shading button is stored without checking its state.
            var SelectMethod = frm.m_radConditionalFormatting.Checked ? frm.m_radConditionalFormatting.Name : (frm.m_radStandardFormatting.Checked ?  frm.m_radStandardFormatting.Name: frm.m_radRemoveExistShading.Name);
            UserConfigHelper.SetValue(view_IntervalColOrRowSetColor_SelectMethod, SelectMethod, false, false);
            // The decimal value is truncated to an int before it is stored.
            var intervalNumber = (int)frm.m_numericUpDown.Value;
            UserConfigHelper.SetValue(view_IntervalColOrRowSetColor_intervalNumber, intervalNumber.ToString(), false, false);
            var noColorKeep = frm.m_chkNoColorKeep;
            UserConfigHelper.SetValue(view_IntervalColOrRowSetColor_noColorKeep, noColorKeep.Checked.ToString(), false, false);
            // Writes the values set above, then reloads the user config.
            UserConfigHelper.SaveConfig();
            UserConfigHelper.ReLoadUserConfig();
        }

        public void Load(LANLAVAN.Dlg.FrmBase frmSpotLightSet)
        {
            var frm = (Dlg.View.FrmIntervalColOrRowSetColor)frmSpotLightSet;
            string CurrentColor = UserConfigHelper.GetValue(view_IntervalColOrRowSetColor_CurrentColor);
            // With no stored colour, Load returns early and every control keeps its current value.
            if (string.IsNullOrEmpty(CurrentColor))
            {
                return;
            }

            var color = Color.FromArgb(Convert.ToInt32(CurrentColor));
            frm.m_btnCurrentColor.SelectedColor = color;

            var SelectType = UserConfigHelper.GetValue(view_IntervalColOrRowSetColor_SelectType);
            // Any stored value other than the rows button's name, including an empty one, selects
            // columns.
            if (frm.m_radRows.Name == SelectType)
            {
                frm.m_radRows.Checked = true;
            }
            else
            {
                frm.m_radColumns.Checked = true;
            }

            var SelectMethod = UserConfigHelper.GetValue(view_IntervalColOrRowSetColor_SelectMethod); 
            // A missing or unknown method falls through to remove-existing-shading.
            if (frm.m_radConditionalFormatting.Name == SelectMethod)
            {
                frm.m_radConditionalFormatting.Checked = true;
            }
            else if(frm.m_radStandardFormatting.Name == SelectMethod)
            {
                frm.m_radStandardFormatting.Checked = true;

            }
            else
            {
                frm.m_radRemoveExistShading.Checked = true;
            }
            // Convert.ToInt32 turns a null string into 0. Setting a NumericUpDown value outside
            // its Minimum to Maximum range throws ArgumentOutOfRangeException.
            var intervalNumber = Convert.ToInt32(UserConfigHelper.GetValue(view_IntervalColOrRowSetColor_intervalNumber));
            frm.m_numericUpDown.Value = intervalNumber;
            // Convert.ToBoolean parses the "True" or "False" text that Save writes, and a null
            // string gives false.
            var noColorKeep = Convert.ToBoolean(UserConfigHelper.GetValue(view_IntervalColOrRowSetColor_noColorKeep));
            frm.m_chkNoColorKeep.Checked = noColorKeep;
        }
    }
}
