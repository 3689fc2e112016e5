using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TradeWright.UI.Forms;
using SymeLia.Common.Units;
using SymeLia.Common;
using SymeLia.ProfessionalTab.Group.TabPage;

namespace SymeLia.HomePageTab.Group.TabPage
{
    /// <summary>
    /// Subclasses one Excel window and forwards activate, move, size and destroy messages to the
    /// tab manager so the tab strip follows Excel.
    /// </summary>
    public class NativeWindowListener : NativeWindow
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private int m_hwnd;
        private bool m_redrawing;
        private const int WM_DESTROY = 0x0002;
        private const int WM_MOVE = 0x0003;
        private const int WM_SIZE = 0x0005;
        private const int WM_ACTIVATE = 0x0006;
        private const int WM_PARENTNOTIFY = 0x0210;
        /// <summary>
        /// 使一个窗口或窗口中无效的部分无效，当有需求时发送一个WM_PAINT 消息到指定的窗口。
        /// </summary>
        public const uint RDW_INVALIDATE = 0x0001;
        /// <summary>
        /// 重绘一个窗口和它的所有子窗口的图形和背景。
        /// 任何新的子窗口作为这个功能的结果是重绘，它们也被重绘。
        /// </summary>
        public const uint RDW_INTERNALPAINT = 0x0002;
        /// <summary>
        /// 使一个窗口的第一次重画的无效区域的背景。 作为结果的第一个窗口的重绘，窗口的孩子也标榜。
        /// </summary>
        public const uint RDW_ERASE = 0x0004;

        /// <summary>
        /// 验证一个窗口的无效部分，取消任何挂起的WM_PAINT消息。 默认情况下，窗口还会验证其父母的叶和祖先窗口。
        /// </summary>
        public const uint RDW_VALIDATE = 0x0008;
        /// <summary>
        /// 明显的省略RDW_INTERNALPAINT 标志；高效的。
        /// WM_PAINT消息，但是孩子们重绘，有任何结果WM_ERASEBKGND消息。 该窗口直接验证在阻止的形式WM_PAINT消息相关的
        /// 网络协议，只生成WM_NCPAINT和WM_ERASEBKGND 消息。
        /// </summary>
        public const uint RDW_NOINTERNALPAINT = 0x0010;
        /// <summary>
        /// 窗口框架应该被重新绘制，当窗口RDW_FRAME 需要修改，或者，RDW_INVALIDATE。
        /// 在这个标志下，指定RDW_FRAME 和上面没有影响RDW_INVALIDATE 的窗口区域；非裔客户区的区域是重新绘制。
        /// </summary>
        public const uint RDW_FRAME = 0x0400;
        /// <summary>
        /// 导致任何受影响的窗口的WM_PAINT相关窗口过程之前,RedrawWindow消息(如果必要的话，那些窗口) 返回
        /// </summary>
        public const uint RDW_UPDATENOW = 0x0100;
        /// <summary>
        /// 导致受影响的窗口相关的WM_NCPAINT 和WM_ERASEBKGND 邮件RedrawWindow 返回。
        /// ERASE风格的作用相同。
        /// </summary>
        public const uint RDW_ERASENOW = 0x0200;
        /// <summary>
        /// 包括子窗口的重绘。
        /// </summary>
        public const uint RDW_ALLCHILDREN = 0x0080;
        /// <summary>
        /// 排除子窗口的重绘，受顶层或孩子或darvolov窗口重叠得到RDW_ALLCHILDREN 风格。
        /// </summary>
        public const uint RDW_NOCHILDREN = 0x0100;

        /// <summary>
        /// 更新指定矩形或区域在窗口工作区
        /// </summary>
        /// <param name="hWnd">句柄为 重画窗口</param>
        /// <param name="lpRectUpdate">指针RECT 的结构,更新视窗指定的窗口坐标。 如果这个参数是诺夫， 整个客户区操作</param>
        /// <param name="hrgnUpdate">处理区域, 值NULL指定更新区域，识别lpRectUpdate 参数。</param>
        /// <param name="flags">RedrawWindow 标志</param>
        /// <returns></returns>
        [DllImport("user32.dll", EntryPoint = "RedrawWindow")]
        public static extern bool RedrawWindow(IntPtr hWnd, IntPtr lpRectUpdate, IntPtr hrgnUpdate, uint flags);
        /// <summary>
        /// The handle is kept as an int and only used for repainting; listening starts only once a
        /// handle is assigned to this NativeWindow.
        /// </summary>
        public NativeWindowListener(int hwnd)
        {
            m_hwnd = hwnd;
        }

        protected override void WndProc(ref Message m)
        {
            try
            {
                // The default handling runs first, so Excel processes every message before the tab
                // strip reacts to it, and an exception from the tab code cannot stop Excel's own
                // handling.
                base.WndProc(ref m);

                if (!FrmMultiTabManager.GetDisplayWorkbookTabs())
                {
                    // With the tabs hidden, each message that does not arrive during such a
                    // repaint instead forces the watched window to invalidate, erase and repaint
                    // its client area and frame at once, so no leftover tab strip drawing stays
                    // on screen.
                    if (!m_redrawing)
                    {
                        m_redrawing = true;
                        try
                        {
                            RedrawWindow(new IntPtr(m_hwnd), IntPtr.Zero, IntPtr.Zero, RDW_INVALIDATE | RDW_ERASE | RDW_UPDATENOW | RDW_FRAME);
                        }
                        finally
                        {
                            m_redrawing = false;
                        }
                    }
                    return;
                }

                switch (m.Msg)
                {
                    case WM_ACTIVATE:
                        FrmMultiTabManager.Excel_WindowActivate();
                        break;
                    case WM_PARENTNOTIFY:
                        // Only a child window being destroyed counts here; the low word of WParam
                        // carries the child event, and other events such as child creation are
                        // ignored.
                        if ((m.WParam.ToInt64() & 0xFFFF) == WM_DESTROY)
                        {
                            FrmMultiTabManager.Excel_Parentnotify();
                            // The destroy case passes true and the own-destroy case passes false
                            // as the second Update argument; keep that pairing if new cases are
                            // added.
                            RefreshTabPage(WM_PARENTNOTIFY);
                        }
                        break;
                    case WM_DESTROY:
                        RefreshTabPage(WM_DESTROY);
                        break;
                    case WM_MOVE:
                        FrmMultiTabManager.Excel_WindowMove();
                        break;
                    case WM_SIZE:
                        FrmMultiTabManager.Excel_Size();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, because an exception escaping a window
                // procedure would reach Excel's message loop.
                log.Error(ex);
            }
        }

        /// <summary>
        /// Any message other than the two handled here is ignored.
        /// </summary>
        private void RefreshTabPage(int message_msg)
        {
            if (message_msg == WM_DESTROY)
            {
                FrmMultiTabManager.Update(new System.IntPtr(SymeLia.Common.Connect.ExcelApp.Hwnd), false, true);
            }
            if(message_msg == WM_PARENTNOTIFY)
            {
                FrmMultiTabManager.Update(new IntPtr(SymeLia.Common.Connect.ExcelApp.Hwnd), true, true);
            }
            
        }
    }
}
