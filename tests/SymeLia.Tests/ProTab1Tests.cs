/*
 * Tests professional-tab features. Two go through the ribbon with an add-in loaded: a translator
 * task pane and a Markdown table. The rest call the logic behind other windows directly: number
 * signs, listing and renaming files, importing pictures, print titles with repeated footers, and
 * splitting a sheet by rows. Each test instance creates its own temp directory in the constructor
 * and deletes it in Dispose, and Png writes blank images there. Host prepares an Application with
 * one workbook and registers it with Connect.InitEnv, so directly called logic finds its host.
 * DismissingModals closes modal forms from a timer so code that waits on a dialog can finish.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Extensibility;
using ExcelStandIn;
using SymeLia.ProfessionalTab.Functions.ChangeNumberSymbol;
using SymeLia.ProfessionalTab.Functions.OnlineTranslator;
using SymeLia.WpfApp.Common.FileReName;
using SymeLia.WpfApp.Common.ImportPicture;
using SymeLia.WpfApp.Common.PrintTitle;
using SymeLia.WpfApp.Common.SplitWorksheet;
using Xunit;
using Application = ExcelStandIn.Application;
using Excel = Microsoft.Office.Interop.Excel;

namespace SymeLia.Tests
{
    /// <summary>
    /// 009 professional-tab actions and the logic under their windows, on the Excel stand-in.
    /// </summary>
    public class ProTab1Tests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own directory and
        /// file names do not clash between tests.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public ProTab1Tests() { Directory.CreateDirectory(_dir); }

        public void Dispose() { Directory.Delete(_dir, true); }

        /// <summary>Loads the add-in (as FirstActionsTests) with a task-pane factory, runs the test, unloads it.</summary>
        private static void WithAddIn(Application app, CTPFactory panes, Action<SymeLia32.ComConnect> test)
        {
            var addin = new SymeLia32.ComConnect();
            Array custom = new object[0];
            addin.OnConnection(app, ext_ConnectMode.ext_cm_AfterStartup, new StartPathTests.AddInInst(), ref custom);
            // Gives the add-in this factory for its task panes. Panes it creates can then be
            // inspected through factory.Panes.
            addin.CTPFactoryAvailable(panes);
            try
            {
                test(addin);
            }
            finally
            {
                addin.OnBeginShutdown(ref custom);
                addin.OnDisconnection(ext_DisconnectMode.ext_dm_UserClosed, ref custom);
            }
        }

        /// <summary>The add-in's host is the stand-in (Connect.ExcelApp) for logic called directly, as a window would.</summary>
        private static Application Host()
        {
            var app = new Application();
            app.Workbooks.Add();
            // Code called directly reads the host from Connect rather than from a loaded add-in,
            // so the Application is registered there before any logic runs.
            SymeLia.Common.Connect.InitEnv(app);
            return app;
        }

        /// <summary>Runs action, closing (and counting) the modal forms and message boxes it shows, as a user would; seen gets each first.</summary>
        private static int DismissingModals(Action action, Action<Form> seen = null)
        {
            int shown = 0;
            // A Windows Forms timer ticks only while messages are pumped. A modal dialog runs its
            // own message loop, so the tick fires while action is blocked on the dialog and closes
            // it.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // The open forms are copied with ToList first, because closing a form removes
                    // it from OpenForms during the loop.
                    foreach (Form f in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        // Counted once per form closed. Each modal is closed in the tick that
                        // finds it, so a form is counted only once.
                        shown++;
                        seen?.Invoke(f);
                        f.Close();
                    }
                };
                timer.Start();
                action();
            }
            return shown;
        }

        private string Png(string name, int width, int height)
        {
            string path = Path.Combine(_dir, name);
            using (var bmp = new Bitmap(width, height))
            {
                // A new Bitmap is blank; only its pixel size matters for the picture layout tests.
                bmp.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            }
            return path;
        }

        private static string TopLeft(Excel.Shape shape)
        {
            // Address[false, false] gives a relative address such as "B2", matching the expected
            // arrays.
            return shape.TopLeftCell.Address[false, false];
        }

        [Fact]
        public void Translator_TogglesPaneListingSites()
        {
            var app = new Application();
            app.Workbooks.Add();
            var factory = new CTPFactory();
            WithAddIn(app, factory, addin =>
            {
                // Toggling on creates exactly one visible pane. Its list has one item per row of
                // KOnlineTranslatorControl.Sites.
                addin.onToggleButtonAction(new RibbonControl("btn_translator"), true);
                var pane = Assert.Single(factory.Panes);
                Assert.Equal("常用翻译网", pane.Title);
                Assert.True(pane.Visible);
                var control = ((Control)pane.ContentControl).Controls.OfType<KOnlineTranslatorControl>().Single();
                var sites = control.Controls.OfType<ListBox>().Single();
                Assert.Equal(KOnlineTranslatorControl.Sites.GetLength(0), sites.Items.Count);
                Assert.Equal("百度翻译", sites.Items[0]);

                // Toggling off removes the pane from the factory, not just hides it.
                addin.onToggleButtonAction(new RibbonControl("btn_translator"), false);
                Assert.Empty(factory.Panes);
            });
        }

        [Fact]
        public void Markdown_TableOfTheSelection_FirstRowIsHeader()
        {
            var app = new Application();
            app.Workbooks.Add();
            WithAddIn(app, new CTPFactory(), addin =>
            {
                app.Range["A1"].Value2 = "名称";
                app.Range["B1"].Value2 = "数量";
                app.Range["A2"].Value2 = "a|b";
                app.Range["B2"].Value2 = 3;
                // Whole columns are selected, but only the used part A1:B2 becomes the table.
                app.Range["A:B"].Select(); // whole columns: only the used part
                string text = null;
                // The result is shown in a modal form. seen copies its TextBox text before
                // DismissingModals closes the form.
                DismissingModals(() => addin.onButtonAction(new RibbonControl("btn_create_markwon")),
                    form => text = form.Controls.OfType<TextBox>().Single().Text);
                // Row 1 becomes the header, followed by a "| --- |" separator. The pipe in "a|b"
                // is escaped as \| so it does not split the cell.
                Assert.Equal("| 名称 | 数量 |\r\n| --- | --- |\r\n| a\\|b | 3 |\r\n", text);
            });
        }

        [Fact]
        public void NumberSymbol_ChangesNumbersOnly()
        {
            var app = Host();
            app.Range["A1"].Value2 = -3.5;
            app.Range["A2"].Value2 = 2;
            app.Range["A3"].Value2 = "abc";
            // Flipping signs: -3.5 becomes 3.5 and 2 becomes -2.0, while the text "abc" is
            // skipped. Exactly one modal is shown on completion.
            int boxes = DismissingModals(() => new NumberSymbol().DoOk(app.Range["A1:A3"], CovnertType.Flip_positive_negative_number));
            Assert.Equal(1, boxes); // "转化成功"
            Assert.Equal(3.5, (double)app.Range["A1"].Value2);
            Assert.Equal(-2.0, (double)app.Range["A2"].Value2);
            Assert.Equal("abc", (string)app.Range["A3"].Value2);

            // Given 3.5 and -2, the second mode keeps 3.5 and sets -2 to 0.
            DismissingModals(() => new NumberSymbol().DoOk(app.Range["A1:A2"], CovnertType.Correct_the_final_negative_number));
            Assert.Equal(3.5, (double)app.Range["A1"].Value2);
            Assert.Equal(0.0, (double)app.Range["A2"].Value2);
        }

        [Fact]
        public void ListFiles_EditNames_Rename_WritesResults()
        {
            var app = Host();
            File.WriteAllText(Path.Combine(_dir, "a.txt"), "a");
            File.WriteAllText(Path.Combine(_dir, "b.txt"), "b");
            File.WriteAllText(Path.Combine(_dir, "c.log"), "c");
            // Only the two .txt files are listed, under the header in A1, with names without
            // extension in column B. c.log is left out, so B4 is empty.
            Excel.Workbook book = FileReNameImpl.Invoke(new OutputFileListInfo { Path = _dir, ExtName = "txt", OutputType = SymeLia.WpfApp.Common.FileReName.OutputType.SplitField });
            Excel.Worksheet sheet = book.ActiveSheet;
            Assert.Equal("目录", (string)sheet.Range["A1"].Value2);
            Assert.Equal(new[] { "a", "b" }, new[] { (string)sheet.Range["B2"].Value2, (string)sheet.Range["B3"].Value2 }.OrderBy(n => n));
            Assert.Null(sheet.Range["B4"].Value2);
            // The listing order is not fixed, so a is the row holding "a" (2 or 3) and b is the
            // other one. Their sum is always 5.
            int a = (string)sheet.Range["B2"].Value2 == "a" ? 2 : 3, b = 5 - a;

            sheet.Range["C" + a].Value2 = "x";
            // Only row a gets a new name, "x", in column C. a.txt becomes x.txt, while b's empty
            // new name leaves b.txt in place.
            FileReNameImpl.Invoke(new ReNameRule { SelectRange = sheet.Range["A1:D3"] });
            Assert.True(File.Exists(Path.Combine(_dir, "x.txt")));
            Assert.False(File.Exists(Path.Combine(_dir, "a.txt")));
            Assert.True(File.Exists(Path.Combine(_dir, "b.txt")));
            // results beside the list: source, target, result, note
            Assert.Equal("结果", (string)sheet.Range["G1"].Value2);
            // Results are written beside the list. G holds true or false per row and H holds the
            // reason when a row is not renamed.
            Assert.True((bool)sheet.Range["G" + a].Value2);
            Assert.False((bool)sheet.Range["G" + b].Value2);
            Assert.Equal("文件名相同 或 新文件名为空！", (string)sheet.Range["H" + b].Value2);

            // full paths in two columns: an empty source cell is reported, the next row still renamed
            sheet.Range["J1"].Value2 = "原文件完整信息";
            sheet.Range["K1"].Value2 = "新文件完整信息";
            sheet.Range["K2"].Value2 = Path.Combine(_dir, "z.txt");
            sheet.Range["J3"].Value2 = Path.Combine(_dir, "b.txt");
            sheet.Range["K3"].Value2 = Path.Combine(_dir, "y.txt");
            // With full paths in J and K, the results land four columns further, in N and O. Row 2
            // has no source, so it reports a missing file, and row 3 still renames b.txt to y.txt.
            FileReNameImpl.Invoke(new ReNameRule { SelectRange = sheet.Range["J1:K3"] });
            Assert.True(File.Exists(Path.Combine(_dir, "y.txt")));
            Assert.False(File.Exists(Path.Combine(_dir, "b.txt")));
            Assert.Equal("源文件不存在！", (string)sheet.Range["O2"].Value2);
            Assert.True((bool)sheet.Range["N3"].Value2);
        }

        [Fact]
        public void ImportPictures_FillsGridRowByRow()
        {
            var app = Host();
            var files = new List<string> { Png("1.png", 20, 20), Png("2.png", 20, 20), Png("3.png", 20, 20) };
            // Two pictures per line with a one-cell gap: 1 at B2, 2 at D2 and 3 at B4. Each mark
            // is the file name without extension, written under its picture, so "3" sits in B5.
            new ImportPictureCoreLogic().Invoke(new ImportPictureInfo
            {
                Files = files,
                ImportFirstRange = app.Range["B2"],
                TypoRule = new TypoRule { PerLinePictureCount = 2, RowInterval = 1, ColumnInterval = 1 },
                PictureOption = new PictureOption { PictureSize = PictureSizeType.CellSize },
                MarkInfo = new MarkInfo { IsWriteMark = true, MarkContent = MarkContentType.OnlyPicName, MarkPosition = MarkPositionType.Bottom }
            });
            Excel.Worksheet sheet = app.ActiveSheet;
            Assert.Equal(new[] { "B2", "D2", "B4" }, sheet.Shapes.Cast<Excel.Shape>().Select(TopLeft).ToArray());
            Assert.Equal("3", (string)app.Range["B5"].Value2);

            // original size with rows and columns fitted to the largest picture: a smaller one keeps its size
            new ImportPictureCoreLogic().Invoke(new ImportPictureInfo
            {
                Files = new List<string> { Png("big.png", 40, 40), Png("small.png", 20, 20) },
                ImportFirstRange = app.Range["B8"],
                TypoRule = new TypoRule { PerLinePictureCount = 2, RowInterval = 1, ColumnInterval = 1 },
                PictureOption = new PictureOption { PictureSize = PictureSizeType.OriginalSize, IsAdjustRowHightColWidth = true },
                MarkInfo = new MarkInfo()
            });
            // The last added shape is the small picture. It sits next to the big one at D8 and
            // keeps its own 20 by 20 size, even though rows and columns were fitted to the 40 by
            // 40 one.
            Excel.Shape small = sheet.Shapes.Cast<Excel.Shape>().Last();
            Assert.Equal("D8", TopLeft(small));
            Assert.Equal(new[] { 20, 20 }, new[] { (int)small.Width, (int)small.Height });
        }

        [Fact]
        public void ImportByFileNames_PlacesPicturesFromTargetCell()
        {
            var app = Host();
            Png("p1.png", 20, 20);
            Png("p2.png", 20, 20);
            app.Range["A1"].Value2 = "p1";
            app.Range["A2"].Value2 = "p2";
            app.Range["A3"].Value2 = "none";
            app.Range["A5"].Value2 = "p1"; // after a blank name cell
            Excel.Worksheet sheet = app.ActiveSheet;
            // Each name gets the directory and ".png" added. Pictures keep their row offset from
            // the first name: A1 goes to D5 and A2 to D6, A3 has no file, A4 is blank, and A5 goes
            // to D9.
            ImportPicture4FileNameCoreLogic.Invoke(new ImportPicture4FileNameInfo
            {
                SourceRange = app.Range["A1:A5"],
                IsAddDir = true,
                RootDirPath = _dir,
                IsAddExtName = true,
                ExtName = ".png",
                PictureOption = new PictureOption { PictureSize = PictureSizeType.CellSize },
                OutputType = SymeLia.WpfApp.Common.ImportPicture.OutputType.TargetRegion,
                OutputRange = app.Range["D5"]
            });
            Assert.Equal(new[] { "D5", "D6", "D9" }, sheet.Shapes.Cast<Excel.Shape>().Select(TopLeft).ToArray());
            // the missing file is listed in a new workbook
            Assert.Equal(Path.Combine(_dir, "none.png"), (string)app.Range["A4"].Value2);
            Assert.Equal("文件存不在！", (string)app.Range["C4"].Value2);
        }

        [Fact]
        public void PrintTitle_RepeatsFooterOnEveryPage()
        {
            var app = Host();
            app.Range["A1"].Value2 = "标题";
            for (int row = 2; row <= 9; row++)
            {
                app.Range["A" + row].Value2 = row;
            }
            app.Range["A10"].Value2 = "合计";
            app.Range["B10"].Formula = "=SUM(A2:A9)";
            Excel.Worksheet source = app.ActiveSheet;

            // header row 1, footer row 10, first page ends at row 5: 3 data rows + footer per page, the header printed as title
            Excel.Worksheet copy = new PrintTitleImpl().Invoke(new PrintTitleModel
            {
                TopStartLineNumber = 1, TopEndLineNumber = 1, BottomStartLineNumber = 10, BottomEndLineNumber = 10, FirstPageEndLineNumber = 5
            });
            Assert.NotSame(source, copy);
            Assert.Equal("$1:$1", copy.PageSetup.PrintTitleRows);
            // Three pages need two horizontal page breaks. The header row repeats through
            // PrintTitleRows instead of being copied.
            Assert.Equal(2, copy.HPageBreaks.Count);
            var footers = Enumerable.Range(1, 20).Where(r => (string)Convert.ToString(copy.Range["A" + r].Value2) == "合计").ToArray();
            Assert.Equal(new[] { 5, 9, 12 }, footers); // 8 data rows: 3 + 3 + 2
            // 2 + 3 + … + 9 = 44. The footer copy at row 9 shows this value, not a SUM over its
            // new position.
            Assert.Equal("44", (string)Convert.ToString(copy.Range["B9"].Value2)); // the footer's shown total, frozen
            // The work is done on a copy, so the source sheet keeps its single footer at row 10
            // and nothing is inserted below it.
            Assert.Equal("合计", (string)source.Range["A10"].Value2);
            Assert.Null(source.Range["A11"].Value2);

            // a two-row footer: both rows of every inserted footer show the source's values
            app = Host();
            for (int row = 2; row <= 9; row++)
            {
                app.Range["A" + row].Value2 = row;
            }
            app.Range["A10"].Value2 = "合计";
            app.Range["B10"].Formula = "=SUM(A2:A9)";
            app.Range["A11"].Value2 = "平均";
            app.Range["B11"].Formula = "=AVERAGE(A2:A9)";
            copy = new PrintTitleImpl().Invoke(new PrintTitleModel
            {
                TopStartLineNumber = 1, TopEndLineNumber = 1, BottomStartLineNumber = 10, BottomEndLineNumber = 11, FirstPageEndLineNumber = 6
            });
            var averages = Enumerable.Range(1, 20).Where(r => (string)Convert.ToString(copy.Range["A" + r].Value2) == "平均").ToArray();
            Assert.Equal(3, averages.Length);
            // The average of 2 to 9 is 44 / 8 = 5.5. Every inserted second footer row shows the
            // same value as the source row.
            Assert.All(averages, r => Assert.Equal("5.5", (string)Convert.ToString(copy.Range["B" + r].Value2)));
        }

        [Fact]
        public void SplitByLines_RepeatsHeaderAndFooter()
        {
            var app = Host();
            app.Range["A1"].Value2 = "H";
            for (int row = 2; row <= 7; row++)
            {
                app.Range["A" + row].Value2 = row - 1;
            }
            app.Range["A8"].Value2 = "F";
            // Six body rows at four per page: P1 holds H, 1 to 4, F and P2 holds H, 5, 6, F.
            // Header and footer are repeated on each page.
            new SplitWorksheetImpl().Invoke(new SplitWorksheetInfo
            {
                TargetRange = app.Range["A1:A8"],
                TableHeader = 1,
                TableFooter = 1,
                SplitOption = new SplitOption { SplitOrientation = SplitOrientation.Line, LineOrColumnPerPage = 4 },
                SaveAsOption = new SaveAsOption { Prefix = "P", Suffix = "" }
            }, null, null);
            Excel.Workbook book = app.ActiveWorkbook;
            Excel.Worksheet p1 = book.Worksheets["P1"];
            Excel.Worksheet p2 = book.Worksheets["P2"];
            Assert.Equal(new object[] { "H", 1.0, 2.0, 3.0, 4.0, "F" }, Enumerable.Range(1, 6).Select(r => (object)p1.Range["A" + r].Value2).ToArray());
            Assert.Equal(new object[] { "H", 5.0, 6.0, "F" }, Enumerable.Range(1, 4).Select(r => (object)p2.Range["A" + r].Value2).ToArray());

            // one page (fewer body rows than a page), with a totals row: the footer once, the totals over the body only
            Excel.Worksheet source = book.Worksheets[1];
            // The source sheet is made active again before it is edited and split a second time.
            source.Activate();
            source.Range["A4:A7"].Value2 = null;
            source.Range["A4"].Value2 = "F";
            // B4's 100 belongs to the footer row. The totals row sums only the body rows B2:B3 and
            // leaves the footer out.
            source.Range["B1:B4"].Value2 = new object[,] { { "N" }, { 1.0 }, { 2.0 }, { 100.0 } };
            new SplitWorksheetImpl().Invoke(new SplitWorksheetInfo
            {
                TargetRange = source.Range["A1:B4"],
                TableHeader = 1,
                TableFooter = 1,
                SplitOption = new SplitOption { SplitOrientation = SplitOrientation.Line, LineOrColumnPerPage = 4, IsAddFormula2Buttom = true, Formula = "=SUM({0})", FormulaColumnNames = new List<string> { "B" } },
                SaveAsOption = new SaveAsOption { Prefix = "Q", Suffix = "" }
            }, null, null);
            Excel.Worksheet q1 = book.Worksheets["Q1"];
            Assert.Equal(new object[] { "H", 1.0, 2.0, "F", null, null }, Enumerable.Range(1, 6).Select(r => (object)q1.Range["A" + r].Value2).ToArray());
            // The {0} in the formula is replaced by the body range of the chosen column, giving
            // =SUM(B2:B3) in the first empty row.
            Assert.Equal("=SUM(B2:B3)", (string)q1.Range["B5"].Formula);

            // to a new workbook whose file exists, and the user answers No to deleting it: the file is kept
            File.WriteAllText(Path.Combine(_dir, "R1.xlsx"), "keep");
            // Exactly one modal appears, the question about the existing R1.xlsx. Closing it
            // leaves the old file's content "keep" unchanged.
            Assert.Equal(1, DismissingModals(() => new SplitWorksheetImpl().Invoke(new SplitWorksheetInfo
            {
                TargetRange = source.Range["A1:B4"],
                TableHeader = 1,
                TableFooter = 1,
                SplitOption = new SplitOption { SplitOrientation = SplitOrientation.Line, LineOrColumnPerPage = 4 },
                SaveAsOption = new SaveAsOption { Prefix = "R", Suffix = "", IsResult2NewWorkbook = true, Dir = _dir, WorkbookFormat = ".xlsx" }
            }, null, null)));
            Assert.Equal("keep", File.ReadAllText(Path.Combine(_dir, "R1.xlsx")));
        }
    }
}
