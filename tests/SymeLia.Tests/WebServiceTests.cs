using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using ExcelStandIn;
using Application = ExcelStandIn.Application;
using LANLAVAN.Dlg;
using LANLAVAN.Language;
using LANLAVAN.Net;
using SymeLia.WebApi.Model;
using WebServiceStandIn;
using Xunit;
using static SymeLia.Tests.AddInHost;

namespace SymeLia.Tests
{
    /// <summary>
    /// The add-in's web service jobs against the stand-in server (stubs/WebServiceStandIn) started on a free loopback
    /// port: the update check, the AppShare menu and activation, which never registers.
    /// </summary>
    public class WebServiceTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly Server _server;

        public WebServiceTests()
        {
            Directory.CreateDirectory(_dir);
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            _server = new Server(port, _dir);
            // the endpoints are built from the UrlRoot setting when UrlInfo loads; the tests point them at this server
            UrlInfo.ClientVersion = _server.UrlRoot + "/ClientVersion";
            UrlInfo.DymaicMenu = _server.UrlRoot + "/DymaicMenu";
            UrlInfo.Register = _server.UrlRoot + "/Register";
            // the add-in keeps the first answers for its session: each test asks anew
            Cache(typeof(UploadActiveLogic), "_ClientVersionInfo", null);
            Cache(typeof(EHOnlineResources), "s_requested", false);
        }

        public void Dispose()
        {
            _server.Dispose();
            Cache(typeof(UploadActiveLogic), "_ClientVersionInfo", null);
            Directory.Delete(_dir, true);
        }

        private static void Cache(Type type, string field, object value) =>
            type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);

        private void ServerVersion(string version)
        {
            File.WriteAllText(Path.Combine(_dir, "ClientVersion.json"), "{\"ClientVersion\":\"" + version + "\",\"UpdateUrl\":\"https://downloads.example/new\"}");
            Cache(typeof(UploadActiveLogic), "_ClientVersionInfo", null);
        }

        /// <summary>Runs action as its user would: enters code in the activation dialog and presses OK, reads and
        /// closes each message box; returns the message texts.</summary>
        private static List<string> Answering(Action action, string code = null)
        {
            var shown = new List<string>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        if (f is FrmOnlineActivate)
                        {
                            Field<TextBox>(f, "txtActiveCode").Text = code;
                            f.DialogResult = DialogResult.OK;
                            continue;
                        }
                        shown.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                        f.Close();
                    }
                };
                timer.Start();
                action();
            }
            return shown;
        }

        /// <summary>Runs a test's steps, and again, up to four runs in all, while they fail after a request has waited
        /// out its 10 s: under Mono a loopback response now and then never completes on the client although the
        /// stand-in has sent it (at times for two calls in a row), and the add-in then takes its fallback. A fault of
        /// the add-in fails every run.</summary>
        private static void AllowingLostResponses(Action steps)
        {
            for (int run = 1; ; run++)
            {
                var watch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    steps();
                    return;
                }
                catch (Exception) when (watch.ElapsedMilliseconds >= 10000 && run < 4)
                {
                    Cache(typeof(UploadActiveLogic), "_ClientVersionInfo", null);
                    Cache(typeof(EHOnlineResources), "s_requested", false);
                }
            }
        }

        [Fact]
        public void CheckUpdate_LatestForTheSameVersion_NewerOpensTheDownloadPage() => AllowingLostResponses(() =>
        {
            Application app = NewBook();
            app.UserControl = true; // a user started Excel: only then does the add-in check
            WithAddIn(app, addin =>
            {
                ServerVersion("2.4.138.2024");
                Assert.Equal(new[] { CommonHelper.GetValue("1358") }, Answering(() => Click(addin, "btnCheckUpdate")));
                Assert.True(new SymeLia.Update.OnlineUpdate().IsLastVersion(true));

                // newer: no "latest" message; the add-in opens the data file's download page (ShellExecute, not under Mono)
                ServerVersion("2.4.139.2024");
                Assert.Empty(Answering(() => Click(addin, "btnCheckUpdate")));
                Assert.Equal("https://downloads.example/new", UploadActiveLogic.GetClientVersionInfo().UpdateUrl);
                Assert.False(new SymeLia.Update.OnlineUpdate().IsLastVersion(true));
            });
        });

        [Fact]
        public void AppShareMenu_ListsTheDataFilesEntries() => AllowingLostResponses(() =>
        {
            File.WriteAllText(Path.Combine(_dir, "DymaicMenu.json"), "[{\"Label\":\"帮助\",\"Tag\":\"https://help.example/a\",\"imageMso\":\"Help\"},{\"Label\":\"模板\",\"Tag\":\"https://share.example/b\"}]");
            WithAddIn(NewBook(), addin =>
            {
                XElement menu = XElement.Parse(addin.getDynamicMenu(new RibbonControl("AppShare")));
                Assert.Equal(new[] { "帮助 https://help.example/a getOpenLink", "模板 https://share.example/b getOpenLink" },
                    menu.Elements().Select(b => b.Attribute("label").Value + " " + b.Attribute("tag").Value + " " + b.Attribute("onAction").Value));
                Assert.Equal("", addin.getDynamicMenu(new RibbonControl("history_open_documents")));
                addin.getOpenLink(new RibbonControl("eh1", "https://help.example/a")); // ShellExecute is Windows': only logged
            });
        });

        [Fact]
        public void Activation_AnyCodeEndsNotRegistered()
        {
            WithAddIn(NewBook(), addin =>
            {
                Assert.Equal(new[] { "激活失败，未注册。" }, Answering(() => Click(addin, "btnActivation"), "ANY-CODE-1234"));
                Assert.False(KEnvironment.IsRegistered);
                Assert.True(KEnvironment.Activation.ShowActivationTipsIcon);
            });
        }
    }
}
