/*
 * Runs the professional-tab features end to end, against temporary workbook and text files and an
 * in-process Excel application object. Files are built with NPOI, handed to the feature classes,
 * then reopened with NPOI or the OpenXml SDK to check what was written. Add-in calls run inside
 * WithAddIn from AddInHost, and some tests pass a pane factory so the panes the add-in creates can
 * be inspected. Two pieces of state outlive a call: the static FindReplaceOption.LookIn and
 * LookAt, and the process thread pool limits. The find/replace test puts both back before it ends.
 * Temporary folders are deleted in finally blocks.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System;
using Extensibility;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using SymeLia.ProfessionalTab.Group.Security;
using SymeLia.ProfessionalTab.Group.Workbook;
using System.Windows.Forms;
using SymeLia.HomePageTab.Group.ExcelTaskPane;
using SymeLia.ProfessionalTab.Group.ExcelTaskPane;
using SymeLia.ProfessionalTab.Group.ExcelTaskPane.QRCode;
using SymeLia.ProfessionalTab.Functions.FormattedText;
using SymeLia.ProfessionalTab.Functions.KFillSequence;
using SymeLia.ProfessionalTab.Functions.PrintLabel;
using SymeLia.ProfessionalTab.Functions.TextFileFormatConvert;
using SymeLia.ProfessionalTab.Group.FindReplace;
using SymeLia.WpfApp.Common.Bardecode;
using Xunit;
using static SymeLia.Tests.AddInHost;

namespace SymeLia.Tests
{
    /// <summary>
    /// J2's part of the professional tab (009): file find/replace, format conversion, cell encryption,
    /// QR/bar codes, label printing, formula helper, workbook tabs.
    /// </summary>
    public class ProTab2Tests
    {
        /// <summary>
        /// Writes each value as a string into column A of a single sheet "S1", value i at 0-based
        /// row i, and saves it to a new random .xlsx under the temp folder. The caller owns the
        /// returned path and must delete it. With no values, the sheet is empty.
        /// </summary>
        private static string NewXlsx(params string[] values)
        {
            // GetRandomFileName gives a fresh name on each call, so parallel tests do not collide
            // on the file.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            var wb = new XSSFWorkbook();
            var sheet = wb.CreateSheet("S1");
            for (int i = 0; i < values.Length; i++)
            {
                sheet.CreateRow(i).CreateCell(0).SetCellValue(values[i]);
            }
            using (var fs = File.Create(path))
            {
                wb.Write(fs);
            }
            return path;
        }

        /// <summary>
        /// Opens the file read-only and returns column A of the 0-based row on the first sheet as a
        /// string. A missing row or cell throws instead of returning null.
        /// </summary>
        private static string ReadA(string path, int row)
        {
            using (var fs = File.OpenRead(path))
            {
                return new XSSFWorkbook(fs).GetSheetAt(0).GetRow(row).GetCell(0).StringCellValue;
            }
        }

        /// <summary>
        /// Builds an option for one engine run. LookIn and LookAt are static, so each call also
        /// resets every option to values and part-match. That is why the callers below set LookIn
        /// after calling this helper, never before.
        /// </summary>
        private static FindReplaceOption Option(FindOrReplace type, string find, string replace, WorkbookFindModel mode)
        {
            // Static: this assignment changes the setting for any option already handed to an
            // engine, not only the one returned.
            FindReplaceOption.LookIn = LookInOption.xlValues;
            FindReplaceOption.LookAt = LookAtOption.xlPart;
            // FindOrReplaceUI is set to the same value as the type, so the engine sees a
            // consistent find or replace request.
            var option = new FindReplaceOption { FindOrReplaceType = type, FindOrReplaceUI = type, WorkbookFindMode = mode };
            option.FindWhat.What = find;
            option.ReplacementWhat.What = replace;
            return option;
        }

        [Fact]
        public void FindReplaceInFiles_NpoiReplaces_OoxmlFinds()
        {
            // Row 0 "apple pie", row 1 "banana", row 2 "apple tart". Two cells contain "apple",
            // which drives the count of 2 asserted below.
            string file = NewXlsx("apple pie", "banana", "apple tart");
            try
            {
                // the form picks the engine from the preference (POI, OOXML)
                var npoi = FrmFindReplace.GetFileEngine(WorkbookFindModel.POI);
                Assert.IsType<KNPOI>(npoi);
                Assert.True(npoi.SetFindReplaceOption(Option(FindOrReplace.Replace, "apple", "pear", WorkbookFindModel.POI)));
                // The count is of replaced cells: rows 0 and 2 match, and banana is left alone.
                Assert.Equal(2, npoi.ReplaceFiles(new List<string> { file }));
                Assert.Equal("pear pie", ReadA(file, 0));
                Assert.Equal("banana", ReadA(file, 1));

                var ooxml = FrmFindReplace.GetFileEngine(WorkbookFindModel.OOXML_DOM);
                Assert.True(ooxml.SetFindReplaceOption(Option(FindOrReplace.Find, "pear", null, WorkbookFindModel.OOXML_DOM)));
                var found = ooxml.FindFiles(new List<string> { file });
                // Results come per file, then per worksheet, then per matching cell. Flattening
                // them gives every matched cell of the single file.
                var lines = found.Single().GetWorksheetResult().SelectMany(s => s.DetailLineResultTable.GetDetailLineResult()).ToList();
                // Sorted before comparing, so the test does not depend on the order the engine
                // lists cells in.
                Assert.Equal(new[] { "pear pie", "pear tart" }, lines.Select(l => l.CellValue).OrderBy(v => v).ToArray());

                // multithreaded (POI) find counts and lists every match of a long row
                var wide = new XSSFWorkbook();
                var wideRow = wide.CreateSheet("S1").CreateRow(0);
                // 5000 matches on one row exercise the threaded split of a long row. Both the
                // count and the detail list must reach 5000, so no chunk may be dropped or counted
                // twice.
                for (int c = 0; c < 5000; c++) wideRow.CreateCell(c).SetCellValue("apple");
                // Overwrites the same temp file, so the finally block still removes it.
                using (var fs = File.Create(file)) wide.Write(fs);
                var threaded = Option(FindOrReplace.Find, "apple", null, WorkbookFindModel.POI);
                threaded.IsMultithreading = true;
                Assert.True(npoi.SetFindReplaceOption(threaded));
                // the threaded find sets the process's thread pool limits (min 1, max two per processor) and keeps them;
                // the other tests share this process and wait on the pool for their web requests, so the limits go back
                System.Threading.ThreadPool.GetMinThreads(out int minWorkers, out int minIo);
                // Captured before the threaded find so the limits can be put back after it.
                System.Threading.ThreadPool.GetMaxThreads(out int maxWorkers, out int maxIo);
                var wideResult = npoi.FindFiles(new List<string> { file }).Single().GetWorksheetResult().Single();
                // Max is restored before min because SetMinThreads refuses a minimum above the
                // current maximum. Restoring the old maximum first lets the old minimum be
                // accepted.
                System.Threading.ThreadPool.SetMaxThreads(maxWorkers, maxIo);
                System.Threading.ThreadPool.SetMinThreads(minWorkers, minIo);
                Assert.Equal(5000, wideResult.ReplaceCount);
                Assert.Equal(5000, wideResult.DetailLineResultTable.GetDetailLineResult().Count());

                // OOXML replace rewrites a formula's text, and finds text in a comment made of runs (author, then note)
                var npoiBook = new XSSFWorkbook();
                var sheet = npoiBook.CreateSheet("S1");
                sheet.CreateRow(0).CreateCell(0).SetCellFormula("LEN(\"apple\")");
                // The comment box is anchored over columns 1 to 3 and rows 0 to 3. Only the
                // comment's text is checked, not where it is drawn.
                var note = sheet.CreateDrawingPatriarch().CreateCellComment(new XSSFClientAnchor(0, 0, 0, 0, 1, 0, 3, 3));
                var noteText = new XSSFRichTextString();
                // The first run carries its own font, so the comment is stored as two runs.
                // Finding " apple note" requires the engine to join the runs.
                noteText.Append("me:", (XSSFFont)npoiBook.CreateFont());
                noteText.Append(" apple note");
                note.String = noteText;
                sheet.GetRow(0).GetCell(0).CellComment = note;
                // B1 holds the number 1234. No pass before the t="n" step matches it, and that
                // step rewrites it.
                sheet.GetRow(0).CreateCell(1).SetCellValue(1234);
                using (var fs = File.Create(file))
                {
                    npoiBook.Write(fs);
                }
                Assert.True(ooxml.SetFindReplaceOption(Option(FindOrReplace.Replace, "apple", "pear", WorkbookFindModel.OOXML_DOM)));
                // In values mode, only the formula's literal "apple" in A1 matches. The comment is
                // outside LookIn and B1 has no match, so the count is 1.
                Assert.Equal(1, ooxml.ReplaceFiles(new List<string> { file }));
                using (var fs = File.OpenRead(file))
                {
                    Assert.Equal("LEN(\"pear\")", new XSSFWorkbook(fs).GetSheetAt(0).GetRow(0).GetCell(0).CellFormula);
                }
                var comments = Option(FindOrReplace.Find, "apple", null, WorkbookFindModel.OOXML_DOM);
                // Set after Option, which had just reset LookIn to values.
                FindReplaceOption.LookIn = LookInOption.xlComments;
                Assert.True(ooxml.SetFindReplaceOption(comments));
                // The reported value is the runs concatenated: "me:" followed by " apple note".
                Assert.Equal("me: apple note", ooxml.FindFiles(new List<string> { file }).Single().GetWorksheetResult().Single().DetailLineResultTable.GetDetailLineResult().Single().CellValue);

                // POI replace writes where it read: into the comment's text, and into a formula
                var poiComments = Option(FindOrReplace.Replace, "apple", "pear", WorkbookFindModel.POI);
                FindReplaceOption.LookIn = LookInOption.xlComments;
                Assert.True(npoi.SetFindReplaceOption(poiComments));
                Assert.Equal(1, npoi.ReplaceFiles(new List<string> { file }));
                // The search is for "pear", because the OOXML pass above already turned the
                // formula's "apple" into "pear". The formula becomes LEN("plum").
                var poiFormulas = Option(FindOrReplace.Replace, "pear", "plum", WorkbookFindModel.POI);
                FindReplaceOption.LookIn = LookInOption.xlFormulas;
                Assert.True(npoi.SetFindReplaceOption(poiFormulas));
                Assert.Equal(1, npoi.ReplaceFiles(new List<string> { file }));
                using (var fs = File.OpenRead(file))
                {
                    var a1 = new XSSFWorkbook(fs).GetSheetAt(0).GetRow(0).GetCell(0);
                    Assert.Equal("LEN(\"plum\")", a1.CellFormula);
                    // The comment still reads "pear" after the formula pass, so a formulas-only
                    // pass must not touch comment text.
                    Assert.Equal("me: pear note", a1.CellComment.String.String);
                }

                // a cell typed as a number (t="n", as other tools write it) is replaced, not only counted
                using (var doc = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(file, true))
                {
                    doc.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.Cell>()
                        .Single(c => c.CellReference == "B1").DataType = DocumentFormat.OpenXml.Spreadsheet.CellValues.Number;
                }
                FindReplaceOption.LookIn = LookInOption.xlValues;
                // "23" inside 1234 becomes "99", giving 1994. The assertion checks it is read back
                // as a number, not text. LEN("plum") holds no "23", so the count stays 1.
                Assert.True(ooxml.SetFindReplaceOption(Option(FindOrReplace.Replace, "23", "99", WorkbookFindModel.OOXML_DOM)));
                Assert.Equal(1, ooxml.ReplaceFiles(new List<string> { file }));
                using (var fs = File.OpenRead(file))
                {
                    Assert.Equal(1994, new XSSFWorkbook(fs).GetSheetAt(0).GetRow(0).GetCell(1).NumericCellValue);
                }

                // EPPlus replace on the shown text: a number stays a number, a formula keeps its formula
                var shown = new XSSFWorkbook();
                var shownRow = shown.CreateSheet("S1").CreateRow(0);
                shownRow.CreateCell(0).SetCellValue(1000);
                shownRow.CreateCell(1).SetCellFormula("10+1");
                new NPOI.XSSF.UserModel.XSSFFormulaEvaluator(shown).EvaluateAll();
                using (var fs = File.Create(file)) shown.Write(fs);
                var epplus = new KEPPlus();
                // The engine mode in the option is POI, but the engine object is KEPPlus. The "1"
                // to "2" replace turns the shown 1000 into 2000, stored as a number.
                Assert.True(epplus.SetFindReplaceOption(Option(FindOrReplace.Replace, "1", "2", WorkbookFindModel.POI)));
                epplus.ReplaceFiles(new List<string> { file });
                using (var fs = File.OpenRead(file))
                {
                    var row = new XSSFWorkbook(fs).GetSheetAt(0).GetRow(0);
                    Assert.Equal(2000, row.GetCell(0).NumericCellValue);
                    // B1's shown 11 contains "1", yet its formula text must stay 10+1.
                    Assert.Equal("10+1", row.GetCell(1).CellFormula);
                }
            }
            finally
            {
                // Puts the static LookIn back to values for the tests that follow, whether or not
                // an assertion failed.
                FindReplaceOption.LookIn = LookInOption.xlValues;
                File.Delete(file);
            }

            // open workbooks (COM): a formula keeps its formula, and a header is replaced on a sheet whose cells don't match
            var app = new ExcelStandIn.Application();
            app.Workbooks.Add();
            // The COM engine works on the workbooks open in the application, not on files.
            WithAddIn(app, addin =>
            {
                var first = (Microsoft.Office.Interop.Excel.Worksheet)app.ActiveWorkbook.Worksheets[1];
                first.Range["A1"].Formula = "=\"apple\"&\" pie\"";
                // Adds a second sheet. Its cells stay empty, so the only match on it is the page
                // header.
                var second = (Microsoft.Office.Interop.Excel.Worksheet)app.ActiveWorkbook.Worksheets.Add();
                second.PageSetup.LeftHeader = "apple";
                var com = new KCOM();
                var option = Option(FindOrReplace.Replace, "apple", "pear", WorkbookFindModel.COM);
                // Header searching is off unless set. Without it, the count would be 1 and the
                // header would stay "apple".
                option.Header = true;
                Assert.True(com.SetFindReplaceOption(option));
                // Two replacements: the literal inside A1's formula on the first sheet, and the
                // left header on the second.
                Assert.Equal(2, com.ReplaceOpenWorkbooks());
                Assert.Equal("=\"pear\"&\" pie\"", first.Range["A1"].Formula);
                Assert.Equal("pear", second.PageSetup.LeftHeader);
            });
        }
    
        [Fact]
        public void ConvertFormat_XlsxToXls_WritesFileAndResultSheet()
        {
            // Everything is created under one random folder, so the single recursive delete in
            // finally clears every output.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string src = NewXlsx("apple");
            // The file is moved into the folder as a.xlsx, so the converter derives the output
            // name a.xls from it.
            File.Move(src, Path.Combine(dir, "a.xlsx"));
            string outDir = Path.Combine(dir, "out");
            Directory.CreateDirectory(outDir);
            var app = new ExcelStandIn.Application();
            app.Workbooks.Add();
            try
            {
                WithAddIn(app, addin =>
                {
                    // what FrmFormatConverter.btnOK_Click hands over for one ticked file
                    var option = new FormatConvertOption
                    {
                        ConvertFormatFiles = new List<ConvertFormatFile> { new ConvertFormatFile { Checked = true, SrcRootpath = dir, FullName = Path.Combine(dir, "a.xlsx"), Name = "a.xlsx" } },
                        FormatConvertOutPut = new FormatConvertResult { ConvertType = ConvertType.Xlsm2Xls, DestDir = outDir, SameFileReplaceRule = SameFileReplaceRule.ForceReplace },
                    };
                    // The second argument is false here, so no progress window is shown. The later
                    // cancel step passes true.
                    new FormatConvertCore().Invoke(option, false);

                    string xls = Path.Combine(outDir, "a.xls");
                    using (var fs = File.OpenRead(xls))
                    {
                        Assert.Equal("apple", new HSSFWorkbook(fs).GetSheetAt(0).GetRow(0).GetCell(0).StringCellValue);
                    }
                    // The converter writes a result sheet into the active workbook. Row 2 is its
                    // first data row: the conversion label in A, the output path in D and the
                    // status in E.
                    var result = (Microsoft.Office.Interop.Excel.Worksheet)app.ActiveWorkbook.ActiveSheet;
                    Assert.Equal("格式转化", result.Name);
                    Assert.Equal(FrmFormatConverter.Excel2007To2003, (string)result.Range["A2"].Value2);
                    Assert.Equal(xls, (string)result.Range["D2"].Value2);
                    Assert.Equal("成功", (string)result.Range["E2"].Value2);

                    // to PDF, into a folder that does not exist yet
                    option.FormatConvertOutPut = new FormatConvertResult { ConvertType = ConvertType.File2Pdf, DestDir = Path.Combine(dir, "pdf"), SameFileReplaceRule = SameFileReplaceRule.ForceReplace };
                    // The pdf folder does not exist beforehand. The assertion requires Invoke to
                    // create it.
                    new FormatConvertCore().Invoke(option, false);
                    Assert.True(File.Exists(Path.Combine(dir, "pdf", "a.pdf")));

                    // keep both: the new copy keeps its type, a_<32 hex digits>.xls
                    option.FormatConvertOutPut = new FormatConvertResult { ConvertType = ConvertType.Xlsm2Xls, DestDir = outDir, SameFileReplaceRule = SameFileReplaceRule.ReplaceAndKeepDstFile };
                    // a.xls already exists in outDir from the first run. With this rule, a second
                    // copy named a_ followed by 32 hex digits is written next to it, and exactly
                    // one such file must exist.
                    new FormatConvertCore().Invoke(option, false);
                    Assert.Single(Directory.GetFiles(outDir, "a_*.xls"));

                    // 取消 in the progress window: no file after it is converted, and one result workbook
                    File.Copy(Path.Combine(dir, "a.xlsx"), Path.Combine(dir, "b.xlsx"));
                    option.ConvertFormatFiles.Add(new ConvertFormatFile { Checked = true, SrcRootpath = dir, FullName = Path.Combine(dir, "b.xlsx"), Name = "b.xlsx" });
                    option.FormatConvertOutPut = new FormatConvertResult { ConvertType = ConvertType.Xlsm2Xls, DestDir = Path.Combine(dir, "c"), SameFileReplaceRule = SameFileReplaceRule.ForceReplace };
                    // Counted before the cancelled run, which must add exactly one workbook for
                    // its results.
                    int books = app.Workbooks.Count;
                    using (var poster = new Control())
                    {
                        // handled by the progress window's first message pump, once it is shown
                        poster.CreateControl();
                        // BeginInvoke only posts the click. It runs once a message loop pumps,
                        // which is the progress window's. By then the window exists and its single
                        // button can be found.
                        poster.BeginInvoke(new Action(() => Application.OpenForms.OfType<SymeLia.ProfessionalTab.FrmProgress>().Single().Controls.OfType<Button>().Single().PerformClick()));
                        new FormatConvertCore().Invoke(option, true);
                    }
                    // b.xlsx comes after a.xlsx in the list, and the click cancels the run before
                    // b is written.
                    Assert.False(File.Exists(Path.Combine(dir, "c", "b.xls")));
                    Assert.Equal(books + 1, app.Workbooks.Count);
                });
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    
        [Fact]
        public void ConvertFormat_Dialog_IncludesSubfolderFiles()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // Builds one.xls at the top and two.xls under sub, both old-format files to be
            // converted to .xlsx.
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            foreach (var name in new[] { "one.xls", Path.Combine("sub", "two.xls") })
            {
                var wb = new HSSFWorkbook();
                wb.CreateSheet("S1").CreateRow(0).CreateCell(0).SetCellValue(name);
                using (var fs = File.Create(Path.Combine(dir, name))) wb.Write(fs);
            }
            // A fixed last-write time on one.xls lets the test check that the retain-date option
            // copies it to the output.
            File.SetLastWriteTime(Path.Combine(dir, "one.xls"), new DateTime(2020, 1, 2));
            // an .xls with a VBA project (its storage _VBA_PROJECT_CUR)
            var withMacros = new MemoryStream();
            var macBook = new HSSFWorkbook();
            macBook.CreateSheet("S1");
            macBook.Write(withMacros);
            // Rereads the saved bytes as an OLE2 file system, so a storage can be added to the
            // root beside the workbook stream.
            var poifs = new NPOI.POIFS.FileSystem.POIFSFileSystem(new MemoryStream(withMacros.ToArray()));
            // 64 zero bytes are enough: only the storage's presence is checked, so the contents
            // are never read.
            poifs.Root.CreateDirectory("_VBA_PROJECT_CUR").CreateDocument("VBA", new MemoryStream(new byte[64]));
            using (var fs = File.Create(Path.Combine(dir, "mac.xls"))) poifs.WriteFileSystem(fs);
            string outDir = Path.Combine(dir, "out");
            var app = new ExcelStandIn.Application();
            app.Workbooks.Add();
            try
            {
                WithAddIn(app, addin =>
                {
                    using (var form = new FrmFormatConverter())
                    {
                        // the folder added with "include subfolders" ticked (the default), to .xlsx
                        typeof(FrmFormatConverter).GetMethod("AddDirRootPath", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, new object[] { dir });
                        Field<LANLAVAN.CustomControls.KSelectDir>(form, "destDir").TextBox.Text = outDir;
                        Field<CheckBox>(form, "chkRetainScrFileDatetimer").Checked = true;
                        // Presses OK through the private handler, wrapped in
                        // SplitMergeTests.Dismissing.
                        SplitMergeTests.Dismissing(() => Call(form, "btnOK_Click"));
                    }
                    Assert.True(File.Exists(Path.Combine(outDir, "one.xlsx")));
                    // The subfolder is kept relative to the added root, so sub/two.xls becomes
                    // out/sub/two.xlsx.
                    Assert.True(File.Exists(Path.Combine(outDir, "sub", "two.xlsx")));
                    Assert.Equal(new DateTime(2020, 1, 2), File.GetLastWriteTime(Path.Combine(outDir, "one.xlsx")));
                    // The file with a VBA storage gets the macro-enabled extension .xlsm. No plain
                    // mac.xlsx is written beside it.
                    Assert.Equal(new[] { "mac.xlsm" }, Directory.GetFiles(outDir, "mac.*").Select(Path.GetFileName));

                    // a folder picked with a trailing separator (as a drive root is) keeps the same relative paths
                    using (var form = new FrmFormatConverter())
                    {
                        // The trailing separator must not shift the relative paths. The output
                        // must still be sub/two.xlsx, not a path missing a character or the
                        // subfolder.
                        typeof(FrmFormatConverter).GetMethod("AddDirRootPath", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, new object[] { dir + Path.DirectorySeparatorChar });
                        Field<LANLAVAN.CustomControls.KSelectDir>(form, "destDir").TextBox.Text = outDir + "2";
                        SplitMergeTests.Dismissing(() => Call(form, "btnOK_Click"));
                    }
                    Assert.True(File.Exists(Path.Combine(outDir + "2", "sub", "two.xlsx")));

                    // the type changed after the folder was added: the folder is listed again for it (no .xls to .xls)
                    using (var form = new FrmFormatConverter())
                    {
                        typeof(FrmFormatConverter).GetMethod("AddDirRootPath", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, new object[] { dir });
                        // Index 1 is taken as the .xls target by the assertion below. Changing it
                        // after the folder was added forces the list to be rebuilt for that type.
                        Field<ComboBox>(form, "cmbFormat").SelectedIndex = 1;
                        Field<LANLAVAN.CustomControls.KSelectDir>(form, "destDir").TextBox.Text = outDir + "3";
                        SplitMergeTests.Dismissing(() => Call(form, "btnOK_Click"));
                    }
                    // Each run writes to its own outDir suffix, so files from the earlier runs
                    // cannot satisfy or break this check.
                    Assert.False(File.Exists(Path.Combine(outDir + "3", "one.xls")));
                });
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void EncryptThenDecrypt_WrongPasswordLeavesCipher()
        {
            var app = new ExcelStandIn.Application();
            app.Workbooks.Add();
            app.Range["A1"].Value2 = "secret";
            app.Range["A2"].Formula = "=1+2";
            // A formula with a custom number format checks that decryption restores both the
            // formula and the format.
            app.Range["A2"].NumberFormatLocal = "0.00";
            app.Range["A3"].Value2 = 123.5;
            var range = (Microsoft.Office.Interop.Excel.Range)app.Range["A1:A3"];

            // All three cells are encrypted: a string, a formula and a number.
            Assert.Equal(3, FrmEncryption.EncryptCells(range, "pw"));
            string cipher = (string)app.Range["A1"].Value2;
            Assert.NotEqual("secret", cipher);
            // The encrypted cell is set to text format "@", so Excel keeps the ciphertext as a
            // string instead of reading it as a number or formula.
            Assert.Equal("@", (string)app.Range["A2"].NumberFormatLocal);

            // The wrong password leaves all three cells as they were. The test expects 3 here and
            // 0 with the right password, so the return is read as the count of cells not
            // decrypted.
            Assert.Equal(3, FrmDecrypt.DecryptCells(range, "other"));
            Assert.Equal(cipher, (string)app.Range["A1"].Value2);

            Assert.Equal(0, FrmDecrypt.DecryptCells(range, "pw"));
            Assert.Equal("secret", (string)app.Range["A1"].Value2);
            Assert.Equal("=1+2", (string)app.Range["A2"].Formula);
            Assert.Equal("0.00", (string)app.Range["A2"].NumberFormatLocal);
            // The number comes back as a double, not as the string it was while encrypted.
            Assert.Equal(123.5, (double)app.Range["A3"].Value2);
        }
    
        [Fact]
        public void NavigatorPane_ListsSheets_FollowsSheetActivation()
        {
            var app = new ExcelStandIn.Application();
            var book = app.Workbooks.Add();
            // Two sheets, so the navigator grid is expected to list two rows.
            book.Worksheets.Add(After: book.Worksheets[1]);
            // The factory is passed to WithAddIn so the task panes the add-in creates are recorded
            // in factory.Panes.
            var factory = new ExcelStandIn.CTPFactory();
            WithAddIn(app, addin =>
            {
                addin.onToggleButtonAction(new ExcelStandIn.RibbonControl("show_worksheet_bar"), true);
                var pane = Assert.Single(factory.Panes);
                Assert.Equal("导航仪", pane.Title);
                var content = (Control)pane.ContentControl;
                var navigator = content.Controls.OfType<ObjectsNavBarControl>().Single();
                // Excel shows the pane: the control loads
                var host = new Form();
                host.Controls.Add(content);
                host.Show();
                var grid = (DataGridView)navigator.Controls.Find("dgvShowInfos", true).Single();
                Assert.Equal(2, grid.Rows.Count);

                // a sheet activated in Excel is selected in the list
                ((Microsoft.Office.Interop.Excel.Worksheet)book.Worksheets[1]).Activate();
                Assert.True(grid.Rows[0].Selected);

                // a sheet clicked in the list is activated (the pane reads its Visible late-bound, as an int)
                grid.CurrentCell = grid.Rows[1].Cells[0];
                Assert.Equal(((Microsoft.Office.Interop.Excel.Worksheet)book.Worksheets[2]).Name, (string)app.ActiveSheet.Name);

                addin.onToggleButtonAction(new ExcelStandIn.RibbonControl("show_worksheet_bar"), false);
                // Toggling off removes the pane from the factory, not only hides it.
                Assert.Empty(factory.Panes);
                host.Close();
            }, factory);
        }

        [Fact]
        public void PanesDrawCodesNextToCells_AndTheImagesDecode()
        {
            var app = new ExcelStandIn.Application();
            app.Workbooks.Add();
            app.Range["A1"].Value2 = "https://example.org/a";
            // An empty string gives no code, so only one code is created for the two cells.
            app.Range["A2"].Value2 = "";
            var sheet = (Microsoft.Office.Interop.Excel.Worksheet)app.ActiveSheet;

            var qr = new QRCodeUserControl();
            Assert.Equal(1, qr.CreateCodes((Microsoft.Office.Interop.Excel.Range)app.Range["A1:A2"]));
            var shape = sheet.Shapes.Item(1);
            // The picture's top-left cell is B1, one column to the right of the source cell A1.
            Assert.Equal("B1", shape.TopLeftCell.get_Address(false, false));
            // The image drawn for the text must decode back to the same text. This round trip
            // checks the generator and the reader together.
            using (var image = qr.MakeImage("https://example.org/a", "A1"))
            {
                Assert.Equal("https://example.org/a", new GmamaladzeQRCoder().IdentifyQRCode(image));
            }

            // CODE_128 takes letters, digits and dashes, so "DEMO-128" decodes back unchanged.
            var bar = new BarCodeUserControl { Format = ZXing.BarcodeFormat.CODE_128 };
            using (var image = bar.MakeImage("DEMO-128", "A3"))
            {
                Assert.Equal("DEMO-128", ZxingBarCode.IdentifyBarCode(image));
            }
            // EAN-13 takes digits only: the red hint replaces the code and nothing decodes
            bar.Format = ZXing.BarcodeFormat.EAN_13;
            using (var image = bar.MakeImage("ABC", "A4"))
            {
                Assert.Null(ZxingBarCode.IdentifyBarCode(image));
            }
        }
    
        [Fact]
        public void LongNumberSeries_KeepsPrefixAndAllDigits()
        {
            // what RequenceWPFControl reads from the seed cell and writes to the next cells
            var seed = BigIntegerFillSequence.GetSplitData("NO12345678901234567890");
            Assert.Equal("NO", seed.Prefix);
            // The step is 5 and the count 2: 12345678901234567890 + 5 = ...895, then + 5 = ...900.
            // The digit carry is kept and the prefix reattached.
            var series = BigIntegerFillSequence.ArithmeticProgression(seed, 5, 2);
            Assert.Equal(new[] { "NO12345678901234567895", "NO12345678901234567900" }, series.Select(v => v.ToValue()).ToArray());

            var digits = BigIntegerFillSequence.GetSplitData("99999999999999999999");
            Assert.True(digits.IsPureNumber);
            // With no prefix, the ratio is 2 and the count 1: 99999999999999999999 × 2 =
            // 199999999999999999998. That result has 21 digits, so the output grows rather than
            // wrapping.
            Assert.Equal("199999999999999999998", BigIntegerFillSequence.GeometricProgression(digits, 2, 1).Single().ToValue());
        }

        [Fact]
        public void ConvertEncoding_Utf16FileToUtf8WithoutBom_MissingFileReported()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string src = Path.Combine(dir, "in");
            Directory.CreateDirectory(Path.Combine(src, "sub"));
            string file = Path.Combine(src, "sub", "a.txt");
            // Encoding.Unicode writes UTF-16 little-endian with a BOM. The source uses a bare \n
            // as the line break.
            File.WriteAllText(file, "中文\nabc", System.Text.Encoding.Unicode);
            try
            {
                // The first argument is the root the output keeps its relative paths from:
                // in/sub/a.txt goes to out/sub/a.txt. The second file does not exist.
                var results = new TextFileEncodeConvertManager().Converter(src, new List<string> { file, Path.Combine(src, "none.txt") },
                    Path.Combine(dir, "out"), System.Text.Encoding.UTF8);

                Assert.True(results[0].Result);
                byte[] bytes = File.ReadAllBytes(Path.Combine(dir, "out", "sub", "a.txt"));
                // The output ends every line with Environment.NewLine, including the last one. So
                // the text is rewritten line by line, not byte for byte.
                Assert.Equal("中文" + Environment.NewLine + "abc" + Environment.NewLine, new System.Text.UTF8Encoding(false).GetString(bytes));
                // A UTF-8 BOM starts with 0xEF. A different first byte shows no BOM was written.
                Assert.NotEqual(0xEF, bytes[0]);
                Assert.False(results[1].Result);
                // A missing file gets a failed result with a non-empty note, and the conversion of
                // the other files still goes ahead.
                Assert.False(string.IsNullOrEmpty(results[1].Note));

                // the source folder typed with a trailing separator keeps the same relative path
                results = new TextFileEncodeConvertManager().Converter(src + Path.DirectorySeparatorChar, new List<string> { file },
                    Path.Combine(dir, "out"), System.Text.Encoding.UTF8);
                Assert.Equal(Path.Combine(dir, "out", "sub", "a.txt"), results[0].DstFilePath);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void BatchDecode_ImageFilesIntoOutputCells()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string qrFile = Path.Combine(dir, "a.png");
            string blank = Path.Combine(dir, "b.png");
            // GenerateQR takes the bitmap by ref, so a null variable is passed in. The code is
            // written to qrFile.
            System.Drawing.Bitmap none = null;
            new GmamaladzeQRCoder().GenerateQR("batch-1", 0, 200, System.Drawing.Color.White, System.Drawing.Color.Black, qrFile, 1, ref none);
            // An empty 50×50 bitmap with no code in it, saved as PNG.
            using (var white = new System.Drawing.Bitmap(50, 50))
            {
                white.Save(blank);
            }
            var app = new ExcelStandIn.Application();
            app.Workbooks.Add();
            app.Range["C2"].Value2 = "old";
            try
            {
                uint max = 0;
                // Files map in order to the cells of the output range: a.png to C1, b.png to C2.
                // The callback receives the file count, and the last action is a no-op.
                new DecodeQRImpl().Invoke(null, new List<string> { qrFile, blank }, true, (Microsoft.Office.Interop.Excel.Range)app.Range["C1:C2"],
                    CodeType.QRCode, v => max = v, () => { });
                Assert.Equal(2u, max);
                Assert.Equal("batch-1", (string)app.Range["C1"].Value2);
                // C2 held "old". A picture with no code clears its cell instead of leaving the old
                // value.
                Assert.Null(app.Range["C2"].Value2);

                // a file that is not a picture is skipped, the next one still decoded
                string text = Path.Combine(dir, "c.png");
                File.WriteAllText(text, "not a picture");
                // The unreadable file is first, yet the QR file still lands in D2. Output rows
                // follow file positions, so a skipped file leaves its cell empty.
                new DecodeQRImpl().Invoke(null, new List<string> { text, qrFile }, true, (Microsoft.Office.Interop.Excel.Range)app.Range["D1:D2"],
                    CodeType.QRCode, v => max = v, () => { });
                Assert.Equal("batch-1", (string)app.Range["D2"].Value2);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    
        [Fact]
        public void Labels_FromDataAndTemplate_OnNewSheet()
        {
            var app = new ExcelStandIn.Application();
            var book = app.Workbooks.Add();
            book.Worksheets.Add(After: book.Worksheets[1]);
            var data = (Microsoft.Office.Interop.Excel.Worksheet)book.Worksheets[1];
            var template = (Microsoft.Office.Interop.Excel.Worksheet)book.Worksheets[2];
            // A header row plus three data rows. Code is the field the barcode and QR rules
            // encode.
            string[,] rows = { { "Name", "Code" }, { "Ann", "1" }, { "Bob", "2" }, { "Cy", "3" } };
            for (int r = 0; r < 4; r++)
            {
                data.Cells[r + 1, 1].Value2 = rows[r, 0];
                data.Cells[r + 1, 2].Value2 = rows[r, 1];
            }
            template.Range["A1"].Value2 = "{Name}";
            template.Range["A2"].Value2 = "{Code}";
            // A barcode rule on the Code field, in CODE_128 format.
            template.Range["A3"].Value2 = "{&}{Code}{CODE_128}";
            // A custom QR rule mixing literal text with two fields. The tall row 4 gives the QR
            // picture room.
            template.Range["A4"].Value2 = "{##}ID:{Code}/{Name}";
            template.Range["A4"].RowHeight = 80;
            // the custom QR rule, not the plain one; the pane writes its text back to the template cell
            var qrRule = new PrintLabelImpl().GetRules(template.Range["A1:A4"]).OutputRuleDict[4].OuputRule;
            Assert.Equal("{##}ID:{Code}/{Name}", qrRule.ToString());
            WithAddIn(app, addin =>
            {
                // what PrintLabelControl (btn_print_label pane) builds from its two ranges and layout
                var model = new InputDataAndTemplet
                {
                    DataSource = new DataSource { Workbook = book, HeaderLine = 1 },
                    TemplateTable = new TemplateTable { WorksheetName = template.Name, SelectRangeAddress = "$A$1:$A$4" },
                    TemplateActiveWindow = app.ActiveWindow,
                };
                model.DataSource.SourceWorkbook.SelectRange = data.Range["A1:B4"];
                model.DataSource.SourceWorkbook.SelectRangeAddress = "$A$1:$B$4";
                model.DataSource.SourceWorkbook.WorkbookName = book.Name;
                model.DataSource.SourceWorkbook.WorksheetName = data.Name;
                // Single is the output option chosen for this run.
                model.CircleOutput.OutputOptionType = OutputOptionType.Single;

                // Debug: no progress window and no closing message box
                Assert.True(new PrintLabelImpl { Debug = true }.DoTypo(app, model, new TypoPageSet { OneLineLabelCount = 2, PerPageOfLabelCount = 10 }));

                var labels = (Microsoft.Office.Interop.Excel.Worksheet)book.Worksheets[3];
                Assert.Equal("Ann", (string)labels.Range["A1"].Value2);
                Assert.Equal("1", Convert.ToString(labels.Range["A2"].Value2));
                // Bob's label starts in column C, because column B is the spacer between the first
                // and second label.
                Assert.Equal("Bob", (string)labels.Range["C1"].Value2);
                Assert.Equal("2", Convert.ToString(labels.Range["C2"].Value2));
                // Cy is on the second line of labels, so the test only checks that the value
                // exists somewhere on the sheet.
                Assert.Contains("Cy", ((object[,])labels.UsedRange.Value2).Cast<object>());
                // spacers between labels: column B takes the across interval (11), row 5 the direction interval (10)
                Assert.Equal(11.0, Convert.ToDouble(labels.Columns[2].ColumnWidth));
                // The template covers rows 1 to 4, so row 5 is the spacer between label lines.
                Assert.Equal(10.0, Convert.ToDouble(labels.Rows[5].RowHeight));
                // Three labels, each with one barcode and one QR picture, give 6.
                Assert.Equal(6, labels.Shapes.Count); // one barcode and one QR picture per label
                var codes = labels.Shapes.Cast<Microsoft.Office.Interop.Excel.Shape>().Select(shape =>
                {
                    // Each picture is copied and its QR code read back from the clipboard.
                    // Barcodes return null and are filtered out.
                    shape.CopyPicture();
                    return new GmamaladzeQRCoder().IdentifyQRCode((System.Drawing.Bitmap)app.PictureClipboard);
                });
                // The codes are checked in shape order, which follows the labels from Ann to Cy.
                Assert.Equal(new[] { "ID:1/Ann", "ID:2/Bob", "ID:3/Cy" }, codes.Where(c => c != null)); // the barcodes are too small to read back

                // data from row 3: every data row counts
                var lower = (Microsoft.Office.Interop.Excel.Worksheet)book.Worksheets.Add(After: book.Worksheets[book.Worksheets.Count]);
                for (int r = 0; r < 4; r++)
                {
                    lower.Cells[r + 3, 1].Value2 = rows[r, 0];
                    lower.Cells[r + 3, 2].Value2 = rows[r, 1];
                }
                // A sheet whose header sits on row 3, with data on rows 4 to 6, reached by
                // changing the worksheet name and address.
                model.DataSource.SourceWorkbook.WorksheetName = lower.Name;
                model.DataSource.SourceWorkbook.SelectRangeAddress = "$A$3:$B$6";
                // Three data rows are counted, so the header row inside the selected range does
                // not count as data.
                Assert.Equal(3, model.DataSource.GetBlockDataInfo(book).RowCount);
            });
        }
    
        [Fact]
        public void RuleDialog_EditTotalRule_KeepsFieldSeparatorAndOrder()
        {
            var app = new ExcelStandIn.Application();
            app.Workbooks.Add();
            WithAddIn(app, addin =>
            {
                // what PrintLabelControl (btn_print_label pane) opens on a double-clicked total rule
                var total = new TotalDetailsInputputRule { OutputFieldName = "Name", SeparatorString = "/", TotalNumberInFront = true };
                var rule = new OutputRule { OutputRuleType = OutputRuleType.TotalDetailsRule, OuputRule = total };
                using (var frm = new SymeLia.ProfessionalTab.Group.PrintLabel.FrmPrintLabelRule
                {
                    Status = SymeLia.ProfessionalTab.Group.PrintLabel.Status.Change,
                    TemplateSelectRange = (Microsoft.Office.Interop.Excel.Range)app.Range["A1:A2"],
                    OutputRule = rule,
                    CurrentPos = 2,
                    Fields = new List<string> { "Code", "Name" },
                })
                {
                    // Show triggers the form's load, which fills the field list and selects the
                    // rule's field.
                    frm.Show();
                    Assert.Equal("Name", ((ComboBox)frm.Controls.Find("cbxFields4Total", true).Single()).SelectedItem);
                    var edited = (TotalDetailsInputputRule)frm.GetCurrentRule().OuputRule;
                    // Reading the rule back from the unchanged form gives the same text as the
                    // rule passed in.
                    Assert.Equal(total.ToString(), edited.ToString());
                    // the rule read back from a template cell's text keeps field, separator and order
                    Assert.Equal(total.ToString(), TotalDetailsInputputRule.Add(total.ToString()).ToString());
                }
            });
        }

        [Fact]
        public void FormulaHelper_WritesTemplateWithArgumentRangesAndFormat()
        {
            var app = new ExcelStandIn.Application();
            app.Workbooks.Add();
            app.Range["A1"].Value2 = "ab";
            app.Range["B1"].Value2 = "cd";
            // C1 is selected first; the helper writes its formula into the selection.
            app.Range["C1"].Select();
            WithAddIn(app, addin =>
            {
                addin.onButtonAction(new ExcelStandIn.RibbonControl("formula_helper"));
                var form = Application.OpenForms.OfType<SymeLia.ProfessionalTab.Group.Formula.FormulaHelper.FrmFormulaHelper>().Single();
                // The argument boxes have no fixed names, so they are found by type in the form's
                // full control tree. Here there are two.
                var args = AllControls(form).OfType<LANLAVAN.CustomControls.KRefEdit>().ToList();
                Assert.Equal(2, args.Count);
                args[0].Text = "$A$1";
                args[1].Text = "$B$1";
                ((Button)form.Controls.Find("btnOK", true).Single()).PerformClick();

                // The arguments are joined into CONCATENATE in box order.
                Assert.Equal("=CONCATENATE($A$1,$B$1)", (string)app.Range["C1"].Formula);
                Assert.Equal("abcd", (string)app.Range["C1"].Text);
                // The test expects "@" on the target cell while its Text still shows the computed
                // "abcd".
                Assert.Equal("@", (string)app.Range["C1"].NumberFormatLocal);
                // Pressing OK closes and disposes the form.
                Assert.True(form.IsDisposed);
            });
        }

        [Fact]
        public void JoinFormattedText_FillsMarkersKeepingSourceFont()
        {
            var app = new ExcelStandIn.Application();
            app.Workbooks.Add();
            // {B1} is a marker that is replaced by B1's text with B1's formatting.
            app.Range["A1"].Value2 = "Hi {B1}!";
            app.Range["B1"].Value2 = "Bob";
            app.Range["B1"].Font.Bold = true;
            WithAddIn(app, addin =>
            {
                // what MainControl (b_join_formatted_text) runs for a single template
                Assert.True(new JoinText4Formatted().SingleJoin((Microsoft.Office.Interop.Excel.Range)app.Range["A1"], (Microsoft.Office.Interop.Excel.Range)app.Range["C1"]));
                var target = (Microsoft.Office.Interop.Excel.Range)app.Range["C1"];
                Assert.Equal("Hi Bob!", (string)target.Text);
                // Characters is 1-based: start 4, length 3 covers "Bob" in "Hi Bob!", which must
                // be bold. Start 1, length 3 covers "Hi ", which must not be.
                Assert.True((bool)target.Characters[4, 3].Font.Bold);
                Assert.False((bool)target.Characters[1, 3].Font.Bold);

                // a template that names the output cell itself ends instead of refilling its own marker
                app.Range["A2"].Value2 = "Me: {C2}";
                // Runs on a task with a 10-second wait, so if the marker pointing to the output
                // cell kept refilling itself, the test would fail instead of hanging.
                var self = System.Threading.Tasks.Task.Run(() => new JoinText4Formatted().SingleJoin((Microsoft.Office.Interop.Excel.Range)app.Range["A2"], (Microsoft.Office.Interop.Excel.Range)app.Range["C2"]));
                Assert.True(self.Wait(10000) && self.Result);
            });
        }

        [Fact]
        public void WorkbookTabs_ToggleShowsPressed()
        {
            var app = new ExcelStandIn.Application();
            app.Workbooks.Add();
            WithAddIn(app, addin =>
            {
                // the tab bar itself is parented to Excel's window (SetParent), which Mono lacks
                var toggle = new ExcelStandIn.RibbonControl("workbook_tab_window");
                // getPressed must report the toggle's state after each change, first on and then
                // off.
                addin.onToggleButtonAction(toggle, true);
                Assert.True(addin.getPressed(toggle));
                addin.onToggleButtonAction(toggle, false);
                Assert.False(addin.getPressed(toggle));
            });
        }

        /// <summary>
        /// Yields every descendant, each control before its own children, by walking depth first.
        /// </summary>
        private static IEnumerable<Control> AllControls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));
        }
    }
}
