/*
 * Progress state lives in one static field, so at most one window exists and every call acts on
 * the one opened last. The window is modeless, so the Application.DoEvents calls are what let a
 * Cancel click run between steps of the caller's loop.
 */
using System.Windows.Forms;

namespace SymeLia.ProfessionalTab
{
    /// <summary>
    /// 批量处理的进度窗口：Initial… 打开，Update 每处理一项前进一格，Close… 关闭。
    /// 用户点“取消”时调用打开时给的 cancelFun，Update 之后返回 false。
    /// </summary>
    public static class KProgress
    {
        private static FrmProgress s_frmProgress;

        public static void InitialProgressNotForm(string title, string hintText, int count, FrmProgress.CancelFun cancelFun = null, IWin32Window owner = null)
        {
            // Closes any earlier window first so opening twice never leaves a second form behind.
            CloseProgess();
            s_frmProgress = new FrmProgress(title, hintText, count, cancelFun);
            s_frmProgress.Show(owner);
            // Pumps messages once so the new window paints before the caller's work blocks the UI
            // thread.
            Application.DoEvents();
        }

        /// <summary>
        /// 前进一格；已取消（或没有进度窗口）时返回 false
        /// </summary>
        public static bool Update()
        {
            // Read into a local so Cancelled is read from the window just stepped, even if the
            // field changes during DoEvents.
            FrmProgress frmProgress = s_frmProgress;
            if (frmProgress == null || frmProgress.IsDisposed)
            {
                return false;
            }
            frmProgress.Step();
            // A cancel handled here closes the window and clears s_frmProgress.
            Application.DoEvents();
            return !frmProgress.Cancelled;
        }

        public static void CloseNotFormProgess()
        {
            CloseProgess();
        }

        public static void CloseProgess()
        {
            if (s_frmProgress != null)
            {
                if (!s_frmProgress.IsDisposed)
                {
                    // IsDisposed skips a window the user already closed.
                    s_frmProgress.Close();
                }
                s_frmProgress = null;
            }
        }
    }

    /// <summary>
    /// 进度窗口：提示文字、进度条和“取消”按钮
    /// </summary>
    public class FrmProgress : Form
    {
        public delegate void CancelFun();

        private readonly ProgressBar m_progressBar = new ProgressBar();
        private readonly CancelFun m_cancelFun;

        public FrmProgress(string title, string hintText, int count, CancelFun cancelFun)
        {
            m_cancelFun = cancelFun;
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(360, 90);
            var label = new Label { Text = hintText, Left = 10, Top = 10, Width = 340 };
            m_progressBar.SetBounds(10, 32, 340, 20);
            // At least 1, so a count of zero or less still gives a valid bar.
            m_progressBar.Maximum = System.Math.Max(count, 1);
            var btnCancel = new Button { Text = "取消", Left = 275, Top = 58, Width = 75 };
            btnCancel.Click += (sender, e) => Cancel();
            Controls.AddRange(new Control[] { label, m_progressBar, btnCancel });
        }

        public bool Cancelled { get; private set; }

        public void Step()
        {
            // With count 3, a fourth Step leaves Value at 3, since a Value above Maximum makes
            // ProgressBar throw.
            if (m_progressBar.Value < m_progressBar.Maximum)
            {
                m_progressBar.Value++;
            }
        }

        private void Cancel()
        {
            // Set before the callback runs; the window itself stays open.
            Cancelled = true;
            if (m_cancelFun != null)
            {
                m_cancelFun();
            }
        }
    }
}
