/*
 * The tests run console entry points and KIO helpers against real files under a temporary folder.
 * xUnit builds a new class instance for each fact, so every test gets its own GUID-named folder.
 * The constructor creates the folder and Dispose deletes it with everything inside. RunMain loads
 * an assembly by name and calls its non-public static Main through reflection, so a test sees the
 * program's real effects on files, Console.Out and the log4net root. CreateStyledWorkbook builds
 * the one workbook that both style tests start from, while the zip and RegAsm tests make their own
 * inputs.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using ICSharpCode.SharpZipLib.Zip;
using log4net.Appender;
using SymeLia.Common.KAssemblyInfo;
using SymeLia.Common.KIO;
using Xunit;

namespace SymeLia.Tests
{
    // KWrapper64, SymeLia.RegAsm and the KIO rules they rest on.
    public class ProgramsTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID per instance keeps tests that run in parallel from sharing or deleting each
        /// other's files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public ProgramsTests() { Directory.CreateDirectory(_dir); }

        public void Dispose() { Directory.Delete(_dir, true); }

        /// <summary>
        /// Main must be static, non-public and take one string[]. An exception thrown inside it
        /// reaches the test wrapped in TargetInvocationException, and a missing type or method
        /// fails with a null reference.
        /// </summary>
        private static void RunMain(string assembly, string type, params string[] args)
        {
            Assembly.Load(assembly).GetType(type)
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { args });
        }

        // One sheet, a cell using the custom style "Mine" next to the built-in "Normal".
        private static void CreateStyledWorkbook(string path)
        {
            using (var doc = SpreadsheetDocument.Create(path, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                var wb = doc.AddWorkbookPart();
                // The sheet's Id "rId1" has to match the relationship id given to the worksheet
                // part on the next line, or the workbook cannot find its sheet.
                wb.Workbook = new Workbook(new Sheets(new Sheet { Id = "rId1", SheetId = 1, Name = "Sheet1" }));
                wb.AddNewPart<WorksheetPart>("rId1").Worksheet = new Worksheet(new SheetData(new Row(
                    new Cell { CellReference = "A1", CellValue = new CellValue("42"), StyleIndex = 1 }) { RowIndex = 1 }));
                // The chain under test is that cell A1 has StyleIndex 1, which points to
                // CellFormats[1], whose FormatId 1 points to CellStyleFormats[1], which the
                // CellStyle "Mine" names. The bold font and the bold dxf give the deletion
                // something visible to strip.
                wb.AddNewPart<WorkbookStylesPart>().Stylesheet = new Stylesheet(
                    new Fonts(new Font(), new Font(new Bold())) { Count = 2 },
                    new Fills(new Fill(new PatternFill { PatternType = PatternValues.None }), new Fill(new PatternFill { PatternType = PatternValues.Gray125 })) { Count = 2 },
                    new Borders(new Border()) { Count = 1 },
                    new CellStyleFormats(new CellFormat(), new CellFormat { FontId = 1 }) { Count = 2 },
                    new CellFormats(new CellFormat(), new CellFormat { FontId = 1, FormatId = 1 }) { Count = 2 },
                    new CellStyles(new CellStyle { Name = "Normal", FormatId = 0, BuiltinId = 0 }, new CellStyle { Name = "Mine", FormatId = 1 }) { Count = 2 },
                    new DifferentialFormats(new DifferentialFormat(new Font(new Bold()))) { Count = 1 });
            }
        }

        [Fact]
        public void KWrapper64_DeleteCustomStyle_KeepsOnlyNormalAndFileOpens()
        {
            string file = Path.Combine(_dir, "styled.xlsx");
            CreateStyledWorkbook(file);
            var stdout = new StringWriter();
            var old = Console.Out;
            Console.SetOut(stdout);
            // Console.Out is swapped before the call and restored in finally, so later tests never
            // write into this StringWriter even when Main throws.
            try { RunMain("KWrapper64", "KWrapper64.Program", "--delete_customStyle", file); }
            finally { Console.SetOut(old); }

            Assert.Equal("", stdout.ToString()); // the caller treats any output as failure
            using (var doc = SpreadsheetDocument.Open(file, false))
            {
                var styles = doc.WorkbookPart.WorkbookStylesPart.Stylesheet;
                // After deletion exactly one cell style may remain, and it must be the built-in
                // one with BuiltinId 0.
                var normal = Assert.Single(styles.CellStyles.Elements<CellStyle>());
                Assert.Equal("Normal", normal.Name.Value);
                Assert.Equal(0u, normal.BuiltinId.Value);
                Assert.Single(styles.CellStyleFormats.Elements<CellFormat>());
                // A1's style index 1 and a conditional format's dxf 0 still point at (plain) formats
                Assert.Equal(2, styles.CellFormats.Elements<CellFormat>().Count(f => !f.HasChildren && !f.HasAttributes));
                // The single dxf is kept so conditional formats still resolve, but it is expected
                // to lose its bold font.
                Assert.False(Assert.Single(styles.DifferentialFormats.Elements<DifferentialFormat>()).HasChildren);
                // The cell value must come through untouched, which also proves the rewritten
                // package still opens.
                Assert.Equal("42", doc.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<Cell>().Single().CellValue.Text);
            }
        }

        [Fact]
        public void RemoveCustomStyles_Over5MB_RepacksWithMinimalStylesAndFileOpens()
        {
            string file = Path.Combine(_dir, "big.xlsx");
            CreateStyledWorkbook(file);
            using (var doc = SpreadsheetDocument.Open(file, true))
            {
                // Random bytes barely compress, so 6 MiB of them pushes the saved package past the
                // 5 MiB mark. The fixed seed 1 makes the size the same on every run.
                var pad = new byte[6 * 1024 * 1024];
                new Random(1).NextBytes(pad);
                doc.WorkbookPart.AddCustomXmlPart(CustomXmlPartType.CustomXml).FeedData(new MemoryStream(pad));
            }
            // This guards the precondition: if the package came out smaller, the test would not
            // reach the large-file path at all.
            Assert.True(new FileInfo(file).Length > 5 * 1024 * 1024);

            Assert.True(KOOXML4ClearCustomStyles.RemoveCustomStyles(file));
            using (var doc = SpreadsheetDocument.Open(file, false))
            {
                Assert.Equal("Normal", Assert.Single(doc.WorkbookPart.WorkbookStylesPart.Stylesheet.CellStyles.Elements<CellStyle>()).Name.Value);
                // Both cell formats are expected to remain, so A1's StyleIndex 1 still has a
                // format to point at.
                Assert.Equal(2, doc.WorkbookPart.WorkbookStylesPart.Stylesheet.CellFormats.Elements<CellFormat>().Count());
            }
        }

        [Fact]
        public void RemoveCustomStyles_OtherExtension_LeavesFileAlone()
        {
            string file = Path.Combine(_dir, "book.xls");
            File.WriteAllText(file, "x");
            // Only the extension decides here, since the content "x" is not a workbook. The call
            // returns false and the file must stay byte for byte the same.
            Assert.False(KOOXML4ClearCustomStyles.RemoveCustomStyles(file));
            Assert.Equal("x", File.ReadAllText(file));
        }

        [Fact]
        public void KZipHelper_RoundTrip_RestoresTreeAndRemovesSources()
        {
            string src = Path.Combine(_dir, "src"), zip = Path.Combine(_dir, "a.zip"), dst = Path.Combine(_dir, "dst");
            Directory.CreateDirectory(Path.Combine(src, "xl"));
            File.WriteAllText(Path.Combine(src, "xl", "styles.xml"), "<s/>");
            // The bracketed name and the nested xl folder match what an unpacked xlsx holds, so
            // the round trip covers both kinds of entry.
            File.WriteAllText(Path.Combine(src, "[Content_Types].xml"), "<t/>");

            // With true, ZipFolder removes the source folder after zipping, and UnzipFile removes
            // the zip after extracting.
            KZipHelper.ZipFolder(src, zip, true);
            Assert.False(Directory.Exists(src));
            KZipHelper.UnzipFile(zip, dst, true);

            Assert.False(File.Exists(zip));
            Assert.Equal("<s/>", File.ReadAllText(Path.Combine(dst, "xl", "styles.xml")));
            Assert.Equal("<t/>", File.ReadAllText(Path.Combine(dst, "[Content_Types].xml")));

            // a zip that cannot be written is reported to the caller, and the folder is kept
            Assert.ThrowsAny<IOException>(() => KZipHelper.ZipFolder(dst, Path.Combine(_dir, "none", "b.zip"), true));
            // The destination folder still existing shows the source is only removed after the zip
            // was written.
            Assert.True(Directory.Exists(dst));
        }

        [Fact]
        public void KZipHelper_Unzip_SkipsEntriesOutsideTarget()
        {
            string zip = Path.Combine(_dir, "evil.zip"), dst = Path.Combine(_dir, "out");
            // The archive is built by hand because one entry name climbs one level out of the
            // target. Extracting it as written would land the file directly in _dir.
            using (var zs = new ZipOutputStream(File.Create(zip)))
            {
                foreach (var name in new[] { "../evil.txt", "ok.txt" })
                {
                    zs.PutNextEntry(new ZipEntry(name));
                    zs.Write(new byte[] { 1 }, 0, 1);
                }
            }
            KZipHelper.UnzipFile(zip, dst, false);
            Assert.True(File.Exists(Path.Combine(dst, "ok.txt")));
            // _dir is the parent of "out", so this checks the climbing entry was skipped rather
            // than written one level up.
            Assert.False(File.Exists(Path.Combine(_dir, "evil.txt")));
        }

        [Fact]
        public void RegAsm_LogsEachLibraryAndSurvivesMissingRegAsm()
        {
            // BasicConfigurator attaches the memory appender to the root logger. Removing it in
            // finally stops later tests from logging into it.
            var mem = new MemoryAppender();
            log4net.Config.BasicConfigurator.Configure(mem);
            try { RunMain("SymeLia.RegAsm", "SymeLia.RegAsm.Program"); }
            finally { ((log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository()).Root.RemoveAppender(mem); }

            var lines = mem.GetEvents().Select(e => e.RenderedMessage).ToList();
            foreach (var dll in new[] { "SymeLia32.dll", "SymeLia.BaseCustomTaskPane.dll", "SymeLia64.dll", "SymeLia.BaseCustomTaskPane64.dll" })
            {
                // The expected paths are built with the same KDllHelper.GetDllPath the program
                // uses, so the test holds wherever the assembly runs from.
                string full = Path.Combine(KDllHelper.GetDllPath(), dll);
                Assert.Contains("arguments: /unregister \"" + full + "\"", lines);
                // Each library gets two logged calls: one with /unregister, then one registering
                // it with /tlb and /codebase.
                Assert.Contains("arguments: \"" + full + "\" /tlb \"" + full + "\" /codebase", lines);
            }
            // RegAsm.exe is Windows' own: every start fails, is logged, and the run still ends.
            Assert.Equal(8, lines.Count(l => l.StartsWith("Error: ")));
            // "end" as the last message shows the run continued past every failed start.
            Assert.Equal("end", lines.Last());
        }
    }
}
