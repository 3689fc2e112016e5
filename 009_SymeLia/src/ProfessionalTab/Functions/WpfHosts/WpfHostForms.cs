/*
 * Four small dialogs, each a thin shell around one WPF control. Every constructor calls
 * WpfHost.Init for the title, client size and window style. Building the control is left to Load,
 * through WpfHost.Add, which creates it inside a try block and fills the form with it. Each
 * control receives a KWPFCommonBase made from its own form.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using SymeLia.Common.WPF;

// WinForms host forms of the 009 WPF controls (the controls live in Wpf.SymeLia). Each form hosts its control in an
// ElementHost when it loads; the control closes the form through KWPFCommonBase.ParentFormClose.

namespace SymeLia.ProfessionalTab.Functions.KFillSequence
{
    /// <summary>
    /// 长数字序列填充（btn_long_data_fill）
    /// </summary>
    public class FrmFillSequence : Form
    {
        public FrmFillSequence()
        {
            WpfHost.Init(this, "长数字序列填充", 420, 260);
            // The delegate builds the control only when the form loads, so a failure in the
            // control's constructor is caught and logged by Add instead of escaping from the
            // form's constructor.
            Load += (sender, e) => WpfHost.Add(this, () => new RequenceWPFControl(new KWPFCommonBase(this)));
        }
    }
}

namespace SymeLia.ProfessionalTab.Functions.FormattedText
{
    /// <summary>
    /// 保留格式合并文本（b_join_formatted_text）
    /// </summary>
    public class FrmFormatedText : Form
    {
        public FrmFormatedText()
        {
            WpfHost.Init(this, "保留格式合并文本", 520, 360);
            Load += (sender, e) => WpfHost.Add(this, () => new MainControl(new KWPFCommonBase(this)));
        }
    }
}

namespace SymeLia.ProfessionalTab.Functions.TextFileEncodingConvert
{
    /// <summary>
    /// 文本文件编码转换（p_convert_encoding）
    /// </summary>
    public class FrmTextFileEncodingConvert : Form
    {
        public FrmTextFileEncodingConvert()
        {
            WpfHost.Init(this, "文本文件编码转换", 640, 460);
            Load += (sender, e) => WpfHost.Add(this, () => new TextFileFormatConvert.TextFileEncodeingConvert(new KWPFCommonBase(this)));
        }
    }
}

namespace SymeLia.ProfessionalTab.Functions.FindTextReplaceFormatted
{
    /// <summary>
    /// 查找文本并设置格式（b_text_format_replace），非模态
    /// </summary>
    public class FrmFindTextReplaceFormatted : LANLAVAN.Dlg.FrmBase
    {
        /// <summary>
        /// Unlike the other three forms, this one derives from FrmBase rather than Form.
        /// </summary>
        public FrmFindTextReplaceFormatted()
        {
            WpfHost.Init(this, "查找文本并设置格式", 460, 300);
            Load += (sender, e) => WpfHost.Add(this, () => new FindTextReplaceFormattedControl(new KWPFCommonBase(this)));
        }
    }
}

namespace SymeLia.ProfessionalTab.Functions
{
    internal static class WpfHost
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public static void Init(Form form, string title, int width, int height)
        {
            form.Text = title;
            form.ClientSize = new System.Drawing.Size(width, height);
            form.StartPosition = FormStartPosition.CenterScreen;
            // The dialogs stay off the taskbar and cannot be maximized or minimized; the given
            // size is the client area, not the outer window.
            form.ShowInTaskbar = false;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
        }

        /// <summary>
        /// 把 newControl 建的 WPF 控件放进铺满窗体的 ElementHost；失败只记日志（窗体为空）
        /// </summary>
        public static void Add(Form form, Func<System.Windows.UIElement> newControl)
        {
            try
            {
                // DockStyle.Fill makes the host, and with it the WPF control, resize with the
                // form.
                form.Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = newControl() });
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
    }
}
