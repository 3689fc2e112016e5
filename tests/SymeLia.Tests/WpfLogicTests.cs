/*
 * Each test gets its own temporary folder, where every generated file lives: the constructor
 * creates it and Dispose deletes it. The PDF tests build inputs with CreatePdf and read them back
 * with PageWidths, using each page's width to tell which source page it came from. One test loads
 * KWrapper32 by reflection, calls its non-public static Main with command-line arguments and
 * captures console output. The Excel tests create an ExcelStandIn.Application with one workbook
 * and pass it to Connect.InitEnv before running a logic class, then check cell values and sheet
 * names.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using SymeLia.Common;
using SymeLia.WpfApp.Common.BatCreateSheet;
using SymeLia.WpfApp.Common.Cell;
using SymeLia.WpfApp.Common.pdfmodel;
using SymeLia.WpfApp.Common.SplitMultiLines;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace SymeLia.Tests
{
    // KWrapper32 and the non-WPF logic under the Wpf.SymeLia windows. Only logic classes: a type deriving from WPF cannot load under Mono.
    public class WpfLogicTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for every test, so the Guid-named folder keeps each
        /// test's files apart from the others.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public WpfLogicTests() { Directory.CreateDirectory(_dir); }

        /// <summary>
        /// The recursive delete also removes subfolders such as the "png" output folder.
        /// </summary>
        public void Dispose() { Directory.Delete(_dir, true); }

        // One page per size (points); page n carries a red 100x50 pt box at its top left.
        private string CreatePdf(string name, params XSize[] sizes)
        {
            string path = Path.Combine(_dir, name);
            using (var doc = new PdfDocument())
            {
                foreach (XSize size in sizes)
                {
                    PdfPage page = doc.AddPage();
                    // Sizes stay in points, so PageWidths later returns the very numbers passed
                    // here, such as 100, 200 and 300.
                    page.Width = XUnit.FromPoint(size.Width);
                    page.Height = XUnit.FromPoint(size.Height);
                    using (XGraphics g = XGraphics.FromPdfPage(page))
                    {
                        // XGraphics puts the origin at the top left, so the box covers points
                        // 0–100 across and 0–50 down.
                        g.DrawRectangle(XBrushes.Red, 0, 0, 100, 50);
                    }
                }
                doc.Save(path);
            }
            return path;
        }

        private static IEnumerable<double> PageWidths(string path)
        {
            // Because of yield, the document stays open until the caller finishes enumerating, and
            // the using block closes it then.
            using (PdfDocument doc = PdfReader.Open(path, PdfDocumentOpenMode.Import))
            {
                for (int i = 0; i < doc.PageCount; i++)
                {
                    yield return doc.Pages[i].Width.Point;
                }
            }
        }

        [Fact]
        public void KWrapper32_Pdf2Image_RendersEachPageAtDpi()
        {
            string pdf = CreatePdf("in.pdf", new XSize(300, 200), new XSize(144, 72));
            string outDir = Path.Combine(_dir, "png");
            var stdout = new StringWriter();
            var old = Console.Out;
            // Main prints its errors rather than throwing them, so the output is captured here;
            // finally restores the console for later tests.
            Console.SetOut(stdout);
            try
            {
                    // The arguments are the mode, the input PDF, the output folder and a
                    // resolution of 144 dpi.
                    Assembly.Load("KWrapper32").GetType("KWrapper32.Program")
                    .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                    .Invoke(null, new object[] { new[] { "--pdf2image", pdf, outDir, "144" } });
            }
            finally { Console.SetOut(old); }

            Assert.Equal("", stdout.ToString()); // errors are printed, not thrown
            string[] files = Array.ConvertAll(Directory.GetFiles(outDir), Path.GetFileName);
            Array.Sort(files);
            Assert.Equal(new[] { "Page_1.png", "Page_2.png" }, files);
            using (var page1 = new Bitmap(Path.Combine(outDir, "Page_1.png")))
            using (var page2 = new Bitmap(Path.Combine(outDir, "Page_2.png")))
            {
                // Pixels are points / 72 × dpi: 300 × 2 = 600 and 200 × 2 = 400; page 2 is 144×72
                // pt, giving 288×144.
                Assert.Equal(new Size(600, 400), page1.Size); // 300x200 pt at 144 dpi
                Assert.Equal(new Size(288, 144), page2.Size);
                // Pixel (50,25) is point (25,12.5), inside the red box; pixel (500,300) is point
                // (250,150), outside it.
                Assert.Equal(Color.Red.ToArgb(), page1.GetPixel(50, 25).ToArgb());
                Assert.Equal(Color.White.ToArgb(), page1.GetPixel(500, 300).ToArgb());
            }
        }

        [Fact]
        public void SplitPdf_CustomPages_ThenMerge_KeepsPageOrder()
        {
            string pdf = CreatePdf("three.pdf", new XSize(100, 100), new XSize(200, 100), new XSize(300, 100));
            // Each comma-separated part becomes one file named after its range, so "1-2, 3" gives
            // page_1-2.pdf and page_3.pdf.
            KPdf4PdfSharpImpl.SplitPDF(pdf, _dir, SplitPdfType.CustmoPage, "1-2, 3");

            string first = Path.Combine(_dir, "page_1-2.pdf"), second = Path.Combine(_dir, "page_3.pdf");
            Assert.Equal(new[] { 100.0, 200.0 }, PageWidths(first));
            string merged = Path.Combine(_dir, "merged.pdf");
            // Pages follow the order of the list, not of the file names, so passing second first
            // gives widths 300, 100, 200.
            KPdf4PdfSharpImpl.MergePDFs(merged, new List<string> { second, first });
            Assert.Equal(new[] { 300.0, 100.0, 200.0 }, PageWidths(merged));

            // A range reaching page 4 of a three-page document is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => KPdf4PdfSharpImpl.SplitPDF(pdf, _dir, SplitPdfType.CustmoPage, "2-4"));
        }

        [Fact]
        public void BatCreateSheet_NamesFromRange_CleansAndNumbersDuplicates()
        {
            var app = new ExcelStandIn.Application();
            app.Workbooks.Add();
            Connect.InitEnv(app);
            var sheet = (Excel.Worksheet)app.ActiveWorkbook.Worksheets[1];
            sheet.Range["A1"].Value2 = "Sales";
            sheet.Range["A2"].Value2 = "Sales";
            sheet.Range["A3"].Value2 = "a/b";

            // The names come from A1:A3: the repeated "Sales" becomes "Sales1" and "a/b" loses its
            // slash to become "ab". The new sheets follow the existing first sheet, and each one
            // gets its own name written to B2.
            new BatCreateSheetImpl().Invoke(new BatCreateSheetInfo
            {
                CreateType = CreateType.NewBlankSheet,
                NameRegion = sheet.Range["A1:A3"],
                FillWorksheetName2CellsAddress = "B2",
            });

            var names = new List<string>();
            foreach (Excel.Worksheet s in app.ActiveWorkbook.Worksheets)
            {
                names.Add(s.Name);
            }
            Assert.Equal(new[] { sheet.Name, "Sales", "Sales1", "ab" }, names);
            // B2 holds the sheet's final name, "Sales1", not the source cell's text "Sales".
            Assert.Equal("Sales1", ((Excel.Worksheet)app.ActiveWorkbook.Worksheets["Sales1"]).Range["B2"].Value2);
        }

        [Fact]
        public void Swap2Region_TextOnly_ExchangesValues()
        {
            var app = new ExcelStandIn.Application();
            app.Workbooks.Add();
            Connect.InitEnv(app);
            var sheet = (Excel.Worksheet)app.ActiveWorkbook.Worksheets[1];
            sheet.Range["A1"].Value2 = "left";
            sheet.Range["C1"].Value2 = 7.0;

            // OnlyText exchanges just the values, and each value keeps its type: the string and
            // the double 7.0 trade places unchanged.
            bool done = new Swap2RegionImpl().Invoke(new Swap2RegionModel
            {
                FirstRange = sheet.Range["A1"],
                SecondRange = sheet.Range["C1"],
                SwapType = SwapType.OnlyText,
                SwapOption = new SwapOption(),
            });

            Assert.True(done);
            Assert.Equal(7.0, sheet.Range["A1"].Value2);
            Assert.Equal("left", sheet.Range["C1"].Value2);

            // the second range on another sheet
            var other = (Excel.Worksheet)app.ActiveWorkbook.Worksheets.Add(After: sheet);
            other.Range["A1"].Value2 = "right";
            // After the first swap, sheet A1 holds 7.0, so this cross-sheet swap moves 7.0 to the
            // other sheet and brings "right" back.
            Assert.True(new Swap2RegionImpl().Invoke(new Swap2RegionModel
            {
                FirstRange = sheet.Range["A1"],
                SecondRange = other.Range["A1"],
                SwapType = SwapType.OnlyText,
                SwapOption = new SwapOption(),
            }));
            Assert.Equal("right", sheet.Range["A1"].Value2);
            Assert.Equal(7.0, other.Range["A1"].Value2);
        }

        [Fact]
        public void Split2MultiLines_Delimiter_PutsPiecesOnNewRowsInOrder()
        {
            var app = new ExcelStandIn.Application();
            app.Workbooks.Add();
            Connect.InitEnv(app);
            var sheet = (Excel.Worksheet)app.ActiveWorkbook.Worksheets[1];
            sheet.Range["A1"].Value2 = "a,b,c";
            sheet.Range["B1"].Value2 = "x";
            sheet.Range["A2"].Value2 = "end";

            // each inserted row moves the cell the split holds, as in Excel
            Split2MutliLinesImpl.Invoke(new Split2MutliLinesModel { SourceRange = sheet.Range["A1"], SplitType = SplitType.Delimiter, SplitString = "," });

            // The three pieces fill A1 to A3 and push "end" down from A2 to A4.
            Assert.Equal(new object[] { "a", "b", "c", "end" }, new object[] { sheet.Range["A1"].Value2, sheet.Range["A2"].Value2, sheet.Range["A3"].Value2, sheet.Range["A4"].Value2 });
            // "x" moving from B1 to B3 shows that the two new rows go above the source row, which
            // ends up as the row holding the last piece.
            Assert.Equal("x", sheet.Range["B3"].Value2);
        }

        #region helper B: split-by-key data model
        [Fact]
        public void SplitKeys_EqualByFields_AndNeverEqualToNull()
        {
            // HashSet finds an item by GetHashCode and Equals, so the lookup below, which matches
            // on RowIndex and ColIndex alone, succeeds even without ColName.
            var keys = new HashSet<SymeLia.WpfApp.FrontEnd.SplitWorkSheet.SplitColumnItem>
            {
                new SymeLia.WpfApp.FrontEnd.SplitWorkSheet.SplitColumnItem { RowIndex = 1, ColIndex = 2, ColName = "Region" },
            };
            Assert.Contains(new SymeLia.WpfApp.FrontEnd.SplitWorkSheet.SplitColumnItem { RowIndex = 1, ColIndex = 2 }, keys);

            var key = new SymeLia.WpfApp.FrontEnd.SplitWorkSheet.SplitKeyInfo("North", "East");
            Assert.True(key.Equals(new SymeLia.WpfApp.FrontEnd.SplitWorkSheet.SplitKeyInfo("North", "East")));
            // Equals returns false for null and for a string, even one that reads like the key's
            // parts joined together.
            Assert.False(key.Equals(null));
            Assert.False(key.Equals("North-East"));
        }
        #endregion
    }
}
