/*
 * Event handlers for a sheet-splitting dialog. They move entries from the candidate list
 * lstChoiceSplitItems to the chosen list lstExpectantSplitItems and back.
 * m_expectantSplitItemsDict is kept in step with the chosen list, keyed by each entry's text. Most
 * changes finish by calling GetList or ReFillList. CheckArgs4Warning compares the data size and
 * the chosen count against limits and can switch on two options in both the dialog and the model.
 */
namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    using LANLAVAN.Dlg;
    using LANLAVAN.Language;
    using LANLAVAN.Melretro.KLocalhost;
    using LANLAVAN.Units;
    using SymeLia.Common;
    using SymeLia.Common.Units;
    using SymeLia.MainTab.Dlg.WorkbookAndSheets.Model;
    using Microsoft.VisualBasic;
    using System;
    using System.Windows.Forms;

    public partial class FrmSplitSheets : FrmBase
    {
        /// <summary>
        /// Runs only when formula-to-value conversion or ignore-format is off. It compares the
        /// upper bound of m_arrayData with s_max_line and the chosen-item count with
        /// s_max_sheet_count.
        /// </summary>
        private void CheckArgs4Warning(SplitSheetDataModel model)
        {
            if (!model.FormulaConvertValue || !model.IgnoreFormat)
            {
                if (Information.UBound(m_arrayData) > s_max_line || lstExpectantSplitItems.Items.Count > s_max_sheet_count)
                {
                    string value;
                    // Picks the message for the case at hand: both limits exceeded, only the row
                    // limit, or only the sheet limit. For example, too many rows with an
                    // acceptable sheet count gives data_row_too_much.
                    if (Information.UBound(m_arrayData) > s_max_line && lstExpectantSplitItems.Items.Count > s_max_sheet_count)
                    {
                        value = LanguageHelper.GetValue("data_row_new_sheets_too_much");
                    }
                    else if (Information.UBound(m_arrayData) > s_max_line)
                    {
                        value = LanguageHelper.GetValue("data_row_too_much");
                    }
                    else
                    {
                        value = LanguageHelper.GetValue("new_sheets_too_much");
                    }
                    // Yes ticks both check boxes and copies their states into the model, so the
                    // model matches the UI. No leaves the model unchanged.
                    if (MessageBoxExt.Show(value + LanguageHelper.GetValue("suggest_not_persist_formula"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, this) == DialogResult.Yes)
                    {
                        chkFormulaTransformationValue.Checked = true;
                        chkIgnoreFormat.Checked = true;
                        model.FormulaConvertValue = chkFormulaTransformationValue.Checked;
                        model.IgnoreFormat = chkIgnoreFormat.Checked;
                    }
                }
            }
        }

        private void cmkCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void txtDirectory_UserControlBtnClicked(object sender, EventArgs e)
        {
            GetList();
        }

        private void chkIgnoreHiddenfile_CheckedChanged(object sender, EventArgs e)
        {
            GetList();
        }

        private void txtSpecificCharacter_TextChanged(object sender, EventArgs e)
        {
            // Typing a character turns on the matching option automatically.
            chkSpecificCharacter.Checked = true;
        }

        private void lstChoiceWorksheets_DoubleClick(object sender, EventArgs e)
        {
            // Reuses the add handler; the null arguments are not read there.
            cmdAdd_Click(null, null);
        }

        private void cmdAdd_Click(object sender, EventArgs e)
        {
            foreach (object item in lstChoiceSplitItems.SelectedItems)
            {
                lstExpectantSplitItems.Items.Add(item);
                // Writing through the indexer replaces any entry with the same text instead of
                // throwing.
                m_expectantSplitItemsDict[item.ToString()] = "";
            }
        }

        private void lstMergeWorksheets_DoubleClick(object sender, EventArgs e)
        {
            cmdRemove_Click(null, null);
        }

        private void cmdRemove_Click(object sender, EventArgs e)
        {
            if (lstExpectantSplitItems.Items.Count > 0)
            {
                // Walks backwards so RemoveAt does not shift entries not yet visited. If entries 1
                // and 3 are selected, removing 3 first leaves entry 1 at index 1.
                int index = lstExpectantSplitItems.Items.Count - 1;
                while (index >= 0)
                {
                    if (lstExpectantSplitItems.GetSelected(index))
                    {
                        m_expectantSplitItemsDict.Remove(lstExpectantSplitItems.Items[index].ToString());
                        lstExpectantSplitItems.Items.RemoveAt(index);
                    }
                    index += -1;
                }
            }
            // Rebuilds the candidate list after entries leave the chosen list.
            ReFillList();
        }

        private void cmdRemoveAll_Click(object sender, EventArgs e)
        {
            lstExpectantSplitItems.Items.Clear();
            m_expectantSplitItemsDict.Clear();
            ReFillList();
        }

        private void cmdAddAll_Click(object sender, EventArgs e)
        {
            if (lstChoiceSplitItems.Items.Count > 0)
            {
                string expr = txtConditionAdd.Text;
                if (!string.IsNullOrEmpty(expr))
                {
                    int index = 0;
                    while (index <= (lstChoiceSplitItems.Items.Count - 1))
                    {
                        // InStr returns a 1-based position, or 0 when the filter text is absent,
                        // so > 0 means the entry contains the text.
                        if (VBString.InStr(lstChoiceSplitItems.Items[index].ToString(), expr) > 0)
                        {
                            lstExpectantSplitItems.Items.Add(lstChoiceSplitItems.Items[index]);
                            m_expectantSplitItemsDict[lstChoiceSplitItems.Items[index].ToString()] = "";
                        }
                        index++;
                    }
                    // With a filter, the candidate list is rebuilt through ReFillList rather than
                    // cleared, since unmatched entries must stay.
                    ReFillList();
                }
                else
                {
                    int index = 0;
                    while (index <= (lstChoiceSplitItems.Items.Count - 1))
                    {
                        lstExpectantSplitItems.Items.Add(lstChoiceSplitItems.Items[index]);
                        m_expectantSplitItemsDict[lstChoiceSplitItems.Items[index].ToString()] = "";
                        index++;
                    }
                    // Without a filter, every candidate was moved, so the candidate list is
                    // emptied directly.
                    lstChoiceSplitItems.Items.Clear();
                }
            }
        }

        private void chkTitle_CheckedChanged(object sender, EventArgs e)
        {
            if (chkTitle.Checked)
            {
                cmbHeadingRows.Enabled = true;
                cmbHeadingRows.SelectedIndex = 0;
            }
            else
            {
                // Sets the text to "0" before resetting the index and disabling the box.
                cmbHeadingRows.Text = "0";
                cmbHeadingRows.SelectedIndex = 0;
                cmbHeadingRows.Enabled = false;
            }
        }

        private void cmbHeadingRows_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty heading-row value is treated as no title. The check box is cleared, its
            // handler is called directly, and the list is reloaded.
            if (cmbHeadingRows.Text == "")
            {
                chkTitle.Checked = false;
                chkTitle_CheckedChanged(null, null);
                GetList();
            }
        }

        private void cmbHeadingRows_Click(object sender, EventArgs e)
        {
            // Reloads the list whenever the heading-row box is clicked.
            GetList();
        }
    }
}
