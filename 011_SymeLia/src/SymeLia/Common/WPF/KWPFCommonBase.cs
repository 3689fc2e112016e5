using System.Windows.Forms;

namespace SymeLia.Common.WPF
{
    /// <summary>
    /// WPF 控件与承载它的 WinForms 窗体之间的桥：控件通过它取得父窗体（选区输入框的所有者）并关闭父窗体。
    /// 父窗体可为 null（控件不在 WinForms 窗体里时）。
    /// </summary>
    public class KWPFCommonBase
    {
        public KWPFCommonBase(Form parentWinForm)
        {
            ParentWinForm = parentWinForm;
        }

        /// <summary>
        /// 承载 WPF 控件的 WinForms 窗体
        /// </summary>
        public Form ParentWinForm { get; private set; }

        /// <summary>
        /// 关闭承载 WPF 控件的窗体
        /// </summary>
        public void ParentFormClose()
        {
            if (ParentWinForm != null && !ParentWinForm.IsDisposed)
            {
                ParentWinForm.Close();
            }
        }
    }
}
