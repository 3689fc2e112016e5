/*
 * Builds two workbooks in a fresh temp folder, each of whose sheets has "Name" in A1. One book has
 * sheet Data with a1 and a2; the other has Data with b1 and More with m1. The test then drives
 * FrmMergeSheets through its handlers to stack every sheet of both books into one new workbook.
 * The folder is deleted in finally, whether or not the asserts pass.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LANLAVAN.CustomControls;
using LANLAVAN.Dlg.WorkbookAndSheets;
using Xunit;
using static SymeLia.Tests.AddInHost;

namespace SymeLia.Tests
{
    /// <summary>
    /// Merging sheets through FrmMergeSheets' handlers, on the Excel stand-in.
    /// </summary>
    public class MergeSheetsTests
    {
        [Fact]
        public void MergeSheets_StacksEveryWorkbooksSheetsUnderOneHeader()
        {
            var app = NewBook();
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            // Each array is a book name followed by entries. An entry longer than two characters
            // starts a new sheet with that name and a Name header. A two-character entry is a
            // value appended below the last used row of the newest sheet; "a1" lands in row 2
            // because UsedRange then has one row.
            foreach (var book in new[] { new[] { "a", "Data", "a1", "a2" }, new[] { "b", "Data", "b1", "More", "m1" } })
            {
                var wb = app.Workbooks.Add();
                for (int i = 1; i < book.Length; i++)
                {
                    if (book[i].Length > 2)
                    {
                        var sh = i == 1 ? wb.Worksheets[1] : wb.Worksheets.Add(After: wb.Worksheets[wb.Worksheets.Count]);
                        sh.Name = book[i];
                        sh.Cells[1, 1].Value2 = "Name";
                    }
                    var sheet = wb.Worksheets[wb.Worksheets.Count];
                    if (book[i].Length <= 2) sheet.Cells[sheet.UsedRange.Rows.Count + 1, 1].Value2 = book[i];
                }
                wb.SaveAs(Path.Combine(dir, book[0] + ".xlsx"));
                wb.Close();
            }
            try
            {
                WithAddIn(app, addin =>
                {
                    // Pressing the ribbon button must show exactly one window whose reported entry
                    // starts with FrmMergeSheets:, which Dismissing closes.
                    Assert.Single(SplitMergeTests.Dismissing(() => Click(addin, "btnMergeSheets")), s => s.StartsWith("FrmMergeSheets:"));
                    int books = app.Workbooks.Count;
                    using (var form = new FrmMergeSheets())
                    {
                        Call(form, "chkVisible_CheckedChanged");
                        var tabs = Field<TabControl>(form, "tabControl1");
                        tabs.SelectedTab = Field<TabPage>(form, "otherWorkbooks");
                        // Removing all selections before any scan must run on the empty lists
                        // without error.
                        Call(form, "btnWBRemoveAllSelected_Click"); // before any scan
                        Field<KSelectDir>(form, "SelDir").TextBox.Text = dir;
                        Call(form, "SelDirButtonClicked");
                        Call(form, "SelDirButtonClicked"); // a rescan lists each workbook once
                        Assert.Equal(2, Field<ListBox>(form, "lstAllWorkbooks").Items.Count);
                        Call(form, "btnWBAddAll_Click");
                        Field<TextBox>(form, "txtContainsOperator").Text = "1";
                        Assert.Single(SplitMergeTests.Dismissing(() => Call(form, "btnSelectOK_Click")));
                    }

                    Assert.Equal(books + 1, app.Workbooks.Count);
                    var merged = app.Workbooks[app.Workbooks.Count];
                    var col = Enumerable.Range(1, 6).Select(r => (string)merged.Worksheets[1].Cells[r, 1].Value2).ToArray();
                    Assert.Equal("Name", col[0]);
                    Assert.Null(col[5]);
                    // The four values follow one header, but their order depends on how the files
                    // and sheets are read, so they are sorted before comparing.
                    Assert.Equal(new[] { "a1", "a2", "b1", "m1" }, col.Skip(1).Take(4).OrderBy(v => v));
                    Assert.Equal(4, merged.Worksheets[2].UsedRange.Rows.Count);
                });
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
