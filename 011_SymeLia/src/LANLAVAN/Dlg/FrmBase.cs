using System.Windows.Forms;
using SymeLia.Common;

namespace LANLAVAN.Dlg
{
    /// <summary>
    /// 功能对话框的基类：居中显示、不在任务栏出现，g_xlApp 为宿主 Application。
    /// </summary>
    public class FrmBase : Form
    {
        public FrmBase()
        {
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            MaximizeBox = false;
            MinimizeBox = false;
        }

        /// <summary>
        /// 对话框类的全名（子类构造时设置）
        /// </summary>
        public string CurrentClassName { get; set; }

        /// <summary>
        /// 帮助页的文件名（帮助中心地址下）
        /// </summary>
        public string HelpFileName { get; set; }

        /// <summary>
        /// 保存窗体的输入信息（子类按需重写）
        /// </summary>
        public virtual bool SaveWinformInfo(string className)
        {
            return true;
        }

        /// <summary>
        /// 加载窗体上次保存的输入信息（子类按需重写）
        /// </summary>
        public virtual bool LoadWinformInfo(string className)
        {
            return true;
        }

        /// <summary>
        /// 把输入信息按 XML 序列化存入用户配置（键为类名）
        /// </summary>
        protected void SaveWinformInfo<T>(string className, T info)
        {
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
            using (var writer = new System.IO.StringWriter())
            {
                serializer.Serialize(writer, info);
                LANLAVAN.Language.UserConfigHelper.SetValue(className, writer.ToString());
            }
        }

        /// <summary>
        /// 用户配置中该类名保存的输入信息；没有或无法读取时为 default(T)
        /// </summary>
        protected T GetWinformInfo<T>(string className)
        {
            string xml = LANLAVAN.Language.UserConfigHelper.GetValue(className);
            if (string.IsNullOrEmpty(xml))
            {
                return default(T);
            }
            try
            {
                using (var reader = new System.IO.StringReader(xml))
                {
                    return (T)new System.Xml.Serialization.XmlSerializer(typeof(T)).Deserialize(reader);
                }
            }
            catch (System.InvalidOperationException)
            {
                return default(T);
            }
        }

        /// <summary>
        /// 对话框共用的日志（子类可用 new 声明自己的）
        /// </summary>
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(FrmBase));

        /// <summary>
        /// 与 ComConnectBase 共用的撤销对象
        /// </summary>
        protected SymeLia.Common.Units.UndoUtilities m_UndoUtilities
        {
            get { return SymeLia.Common.Units.KCommFunc.m_UndoUtilities; }
        }

        private LinkLabel m_helpLink;

        /// <summary>
        /// 窗体左下角（纵向位置 top 之上）的“帮助”链接，点击引发 HelpRequested；visible 为 false 时隐藏
        /// </summary>
        public void SetHelpLink(int top, bool visible)
        {
            if (m_helpLink == null)
            {
                m_helpLink = new LinkLabel { Text = "帮助", AutoSize = true, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
                m_helpLink.LinkClicked += (sender, e) => OnHelpRequested(new HelpEventArgs(MousePosition));
                Controls.Add(m_helpLink);
            }
            m_helpLink.Location = new System.Drawing.Point(8, System.Math.Max(0, ClientSize.Height - (Height - top) - m_helpLink.Height - 8));
            m_helpLink.Visible = visible;
        }

        private static readonly System.Collections.Generic.Dictionary<System.Type, FrmBase> s_currentWindows = new System.Collections.Generic.Dictionary<System.Type, FrmBase>();

        /// <summary>
        /// 该类型的对话框当前打开的那个；没有（或已关闭）时新建一个。非模态对话框各只开一个
        /// </summary>
        public static FrmBase GetCurrentWindow(System.Type type)
        {
            FrmBase frm;
            if (!s_currentWindows.TryGetValue(type, out frm) || frm.IsDisposed)
            {
                frm = (FrmBase)System.Activator.CreateInstance(type);
                s_currentWindows[type] = frm;
            }
            return frm;
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool GetWindowRect(System.IntPtr hWnd, out RECT lpRect);

        private struct RECT
        {
            public int Left, Top, Right, Bottom;
        }

        /// <summary>
        /// 非模态显示在 Excel 主窗口中央（取不到 Excel 窗口时在屏幕中央），已显示时激活
        /// </summary>
        public void Show2ExcelCenter()
        {
            if (!Visible)
            {
                RECT rect;
                int hwnd = Connect.ExcelApp != null ? Connect.ExcelApp.Hwnd : 0;
                if (hwnd != 0 && System.Environment.OSVersion.Platform == System.PlatformID.Win32NT && GetWindowRect(new System.IntPtr(hwnd), out rect))
                {
                    StartPosition = FormStartPosition.Manual;
                    Left = (rect.Left + rect.Right - Width) / 2;
                    Top = (rect.Top + rect.Bottom - Height) / 2;
                }
                else
                {
                    StartPosition = FormStartPosition.CenterScreen;
                }
                Show();
            }
            Activate();
        }

        /// <summary>
        /// 只能输入数字的控件（如表头行数）的按键处理：数字和退格以外的键不输入
        /// </summary>
        protected void NumberControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !char.IsDigit(e.KeyChar) && e.KeyChar != '\b';
        }

        /// <summary>
        /// 宿主 Application（同 Connect.ExcelApp）
        /// </summary>
        protected Microsoft.Office.Interop.Excel.Application g_xlApp
        {
            get { return Connect.ExcelApp; }
        }
    }
}
