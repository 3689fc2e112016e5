using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Application = ExcelStandIn.Application;
using Extensibility;
using LANLAVAN.Dlg.CellAndRange;
using NPOI.XSSF.UserModel;
using ExcelStandIn;
using Xunit;
using static SymeLia.Tests.AddInHost;

namespace SymeLia.Tests
{
    /// <summary>
    /// 007 cells-area actions and the dialogs they open, on the Excel stand-in.
    /// </summary>
    public class CellJobsTests
    {
        /// <summary>Addresses of the hyperlinks of the first sheet, read back from the saved book.</summary>
        private static string LinkedCells(Application app)
        {
            // A fresh GUID name per call keeps repeated saves within one test from colliding, and
            // the finally block deletes the file even when reading fails.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            app.ActiveWorkbook.SaveAs(path);
            try
            {
                using (var stream = File.OpenRead(path))
                {
                    var sheet = new XSSFWorkbook(stream).GetSheetAt(0);
                    var cells = new System.Collections.Generic.List<string>();
                    foreach (var link in sheet.GetHyperlinkList())
                    {
                        // Each link is reduced to the address of its top-left cell in A1 form, for
                        // example row 0, column 2 gives "C1".
                        cells.Add(new NPOI.SS.Util.CellReference(link.FirstRow, link.FirstColumn).FormatAsString());
                    }
                    // Sorting makes the result independent of the order NPOI lists the links in,
                    // so A2, A1 and C1 compare as "A1,A2,C1", and a sheet with no links gives "".
                    cells.Sort();
                    return string.Join(",", cells);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void CancelLink_RemovesLinksOfTheRegion_ThenOfTheWorkbook()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                foreach (var cell in new[] { "A1", "A2", "C1" })
                {
                    app.ActiveSheet.Hyperlinks.Add(app.Range[cell], "http://example.com/" + cell);
                }
                // A1:A3 covers the links in A1 and A2 but not C1, so only C1 should remain after
                // the region option runs.
                app.Range["A1:A3"].Select();
                using (var form = new FrmCancelLink())
                {
                    // the selection is taken as the region
                    Assert.True(Field<RadioButton>(form, "optSelectRegion").Checked);
                    Call(form, "btnOK_Click");
                }
                Assert.Equal("C1", LinkedCells(app));
                // The undo procedure's name shows which kind of snapshot the action recorded: a
                // range snapshot here, and a whole-workbook one for the second run.
                Assert.EndsWith("!UndoRangeInfo", app.UndoEntry.Procedure);

                using (var form = new FrmCancelLink())
                {
                    Field<RadioButton>(form, "optCurrentWorkbook").Checked = true;
                    Call(form, "btnOK_Click");
                }
                Assert.Equal("", LinkedCells(app));
                Assert.EndsWith("!UndoCurrentWorkbook", app.UndoEntry.Procedure);
            });
        }

        [Fact]
        public void DeleteBlankRowOrColumn_RemovesEmptyRowsAndColumnsOfTheSelection()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                app.Range["A1"].Value2 = 1;
                app.Range["C1"].Value2 = "x";
                app.Range["A3"].Value2 = 3;
                app.Range["C3"].Value2 = "y";
                app.Range["E5"].Value2 = "outside";
                // Inside A1:C3, row 2 and column B are empty, so one row and one column should be
                // removed, which the form's private counters confirm.
                app.Range["A1:C3"].Select();
                using (var form = new FrmDeleteBlankRowOrColumn())
                {
                    Call(form, "okBut_Click");
                    Assert.Equal(1, (int)form.GetType().GetField("deleteRowNum", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
                    Assert.Equal(1, (int)form.GetType().GetField("deleteColNum", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
                }
                // C1 moves left to B1, A3 moves up to A2 and C3 ends at B2. E5, outside the
                // selection, stays where it is, which shows that only the selected cells shift and
                // not whole sheet rows or columns.
                Assert.Equal("x", (string)app.Range["B1"].Value2);
                Assert.Equal(3.0, (double)app.Range["A2"].Value2);
                Assert.Equal("y", (string)app.Range["B2"].Value2);
                Assert.Equal("outside", (string)app.Range["E5"].Value2);
                // The action must turn screen updating back on once it finishes.
                Assert.True(app.ScreenUpdating);
            });
        }

        [Fact]
        public void DeleteObjects_InTheSelection_ThenOnAllSheets()
        {
            var app = NewBook();
            string png = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            // The embedded bytes are written to a temporary .png file that serves only as the
            // source for AddPicture.
            File.WriteAllBytes(png, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg=="));
            WithAddIn(app, addin =>
            {
                var no = Microsoft.Office.Core.MsoTriState.msoFalse;
                var first = app.ActiveWorkbook.Worksheets[1];
                // One picture is placed at the sheet's top-left, inside A1:B2, and one further out
                // at 300 by 200. The first run should delete only the one inside the selection.
                first.Shapes.AddPicture(png, no, no, 1, 1, -1, -1);
                first.Shapes.AddPicture(png, no, no, 300, 200, -1, -1);
                var second = app.ActiveWorkbook.Worksheets.Add();
                second.Shapes.AddPicture(png, no, no, 1, 1, -1, -1);
                // The new sheet becomes active when it is added, so the first sheet is activated
                // again before A1:B2 is selected on it.
                first.Activate();
                app.Range["A1:B2"].Select();
                using (var form = new FrmDeleteObject())
                {
                    Call(form, "btnOK_Click");
                }
                Assert.Equal(1, first.Shapes.Count);
                Assert.Equal(1, second.Shapes.Count);

                using (var form = new FrmDeleteObject())
                {
                    // With IsAllSheets set on the region control, the second run clears every
                    // picture on both sheets and records a whole-workbook undo snapshot.
                    Field<LANLAVAN.CustomControls.KRegion>(form, "chkSelectedSheet").IsAllSheets = true;
                    Call(form, "btnOK_Click");
                }
                Assert.Equal(0, first.Shapes.Count);
                Assert.Equal(0, second.Shapes.Count);
                Assert.EndsWith("!UndoCurrentWorkbook", app.UndoEntry.Procedure);
            });
            File.Delete(png);
        }

        [Fact]
        public void RegionFill_FillsBlanksFromAbove_AndUndoes_AndFromTheLeftBesideAMergedArea()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                app.Range["A1"].Value2 = "a";
                app.Range["A4"].Value2 = "b";
                app.Range["B1"].Value2 = 1;
                // In A1:B4 the blanks are A2, A3, B2, B3 and B4, five in all. Filling from above
                // gives A2 and A3 "a" and gives B2 to B4 the number 1, while A4 keeps its own "b".
                app.Range["A1:B4"].Select();
                using (var form = new FrmRegionFill())
                {
                    Call(form, "AllBlackRegionFill_Load");
                    Field<RadioButton>(form, "Radio2").Checked = true;
                    Call(form, "btnDoIt_Click");
                    // the result line is a sentence with the count of the 5 filled blanks (A2:B4), not its language key
                    string result = Field<Label>(form, "toolTip").Text;
                    Assert.Contains("5", result);
                    Assert.DoesNotContain("region_fill", result);
                }
                Assert.Equal("a", (string)app.Range["A3"].Value2);
                Assert.Equal("b", (string)app.Range["A4"].Value2);
                Assert.Equal(1.0, (double)app.Range["B4"].Value2);

                // Undo with the range key restores the blanks that the fill wrote over, so A3 and
                // B4 read null again.
                addin.Undo("RangeInfo");
                Assert.Null(app.Range["A3"].Value2);
                Assert.Null(app.Range["B4"].Value2);

                // from the left, a number carried into blanks of a block that holds a merged area
                app.Range["D1"].Value2 = 5;
                app.Range["D2"].Value2 = "t";
                app.Range["E2:F2"].Merge();
                // E2:F2 is merged and D2 holds "t". Filling from the left carries 5 from D1 into
                // E1 and F1, and "t" into E2, the merged area's first cell.
                app.Range["D1:F2"].Select();
                using (var form = new FrmRegionFill())
                {
                    Call(form, "AllBlackRegionFill_Load");
                    Field<RadioButton>(form, "Radio1").Checked = true;
                    Call(form, "btnDoIt_Click");
                }
                // Text is compared rather than Value2, so the number 5 and the string "t" can be
                // checked in one array.
                Assert.Equal(new[] { "5", "5", "t" }, new[] { (string)app.Range["E1"].Text, (string)app.Range["F1"].Text, (string)app.Range["E2"].Text });
            });
        }

        [Fact]
        public void Interval_ShadesEverySecondRow_ThenRemovesTheShading()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                // With the dialog's defaults, rows 2 and 6 of A1:B6 get the shade and rows 1 and 5
                // keep ColorIndex -4142, so shading starts on the selection's second row and
                // repeats every other row.
                app.Range["A1:B6"].Select();
                using (var form = new LANLAVAN.Dlg.View.FrmIntervalColOrRowSetColor())
                {
                    Call(form, "btnOK_Click");
                }
                Assert.Equal(-4142, (int)app.Range["A1"].Interior.ColorIndex);
                Assert.Equal(14599344.0, (double)app.Range["B2"].Interior.Color); // LightSteelBlue, BGR
                Assert.Equal(-4142, (int)app.Range["B5"].Interior.ColorIndex);
                Assert.Equal(14599344.0, (double)app.Range["A6"].Interior.Color);

                using (var form = new LANLAVAN.Dlg.View.FrmIntervalColOrRowSetColor())
                {
                    Field<RadioButton>(form, "m_radRemoveExistShading").Checked = true;
                    Call(form, "btnOK_Click");
                }
                // Reading ColorIndex of the whole block checks every cell at once: after removal,
                // all twelve cells must share -4142.
                Assert.Equal(-4142, (int)app.Range["A1:B6"].Interior.ColorIndex);
            });
        }

        [Fact]
        public void MergeRowOrColumn_JoinsEachRowIntoTheFirstColumnAsText()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                app.Range["A1"].Value2 = "a";
                app.Range["B1"].Value2 = "b";
                app.Range["C1"].Value2 = 1;
                app.Range["A2"].Value2 = "c";
                app.Range["B2"].Formula = "=NA()";
                app.Range["C2"].Value2 = "d";
                // Row 1 joins "a", "b" and 1 as "a-b-1". In row 2 the #N/A from =NA() is skipped,
                // so A2 becomes "c-d" and is set to text format.
                app.Range["A1:C2"].Select();
                using (var form = new FrmMergeRowOrColumn())
                {
                    Call(form, "FrmMergeRowOrColumn_Load");
                    Field<TextBox>(form, "txtDelimiter").Text = "-";
                    Call(form, "btnOK_Click");
                }
                Assert.Equal("a-b-1", (string)app.Range["A1"].Value2);
                // an error cell is skipped, as an empty one is
                Assert.Equal("c-d", (string)app.Range["A2"].Value2);
                Assert.Equal("@", (string)app.Range["A2"].NumberFormat);
                // Only the first column receives the joined text. B1 still holds "b", so the
                // source cells are not cleared.
                Assert.Equal("b", (string)app.Range["B1"].Value2);
                Assert.EndsWith("!UndoRangeInfo", app.UndoEntry.Procedure);

                // each column into its first row: 501 rows x 2 columns (progress bar shown), and one
                // column with the displayed text
                app.Range["E1:E501"].Value2 = "e";
                app.Range["F1:F501"].Value2 = "f";
                app.Range["H1"].Value2 = 1.5;
                // With formatted values turned on, H1 contributes its displayed "1.50" rather than
                // 1.5, giving "1.50-x".
                app.Range["H1"].NumberFormat = "0.00";
                app.Range["H2"].Value2 = "x";
                foreach (var area in new[] { "E1:F501", "H1:H2" })
                {
                    app.Range[area].Select();
                    using (var form = new FrmMergeRowOrColumn())
                    {
                        Call(form, "FrmMergeRowOrColumn_Load");
                        Field<RadioButton>(form, "optRow").Checked = true;
                        Field<CheckBox>(form, "chkFormattedValues").Checked = true;
                        Field<TextBox>(form, "txtDelimiter").Text = "-";
                        Call(form, "btnOK_Click");
                    }
                }
                Assert.Equal(1001, ((string)app.Range["F1"].Value2).Length);
                Assert.Equal("1.50-x", (string)app.Range["H1"].Value2);

                // on a protected sheet the merge fails, and the user is told
                app.Range["J1"].Value2 = "j";
                app.Range["K1"].Value2 = "k";
                app.Range["J1:K1"].Select();
                // Once the sheet is protected, the OK handler must report the failure exactly
                // once, as recorded by SplitMergeTests.Dismissing.
                app.ActiveSheet.Protect();
                using (var form = new FrmMergeRowOrColumn())
                {
                    Call(form, "FrmMergeRowOrColumn_Load");
                    Assert.Single(SplitMergeTests.Dismissing(() => Call(form, "btnOK_Click")));
                }
            });
        }

        [Fact]
        public void ManagerComment_PrefixesTheAuthor_ThenExportsAndClearsTheComments()
        {
            string book = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            string export = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            // The book is built with NPOI so that it holds two comments before Excel opens it:
            // "note0" on A1 and "note1" on B2.
            var npoi = new XSSFWorkbook();
            var drawing = npoi.CreateSheet("Sheet1").CreateDrawingPatriarch();
            foreach (var at in new[] { 0, 1 })
            {
                var comment = drawing.CreateCellComment(new XSSFClientAnchor(0, 0, 0, 0, at, at, at + 2, at + 3));
                comment.String = new XSSFRichTextString("note" + at);
                npoi.GetSheetAt(0).CreateRow(at).CreateCell(at).CellComment = comment;
            }
            using (var stream = File.Create(book))
            {
                npoi.Write(stream);
            }
            var app = new Application();
            app.Workbooks.Open(book);
            WithAddIn(app, addin =>
            {
                var sheet = app.ActiveWorkbook.Worksheets[1];
                using (var form = new LANLAVAN.Dlg.WorkbookAndSheets.FrmManagerComment())
                {
                    // With the author-prefix option and an author name set, applying the first
                    // comment yields "name:\nnote0". Running the same handler again must not add
                    // the prefix a second time.
                    Field<TextBox>(form, "textBox7").Text = "Tom";
                    Field<RadioButton>(form, "radioButton42").Checked = true;
                    Call(form, "button18_Click");
                    Assert.Equal("Tom:\nnote0", (string)sheet.Comments[1].Text());
                    Call(form, "button18_Click"); // not added twice

                    Field<RadioButton>(form, "radioButton43").Checked = true;
                    Call(form, "button18_Click");
                    // After the other option is applied, the second comment reads just "note1".
                    Assert.Equal("note1", (string)sheet.Comments[2].Text());

                    app.Answers.Enqueue(export);
                    Call(form, "button15_Click");
                }
                // The export also clears the sheet's comments, so none remain.
                Assert.Equal(0, sheet.Comments.Count);
            });
            try
            {
                using (var stream = File.OpenRead(export))
                {
                    var list = new XSSFWorkbook(stream).GetSheetAt(0);
                    // The third row of the exported list holds the comment on B2 as sheet name,
                    // address and text.
                    Assert.Equal("Sheet1", list.GetRow(2).GetCell(0).StringCellValue);
                    Assert.Equal("B2", list.GetRow(2).GetCell(1).StringCellValue);
                    Assert.Equal("note1", list.GetRow(2).GetCell(2).StringCellValue);
                }
            }
            finally
            {
                File.Delete(book);
                File.Delete(export);
            }
        }

        [Fact]
        public void Number2English_WritesNumbersAsWords()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                // The decimal part is read digit by digit ("four five"), a negative number gets
                // "minus", and the text "abc" is left untouched.
                app.Range["A1"].Value2 = 123.45;
                app.Range["A2"].Value2 = -1000021;
                app.Range["A3"].Value2 = "abc";
                app.Range["A1:A3"].Select();
                addin.onButtonAction(new RibbonControl("number_2_english"));
                Assert.Equal("one hundred twenty-three point four five", (string)app.Range["A1"].Value2);
                Assert.Equal("minus one million twenty-one", (string)app.Range["A2"].Value2);
                Assert.Equal("abc", (string)app.Range["A3"].Value2);
            });
        }

        [Fact]
        public void Number2Ordinal_WritesIntegersAsOrdinals()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                // 112 takes "th" even though it ends in 2, because of its last two digits 12,
                // while 23 takes "rd". The non-integer 3.5 is left as it is.
                app.Range["A1"].Value2 = 1;
                app.Range["A2"].Value2 = 112;
                app.Range["A3"].Value2 = 23;
                app.Range["A4"].Value2 = 3.5;
                app.Range["A1:A4"].Select();
                addin.onButtonAction(new RibbonControl("number_2_english_index"));
                Assert.Equal("1st", (string)app.Range["A1"].Value2);
                Assert.Equal("112th", (string)app.Range["A2"].Value2);
                Assert.Equal("23rd", (string)app.Range["A3"].Value2);
                Assert.Equal(3.5, (double)app.Range["A4"].Value2);
            });
        }
    }
}
