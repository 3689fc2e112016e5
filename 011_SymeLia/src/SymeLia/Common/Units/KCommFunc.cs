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

        /// <summary>
        /// KApplication.CurrentSatisfyCondition 的参数：检查该项
        /// </summary>
        public static object KTrue
        {
            get { return true; }
        }

        /// <summary>
        /// KApplication.CurrentSatisfyCondition 的参数：不检查该项
        /// </summary>
        public static object KFalse
        {
            get { return false; }
        }

        /// <summary>
        /// 用宿主的 InputBox（Type 8：区域）让用户选一个区域；取消或出错时返回 null。
        /// 选区时暂时隐藏 owner 窗体，选完再显示。
        /// </summary>
        public static Range GetRangeFromInputBox(System.Windows.Forms.Form owner, string prompt = "")
        {
            bool hidden = owner != null && owner.Visible;
            if (hidden)
            {
                owner.Hide();
            }
            try
            {
                // InputBox 不在接口声明里，按名调用；取消时宿主返回 false
                object result = ((dynamic)gxlApp).InputBox(prompt, Type: 8);
                return result as Range;
            }
            catch (System.Exception)
            {
                return null;
            }
            finally
            {
                if (hidden)
                {
                    owner.Show();
                }
            }
        }
    }
}
