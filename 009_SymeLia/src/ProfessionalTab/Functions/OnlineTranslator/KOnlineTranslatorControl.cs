/*
 * A task-pane control that lists translation sites from Sites; double-clicking an entry or
 * pressing Enter on it opens its address through the shell. Once StartMonitor receives the pane
 * title, a one-second timer finds the pane's window through Win32 on each tick. The search runs
 * from the active window, to its child of class EXCEL2, to the MsoCommandBar with that title. The
 * control is then resized to the pane size minus fixed margins. The timer is static, so only one
 * monitor runs across all instances, and any failure during a tick stops it.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using SymeLia.Common;
using SymeLia.Common.ExcelTaskPane;

namespace SymeLia.ProfessionalTab.Functions.OnlineTranslator
{
    /// <summary>
    /// 常用翻译网：右侧任务窗格，列出常用的在线翻译网站，点击后用默认浏览器打开
    /// </summary>
    public class KOnlineTranslatorControl : BaseUserControl
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 网站名称 → 地址
        /// </summary>
        public static readonly string[,] Sites =
        {
            { "百度翻译", "https://fanyi.baidu.com/" },
            { "有道翻译", "https://fanyi.youdao.com/" },
            { "必应翻译", "https://www.bing.com/translator" },
            { "谷歌翻译", "https://translate.google.com/" },
            { "DeepL 翻译", "https://www.deepl.com/translator" },
            { "金山词霸", "https://www.iciba.com/" },
        };

        private static System.Timers.Timer s_timer;

        private static string s_titleName;

        private readonly ListBox m_sites = new ListBox();

        public KOnlineTranslatorControl()
        {
            m_sites.Dock = DockStyle.Fill;
            m_sites.IntegralHeight = false;
            for (int i = 0; i < Sites.GetLength(0); i++)
            {
                m_sites.Items.Add(Sites[i, 0]);
            }
            // SelectedIndex is -1 when nothing is selected; the range check in OpenSite ignores
            // that value.
            m_sites.DoubleClick += (sender, e) => OpenSite(m_sites.SelectedIndex);
            m_sites.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    OpenSite(m_sites.SelectedIndex);
                }
            };
            Controls.Add(m_sites);
            // The top label is added after the fill list, so docking reserves its 20-pixel strip
            // before the list fills the rest.
            Controls.Add(new Label() { Dock = DockStyle.Top, Text = "双击打开翻译网站：", AutoSize = false, Height = 20 });
        }

        /// <summary>
        /// 用默认浏览器打开第 index 个网站
        /// </summary>
        private void OpenSite(int index)
        {
            if (index < 0 || index >= Sites.GetLength(0))
            {
                return;
            }
            try
            {
                // UseShellExecute makes the address open in the default browser rather than run as
                // a program.
                Process.Start(new ProcessStartInfo(Sites[index, 1]) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 每秒检查一次窗格大小，使控件随窗格一起变化
        /// </summary>
        public void StartMonitor(string titleName)
        {
            // Any earlier monitor is stopped first, so a second call replaces it instead of
            // running two timers.
            StopMonitor();
            s_titleName = titleName;
            // System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread.
            s_timer = new System.Timers.Timer { Interval = 1000, AutoReset = true };
            s_timer.Elapsed += s_timer_Elapsed;
            s_timer.Start();
        }

        public void StopMonitor()
        {
            if (s_timer == null)
            {
                return;
            }
            // The handler is detached and the field cleared; a tick already in flight sees the
            // null field and returns.
            s_timer.Elapsed -= s_timer_Elapsed;
            s_timer.Stop();
            s_timer = null;
        }

        private void s_timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // A local copy is taken because StopMonitor may clear the field from another thread
            // during this tick.
            var timer = s_timer;
            if (timer == null)
            {
                return;
            }
            // The timer is stopped during the work and restarted only after success, so ticks
            // never overlap and a failing tick is not repeated.
            timer.Stop();
            try
            {
                BeatMethod();
                timer.Start();
            }
            catch (Exception ex)
            {
                // 找不到窗格（如非 Windows 宿主）时停止监控
                log.Debug(ex);
                StopMonitor();
            }
        }

        private void BeatMethod()
        {
            if (Connect.ExcelApp == null || Connect.ExcelApp.ActiveWindow == null || IsDisposed)
            {
                return;
            }
            IntPtr excel = new IntPtr(SymeLia.Common.ApiDiff.KApiDiff.GetActiveWindowHwnd());
            IntPtr workbook = WinApi.FindWindowEx(excel, IntPtr.Zero, "EXCEL2", null);
            if (workbook == IntPtr.Zero)
            {
                return;
            }
            IntPtr pane = WinApi.FindWindowEx(workbook, IntPtr.Zero, "MsoCommandBar", s_titleName);
            // If the pane is not found on this tick, nothing happens and the next tick tries
            // again.
            if (pane == IntPtr.Zero || !WinApi.GetWindowRect(pane, out WinApi.RECT rect))
            {
                return;
            }
            // E.g. a pane rectangle of 300×600 gives a control of 260×570.
            int width = (rect.Right - rect.Left) - 40;
            int height = (rect.Bottom - rect.Top) - 30;
            // Width and Height must be set on the UI thread, so BeginInvoke queues the change.
            // BeginInvoke throws when the control has no window handle yet; that exception reaches
            // the tick's catch, which stops monitoring.
            BeginInvoke(new Action(() =>
            {
                // Only values that changed are set, avoiding a layout pass every second.
                if (width != Width) Width = width;
                if (height != Height) Height = height;
            }));
        }
    }
}
