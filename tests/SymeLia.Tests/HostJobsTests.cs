using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using Extensibility;
using ExcelStandIn;
using SymeLia.CConnect;
using Xunit;

namespace SymeLia.Tests
{
    /// <summary>
    /// Host integration through SymeLia32.ComConnect on the Excel stand-in: undo, repeat, function search,
    /// helper add-ins; the AppShare menu is in WebServiceTests.
    /// </summary>
    public class HostJobsTests
    {
        private static void WithAddIn(Application app, Action<SymeLia32.ComConnect, StartPathTests.AddInInst> test)
        {
            var addin = new SymeLia32.ComConnect();
            var inst = new StartPathTests.AddInInst();
            Array custom = new object[0];
            addin.OnConnection(app, ext_ConnectMode.ext_cm_AfterStartup, inst, ref custom);
            try
            {
                test(addin, inst);
            }
            finally
            {
                addin.onCheckBoxAction(new RibbonControl("chkAutoMatch"), true);
                addin.OnBeginShutdown(ref custom);
                addin.OnDisconnection(ext_DisconnectMode.ext_dm_UserClosed, ref custom);
            }
        }

        private static Application NewBook()
        {
            var app = new Application();
            app.Workbooks.Add();
            return app;
        }

        [Fact]
        public void UndoEntryCallsBackTheAddInsUndo_OnceOnly()
        {
            var app = NewBook();
            WithAddIn(app, (addin, inst) =>
            {
                app.Range["H40"].Select();
                addin.onButtonAction(new RibbonControl("btnFromCurrentPostionStart"));
                Assert.Equal(40, app.ActiveWindow.ScrollRow);

                // Excel runs the entry's macro, which calls the add-in's COM object: Undo(<name after "!Undo">)
                string procedure = app.UndoEntry.Procedure;
                // The procedure ends with !Undo plus the command name, and 5 is the length of
                // !Undo, so "...!UndoCurrentPosition" gives CurrentPosition.
                string cmd = procedure.Substring(procedure.LastIndexOf("!Undo", StringComparison.Ordinal) + 5);
                ((dynamic)inst.Object).Undo(cmd);
                // The first call restores the scroll row from before the command.
                Assert.Equal(1, app.ActiveWindow.ScrollRow);

                app.ActiveWindow.ScrollRow = 9;
                ((dynamic)inst.Object).Undo(cmd);
                // A second call with the same name must do nothing: the row the test set, 9,
                // stays.
                Assert.Equal(9, app.ActiveWindow.ScrollRow);
            });
        }

        [Fact]
        public void RepeatRunsTheLastCommandAgain()
        {
            var app = NewBook();
            WithAddIn(app, (addin, inst) =>
            {
                app.Range["C5"].Value2 = 1;
                addin.onButtonAction(new RibbonControl("btnGotoLast"));
                app.Range["A1"].Select();
                // Repeat runs btnGotoLast again from A1, so the active cell returns to C5, the
                // last used cell.
                addin.onButtonAction(new RibbonControl("btnRepeat"));
                Assert.Equal("$C$5", (string)app.ActiveCell.Address);
            });
        }

        [Fact]
        public void FunctionSearch_ListsNames_RunsExactThenPartialMatch()
        {
            var app = NewBook();
            WithAddIn(app, (addin, inst) =>
            {
                // With the Chinese-language checkbox on, the combo box is expected to list Chinese
                // function names.
                addin.onCheckBoxAction(new RibbonControl("chkCNLanguage"), true);
                var box = new RibbonControl("cmbFunctionSearch");
                int count = addin.getItemCount(box);
                bool listed = false;
                for (int i = 0; i < count; i++) listed |= addin.getItemLabel(box, i) == "数字转中文";
                Assert.True(listed);
                // An index one past the last item gives an empty label.
                Assert.Equal("", addin.getItemLabel(box, count));

                app.Range["A1"].Value2 = 123;
                app.Range["A2"].Value2 = 3;
                app.Range["A1"].Select();
                // An exact name runs that function on the selection, and 123 becomes its Chinese
                // numeral text.
                addin.onChange(box, "数字转中文");
                Assert.Equal("一百二十三", (string)app.Range["A1"].Value2);
                app.Range["A2"].Select();
                // 转中 is only part of a name, so the partial match runs, here the same function, on
                // A2.
                addin.onChange(box, "转中");
                Assert.Equal("三", (string)app.Range["A2"].Value2);
            });
        }

        [Fact]
        public void NewOrActivatedWorkbook_TriesHelperAddins_MissingFilesOnlyLogged()
        {
            // s_IsLoadAddins is private and static, so reflection reads and resets it. Setting it
            // to false before each event shows that the event itself set it to true.
            PropertyInfo loaded = typeof(ComConnectBase).GetProperty("s_IsLoadAddins", BindingFlags.NonPublic | BindingFlags.Static);
            var app = NewBook();
            WithAddIn(app, (addin, inst) =>
            {
                loaded.SetValue(null, false);
                app.Workbooks.Add();
                Assert.True((bool)loaded.GetValue(null));

                loaded.SetValue(null, false);
                app.Workbooks[1].Activate();
                Assert.True((bool)loaded.GetValue(null));
                // The helper add-in files are absent, so no macro workbook is recorded and no
                // extra workbook is opened: only the two the test made remain.
                Assert.Null(SymeLia.Common.Connect.ExcelToolsInfo.AddinMarcoWorkbook);
                Assert.Equal(2, app.Workbooks.Count);
            });
        }
    }
}
