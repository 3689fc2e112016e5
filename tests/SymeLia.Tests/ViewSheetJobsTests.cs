using System;
using System.IO;
using System.Reflection;
using Extensibility;
using ExcelStandIn;
using NPOI.XSSF.UserModel;
using Xunit;
using static SymeLia.Tests.AddInHost;

namespace SymeLia.Tests
{
    /// <summary>
    /// 007 view/sheet/settings actions and the dialogs they open, on the Excel stand-in.
    /// </summary>
    public class ViewSheetJobsTests
    {
        [Fact]
        public void OnlineHelp_UrlIsHelpRootPlusPageKey()
        {
            // HelpRootAddress is static and shared across tests, so the old value is kept and
            // restored in finally.
            string root = SymeLia.MainTab.Dlg.CommonDialogTitle.HelpRootAddress;
            try
            {
                SymeLia.MainTab.Dlg.CommonDialogTitle.HelpRootAddress = "https://help.example/";
                // The root's trailing slash joins the root directly to the page key
                // online_support.
                Assert.Equal("https://help.example/online_support", LANLAVAN.Language.RibbonUIObjectHelper.GetHelpUrl("online_support"));
            }
            finally
            {
                SymeLia.MainTab.Dlg.CommonDialogTitle.HelpRootAddress = root;
            }
        }

        /// <summary>A folder with a.xlsx, a text file and sub/b.xlsm, saved through the stand-in.</summary>
        private static string MakeDir(Application app)
        {
            // A new GUID folder keeps repeated runs apart.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            // note.txt is not a workbook, and the result checks below confirm it is never listed.
            File.WriteAllText(Path.Combine(dir, "note.txt"), "x");
            // sub/b.xlsm lies one level down, so it is listed only when subfolders are included.
            foreach (string name in new[] { "a.xlsx", "sub/b.xlsm" })
            {
                var book = app.Workbooks.Add();
                book.SaveAs(Path.Combine(dir, name));
                // Each saved book is closed, so the count taken in RunRefreshDir starts without
                // them.
                book.Close();
            }
            return dir;
        }

        /// <summary>
        /// formType is created by reflection, so each dialog passed in must have txtDir, chkSubDir
        /// and btnOK_Click. check receives the application and the folder so it can verify the rows
        /// that differ between the dialogs.
        /// </summary>
        private static void RunRefreshDir(Type formType, bool subDir, Action<Application, string> check)
        {
            var app = NewBook();
            string dir = MakeDir(app);
            try
            {
                WithAddIn(app, addin =>
                {
                    // Any workbook the refresh leaves open would push the count past one extra
                    // book.
                    int books = app.Workbooks.Count;
                    using (var form = (IDisposable)Activator.CreateInstance(formType))
                    {
                        Field<dynamic>(form, "txtDir").Text = dir;
                        Field<dynamic>(form, "chkSubDir").Checked = subDir;
                        Call(form, "btnOK_Click");
                    }
                    // the files opened for the refresh are closed again; one result book is added
                    Assert.Equal(books + 1, app.Workbooks.Count);
                    // A1 of the active sheet holds the results' first header, so the added result
                    // book must end up active.
                    Assert.Equal("文件名", (string)app.ActiveSheet.Cells[1, 1].Value2);
                    // Screen updating must be on again after the refresh.
                    Assert.True(app.ScreenUpdating);
                    check(app, dir);
                });
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void RefreshPQQuery4Dir_RefreshesEveryWorkbookInTree_AndListsResults()
        {
            // With subfolders included, both a.xlsx and sub/b.xlsm must be listed.
            RunRefreshDir(typeof(SymeLia.MainTab.Dlg.WorkbookAndSheets.FrmRefreshPQQuery4Dir), true, (app, dir) =>
            {
                var sheet = app.ActiveSheet;
                Assert.Equal("PQ 查询更新结果", (string)sheet.Cells[1, 2].Value2);
                // The names are sorted first, so the check does not depend on the order in which
                // the folder tree is walked.
                var names = new[] { (string)sheet.Cells[2, 1].Value2, (string)sheet.Cells[3, 1].Value2 };
                Array.Sort(names);
                Assert.Equal(new[] { Path.Combine(dir, "a.xlsx"), Path.Combine(dir, "sub", "b.xlsm") }, names);
                // Column B holds each workbook's success flag, true for both.
                Assert.True((bool)sheet.Cells[2, 2].Value2);
                Assert.True((bool)sheet.Cells[3, 2].Value2);
                // An empty row 4 shows that nothing else, note.txt included, was listed.
                Assert.Null(sheet.Cells[4, 1].Value2);
            });
        }

        [Fact]
        public void RefreshPivotTable4Dir_TopFolderOnly_WorkbookWithoutPivotsSucceeds()
        {
            // Top folder only: sub/b.xlsm is skipped, and a.xlsx counts as a success even though
            // it has no pivot tables.
            RunRefreshDir(typeof(SymeLia.MainTab.Dlg.WorkbookAndSheets.FrmRefreshPivotTable), false, (app, dir) =>
            {
                var sheet = app.ActiveSheet;
                Assert.Equal("数据透视表更新结果", (string)sheet.Cells[1, 2].Value2);
                Assert.Equal(Path.Combine(dir, "a.xlsx"), (string)sheet.Cells[2, 1].Value2);
                Assert.True((bool)sheet.Cells[2, 2].Value2);
                // An empty row 3 confirms that one workbook was listed.
                Assert.Null(sheet.Cells[3, 1].Value2);
            });
        }

        [Fact]
        public void CreateSheetsLink_ListsLinksBelowTitle_VisibleSheetsOnly()
        {
            var app = NewBook();
            // The book is saved to a temporary file so NPOI can read the hyperlinks back from
            // disk. The file is deleted in finally.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            WithAddIn(app, addin =>
            {
                var book = app.ActiveWorkbook;
                // The apostrophe in the name exercises the quoting of the link target.
                book.Worksheets.Add(After: book.Worksheets[1]).Name = "O'Neil";
                book.Worksheets.Add(After: book.Worksheets[2]).Name = "Hidden";
                // A hidden sheet must be left out of the index.
                book.Worksheets["Hidden"].Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetHidden;
                // The first sheet receives the links and is active when the dialog loads.
                var index = book.Worksheets[1];
                index.Activate();
                using (var form = new LANLAVAN.Dlg.WorkbookAndSheets.FrmCreateSheetsLink())
                {
                    Call(form, "FrmCreateSheetsLink_Load");
                    Field<dynamic>(form, "comboBox1").SelectedIndex = 1;
                    Field<dynamic>(form, "textBoxSpecialSuffix").Text = ">>";
                    Field<dynamic>(form, "checkBoxTitleRow").Checked = true;
                    // Rows 1 and 2 are declared title rows, so the links start in row 3.
                    Field<dynamic>(form, "kRefEditTitleRows").SelectRange = index.Range["A1:C2"];
                    Call(form, "btnOK_Click");
                }
                book.SaveAs(path);
            });
            try
            {
                using (var stream = File.OpenRead(path))
                {
                    var sheet = new XSSFWorkbook(stream).GetSheetAt(0);
                    // NPOI rows are zero-based: GetRow(1) is sheet row 2, which lies inside the
                    // title range and stays empty.
                    Assert.Null(sheet.GetRow(1));
                    // Row 3 names O'Neil followed by the suffix >>.
                    Assert.Equal("O'Neil>>", sheet.GetRow(2).GetCell(0).StringCellValue);
                    // The target puts the name in single quotes and doubles the apostrophe inside
                    // it.
                    Assert.Equal("'O''Neil'!A1", sheet.GetRow(2).GetCell(0).Hyperlink.Address);
                    // An empty row 4 shows that neither Hidden nor the index sheet itself got a
                    // link.
                    Assert.Null(sheet.GetRow(3));
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void MaxMinGoto_SelectsAllMaxima_FormulasOnRequest_FirstMinimumOnly()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                // The data is A1 3, A2 7, B1 7, B2 a formula giving 14, B3 text and C3 3. The text
                // in B3 is never selected.
                app.Range["A1"].Value2 = 3;
                app.Range["A2"].Value2 = 7;
                app.Range["B1"].Value2 = 7;
                app.Range["B2"].Formula = "=A2*2";
                app.Range["B3"].Value2 = "x";
                app.Range["C3"].Value2 = 3;
                app.Range["A1:C3"].Select();
                using (var form = new LANLAVAN.Dlg.CellAndRange.FrmMaxMinGoto())
                {
                    Call(form, "FrmMaxMinGoto_Load");
                    // By default the formula in B2 is left out, so the maximum is 7 and both B1
                    // and A2 are selected, listed row by row.
                    Call(form, "btnOK_Click");
                    Assert.Equal("$B$1,$A$2", (string)app.Selection.Address);
                    // The label shows the localized template with 2 substituted for {0}.
                    Assert.Equal(LANLAVAN.Language.WinFormHelper.GetValue("公式单元格个数:{0}").Replace("{0}", "2"), (string)Field<dynamic>(form, "del_Lbl").Text);

                    // radOption2 brings formula cells in, so B2's 14 becomes the only maximum.
                    Field<dynamic>(form, "radOption2").Checked = true;
                    Call(form, "btnOK_Click");
                    Assert.Equal("$B$2", (string)app.Selection.Address);

                    // cboType index 1 looks for the minimum. The value 3 occurs in A1 and C3, and
                    // useFirstCell keeps only A1.
                    Field<dynamic>(form, "cboType").SelectedIndex = 1;
                    Field<dynamic>(form, "useFirstCell").Checked = true;
                    Call(form, "btnOK_Click");
                    Assert.Equal("$A$1", (string)app.Selection.Address);
                }
            });
        }

        [Fact]
        public void FormatGoto_SelectsCellsWithTheSampleFill_FontSizeNarrowsIt()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                // All nine cells hold the same value, so only format tells them apart. A1, B2 and
                // C3 share fill colour 255, and only C3 has font size 20.
                app.Range["A1:C3"].Value2 = 1;
                app.Range["A1"].Interior.Color = 255;
                app.Range["B2"].Interior.Color = 255;
                app.Range["C3"].Interior.Color = 255;
                app.Range["C3"].Font.Size = 20;
                app.Range["A1"].Select();
                using (var form = new LANLAVAN.Dlg.CellAndRange.FrmFormatGoto())
                {
                    Call(form, "FrmFormatGoto_Load");
                    Field<dynamic>(form, "chkFill").Checked = true;
                    Call(form, "btnOk_Click");
                    Assert.Equal("$A$1,$B$2,$C$3", (string)app.Selection.Address);

                    Field<dynamic>(form, "chkFontSize").Checked = true;
                    Call(form, "btnOk_Click");
                    // Adding font size as a criterion drops C3, whose size 20 differs from A1's.
                    Assert.Equal("$A$1,$B$2", (string)app.Selection.Address);
                }
            });
        }

        [Fact]
        public void Remember_RecordsSelections_PreviousAndNextJumpBetweenThem()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                var remember = new RibbonControl("btnRemember");
                app.Range["A1"].Select();
                // Recording starts with A1 already selected, so A1 is the first entry of the
                // history.
                addin.onToggleButtonAction(remember, true);
                Assert.True(addin.getPressed(remember));
                app.Range["B2"].Select();
                app.Range["C3"].Select();

                // From C3, Previous steps back to B2 and then to A1, and Next moves forward to B2
                // again.
                addin.onButtonAction(new RibbonControl("btnPrevious"));
                Assert.Equal("$B$2", (string)app.Selection.Address);
                addin.onButtonAction(new RibbonControl("btnPrevious"));
                Assert.Equal("$A$1", (string)app.Selection.Address);
                addin.onButtonAction(new RibbonControl("btnNext"));
                Assert.Equal("$B$2", (string)app.Selection.Address);

                // Once the toggle is released, Previous no longer moves the selection, so D4 stays
                // selected.
                addin.onToggleButtonAction(remember, false);
                Assert.False(addin.getPressed(remember));
                app.Range["D4"].Select();
                addin.onButtonAction(new RibbonControl("btnPrevious"));
                Assert.Equal("$D$4", (string)app.Selection.Address);
            });
        }

        [Fact]
        public void Spotlight_ToggleOpensAndClosesTheSpotlight()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                var spotlight = new RibbonControl("spbSpotlight_btn");
                // The pressed state reported to the ribbon follows each toggle action.
                addin.onToggleButtonAction(spotlight, true);
                Assert.True(addin.getPressed(spotlight));
                addin.onToggleButtonAction(spotlight, false);
                Assert.False(addin.getPressed(spotlight));
            });
        }

        [Fact]
        public void ContentGoto_SelectsNumbersBetweenBounds_AndEqualText()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                // A1:A5 mixes numbers inside and outside the bounds with a text cell for the
                // selection types below.
                app.Range["A1"].Value2 = 5;
                app.Range["A2"].Value2 = 12;
                app.Range["A3"].Value2 = "abc";
                app.Range["A4"].Value2 = 20;
                app.Range["A5"].Value2 = 30;
                app.Range["A1:A5"].Select();
                using (var form = new LANLAVAN.Dlg.CellAndRange.FrmContentGoto())
                {
                    Call(form, "FrmContentGoto_Load");
                    // Load starts on index 1, the between-bounds type.
                    Assert.Equal(1, (int)Field<dynamic>(form, "cmbSelectionType").SelectedIndex);
                    // bounds in either order
                    Field<dynamic>(form, "txtTargetBetween1").Text = "25";
                    // With the bounds given high first, 12 and 20 are selected, while 5, 30 and
                    // the text are not.
                    Field<dynamic>(form, "txtTargetBetween2").Text = "10";
                    Call(form, "cmdOk_Click");
                    Assert.Equal("$A$2,$A$4", (string)app.Selection.Address);
                    // The summary contains 2, the number of cells matched.
                    Assert.Contains("2", (string)Field<dynamic>(form, "lblSummary").Text);

                    Field<dynamic>(form, "cmbSelectionType").SelectedIndex = 3;
                    Field<dynamic>(form, "txtTargetValue").Text = "abc";
                    // The range is set again so the search covers A1:A5 rather than the selection
                    // the previous run left.
                    Field<dynamic>(form, "txtEditRange").Text = "$A$1:$A$5";
                    Call(form, "cmdOk_Click");
                    Assert.Equal("$A$3", (string)app.Selection.Address);
                    // Screen updating must be on again after the search.
                    Assert.True(app.ScreenUpdating);

                    // an error cell is skipped, not compared as its error number
                    app.Range["A6"].Formula = "=NA()";
                    // Index 4 with target 5 selects 12, 20 and 30. It does not select 5 itself,
                    // the text, or the #N/A in A6.
                    Field<dynamic>(form, "cmbSelectionType").SelectedIndex = 4;
                    Field<dynamic>(form, "txtTargetValue").Text = "5";
                    Field<dynamic>(form, "txtEditRange").Text = "$A$1:$A$6";
                    Call(form, "cmdOk_Click");
                    Assert.Equal("$A$2,$A$4,$A$5", (string)app.Selection.Address);
                }

                // the whole sheet selected: the dialog opens on the used range
                app.Cells.Select();
                using (var form = new LANLAVAN.Dlg.CellAndRange.FrmContentGoto())
                {
                    Call(form, "FrmContentGoto_Load");
                    // The used range reaches A6 because of the =NA() formula added above.
                    Assert.Equal("$A$1:$A$6", (string)Field<dynamic>(form, "txtEditRange").SelectRange.Address);

                    // a date and a date serial as the bounds
                    app.Range["B1"].Value = new DateTime(2020, 1, 5);
                    app.Range["B2"].Value = new DateTime(2021, 1, 5);
                    Field<dynamic>(form, "cmbSelectionType").SelectedIndex = 1;
                    Field<dynamic>(form, "txtTargetBetween1").Text = "2020-01-01";
                    // One bound is a date text and the other a serial number. Only B1's date lies
                    // between them, and B2's later date does not.
                    Field<dynamic>(form, "txtTargetBetween2").Text = "43900";
                    // The range is narrowed to B1:B2, so column A's numbers are not tested against
                    // the date bounds.
                    Field<dynamic>(form, "txtEditRange").Text = "$B$1:$B$2";
                    Call(form, "cmdOk_Click");
                    Assert.Equal("$B$1", (string)app.Selection.Address);
                }
            });
        }
    }
}
