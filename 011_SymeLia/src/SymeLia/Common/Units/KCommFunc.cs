/*
 * Shared base for feature classes. It gives static access to the host Application, the shared undo
 * object and the KTrue/KFalse condition flags. It also holds helpers for cleaning sheet names,
 * parsing addresses, converting cells to text, translating Excel date formats into .NET ones,
 * setting window ownership, picking ranges through the host InputBox and looking up short paths.
 * Every host call goes through gxlApp, which reads Connect.ExcelApp on each access, so that
 * application must be set before the helpers run.
 */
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

        /// <summary>
        /// Characters stripped from sheet names, including the full-width colon. The single quote
        /// is handled separately: GetValidWorksheetName only trims it from the ends, while
        /// IsValidPathOrName rejects it anywhere.
        /// </summary>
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
            // Example: " 'Q1:Sales' " loses the colon, then the outer spaces, then the outer
            // quotes, giving "Q1Sales".
            string result = new string(name.Where(c => Array.IndexOf(s_invalidSheetNameChars, c) < 0).ToArray()).Trim().Trim('\'');
            if (result.Length > 31)
            {
                // Cutting to 31 characters can leave a quote at the end, which is trimmed again,
                // so the result may be shorter than 31.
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
        /// 单元格（或其他值）的文本去掉工作表名称中的非法字符后的结果（见 GetValidWorksheetName）；没有可用字符时为空串
        /// </summary>
        public static string CleanInvalidString(object value)
        {
            Range cell = value as Range;
            string validName = string.Empty;
            // A Range contributes its displayed Text, so a date cell gives its formatted form
            // rather than the serial number. A null value becomes an empty string and fails
            // validation, which leaves validName empty.
            GetValidWorksheetName(Convert.ToString(cell != null ? cell.Text : value), ref validName);
            return validName;
        }

        /// <summary>
        /// 可作为工作表名称的一部分：不含 : / \ ? * [ ] 和单引号
        /// </summary>
        public static bool IsValidPathOrName(string name)
        {
            // A null name passes. Otherwise any listed character, or a single quote anywhere in
            // the name, fails it.
            return name == null || (name.IndexOfAny(s_invalidSheetNameChars) < 0 && name.IndexOf('\'') < 0);
        }

        /// <summary>
        /// 由地址取区域（不带工作表名时为活动工作表上的区域）；地址无效时为 null
        /// </summary>
        public static Range GetRangeFormStr(object address)
        {
            string text = address as string;
            // When no worksheet is active, for instance when a chart sheet is active, null is
            // returned without calling the host.
            if (string.IsNullOrWhiteSpace(text) || !(gxlApp.ActiveSheet is _Worksheet))
            {
                return null;
            }
            try
            {
                // An address the host cannot parse throws, and the exception becomes null, so
                // callers only need a null check.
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
            // Uses the current culture, so 1.5 becomes "1,5" under a culture with a decimal comma.
            return value == null ? string.Empty : System.Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Excel 的日期数字格式转为 .NET 的日期格式串：去掉 [DBNum1] 等方括号部分，月份 m 写作 M
        /// （跟在 h 后或在 s 前的 m 是分钟），有 AM/PM 时为 12 小时制（tt），否则 h 为 24 小时制，aaaa/aaa 为星期
        /// </summary>
        public static string FormatDate(object numberFormat)
        {
            // Bracketed sections such as [DBNum1] or colour codes are removed first. A null format
            // becomes an empty string and gives an empty result.
            string format = System.Text.RegularExpressions.Regex.Replace(System.Convert.ToString(numberFormat) ?? string.Empty, @"\[[^\]]*\]", string.Empty);
            // AM/PM is detected before it is replaced by tt, because the h letters later need to
            // know whether the clock is 12-hour.
            bool ampm = format.IndexOf("AM/PM", System.StringComparison.OrdinalIgnoreCase) >= 0;
            format = System.Text.RegularExpressions.Regex.Replace(format, "AM/PM", "tt", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            format = System.Text.RegularExpressions.Regex.Replace(format, "a{3,4}", "dddd");
            var result = new System.Text.StringBuilder();
            bool quoted = false;
            char last = ' ';
            for (int i = 0; i < format.Length; i++)
            {
                char c = format[i];
                if (c == '"')
                {
                    quoted = !quoted;
                    result.Append(c);
                    continue;
                }
                // Quoted literal text is copied unchanged, quotes included, and is not
                // lower-cased.
                char lower = quoted ? c : char.ToLowerInvariant(c);
                if (!quoted && lower == 'm')
                {
                    // An m is a minute when the last non-m letter was h, or when the text after
                    // the run of m, colons and spaces starts with s. Trace for "yyyy/m/d h:mm
                    // AM/PM": the first m follows y and is followed by "/d", so it becomes M; both
                    // m after h stay m; the result is "yyyy/M/d h:mm tt".
                    string rest = format.Substring(i).TrimStart('m', 'M', ':', ' ');
                    bool minute = last == 'h' || rest.StartsWith("s", System.StringComparison.OrdinalIgnoreCase);
                    result.Append(minute ? 'm' : 'M');
                }
                else if (!quoted && lower == 'h')
                {
                    result.Append(ampm ? 'h' : 'H');
                }
                else if (!quoted && (lower == 'y' || lower == 'd' || lower == 's'))
                {
                    // Lowering y, d and s lets upper-case Excel codes such as YYYY or DD come out
                    // as the lower-case .NET specifiers.
                    result.Append(lower);
                }
                else
                {
                    result.Append(c);
                }
                // An m never updates last, so in "h:mm" both m letters still see h before them.
                if (!quoted && char.IsLetter(lower) && lower != 'm')
                {
                    last = lower;
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// 让窗体 handle 归宿主窗口 ownerHwnd 所有（随宿主窗口最小化、总在其前面）；没有宿主窗口（ownerHwnd 为 0）时不变
        /// </summary>
        public static void SetOwner(int handle, int ownerHwnd)
        {
            if (ownerHwnd != 0)
            {
                // GWL_HWNDPARENT sets the owner rather than the parent, so the form stays a
                // top-level window.
                SetWindowLong(new System.IntPtr(handle), -8 /* GWL_HWNDPARENT */, ownerHwnd);
            }
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int SetWindowLong(System.IntPtr hWnd, int nIndex, int dwNewLong);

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
            // Only a form that was visible is hidden and later shown again, so an owner that was
            // already hidden stays hidden.
            bool hidden = owner != null && owner.Visible;
            if (hidden)
            {
                owner.Hide();
            }
            try
            {
                // InputBox 不在接口声明里，按名调用；取消时宿主返回 false
                object result = ((dynamic)gxlApp).InputBox(prompt, Type: 8);
                // The cancel result false is not a Range, so the as cast turns it into null.
                return result as Range;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                // This sits in finally so the owner reappears even when InputBox throws.
                if (hidden)
                {
                    owner.Show();
                }
            }
        }

        /// <summary>
        /// 活动表（或给出的表）为工作表时返回它，图表工作表等为 null
        /// </summary>
        public static Worksheet GetWorkSheetFromActiveSheet(object sheet)
        {
            return sheet as Worksheet;
        }

        [System.Runtime.InteropServices.DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int GetShortPathName(string longPath, System.Text.StringBuilder shortPath, int bufferLength);

        /// <summary>
        /// 路径的 8.3 短路径形式；取不到时为原路径
        /// </summary>
        public static string GetShortPathName(string path)
        {
            System.Text.StringBuilder shortPath = new System.Text.StringBuilder(260);
            // The buffer holds 260 characters. A return of 0 means failure, for example for a path
            // that does not exist, and then the original path is returned.
            return GetShortPathName(path, shortPath, shortPath.Capacity) > 0 ? shortPath.ToString() : path;
        }
    }
}
