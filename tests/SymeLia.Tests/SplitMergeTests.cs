/*
 * Drives the workbook-merge dialog the way a user does, on two small saved workbooks, and checks
 * the book it produces. MakeBooks writes the inputs to a fresh temp folder. Merge invokes the
 * form's load, folder, queue, mode and OK handlers in that order. Dismissing closes whatever modal
 * window OK opens, so the test does not block. Each test deletes its folder in finally, whether or
 * not its asserts pass.
 */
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
    /// Merging workbooks through FrmMergeWorkbook's handlers, on the Excel stand-in.
    /// </summary>
    public class SplitMergeTests
    {
        /// <summary>Runs action, closing the modal forms and message boxes it shows; returns their titles/texts.</summary>
        internal static string[] Dismissing(Action action)
        {
            var shown = new System.Collections.Generic.List<string>();
            using (var timer = new Timer { Interval = 50 })
            {
                // The WinForms timer ticks only while a message loop runs, and a modal dialog's
                // own loop provides one. Each window found on a tick is recorded as its type name
                // plus the joined text of its top-level controls, then closed.
                timer.Tick += (s, e) =>
                {
                    // ToList copies the list first, since closing a form removes it from OpenForms
                    // mid-loop.
                    foreach (Form f in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        shown.Add(f.GetType().Name + ":" + string.Join("", f.Controls.Cast<Control>().Select(c => c.Text)));
                        f.Close();
                    }
                };
                timer.Start();
                action();
            }
            return shown.ToArray();
        }

        /// <summary>a.xlsx (Data: a1, a2) and b.xlsx (Data: b1; Other: o1) in a new folder.</summary>
        private static string MakeBooks(Application app)
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            // Each array is a file name followed by triples of sheet name, A1 text and A2 text,
            // where an empty A2 means none: b gives Data (b1) and Other (o1).
            foreach (var book in new[] { new[] { "a", "Data", "a1", "a2" }, new[] { "b", "Data", "b1", "", "Other", "o1", "" } })
            {
                var wb = app.Workbooks.Add();
                for (int i = 1; i < book.Length; i += 3)
                {
                    // The first triple reuses the new book's first sheet, and later ones are
                    // appended after the current last sheet.
                    var sh = i == 1 ? wb.Worksheets[1] : wb.Worksheets.Add(After: wb.Worksheets[wb.Worksheets.Count]);
                    sh.Name = book[i];
                    sh.Cells[1, 1].Value2 = book[i + 1];
                    if (book[i + 2] != "") sh.Cells[2, 1].Value2 = book[i + 2];
                }
                wb.SaveAs(Path.Combine(dir, book[0] + ".xlsx"));
                // Closing after saving leaves the inputs out of app.Workbooks, so only the merge
                // result adds to the count checked later.
                wb.Close();
            }
            return dir;
        }

        /// <summary>Picks the folder, queues every file, chooses the mode and presses OK, as the user would.</summary>
        private static string[] Merge(Application app, string dir, bool byRow)
        {
            using (var form = new FrmMergeWorkbook())
            {
                Call(form, "FrmMergeWorkbook_Load");
                Field<KSelectDir>(form, "kSelectDir").TextBox.Text = dir;
                Call(form, "kSelectDir_UserControlBtnClicked");
                Field<CheckBox>(form, "chk_FileSortByDateModified").Checked = false;
                Call(form, "btnMoveAll_Click");
                Field<RadioButton>(form, "radioBtn_MergeByRow").Checked = byRow;
                Field<RadioButton>(form, "radioBtn_MergeByCol").Checked = !byRow;
                return Dismissing(() => Call(form, "btnOK_Click"));
            }
        }

        [Fact]
        public void MergeWorkbooks_CopiesEverySheetIntoNewBook_NumberingDuplicateNames()
        {
            var app = NewBook();
            string dir = MakeBooks(app);
            try
            {
                WithAddIn(app, addin =>
                {
                    Assert.Single(Dismissing(() => Click(addin, "btnMergeWorkbooks")), s => s.StartsWith("FrmMergeWorkbook"));
                    int books = app.Workbooks.Count;

                    // OK shows exactly one modal window, whose content is not checked.
                    Assert.Single(Merge(app, dir, false));

                    Assert.Equal(books + 1, app.Workbooks.Count);
                    var merged = app.Workbooks[app.Workbooks.Count];
                    var names = Enumerable.Range(1, merged.Worksheets.Count).Select(i => (string)merged.Worksheets[i].Name).ToArray();
                    // b's second Data sheet comes in as Data(1). Names are sorted because the
                    // sheet order is not asserted.
                    Assert.Equal(new[] { "Data", "Data(1)", "Other" }, names.OrderBy(n => n));
                    Assert.Equal(new[] { "a1", "b1" }, new[] { "Data", "Data(1)" }.Select(n => (string)merged.Worksheets[n].Cells[1, 1].Value2).OrderBy(v => v));
                    Assert.Equal("o1", (string)merged.Worksheets["Other"].Cells[1, 1].Value2);
                });
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void MergeByRow_StacksEverySheetsDataInOneSheet()
        {
            var app = NewBook();
            string dir = MakeBooks(app);
            try
            {
                WithAddIn(app, addin =>
                {
                    Merge(app, dir, true);
                    var merged = app.Workbooks[app.Workbooks.Count];
                    Assert.Equal(1, merged.Worksheets.Count);
                    // Five rows are read so that the fifth, left empty, shows nothing comes after
                    // the four values. b's sheets had no A2, and no blank row comes from them.
                    var col = Enumerable.Range(1, 5).Select(r => (string)merged.Worksheets[1].Cells[r, 1].Value2).ToArray();
                    Assert.Null(col[4]);
                    Assert.Equal(new[] { "a1", "a2", "b1", "o1" }, col.Take(4).OrderBy(v => v));
                });
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
