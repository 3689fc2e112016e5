/*
 * Routes shared UI text through CommonHelper: InitCommonHelper switches it to the current
 * language, and the lookups pass through unchanged, except that the params overload fills the
 * text's placeholders with string.Format.
 */
namespace LANLAVAN.Language
{
    /// <summary>
    /// 公共文字（当前语言的 Common.xml，见 CommonHelper）
    /// </summary>
    public static class LanguageHelper
    {
        /// <summary>
        /// 按当前语言加载公共文字
        /// </summary>
        public static void InitCommonHelper()
        {
            CommonHelper.SwitchLanguage();
        }

        public static string GetValue(string idName)
        {
            return CommonHelper.GetValue(idName);
        }

        /// <summary>
        /// 带参数的文字：文字中的 {0}、{1}… 依次换成 args
        /// </summary>
        public static string GetValue(string idName, params object[] args)
        {
            // string.Format throws FormatException when the text holds an index beyond args, e.g.
            // "{1}" with a single argument.
            return string.Format(CommonHelper.GetValue(idName), args);
        }

        /// <summary>
        /// 工具名称（窗口标题前缀）
        /// </summary>
        public static string GetToolName()
        {
            return CommonHelper.GetToolName();
        }
    }
}
