using Microsoft.Office.Interop.Excel;

namespace SymeLia.Common.Units
{
    /// <summary>
    /// 功能实现类的公共基类：宿主 Application 和共用的撤销对象。
    /// </summary>
    public class KCommFunc
    {
        /// <summary>
        /// 宿主 Application（同 Connect.ExcelApp）
        /// </summary>
        public static Application gxlApp
        {
            get { return Connect.ExcelApp; }
        }

        /// <summary>
        /// 与 ComConnectBase.UndoUtilities 共用的撤销对象，启动时设置
        /// </summary>
        public static UndoUtilities m_UndoUtilities { get; set; }
    }
}
