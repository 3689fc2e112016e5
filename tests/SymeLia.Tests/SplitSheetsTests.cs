using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Application = ExcelStandIn.Application;
using LANLAVAN.CustomControls;
using LANLAVAN.Dlg.WorkbookAndSheets;
using Xunit;
using static SymeLia.Tests.AddInHost;

namespace SymeLia.Tests
{
    /// <summary>
    /// Splitting a sheet by the values of one or two columns (the WinForms dialogs FrmSplitSheets and
    /// FrmSplitSheets4SpeedVersion), on the Excel stand-in.
    /// </summary>
    public class SplitSheetsTests
    {
        /// <summary>Sheet1: a header row and five rows of region, fruit, quantity.</summary>
        private static Application Book()
        {
            // As region-fruit pairs in order of first appearance, the five data rows are
            // East-Apple (qty 1 and 4), West-Pear (2 and 5) and East-Pear (3), which the split
            // tests below expect back.
            var app = NewBook();
            var sheet = app.ActiveSheet;
            sheet.Name = "Data";
            object[,] rows = { { "Region", "Fruit", "Qty" }, { "East", "Apple", 1 }, { "West", "Pear", 2 }, { "East", "Pear", 3 }, { "East", "Apple", 4 }, { "West", "Pear", 5 } };
            sheet.Range["A1:C6"].Value2 = rows;
            return app;
        }

        /// <summary>Column A of a sheet down to its first empty cell.</summary>
        private static string[] ColumnA(dynamic sheet)
        {
            // Only rows 1 to 10 are read, so a longer column is cut at ten. A null cell becomes an
            // empty string through Convert.ToString and ends the scan.
            return Enumerable.Range(1, 10).Select(r => (string)Convert.ToString(sheet.Cells[r, 1].Value2)).TakeWhile(v => !string.IsNullOrEmpty(v)).ToArray();
        }

        /// <summary>Opens the dialog as its Load does, picks the key columns (second key -1 for none), queues every item.</summary>
        private static T Prepared<T>(int mainKey, int secondKey) where T : Form, new()
        {
            var form = new T();
            Call(form, "FrmMergeSheets_Load");
            // The secondary combo's list does not hold the main key column, so (0, 0) splits by
            // Region and then by Fruit rather than by Region twice.
            Field<ComboBox>(form, "cmbMainSplitFields").SelectedIndex = mainKey;
            // A negative second key leaves the secondary combo untouched, so the split uses the
            // main key alone.
            if (secondKey >= 0)
            {
                Field<ComboBox>(form, "cmbSecondarySplitFields").SelectedIndex = secondKey;
            }
            // Every distinct key value or pair goes into lstExpectantSplitItems. Only queued items
            // are split, as the second test shows by removing one.
            Call(form, "cmdAddAll_Click");
            return form;
        }

        [Fact]
        public void SplitWorkbook_TwoKeys_OneSheetPerPairInTheCurrentWorkbook()
        {
            var app = Book();
            WithAddIn(app, addin =>
            {
                // The ribbon button must open exactly one window, the split dialog. The test then
                // drives a fresh dialog of its own.
                Assert.Single(SplitMergeTests.Dismissing(() => Click(addin, "btnSplitWorkbook")), s => s.StartsWith("FrmSplitSheets"));

                using (var form = Prepared<FrmSplitSheets>(0, 0))
                {
                    Assert.Empty(SplitMergeTests.Dismissing(() => Call(form, "cmdOk_Click")));
                    // The summary label must not be left showing the bare key split_done_readme.
                    Assert.NotEqual("split_done_readme", Field<Label>(form, "lblSummary").Text);
                }

                var book = app.ActiveWorkbook;
                // New sheets follow Data in the order each pair first appears: East-Apple from row
                // 2, West-Pear from row 3 and East-Pear from row 4. Each sheet keeps the header
                // row, as column A of East-Apple shows.
                Assert.Equal(new[] { "Data", "East-Apple", "West-Pear", "East-Pear" }, Enumerable.Range(1, book.Worksheets.Count).Select(i => (string)book.Worksheets[i].Name));
                Assert.Equal(new[] { "Region", "East", "East" }, ColumnA(book.Worksheets["East-Apple"]));
                Assert.Equal(new[] { 1.0, 4.0 }, new[] { 2, 3 }.Select(r => (double)book.Worksheets["East-Apple"].Cells[r, 3].Value2));
                Assert.Equal(new[] { 2.0, 5.0 }, new[] { 2, 3 }.Select(r => (double)book.Worksheets["West-Pear"].Cells[r, 3].Value2));
                Assert.Equal(3.0, (double)book.Worksheets["East-Pear"].Cells[2, 3].Value2);

                // a key that is no valid sheet name stops the split midway, and the user is told
                book.Worksheets["Data"].Range["A2"].Value2 = "E/st";
                book.Worksheets["Data"].Activate();
                using (var form = Prepared<FrmSplitSheets>(0, -1))
                {
                    Assert.Single(SplitMergeTests.Dismissing(() => Call(form, "cmdOk_Click")));
                }
            });
        }

        [Fact]
        public void SplitWorkbook_MainKeyToWorkbook_SecondKeyToSheet_OnlyQueuedItems()
        {
            var app = Book();
            // A unique temporary folder receives the new workbooks. It is removed recursively in
            // finally, even when an assertion fails.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            try
            {
                WithAddIn(app, addin =>
                {
                    using (var form = Prepared<FrmSplitSheets>(0, 0))
                    {
                        var queued = Field<ListBox>(form, "lstExpectantSplitItems");
                        // Moving West-Pear back to the choice list leaves only East-Apple and
                        // East-Pear queued, so no West workbook may be written.
                        queued.SetSelected(queued.Items.IndexOf("West-Pear"), true);
                        Call(form, "cmdRemove_Click");
                        Assert.Equal(new[] { "West-Pear" }, Field<ListBox>(form, "lstChoiceSplitItems").Items.Cast<string>());
                        // With the main key going to new workbooks, Region names each file and
                        // Fruit names the sheets inside it.
                        Field<RadioButton>(form, "optMainSplitFieldsNewWorkbook").Checked = true;
                        Field<CheckBox>(form, "chkFormulaTransformationValue").Checked = true;
                        Field<CheckBox>(form, "chkIgnoreFormat").Checked = true;
                        Field<KSelectDir>(form, "txtDirectory").TextBox.Text = dir;
                        Call(form, "cmdOk_Click");
                    }
                });
                // A single file results because both queued pairs share the region East.
                Assert.Equal(new[] { "East.xlsx" }, Directory.GetFiles(dir).Select(Path.GetFileName));
                var east = new Application().Workbooks.Open(Path.Combine(dir, "East.xlsx"));
                Assert.Equal(new[] { "Apple", "Pear" }, Enumerable.Range(1, east.Worksheets.Count).Select(i => (string)east.Worksheets[i].Name));
                Assert.Equal(new[] { "Region", "East", "East" }, ColumnA(east.Worksheets["Apple"]));
                Assert.Equal(3.0, (double)east.Worksheets["Pear"].Cells[2, 3].Value2);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void SplitSheetSpeedVersion_OneSheetPerValueInTheCurrentWorkbook()
        {
            var app = Book();
            WithAddIn(app, addin =>
            {
                Assert.Single(SplitMergeTests.Dismissing(() => Click(addin, "btnSplitSheet_speedversion")), s => s.StartsWith("FrmSplitSheets4SpeedVersion"));

                using (var form = Prepared<FrmSplitSheets4SpeedVersion>(0, -1))
                {
                    Assert.Empty(SplitMergeTests.Dismissing(() => Call(form, "cmdOk_Click")));
                }

                var book = app.ActiveWorkbook;
                // One key gives one sheet per region in order of first appearance. East collects
                // rows 2, 4 and 5 under the copied header.
                Assert.Equal(new[] { "Data", "East", "West" }, Enumerable.Range(1, book.Worksheets.Count).Select(i => (string)book.Worksheets[i].Name));
                Assert.Equal(new[] { "Region", "East", "East", "East" }, ColumnA(book.Worksheets["East"]));
                Assert.Equal(new[] { 2.0, 5.0 }, new[] { 2, 3 }.Select(r => (double)book.Worksheets["West"].Cells[r, 3].Value2));
            });
        }

        [Fact]
        public void SplitSheets_MainKeyMovedToTheLastColumn_DropsTheSecondKey_ARejectedRangeDropsTheKeys()
        {
            var app = Book();
            WithAddIn(app, addin =>
            {
                // Both dialogs have the same field and handler names, so one sequence of steps
                // checks each.
                foreach (Form form in new Form[] { new FrmSplitSheets(), new FrmSplitSheets4SpeedVersion() })
                {
                    using (form)
                    {
                        Call(form, "FrmMergeSheets_Load");
                        Field<ComboBox>(form, "cmbMainSplitFields").SelectedIndex = 0;
                        Field<ComboBox>(form, "cmbSecondarySplitFields").SelectedIndex = 1;
                        // Choosing Qty, the third and last column, as the main key clears the
                        // secondary choice. The choice list then holds Qty's five distinct values,
                        // 1 to 5.
                        Field<ComboBox>(form, "cmbMainSplitFields").SelectedIndex = 2;
                        Assert.Equal(-1, Field<ComboBox>(form, "cmbSecondarySplitFields").SelectedIndex);
                        Assert.Equal(5, Field<ListBox>(form, "lstChoiceSplitItems").Items.Count);

                        // one cell is refused as the source: no key of the earlier range is left to pick
                        Field<ComboBox>(form, "cmbMainSplitFields").SelectedIndex = 0;
                        // The window is collected while the text is assigned, so the range is
                        // checked as soon as the box changes, not on OK.
                        Assert.Single(SplitMergeTests.Dismissing(() => Field<KRefEdit>(form, "txtSelectedRange").Text = "A1"));
                        Assert.Empty(Field<ComboBox>(form, "cmbMainSplitFields").Items);
                        Assert.False(Field<ComboBox>(form, "cmbSecondarySplitFields").Enabled);
                        Assert.Empty(Field<ListBox>(form, "lstChoiceSplitItems").Items);
                    }
                }
            });
        }

        [Fact]
        public void SplitSheetSpeedVersion_NoHeaderRow_SplitsFromRowOne()
        {
            var app = Book();
            WithAddIn(app, addin =>
            {
                using (var form = new FrmSplitSheets4SpeedVersion())
                {
                    Call(form, "FrmMergeSheets_Load");
                    // With heading rows at index 1 and chkTitle cleared, row 1 is treated as data:
                    // its Region value gets a sheet of its own, and no header is copied.
                    Field<ComboBox>(form, "cmbHeadingRows").SelectedIndex = 1;
                    Field<ComboBox>(form, "cmbMainSplitFields").SelectedIndex = 0;
                    Field<CheckBox>(form, "chkTitle").Checked = false;
                    Call(form, "cmdAddAll_Click");
                    Assert.Empty(SplitMergeTests.Dismissing(() => Call(form, "cmdOk_Click")));
                }

                var book = app.ActiveWorkbook;
                // Region comes first because row 1 is now the first data row. East holds only its
                // three data rows.
                Assert.Equal(new[] { "Data", "Region", "East", "West" }, Enumerable.Range(1, book.Worksheets.Count).Select(i => (string)book.Worksheets[i].Name));
                Assert.Equal(new[] { "East", "East", "East" }, ColumnA(book.Worksheets["East"]));
            });
        }

        [Fact]
        public void SplitSheetSpeedVersion_FailedSplit_IsShown_AndCalculationTurnsBackToAutomatic()
        {
            var app = Book();
            // Replacing West with N/A in A3 puts a slash into a key, so that sheet cannot be named
            // and the split fails partway.
            app.ActiveSheet.Range["A3"].Value2 = "N/A";
            WithAddIn(app, addin =>
            {
                using (var form = Prepared<FrmSplitSheets4SpeedVersion>(0, -1))
                {
                    Assert.Single(SplitMergeTests.Dismissing(() => Call(form, "cmdOk_Click")));
                }
                // The failed split must not leave the book in manual calculation.
                Assert.Equal(Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationAutomatic, app.Calculation);
            });
        }
    }
}
