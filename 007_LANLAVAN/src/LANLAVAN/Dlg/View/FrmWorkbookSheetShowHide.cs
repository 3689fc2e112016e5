/*
 * Lets the user hide and unhide Excel workbook windows and worksheets from two lists, and
 * optionally activate the selected item. Loading the form fills the workbook list and saves the
 * workbook state for undo, and Quit attaches that saved state as a show-or-hide undo step.
 * Selecting a workbook fills the sheet list and sets the hide button's caption and Tag from the
 * window's visibility. The hide button then flips the visibility and rewrites the list entry's
 * marker. Each handler wraps its Excel calls between KApplication's start and end calls, with the
 * end call in finally.
 */
using SymeLia.Common;
using SymeLia.Common.Units;
using LANLAVAN.Language;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Newtonsoft.Json;
using Microsoft.VisualBasic.CompilerServices;
using SymeLia.Common.KExtensions;
using LANLAVAN.Units;
using LANLAVAN.Melretro.KLocalhost;

namespace LANLAVAN.Dlg.View
{
    public partial class FrmWorkbookSheetShowHide : FrmBase
    {
        public FrmWorkbookSheetShowHide()
        {
            gxlApp = KCommFunc.gxlApp;
            InitializeComponent();
        }

        private void btnQuit_Click(object sender, EventArgs e)
        {
            // Pairs with SaveWorkbooksStatus at load: the state captured there is attached under
            // the show-or-hide undo action before the form closes.
            m_UndoUtilities.AttachUndoWorkbooksStatus(UndoAction.Undo_ShowOrHide);
            Close();
        }

        private void FrmWorkbookSheetShowHide_Load(object sender, EventArgs e)
        {
            // With no workbook open the handler stops after the message, so the dictionaries stay
            // unset and no undo snapshot is taken.
            if (!KApplication.HasOpenedWorkbook())
            {
                MessageBoxExt.Show("excel_is_open_workbook", this);
                return;
            }
            mdicActiveSht = new Dictionary<string, string>();
            mdicVeryHidden = new Dictionary<string, Dictionary<string, string>>();
            //窗体置顶
            KCommFuncBase.SetFormOnTop((int)Handle, true);

            FillWorkbooksList();
            // The snapshot is taken after the list is filled and before the user can change
            // anything, so it holds the state that Quit attaches for undo.
            m_UndoUtilities.SaveWorkbooksStatus();

        }

        private void lstWorkbooks_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                KApplication.RunExcelApiActionsStart();

                string wbkName = string.Empty;
                // Workbook entries carry a two-character marker, "* " for a hidden window and "  "
                // for a visible one. Dropping two characters gives the window name, so "*
                // Book1.xlsx" becomes "Book1.xlsx".
                wbkName = lstWorkbook.Text.Substring(2);
                var wbk = gxlApp.Windows[wbkName];
                FillSheetsList(wbk);

                if (wbk.Visible)//工作簿可视状态
                {
                    btnHideWorkbook.Text = LanguageHelper.GetValue("hide");
                    // Tag false means the button will hide, and btnHideWorkbook_Click reads it to
                    // choose its branch.
                    btnHideWorkbook.Tag = false;
                    if (this.chkActivateModel.Checked)
                    {
                        // A minimized window is restored before Activate so that the chosen
                        // workbook actually shows.
                        if (wbk.WindowState == XlWindowState.xlMinimized)
                        { wbk.WindowState = XlWindowState.xlNormal; }
                        wbk.Activate();
                    }
                }
                else//工作簿非可视状态
                {
                    btnHideWorkbook.Text = LanguageHelper.GetValue("show");
                    btnHideWorkbook.Tag = true;
                }
                ShowWorkbookPath();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                // This is restored in finally so that screen updating comes back on even when an
                // Excel call throws; the end call also turns events and alerts back on.
                KApplication.RunExcelApiActionsEnd();
            }
        }

        private void lstWorksheet_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The handler is detached while it runs so that selection changes raised by its
                // own calls do not re-enter it. The early returns below still pass through
                // finally, which reattaches it.
                this.lstWorksheet.SelectedIndexChanged -= lstWorksheet_SelectedIndexChanged;

                KApplication.RunExcelApiActionsStart();
                string wbkName = VBString.Mid(lstWorkbook.Text, 3);
                string shtName = VBString.Mid(lstWorksheet.Text, 3);

                // The sheet is looked up through the window's parent workbook rather than through
                // the window itself.
                var wbk = g_xlApp.Windows[wbkName].Parent as Workbook;
                if (wbk == null) return;

                var sht = wbk.Sheets[shtName] as _Worksheet;
                if (sht == null) return;

                if (sht.IsVisibleSheet())
                {
                    btnHideSheet.Text = LanguageHelper.GetValue("hide");
                    btnHideSheet.Tag = false;

                    if (chkActivateModel.Checked) //激活工作簿
                    {
                        var win = g_xlApp.Windows[wbkName];
                        if (win.Visible)
                        {
                            if (win.WindowState == XlWindowState.xlMinimized)
                            { win.WindowState = XlWindowState.xlNormal; }
                            win.Activate();
                            // Records the last sheet activated for each window, keyed by the
                            // window caption.
                            mdicActiveSht[(string)win.Caption] = sht.Name;
                            sht.Activate();
                        }
                    }
                }
                else
                {
                    btnHideSheet.Text = LanguageHelper.GetValue("show");
                    // Tag true means the sheet button will show the sheet.
                    btnHideSheet.Tag = true;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd();
                this.lstWorksheet.SelectedIndexChanged += lstWorksheet_SelectedIndexChanged;
            }
        }

        private void lstWorkbook_DoubleClick(object sender, EventArgs e)
        {
            // The click handler does not use its sender or arguments, so passing null toggles the
            // selected workbook just as the button does.
            btnHideWorkbook_Click(null, null);
        }

        private void lstWorksheet_DoubleClick(object sender, EventArgs e)
        {
            btnHideSheet_Click(null, null);
        }

        private void btnHideWorkbook_Click(object sender, EventArgs e)
        {
            // Detached before the selected item is rewritten, so replacing its text cannot run the
            // selection handler and re-read the workbook in the middle of the toggle.
            lstWorkbook.SelectedIndexChanged -= lstWorkbooks_SelectedIndexChanged;
            try
            {
                KApplication.RunExcelApiActionsStart();
                string wbkName = VBString.Mid(lstWorkbook.Text, 3);

                // The Tag set at selection time chooses hide or show. Each branch then flips the
                // Tag, caption and marker, so a second click reverses the first.
                if (!(bool)btnHideWorkbook.Tag)//隐藏工作簿
                {
                    gxlApp.Windows[wbkName].Visible = false;
                    btnHideWorkbook.Text = LanguageHelper.GetValue("show");
                    btnHideWorkbook.Tag = true;
                    lstWorkbook.Items[lstWorkbook.SelectedIndex] = "* " + wbkName;
                }
                else //显示工作簿
                {
                    gxlApp.Windows[wbkName].Visible = true;
                    btnHideWorkbook.Text = LanguageHelper.GetValue("hide");
                    btnHideWorkbook.Tag = false;
                    lstWorkbook.Items[lstWorkbook.SelectedIndex] = "  " + wbkName;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd();
                lstWorkbook.SelectedIndexChanged += lstWorkbooks_SelectedIndexChanged;
            }

            // Puts the form back on top after the window visibility has changed.
            TopMost = true;
        }
    }
}
