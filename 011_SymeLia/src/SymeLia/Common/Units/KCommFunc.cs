using System;
using System.Linq;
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

        private static readonly char[] s_invalidSheetNameChars = { ':', '：', '/', '\\', '?', '*', '[', ']' };

        /// <summary>
        /// 工作表名称：去掉非法字符（: / \ ? * [ ]）和首尾的单引号，截到 31 个字符，结果放入 validName；
        /// 结果为空时返回 false（validName 不变）。
        /// </summary>
        public static bool GetValidWorksheetName(string name, ref string validName)
        {
            if (name == null)
            {
                return false;
            }
            string result = new string(name.Where(c => Array.IndexOf(s_invalidSheetNameChars, c) < 0).ToArray()).Trim().Trim('\'');
            if (result.Length > 31)
            {
                result = result.Substring(0, 31).TrimEnd('\'');
            }
            if (result.Length == 0)
            {
                return false;
            }
            validName = result;
            return true;
        }

        /// <summary>
        /// 可作为工作表名称的一部分：不含 : / \ ? * [ ] 和单引号
        /// </summary>
        public static bool IsValidPathOrName(string name)
        {
            return name == null || (name.IndexOfAny(s_invalidSheetNameChars) < 0 && name.IndexOf('\'') < 0);
        }

        /// <summary>
        /// 由地址取区域（不带工作表名时为活动工作表上的区域）；地址无效时为 null
        /// </summary>
        public static Range GetRangeFormStr(object address)
        {
            string text = address as string;
            if (string.IsNullOrWhiteSpace(text) || !(gxlApp.ActiveSheet is _Worksheet))
            {
                return null;
            }
            try
            {
                return ((_Worksheet)gxlApp.ActiveSheet).Range[text.Trim(), System.Type.Missing];
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 单元格的值转为文字（空值为空字符串）
        /// </summary>
        public static string ExcelValueToString(object value)
        {
            return value == null ? string.Empty : System.Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// 打开或关闭宿主的屏幕刷新
        /// </summary>
        public static void ExcelScreenUpdating(bool screenUpdating)
        {
            gxlApp.ScreenUpdating = screenUpdating;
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
            catch (Exception)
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
