/*
 * Hosts the WPF FileReName view inside a WinForms control and keeps this control's size in step
 * with a native pane window. StartMonitor stores the pane title and starts a one-second timer. On
 * each tick, the pane is found under the active window by class name and title, its screen
 * rectangle is read, and this control is resized on the UI thread. The title and timer are static,
 * so all instances share one monitor, and a second StartMonitor replaces the stored timer
 * reference. StopMonitor detaches and drops the timer, and a tick that throws also stops and drops
 * it.
 */
using System;
using System.Windows.Forms;
using SymeLia.Common;
using SymeLia.Common.ExcelTaskPane;
using System.Reflection;
using log4net;
using System.Windows.Forms.Integration;
using SymeLia.WpfApp.FrontEnd;
using SymeLia.Common.WPF;
using SymeLia.ProfessionalTab.Functions.OnlineTranslator;

namespace SymeLia.ProfessionalTab.Functions.KFileRename
{
    public partial class FrmFileRename : BaseUserControl
    {
        static string s_titleName;
        static System.Timers.Timer s_timer;
        /// <summary>
        /// Window class names that BeatMethod uses on the Excel path: first the workbook area, then
        /// the command-bar pane inside it.
        /// </summary>
        static string s_MsoCommandBar = "MsoCommandBar";
        static string s_workbook = "EXCEL2";

        /// <summary>
        /// Class names for the non-Excel path; both levels use the same class and are told apart
        /// only by their parent and the title.
        /// </summary>
        static string s_et_pane1 = "Qt5QWindowIcon";
        static string s_et_pane2 = "Qt5QWindowIcon";
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public FrmFileRename()
        {
            InitializeComponent();
        }

        private void FrmFileRename_Load(object sender, EventArgs e)
        {
            // Any failure while building the host is logged and leaves the control without
            // content.
            try
            {
                ElementHost elementHost = new ElementHost()
                {
                     Dock = DockStyle.Fill
                };
                FileReName fileRename = new FileReName(new KWPFCommonBase(null));
                elementHost.Child = fileRename;
                this.Controls.Add(elementHost);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// /监听文档是否变化，变则将自身窗体的大小也随之同步变化
        /// </summary>
        /// <param name="titleName"></param>
        public void StartMonitor(string titleName)
        {
            s_titleName = titleName;

            s_timer = new System.Timers.Timer
            {
                Interval = 1000,
                AutoReset = true
            };
            s_timer.Elapsed += s_timer_Elapsed;
            s_timer.Start();
        }

        private void s_timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The timer is stopped during the tick so a slow BeatMethod cannot overlap the next
            // Elapsed event; it is restarted only after BeatMethod returns.
            s_timer.Stop();
            try
            {
                BeatMethod();
                s_timer.Start();
            }
            catch (Exception)
            {
                // Any exception ends monitoring for good, and a later StopMonitor then finds a
                // null timer and does nothing.
                s_timer.Stop();
                s_timer = null;
            }
        }

        private void BeatMethod()
        {
            if (Connect.ExcelApp == null)
            {
                return;
            }
            if (Connect.ExcelApp.ActiveWindow == null)
            {
                return;
            }
            // Searches start from the active top-level window's handle; each FindWindowEx call
            // looks only at direct children of the given parent, and IntPtr.Zero as the second
            // argument means start from the first child.
            IntPtr pCurWindowHandle = new IntPtr(SymeLia.Common.ApiDiff.KApiDiff.GetActiveWindowHwnd());
            IntPtr pIntPtr = IntPtr.Zero;
            IntPtr pPane = IntPtr.Zero;
            if (Connect.IsExcel())
            {
                IntPtr pWorkbook = WinApi.FindWindowEx(pCurWindowHandle, pIntPtr, s_workbook, null);
                if (pWorkbook == IntPtr.Zero)
                {
                    return;
                }
                pPane = WinApi.FindWindowEx(pWorkbook, pIntPtr, s_MsoCommandBar, s_titleName);
            }
            else
            {
                IntPtr pwindow = WinApi.FindWindowEx(pCurWindowHandle, pIntPtr, s_et_pane1, null);
                if (pwindow == IntPtr.Zero)
                {
                    return;
                }
                pPane = WinApi.FindWindowEx(pwindow, pIntPtr, s_et_pane2, s_titleName);
            }
            if (pPane == IntPtr.Zero)
            {
                return;
            }
            if (!WinApi.GetWindowRect(pPane, out WinApi.RECT rect))
            {
                return;
            }
            // The pane's outer size minus 40 by 30; for example, a rectangle 400 wide and 700 tall
            // gives 360 by 670.
            int width = (rect.Right - rect.Left) - 40;
            int height = (rect.Bottom - rect.Top) - 30;
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so the resize is posted
            // to the control's own thread, and each property is set only when it differs.
            this.BeginInvoke(new Action(() =>
            {
                if (width != this.Width)
                {
                    this.Width = width;
                }
                if (height != this.Height)
                {
                    this.Height = height;
                }
            }));
        }

        public void StopMonitor()
        {
            // Calling this when no timer exists does nothing.
            if (s_timer == null)
            {
                return;
            }
            s_timer.Elapsed -= s_timer_Elapsed;
            s_timer.Stop();
            s_timer = null;
        }
    }
}
