using System;
using System.IO;
using Extensibility;
using ExcelStandIn;
using NPOI.XSSF.UserModel;
using Xunit;
using static SymeLia.Tests.AddInHost;

// The add-in keeps its host in statics (Connect.ExcelApp, timers): test classes that load it must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SymeLia.Tests
{
    /// <summary>
    /// The first 007 actions, clicked through SymeLia32.ComConnect on the Excel stand-in.
    /// </summary>
    public class FirstActionsTests
    {
        [Fact]
        public void GotoLast_SelectsLastUsedCell()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                app.Range["B2"].Value2 = 1;
                app.Range["D7"].Value2 = "x";
                app.Range["A1"].Select();
                Click(addin, "btnGotoLast");
                // Only B2 and D7 are used, so the last used cell is D7 (row 7, column 4), and the
                // selection must move there from A1.
                Assert.Equal(7, app.ActiveCell.Row);
                Assert.Equal(4, app.ActiveCell.Column);
            });
        }

        [Fact]
        public void FromCurrentPosition_ScrollsToTopLeftOfAllAreas_AndUndoes()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                // active cell D20, but the second area reaches further left (column C)
                app.Range["D20:E21,C30"].Select();
                Click(addin, "btnFromCurrentPostionStart");
                Assert.Equal(20, app.ActiveWindow.ScrollRow);
                Assert.Equal(3, app.ActiveWindow.ScrollColumn);
                // Screen updating must be on again after the command, and an undo entry must be
                // registered whose procedure names UndoCurrentPosition.
                Assert.True(app.ScreenUpdating);
                Assert.EndsWith("!UndoCurrentPosition", app.UndoEntry.Procedure);

                // Undo with that name restores the scroll position from before the command, which
                // here is the sheet's top-left corner.
                addin.Undo("CurrentPosition");
                Assert.Equal(1, app.ActiveWindow.ScrollRow);
                Assert.Equal(1, app.ActiveWindow.ScrollColumn);
            });
        }

        [Fact]
        public void AddHyperlink_LinksUrlMailAndUncTexts_Only()
        {
            var app = NewBook();
            // Hyperlinks are checked in the saved file, read back with NPOI. The GUID name keeps
            // runs apart, and the finally block deletes the file.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            WithAddIn(app, addin =>
            {
                app.Range["A1"].Value2 = "www.example.com/a";
                app.Range["A2"].Value2 = "Bob@example.com";
                app.Range["A3"].Value2 = @"\\server\share";
                // A4 to A6 must stay plain: a bare host name, a bare mailto: and a number get no
                // link.
                app.Range["A4"].Value2 = "localhost";
                app.Range["A5"].Value2 = "mailto:";
                app.Range["A6"].Value2 = 42;
                app.Range["A1:A6"].Select();
                Click(addin, "btnAddHyperlink");
                app.ActiveWorkbook.SaveAs(path);
            });
            try
            {
                using (var stream = File.OpenRead(path))
                {
                    var sheet = new XSSFWorkbook(stream).GetSheetAt(0);
                    // NPOI rows are zero-based, so row 0 is A1. A missing row, cell or link gives
                    // null.
                    Func<int, string> link = row => sheet.GetRow(row)?.GetCell(0)?.Hyperlink?.Address;
                    Assert.Equal("http://www.example.com/a", link(0));
                    Assert.Equal("mailto:Bob@example.com", link(1));
                    Assert.EndsWith("server/share", link(2).Replace('\\', '/')); // the file keeps a UNC path as //server/share
                    Assert.Null(link(3));
                    Assert.Null(link(4));
                    Assert.Null(link(5));
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Formula2Number_ReplacesSelectedFormulasByValues()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                app.Range["A1"].Value2 = 2;
                app.Range["A2"].Formula = "=A1*3";
                // A3's formula yields text, so its value must stay the string 002 with its leading
                // zeros.
                app.Range["A3"].Formula = "=\"00\"&A1";
                app.Range["C1"].Formula = "=A1+1";
                app.Range["A1:A3"].Select();
                Click(addin, "btnFormula2Number");
                Assert.Equal(6.0, (double)app.Range["A2"].Value2);
                Assert.Equal("002", (string)app.Range["A3"].Value2);
                Assert.False((bool)app.Range["A1:A3"].HasFormula);
                // C1 lies outside the selection and must keep its formula.
                Assert.Equal("=A1+1", (string)app.Range["C1"].Formula);

                // one cell selected: only that cell, not every formula of the sheet
                app.Range["E1"].Formula = "=A1*5";
                app.Range["E1"].Select();
                Click(addin, "btnFormula2Number");
                Assert.Equal(10.0, (double)app.Range["E1"].Value2);
                Assert.Equal("=A1+1", (string)app.Range["C1"].Formula);
            });
        }

        [Fact]
        public void NewInstance_StartsSecondApplication_OpeningTheSavedCurrentWorkbook()
        {
            var app = NewBook();
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            Application second = null;
            Action<Application> created = a => second = a;
            Application.Created += created;
            try
            {
                WithAddIn(app, addin =>
                {
                    Click(addin, "newInstance");
                    Assert.NotNull(second);
                    Assert.NotSame(app, second);
                    Assert.True(second.Visible);
                    Assert.Equal(1, second.Workbooks.Count);

                    // a never-saved workbook has no file: the new instance stays empty
                    second = null;
                    Click(addin, "newInstanceAndOpenCurrentWorkbook");
                    Assert.NotNull(second);
                    Assert.Equal(0, second.Workbooks.Count);

                    app.Range["A1"].Value2 = "kept";
                    app.ActiveWorkbook.SaveAs(path);
                    second = null;
                    Click(addin, "newInstanceAndOpenCurrentWorkbook");
                    Assert.Equal(path, second.ActiveWorkbook.FullName);
                    Assert.Equal("kept", (string)second.Range["A1"].Value2);
                    // Starting the second instance must not replace the add-in's host, which stays
                    // the first application.
                    Assert.Same(app, SymeLia.Common.Connect.ExcelApp);
                });
            }
            finally
            {
                Application.Created -= created;
                File.Delete(path);
            }
        }
    }
}
