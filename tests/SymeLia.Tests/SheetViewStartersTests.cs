/*
 * The tests drive sheet and view jobs of the add-in inside the Application from ExcelStandIn,
 * using helpers brought in from AddInHost through using static. Some tests click a ribbon id
 * through Click. Others build a dialog form directly, set its controls fetched by name through
 * Field and run its handlers by name through Call. Each job then checks the sheet state it should
 * leave, and often one of two undo checks. One is that app.UndoEntry.Procedure names the expected
 * undo macro. The other is that addin.Undo with the job's key puts the earlier state back.
 * WithModalAnswer covers jobs that open a modal window.
 */
using System;
using System.Reflection;
using Extensibility;
using ExcelStandIn;
using Xunit;
using static SymeLia.Tests.AddInHost;

namespace SymeLia.Tests
{
    /// <summary>
    /// 007/013 sheet and view jobs, clicked by their ribbon id on the Excel stand-in.
    /// </summary>
    public class SheetViewStartersTests
    {
        /// <summary>
        /// The result joins names with commas in sheet order, so a single string comparison checks
        /// both the names and their order.
        /// </summary>
        private static string SheetNames(Application app)
        {
            var names = new System.Collections.Generic.List<string>();
            foreach (dynamic sheet in app.ActiveWorkbook.Sheets) names.Add(sheet.Name);
            return string.Join(",", names);
        }

        /// <summary>
        /// Runs the click while a UI timer answers the modal window it opens (dialog, message box, input box):
        /// the modal loop pumps messages, so the timer ticks inside it.
        /// </summary>
        private static void WithModalAnswer(Action click, Action<System.Windows.Forms.Form> answer)
        {
            // A WinForms timer ticks on the UI thread, so it fires inside the modal loop that
            // click() enters. It stops before answering so the same window is not answered twice
            // while it closes. Disposing it in finally ends the ticking if no modal window ever
            // appeared.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms)
                {
                    if (f.Modal) { timer.Stop(); answer(f); return; }
                }
            };
            timer.Start();
            try { click(); } finally { timer.Dispose(); }
        }

        /// <summary>
        /// Hidden is read from the entire row or column, so hiding any cell in that row or column
        /// shows up here.
        /// </summary>
        private static bool RowHidden(Application app, string row) => (bool)app.ActiveSheet.Range[row].EntireRow.Hidden;

        private static bool ColHidden(Application app, string col) => (bool)app.ActiveSheet.Range[col].EntireColumn.Hidden;

        [Fact]
        public void SelectAllSheets_GroupsVisibleSheets_AndRegistersUndo()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                app.ActiveWorkbook.Worksheets.Add();
                // One sheet is added and both are then expected in the selection, so the new book
                // starts with a single visible sheet.
                Click(addin, "btnSelectAllSheets");
                Assert.Equal(2, app.ActiveWindow.SelectedSheets.Count);
                Assert.EndsWith("!UndoSelectSheets", app.UndoEntry.Procedure);
            });
        }

        [Fact]
        public void ReverseSelect_SelectsRestOfUsedRange()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                // The used range becomes A1:D3. With A1:A3 selected, the rest of that range is
                // B1:D3, which Address reports with absolute references.
                app.Range["A1:D3"].Value2 = 1;
                app.Range["A1:A3"].Select();
                Click(addin, "btnReverseSelect");
                Assert.Equal("$B$1:$D$3", (string)app.Selection.Address);
            });
        }

        [Fact]
        public void HideSelected_HideOthers_UnhideAll()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                // E5 pushes the used range out past the selection, so hiding others has rows and
                // columns on every side to hide.
                app.Range["E5"].Value2 = 1;
                app.Range["B2"].Select();
                Click(addin, "btnHideSelectRegion");
                // Hiding the selection B2 hides row 2 and column B, while row 1 and column A stay
                // shown.
                Assert.True(RowHidden(app, "B2") && ColHidden(app, "B2"));
                Assert.False(RowHidden(app, "A1") || ColHidden(app, "A1"));
                Assert.EndsWith("!UndoRangeInfo", app.UndoEntry.Procedure);

                Click(addin, "btnCancelHideAllCells");
                Assert.False(RowHidden(app, "B2") || ColHidden(app, "B2"));

                app.Range["B2:C3"].Select();
                Click(addin, "btnHideNoSelectRegion");
                // With B2:C3 selected, rows 1 and 4 and columns A and D fall outside it and are
                // hidden, while row 3 and column C stay shown.
                Assert.True(RowHidden(app, "A1") && RowHidden(app, "D4") && ColHidden(app, "A1") && ColHidden(app, "D4"));
                Assert.False(RowHidden(app, "C3") || ColHidden(app, "C3"));
                Click(addin, "btnCancelHideAllCells");
                Assert.False(RowHidden(app, "A1") || ColHidden(app, "D4"));
            });
        }

        [Fact]
        public void ExportPicture_PictureModeEnablesTheFormatsAgain_AfterAJpgChange()
        {
            WithAddIn(NewBook(), addin =>
            {
                using (var form = new LANLAVAN.Dlg.WorkbookAndSheets.FrmExportPicture())
                {
                    // The radio buttons are set in this order on purpose: Jpg first, then XlCute,
                    // then Picture. Coming back to Picture must enable groupBox2 and Rad_Jpg
                    // again.
                    Field<System.Windows.Forms.RadioButton>(form, "Rad_Jpg").Checked = true;
                    Field<System.Windows.Forms.RadioButton>(form, "Rad_XlCute").Checked = true;
                    Field<System.Windows.Forms.RadioButton>(form, "Rad_Picture").Checked = true;
                    Assert.True(Field<System.Windows.Forms.GroupBox>(form, "groupBox2").Enabled);
                    Assert.True(Field<System.Windows.Forms.RadioButton>(form, "Rad_Jpg").Enabled);
                }
            });
        }

        [Fact]
        public void BatRenameSheets_AddsPrefix_AndUndoes()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                app.ActiveWorkbook.Worksheets.Add();
                // This records the names after the extra sheet exists, for example "A,B". The
                // prefixed result is then "Q_A,Q_B", built by Replace on the commas.
                string before = SheetNames(app);
                using (var form = new LANLAVAN.Dlg.WorkbookAndSheets.FrmBatRenameSheets())
                {
                    Call(form, "FrmBatRenameSheets_Load");
                    Field<System.Windows.Forms.TextBox>(form, "TxtPrefix").Text = "Q_";
                    Call(form, "BtnModify_Click");
                }
                Assert.Equal("Q_" + before.Replace(",", ",Q_"), SheetNames(app));
                // Undo with the job's key must bring back the exact names recorded before the
                // rename.
                addin.Undo("BatRenameSheetsInfo");
                Assert.Equal(before, SheetNames(app));

                // numbered names: a name that a later sheet still holds is not given, the others are
                app.ActiveWorkbook.Sheets[1].Name = "X";
                // The book still holds exactly the two sheets from above, so the expected result
                // lists only two names.
                app.ActiveWorkbook.Sheets[2].Name = "S1";
                using (var form = new LANLAVAN.Dlg.WorkbookAndSheets.FrmBatRenameSheets())
                {
                    Call(form, "FrmBatRenameSheets_Load");
                    Field<System.Windows.Forms.RadioButton>(form, "RdoReplace").Checked = true;
                    Field<System.Windows.Forms.TextBox>(form, "TxtPrefix").Text = "S";
                    Call(form, "BtnModify_Click");
                }
                Assert.Equal("X,S2", SheetNames(app));
            });
        }

        [Fact]
        public void SortSheets_ByName_NumbersInOrder_AndUndoes()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                while (app.ActiveWorkbook.Sheets.Count < 3) app.ActiveWorkbook.Worksheets.Add();
                // The sort is expected to put "b" before "S2" and "S2" before "S10". So letters
                // compare without regard to case and numbers compare by value, not character by
                // character.
                string[] names = { "S10", "b", "S2" };
                for (int i = 0; i < 3; i++) app.ActiveWorkbook.Sheets[i + 1].Name = names[i];
                using (var form = new LANLAVAN.Dlg.WorkbookAndSheets.FrmSortSheets())
                {
                    Call(form, "FrmSortSheets_Load");
                    Field<System.Windows.Forms.RadioButton>(form, "rdoOrderByName").Checked = true;
                    Call(form, "btnOk_Click");
                }
                Assert.Equal("b,S2,S10", SheetNames(app));
                // Undo restores the starting order S10, b, S2, not just any order.
                addin.Undo("SortSheetsInfo");
                Assert.Equal("S10,b,S2", SheetNames(app));
            });
        }

        [Fact]
        public void ShowSettings_HidesGridlinesForWorkbook_AndUndoes()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                using (var form = new LANLAVAN.Dlg.View.FrmAppShowSettings())
                {
                    Call(form, "FrmAppShowSettings_Load");
                    // The dialog loads showing the current settings, so gridlines start checked on
                    // a new book.
                    Assert.True(Field<System.Windows.Forms.CheckBox>(form, "cbkGirdLines").Checked);
                    Field<System.Windows.Forms.CheckBox>(form, "cbkGirdLines").Checked = false;
                    Field<System.Windows.Forms.CheckBox>(form, "cbkStatusBar").Checked = false;
                    // The gridline and status bar checkboxes are only read when this handler
                    // applies them. Undo then restores both settings.
                    Call(form, "btnWindowSheet_Click");
                }
                Assert.False(app.ActiveWindow.DisplayGridlines);
                Assert.False(app.DisplayStatusBar);
                Assert.EndsWith("!UndoViewSetInfo", app.UndoEntry.Procedure);
                addin.Undo("ViewSetInfo");
                Assert.True(app.ActiveWindow.DisplayGridlines);
                Assert.True(app.DisplayStatusBar);
            });
        }

        [Fact]
        public void ShowOrHide_HidesShowsSheets_AndUndoes()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                while (app.ActiveWorkbook.Sheets.Count < 3) app.ActiveWorkbook.Worksheets.Add();
                // A Visible value of -1 is read as shown, and any other value as hidden.
                Func<int, bool> visible = i => (int)app.ActiveWorkbook.Sheets[i].Visible == -1;
                using (var form = new LANLAVAN.Dlg.View.FrmWorkbookSheetShowHide())
                {
                    Call(form, "FrmWorkbookSheetShowHide_Load");
                    var sheets = Field<System.Windows.Forms.ListBox>(form, "lstWorksheet");
                    sheets.SelectedIndex = 1;
                    Call(form, "btnHideSheet_Click");
                    Assert.False(visible(2));
                    // The list marks a hidden sheet by putting "* " in front of its entry.
                    Assert.StartsWith("* ", (string)sheets.Items[1]);
                    Call(form, "btnShowAllSheets_Click");
                    Assert.True(visible(2));
                    sheets.SelectedIndex = 0;
                    Call(form, "btnHideOtherSheet_Click");
                    Assert.True(visible(1) && !visible(2) && !visible(3));
                    Call(form, "btnQuit_Click");
                }
                // A single undo under "WorkbooksStatus" brings back all three sheets, covering
                // every change made while the dialog was open.
                addin.Undo("WorkbooksStatus");
                Assert.True(visible(1) && visible(2) && visible(3));
            });
        }

        [Fact]
        public void ShowOrHide_OpensOnTheActiveSheet_AndTurnsEventsBackOn()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                while (app.ActiveWorkbook.Sheets.Count < 3) app.ActiveWorkbook.Worksheets.Add();
                app.ActiveWorkbook.Sheets[3].Activate();
                using (var form = new LANLAVAN.Dlg.View.FrmWorkbookSheetShowHide())
                {
                    Call(form, "FrmWorkbookSheetShowHide_Load");
                    var sheets = Field<System.Windows.Forms.ListBox>(form, "lstWorksheet");
                    // The third sheet is active, so the list opens with zero-based index 2
                    // selected.
                    Assert.Equal(2, sheets.SelectedIndex);
                    sheets.SelectedIndex = 1;
                    // Events and alerts are checked both before and after the show, so a handler
                    // that turns them off must turn them back on.
                    Assert.True(app.EnableEvents && app.DisplayAlerts);
                    Call(form, "btnShowOtherSheet_Click");
                    Assert.True(app.EnableEvents && app.DisplayAlerts);
                }
            });
        }

        [Fact]
        public void CreateFilesLinkList_LinksExcelFilesOfFolderAndSubfolders()
        {
            // The folder holds one xlsx at the top, one in "sub" and one text file. Only the two
            // xlsx files should be linked.
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "k4links" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(dir, "sub"));
            foreach (string f in new[] { "a.xlsx", "b.txt", "sub/c.xlsx" }) System.IO.File.WriteAllText(System.IO.Path.Combine(dir, f), "");
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                using (var form = new LANLAVAN.Dlg.WorkbookAndSheets.FrmCreateWorkbookFileLink())
                {
                    Call(form, "RegisterRecordID1_Load");
                    Field<LANLAVAN.CustomControls.KSelectDir>(form, "ktreeSelectPath").TextBox.Text = dir;
                    Field<System.Windows.Forms.ComboBox>(form, "foreSheetType").SelectedIndex = 1;
                    Call(form, "btnOK_Click");
                }
                var sheet = app.ActiveSheet;
                Assert.Null(sheet.Range["A4"].Value2);
                // The link names land in A2 and A3 and A4 stays empty, so exactly two files were
                // listed. Their order is not fixed, so they are sorted before the comparison.
                var names = new[] { (string)sheet.Range["A2"].Value2, (string)sheet.Range["A3"].Value2 };
                Array.Sort(names);
                Assert.Equal(new[] { "a.xlsx", "c.xlsx" }, names);
            });
            System.IO.Directory.Delete(dir, true);
        }

        [Fact]
        public void Feedback_ShowsTheFeedbackAddress()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                string link = null;
                // The answer reads the link text from the modal window the click opens, then
                // closes it so Click can return.
                WithModalAnswer(() => Click(addin, "btnFeedbackAndSuggestion"), f =>
                {
                    link = Field<System.Windows.Forms.LinkLabel>(f, "linkMail").Text;
                    f.Close();
                });
                Assert.Equal(LANLAVAN.UriString.FeedbackAdvice, link);
            });
        }
    }
}
