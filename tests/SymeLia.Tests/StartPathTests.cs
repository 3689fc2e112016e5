using System;
using System.Linq;
using System.Xml.Linq;
using Extensibility;
using ExcelStandIn;
using SymeLia.ActionContainer;
using SymeLia.Common;
using Xunit;

namespace SymeLia.Tests
{
    /// <summary>
    /// The add-in as Excel starts it: SymeLia32.ComConnect on the Excel stand-in.
    /// </summary>
    public class StartPathTests
    {
        /// <summary>Excel's COMAddIn object: the add-in sets Object to itself on connection.</summary>
        public class AddInInst { public object Object { get; set; } }

        private static SymeLia32.ComConnect Connect(Application app, AddInInst inst)
        {
            var addin = new SymeLia32.ComConnect();
            Array custom = new object[0];
            // ext_cm_AfterStartup connects the add-in as when it is loaded into an Excel that is
            // already running.
            addin.OnConnection(app, ext_ConnectMode.ext_cm_AfterStartup, inst, ref custom);
            return addin;
        }

        private static void Disconnect(SymeLia32.ComConnect addin)
        {
            Array custom = new object[0];
            // OnBeginShutdown comes before OnDisconnection, the order in which Excel calls them.
            addin.OnBeginShutdown(ref custom);
            addin.OnDisconnection(ext_DisconnectMode.ext_dm_UserClosed, ref custom);
        }

        [Fact]
        public void ConnectRunsStartup_DisconnectStopsIt()
        {
            var app = new Application();
            app.Workbooks.Add();
            var inst = new AddInInst();
            var addin = Connect(app, inst);

            // Connecting stores the add-in in the COMAddIn's Object, records the application and
            // enables both KTimer timers. Disconnecting disables the timers.
            Assert.Same(addin, inst.Object);
            Assert.Same(app, SymeLia.Common.Connect.ExcelApp);
            Assert.True(KTimer.ActiveTimer.Enabled);
            Assert.True(KTimer.UpdateDymaicMeun.Enabled);

            Disconnect(addin);
            Assert.False(KTimer.ActiveTimer.Enabled);
            Assert.False(KTimer.UpdateDymaicMeun.Enabled);
        }

        [Fact]
        public void EntryFor64BitExcel_ConnectsAndKeepsTheHostsVbe()
        {
            var app = new Application();
            app.Workbooks.Add();
            var inst = new AddInInst();
            var addin = new SymeLia64.ComConnect();
            Array custom = new object[0];
            addin.OnConnection(app, ext_ConnectMode.ext_cm_AfterStartup, inst, ref custom);
            Assert.Same(addin, inst.Object);
            // The 64-bit entry keeps the application's own VBE object in HookInFunction.VBE.
            Assert.Same(app.VBE, SymeLia64.HookInFunction.VBE);
            addin.OnBeginShutdown(ref custom);
            addin.OnDisconnection(ext_DisconnectMode.ext_dm_UserClosed, ref custom);
            Assert.False(KTimer.ActiveTimer.Enabled);
        }

        [Fact]
        public void NonExcelHost_StartsNothing()
        {
            var app = new Application();
            app.Workbooks.Add();
            var first = Connect(app, new AddInInst());
            var timer = KTimer.ActiveTimer;
            var other = new SymeLia32.ComConnect();
            Array custom = new object[0];
            // A plain object stands for a host that is not Excel. ComConnectBase.Application stays
            // null, and the ActiveTimer already running is not replaced.
            other.OnConnection(new object(), ext_ConnectMode.ext_cm_AfterStartup, new AddInInst(), ref custom);
            Assert.Null(SymeLia.CConnect.ComConnectBase.Application);
            Assert.Same(timer, KTimer.ActiveTimer);
            Disconnect(first);
        }

        [Fact]
        public void RibbonXmlNamesCallbacks_AndEveryControlHasLabelsInBothLanguages()
        {
            var app = new Application();
            app.Workbooks.Add();
            var addin = Connect(app, new AddInInst());
            try
            {
                XDocument ui = XDocument.Parse(addin.GetCustomUI("Microsoft.Excel.Workbook"));
                Assert.Equal("Ribbon_Load", (string)ui.Root.Attribute("onLoad"));
                XElement toggle = ui.Descendants().Single(e => (string)e.Attribute("id") == "btn_print_label");
                Assert.Equal("onToggleButtonAction", (string)toggle.Attribute("onAction"));
                XElement button = ui.Descendants().Single(e => (string)e.Attribute("id") == "number_2_chinese");
                Assert.Equal("onButtonAction", (string)button.Attribute("onAction"));

                // Ids are collected once, and in each language every one must return a label other
                // than its own id.
                var ids = ui.Descendants().Select(e => (string)e.Attribute("id")).Where(id => id != null).ToList();
                addin.onCheckBoxAction(new RibbonControl("chkCNLanguage"), true);
                Assert.Equal("数字转中文", addin.getLabel(new RibbonControl("number_2_chinese")));
                Assert.All(ids, id => Assert.NotEqual(id, addin.getLabel(new RibbonControl(id))));
                addin.onCheckBoxAction(new RibbonControl("chkENLanguage"), true);
                Assert.Equal("Number to Chinese", addin.getLabel(new RibbonControl("number_2_chinese")));
                Assert.All(ids, id => Assert.NotEqual(id, addin.getLabel(new RibbonControl(id))));
                // no art for this id: the placeholder image
                Assert.NotNull(addin.getImage(new RibbonControl("number_2_chinese")));
            }
            finally
            {
                // chkAutoMatch is set in finally so that the Chinese or English choice made above
                // does not stay in effect after the test.
                addin.onCheckBoxAction(new RibbonControl("chkAutoMatch"), true);
                Disconnect(addin);
            }
        }

        [Fact]
        public void IdDispatchesToItsAction_UnknownIdOnlyLogs()
        {
            var app = new Application();
            app.Workbooks.Add();
            var addin = Connect(app, new AddInInst());
            try
            {
                app.Range["A1"].Value2 = 123;
                app.Range["A2"].Value2 = "abc";
                app.Range["A3"].Value2 = -42.5;
                app.Range["A4"].NumberFormat = "@";
                app.Range["A4"].Value2 = "110101199001011234";
                app.Range["A5"].Value2 = 100001000;
                // A1:A5 mixes a positive number, plain text, a negative decimal, a digit string
                // stored as text and a number with an inner zero gap. Only the numbers are
                // converted.
                app.Range["A1:A5"].Select();

                Assert.Equal("Number2ChineseAction", KActionContainer.GetActionInstance("number_2_chinese").GetType().Name);
                // An id with no action leaves the sheet as it was, so A1 is still the number 123.
                addin.onButtonAction(new RibbonControl("no_such_id"));
                Assert.Equal(123.0, (double)app.Range["A1"].Value2);

                addin.onButtonAction(new RibbonControl("number_2_chinese"));
                Assert.Equal("一百二十三", (string)app.Range["A1"].Value2);
                Assert.Equal("abc", (string)app.Range["A2"].Value2);
                Assert.Equal("负四十二点五", (string)app.Range["A3"].Value2);
                // A4's number format is text, so its 18 digits stay as written.
                Assert.Equal("110101199001011234", (string)app.Range["A4"].Value2);
                // 100001000 is one hundred million plus one thousand, and the skipped places are
                // read as a single 零.
                Assert.Equal("一亿零一千", (string)app.Range["A5"].Value2);
            }
            finally
            {
                Disconnect(addin);
            }
        }
    }
}
