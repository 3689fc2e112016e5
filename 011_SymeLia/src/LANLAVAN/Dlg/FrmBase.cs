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

        /// <summary>
        /// 宿主 Application（同 Connect.ExcelApp）
        /// </summary>
        protected Microsoft.Office.Interop.Excel.Application g_xlApp
        {
            get { return Connect.ExcelApp; }
        }
    }
}
