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
    }
}
