/*
 * Previews and applies batch renames of the active workbook's sheets. SheetsList fills both list
 * boxes and m_Sheets from the workbook, index for index, optionally with visible sheets only.
 * Preview writes the proposed names into LstNewSheets without touching the workbook, and Modify
 * works out the same names again and assigns them to the sheets after recording undo information.
 * The added text comes either from TxtPrefix or, one cell per selected sheet, from the RefCells
 * range. It is put before the old name or after it, or it replaces the name. Radio and text events
 * keep one source mode active, and radio changes re-run Preview.
 */
using SymeLia.Common.Units;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SymeLia.Common;
using LANLAVAN.Language;
using SymeLia.Common.Units;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public partial class FrmBatRenameSheets : FrmBase
    {
        /// <summary>
        /// Sheet objects in the same order as the LstSheets items, so row i of either list box
        /// refers to m_Sheets[i]. Modify renames sheets through this list, and SheetsList rebuilds
        /// it together with both lists.
        /// </summary>
        private List<dynamic> m_Sheets = new List<dynamic>();

        public FrmBatRenameSheets()
        {
            InitializeComponent();
        }


        private void BtnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 打开本对话框的帮助页（帮助中心地址 + HelpFileName）
        /// </summary>
        private void BtnHelp_Click(object sender, EventArgs e)
        {
            NativeMethods.ShellExecute(IntPtr.Zero, "open", RibbonUIObjectHelper.GetHelpUrl(HelpFileName), "", "", NativeMethods.ShowCommands.SW_SHOWNORMAL);
        }

        private void FrmBatRenameSheets_Load(object sender, EventArgs e)
        {
            // ChkVisibleOnly starts checked before its handler is wired, so the lists are filled here.
            SheetsList();
            // Preview runs after SheetsList because it reads the LstSheets items and their
            // selection.
            Preview(null, null);
        }

        private void ChkVisibleOnly_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking the box lists hidden sheets as well. The lists and m_Sheets are rebuilt,
            // so any earlier selection is lost and every row is selected again.
            SheetsList();
            Preview(null, null);
        }

        /// <summary>
        /// Clears both lists and m_Sheets, then adds each workbook sheet to all three at the same
        /// index and selects it in both lists, so every listed sheet starts selected. With
        /// ChkVisibleOnly checked, only sheets whose Visible is -1 (xlSheetVisible) are taken, and
        /// hidden or very hidden sheets are left out.
        /// </summary>
        private void SheetsList()
        {
            int i=0;

            LstNewSheets.Items.Clear();
            LstSheets.Items.Clear();
            m_Sheets.Clear();

            foreach(dynamic sheet in g_xlApp.ActiveWorkbook.Sheets)
            {
                if(ChkVisibleOnly.Checked)
                {
                    if ((int)sheet.Visible == -1)
                    {
                        LstSheets.Items.Add(sheet.Name);
                        LstNewSheets.Items.Add(sheet.Name);
                        // i counts only the sheets added, so it is the row just added, not the
                        // sheet's position in the workbook.
                        LstNewSheets.SetSelected(i, true);
                        LstSheets.SetSelected(i, true);
                        m_Sheets.Add(sheet);
                        i++;
                    }
                }
                else
                {
                    LstSheets.Items.Add(sheet.Name);
                    LstNewSheets.Items.Add(sheet.Name);
                    LstNewSheets.SetSelected(i, true);
                    LstSheets.SetSelected(i, true);
                    m_Sheets.Add(sheet);
                    i++;
                }

            }
        }

        /// <summary>
        /// Recomputes the proposed names into LstNewSheets using the same naming and clash rules as
        /// Modify, but it never renames a sheet. The sender and e arguments are not read, which is
        /// why the handlers pass nulls.
        /// </summary>
        private void Preview(object sender, EventArgs e)
        {
            int m = 0;
            int n;
            string tsName;
            // Used as a set of names that are taken; the values are never read.
            Dictionary<string, string> DictTargetSheets=new Dictionary<string, string>();

            // With xlErrorHandler, Excel turns a user interrupt into a trappable error instead of
            // breaking into the code.
            g_xlApp.EnableCancelKey = XlEnableCancelKey.xlErrorHandler;

            //所有工作表的现名先加到字典（改名后释放旧名），不会导致改名后重名
            foreach (dynamic sheet in g_xlApp.ActiveWorkbook.Sheets)
            {
                // Keys come from every sheet in the workbook, including sheets left out of the
                // lists by ChkVisibleOnly, so a proposed name cannot match a hidden sheet's name
                // either.
                DictTargetSheets.Add(sheet.Name, "");
            }

            //添加前缀或后缀
            if (RdoText.Checked == true && !string.IsNullOrEmpty(TxtPrefix.Text))
            {
                for (int i=0;i <= LstSheets.Items.Count - 1; i++)
                {
                    if(LstSheets.GetSelected(i))  //如果选择处理，如果未选择则不作任何变动
                    {
                        // m counts selected rows only. If rows 0 to 3 are listed and row 1 is not
                        // selected, rows 0, 2 and 3 get m = 1, 2 and 3.
                        m++;
                        if (RdoPrefix.Checked == true)
                        {
                            tsName = TxtPrefix.Text + LstSheets.Items[i].ToString();
                            if(!DictTargetSheets.ContainsKey(tsName))
                            {
                                LstNewSheets.Items[i] = tsName;
                                LstNewSheets.SetSelected(i, true);
                                // The old name is freed only when the rename is accepted, so a
                                // later row may take it. A name already in the dictionary is
                                // skipped, and that row's preview is left as it was.
                                DictTargetSheets.Remove(LstSheets.Items[i].ToString());
                                DictTargetSheets.Add(tsName, "");
                            }
                        }
                        if (RdoSuffix.Checked == true)
                        {
                            tsName = LstSheets.Items[i].ToString() + TxtPrefix.Text;
                            if (!DictTargetSheets.ContainsKey(tsName))
                            {
                                LstNewSheets.Items[i] = tsName;
                                LstNewSheets.SetSelected(i, true);
                                DictTargetSheets.Remove(LstSheets.Items[i].ToString());
                                DictTargetSheets.Add(tsName, "");
                            }
                        }
                        if (RdoReplace.Checked == true)
                        {
                            // Replace ignores the old name and numbers the selected rows: with "Q"
                            // and three selected rows the names are Q1, Q2 and Q3.
                            tsName = TxtPrefix.Text + m;
                            if (!DictTargetSheets.ContainsKey(tsName))
                            {
                                LstNewSheets.Items[i] = tsName;
                                LstNewSheets.SetSelected(i, true);
                                DictTargetSheets.Remove(LstSheets.Items[i].ToString());
                                DictTargetSheets.Add(tsName, "");
                            }
                        }
                    }
                    else
                    {
                        LstNewSheets.Items[i] = LstSheets.Items[i];
                    }
                }
            }

            //使用单元格文本
            if (RdoCells.Checked == true && RefCells.SelectRange != null)
            {
                // Range.Cells[m] is 1-based and walks the cells of the range in order, so the m-th
                // selected sheet gets the m-th cell.
                n = ((Range)RefCells.SelectRange).Cells.Count;

                for (int i = 0; i <= LstSheets.Items.Count - 1; i++)
                {
                    if (LstSheets.GetSelected(i))  //如果选择处理，如果未选择则不作任何变动
                    {
                        m++;
                        // When more sheets are selected than the range has cells, the extra rows
                        // show their original names. With 3 cells and 5 selected sheets, the 4th
                        // and 5th are unchanged.
                        if (m <=n)
                        {
                            // The cell passes through KCommFunc.CleanInvalidString. If the result
                            // is null or empty, the row keeps its original name.
                            if (string.IsNullOrEmpty(KCommFunc.CleanInvalidString(((Range)RefCells.SelectRange).Cells[m])) == false)
                            {
                                if (RdoPrefix.Checked == true)
                                {
                                    tsName = KCommFunc.CleanInvalidString(((Range)RefCells.SelectRange).Cells[m]) + LstSheets.Items[i].ToString();
                                    if(!DictTargetSheets.ContainsKey(tsName))
                                    {
                                        LstNewSheets.Items[i] = tsName;
                                        LstNewSheets.SetSelected(i, true);
                                        DictTargetSheets.Remove(LstSheets.Items[i].ToString());
                                        DictTargetSheets.Add(tsName, "");
                                    }
                                }

                                if (RdoSuffix.Checked == true)
                                {
                                    tsName = LstSheets.Items[i].ToString() + KCommFunc.CleanInvalidString(((Range)RefCells.SelectRange).Cells[m]);
                                    if (!DictTargetSheets.ContainsKey(tsName))
                                    {
                                        LstNewSheets.Items[i] = tsName;
                                        LstNewSheets.SetSelected(i, true);
                                        DictTargetSheets.Remove(LstSheets.Items[i].ToString());
                                        DictTargetSheets.Add(tsName, "");
                                    }
                                }

                                if (RdoReplace.Checked == true)
                                {
                                    tsName = KCommFunc.CleanInvalidString(((Range)RefCells.SelectRange).Cells[m]);
                                    if (!DictTargetSheets.ContainsKey(tsName))
                                    {
                                        LstNewSheets.Items[i] = tsName;
                                        LstNewSheets.SetSelected(i, true);
                                        DictTargetSheets.Remove(LstSheets.Items[i].ToString());
                                        DictTargetSheets.Add(tsName, "");
                                    }
                                }
                            }
                            else
                            {
                                LstNewSheets.Items[i] = LstSheets.Items[i];
                            }
                        }
                        else LstNewSheets.Items[i] = LstSheets.Items[i];
                    }
                    else
                    {
                        LstNewSheets.Items[i] = LstSheets.Items[i];
                    }
                }
            }

        }

        /// <summary>
        /// Preview is not called here. Checking RdoText clears RdoCells, which shares PnlSource, so
        /// when RdoCells was checked its handler runs and refreshes the preview.
        /// </summary>
        private void RdoText_CheckedChanged(object sender, EventArgs e)
        {
            if (RdoText.Checked)
            {
                ((System.Windows.Forms.Control)RefCells).Enabled = false;
                TxtPrefix.Enabled = true;
            }
        }

        private void RdoCells_CheckedChanged(object sender, EventArgs e)
        {
            if (RdoCells.Checked)
            {
                ((System.Windows.Forms.Control)RefCells).Enabled = true;
                TxtPrefix.Enabled = false;
            }
            // This runs when RdoCells is checked and when it is cleared, so switching the source
            // in either direction refreshes the preview.
            Preview(null, null);
        }

        /// <summary>
        /// Clicking the text box makes text the active source. RdoCells_MouseDown and
        /// RefCells_ControlEnter do the same for the cell source.
        /// </summary>
        private void TxtPrefix_MouseDown(object sender, MouseEventArgs e)
        {
            RdoText.Checked = true;
        }

        private void RdoCells_MouseDown(object sender, MouseEventArgs e)
        {
            RdoCells.Checked = true;
        }

        private void RefCells_ControlEnter(object sender, EventArgs e)
        {
            RdoCells.Checked = true;
        }

        private void TxtPrefix_Enter(object sender, EventArgs e)
        {
            RdoText.Checked = true;
        }

        /// <summary>
        /// Typing makes text the active source, but this handler does not call Preview.
        /// </summary>
        private void TxtPrefix_TextChanged(object sender, EventArgs e)
        {
            RdoText.Checked = true;
        }

        /// <summary>
        /// Assigned to RefCells.m_ChangeSet in the designer, and refreshes the preview for the new
        /// range.
        /// </summary>
        private void RefCells_ChangeSet(object sender, EventArgs e)
        {
            Preview(null, null);
        }

        /// <summary>
        /// RdoReplace, RdoPrefix and RdoSuffix share PnlPosition. A switch raises CheckedChanged on
        /// both the cleared and the checked button, so Preview runs once for each.
        /// </summary>
        private void RdoReplace_CheckedChanged(object sender, EventArgs e)
        {
            Preview(null, null);
        }

        private void RdoPrefix_CheckedChanged(object sender, EventArgs e)
        {
            Preview(null, null);
        }

        private void BtnModify_Click(object sender, EventArgs e)
        {
            Modify();
        }

        /// <summary>
        /// Renames the selected sheets in list order. A name is given only once and never while
        /// another sheet still holds it, so such a sheet keeps its old name.
        /// </summary>
        private void Modify()
        {
            // n counts selected rows the way m does in Preview. RdoText and RdoCells share
            // PnlSource, so at most one source branch runs, and n starts at 0 in that branch. p
            // holds the sheet's visibility while it is renamed.
            int i = 0;
            int p = 0;
            int n = 0;
            int cellCount;
            string tsName;
            Dictionary<string, string> DictTargetSheets=new Dictionary<string, string>();

            // Every sheet's current name is reserved first, and a renamed sheet frees its old one;
            // a selected sheet may then not take a name another sheet still holds, and a skipped
            // rename leaves the sheet unchanged rather than clashing.
            foreach (dynamic sheet in g_xlApp.ActiveWorkbook.Sheets)
            {
                DictTargetSheets.Add(sheet.Name, "");
            }

            // The undo record is taken and attached before any sheet is renamed.
            m_UndoUtilities.SaveBatRenameSheetsInfo();
            m_UndoUtilities.AttachUndoBatRenameSheetsInfo(UndoAction.Undo_btnBatRenameSheets);

            if (RdoText.Checked == true && !string.IsNullOrEmpty(TxtPrefix.Text))
            {
                for (i = 0; i <= LstSheets.Items.Count - 1; i++)
                {
                    if (LstSheets.GetSelected(i))  //如果选择处理，如果未选择则不作任何变动
                    {
                        // p is the sheet's Visible value before the rename. A sheet that is not
                        // visible (p is not -1) is made visible for the rename and then given p
                        // back, so it ends with the visibility it had.
                        p = (int)m_Sheets[i].Visible;
                        n++;
                        if (RdoPrefix.Checked == true)
                        {
                            tsName = TxtPrefix.Text + LstSheets.Items[i].ToString();

                            if (!DictTargetSheets.ContainsKey(tsName))
                            {
                                if (p != -1)
                                {
                                    m_Sheets[i].Visible = -1;
                                    m_Sheets[i].Name = tsName;
                                    m_Sheets[i].Visible = p;
                                }
                                else
                                {
                                    m_Sheets[i].Name = tsName;
                                }

                                DictTargetSheets.Remove(LstSheets.Items[i].ToString());
                                DictTargetSheets.Add(tsName, "");
                            }
                        }
                        if (RdoSuffix.Checked == true)
                        {
                            tsName = LstSheets.Items[i].ToString() + TxtPrefix.Text;

                            if (!DictTargetSheets.ContainsKey(tsName))
                            {
                                if (p != -1)
                                {
                                    m_Sheets[i].Visible = -1;
                                    m_Sheets[i].Name = tsName;
                                    m_Sheets[i].Visible = p;
                                }
                                else m_Sheets[i].Name = tsName;
                                DictTargetSheets.Remove(LstSheets.Items[i].ToString());
                                DictTargetSheets.Add(tsName, "");
                            }
                        }

                        if (RdoReplace.Checked == true)
                        {
                            // The dictionary frees names as it goes. With "Q", selected sheets
                            // "Q2" then "X", and no sheet named "Q1", "Q2" becomes Q1 and frees
                            // Q2, so "X" then becomes Q2.
                            tsName = TxtPrefix.Text + n;
                            if (!DictTargetSheets.ContainsKey(tsName))
                            {
                                if (p != -1)
                                {
                                    m_Sheets[i].Visible = -1;
                                    m_Sheets[i].Name = tsName;
                                    m_Sheets[i].Visible = p;
                                }
                                else m_Sheets[i].Name = tsName;

                                DictTargetSheets.Remove(LstSheets.Items[i].ToString());
                                DictTargetSheets.Add(tsName, "");
                            }
                        }
                    }
                    else
                    {
                        LstNewSheets.Items[i] = LstSheets.Items[i];
                    }
                }
            }

            // rg is read before the mode check and used only inside the branch.
            Range rg = RefCells.SelectRange;
            if (RdoCells.Checked == true && RefCells.SelectRange != null)
            {
                cellCount = rg.Cells.Count;

                for (i = 0; i <= LstSheets.Items.Count - 1; i++)
                {
                    if (LstSheets.GetSelected(i))  //如果选择处理，如果未选择则不作任何变动
                    {
                        p = (int)m_Sheets[i].Visible;
                        n++;
                        // Sheets beyond the range's cell count keep their names, as in Preview.
                        if (n <= cellCount)
                        {
                            // Strings.Len returns 0 for a null string, so a null or empty cleaned
                            // cell leaves the sheet unchanged.
                            if (Microsoft.VisualBasic.Strings.Len(KCommFunc.CleanInvalidString(rg.Cells[n])) > 0)
                            {
                                if (RdoPrefix.Checked == true)
                                {
                                    tsName = KCommFunc.CleanInvalidString(rg.Cells[n]) + LstSheets.Items[i].ToString();

                                    if (!DictTargetSheets.ContainsKey(tsName))
                                    {
                                        if (p != -1)
                                        {
                                            m_Sheets[i].Visible = -1;
                                            m_Sheets[i].Name = tsName;
                                            m_Sheets[i].Visible = p;
                                        }
                                        else m_Sheets[i].Name = tsName;

                                        DictTargetSheets.Remove(LstSheets.Items[i].ToString());
                                        DictTargetSheets.Add(tsName, "");
                                    }
                                }
                                if (RdoSuffix.Checked == true)
                                {
                                    tsName = LstSheets.Items[i].ToString() + KCommFunc.CleanInvalidString(rg.Cells[n]);
                                    if (!DictTargetSheets.ContainsKey(tsName))
                                    {
                                        if (p != -1)
                                        {
                                            m_Sheets[i].Visible = -1;
                                            m_Sheets[i].Name = tsName;
                                            m_Sheets[i].Visible = p;
                                        }
                                        else m_Sheets[i].Name = tsName;

                                        DictTargetSheets.Remove(LstSheets.Items[i].ToString());
                                        DictTargetSheets.Add(tsName, "");
                                    }
                                }

                                if (RdoReplace.Checked == true)
                                {
                                    tsName = KCommFunc.CleanInvalidString(rg.Cells[n]);
                                    if (!DictTargetSheets.ContainsKey(tsName))
                                    {
                                        if (p != -1)
                                        {
                                            m_Sheets[i].Visible = -1;
                                            m_Sheets[i].Name = tsName;
                                            m_Sheets[i].Visible = p;
                                        }
                                        else m_Sheets[i].Name = tsName;
                                        DictTargetSheets.Remove(LstSheets.Items[i].ToString());
                                        DictTargetSheets.Add(tsName, "");
                                    }
                                }
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the left list's selection row by row onto LstNewSheets. Both lists are filled
        /// together, so their item counts match.
        /// </summary>
        private void LstSheets_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i;
            for (i = 0; i < LstSheets.Items.Count; i++)
            {
                LstNewSheets.SetSelected(i, LstSheets.GetSelected(i));
            }
        }

        private void LstNewSheets_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i;
            for (i = 0; i < LstNewSheets.Items.Count; i++)
            {
                LstSheets.SetSelected(i, LstNewSheets.GetSelected(i));
            }
        }

        private void RdoSuffix_CheckedChanged(object sender, EventArgs e)
        {
            Preview(null, null);
        }
    }
}
