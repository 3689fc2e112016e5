/*
 * Static state for the interface language. The resolved code s_language is filled lazily from the
 * saved ToolLanguage setting and turned into a language folder under the assembly's install
 * directory. SetToolLanguage saves a new choice, resolves it again and tells CommonHelper and
 * WinFormHelper to switch. Resolving reads UserConfigHelper, which loads the user config on first
 * use.
 */
using System;
using System.Globalization;
using System.IO;

namespace LANLAVAN.Language
{
    /// <summary>
    /// 语言帮助类的基类：当前工具语言、语言文件目录（程序目录\Language\语言代码）和窗体配置目录。
    /// 语言代码为 Windows LCID 字符串：2052 中文，1033 英文；"auto" 按系统界面语言选择。
    /// </summary>
    public class LanguageBaseHelperInfo
    {
        private const string ToolLanguageKey = "ToolLanguage";
        private const string AutoLanguage = "auto";

        private static string s_language;

        /// <summary>
        /// 当前功能名称，显示在工具名称之后（见 CommonHelper.GetToolName）
        /// </summary>
        public static string FunctionName { get; set; } = string.Empty;

        /// <summary>
        /// 当前语言文件目录
        /// </summary>
        public static string LanguageDir
        {
            get { return GetCurrentLanguageDir(); }
        }

        public static string GetCurrentLanguageDir()
        {
            // ResolveLanguage never returns an empty string, so this check fires only before the
            // first Init. After that, only SetToolLanguage changes the value.
            if (string.IsNullOrEmpty(s_language))
            {
                Init();
            }
            // CodeBase is the install location even when the assembly runs from a shadow copy.
            string appDir = Path.GetDirectoryName(new Uri(typeof(LanguageBaseHelperInfo).Assembly.CodeBase).LocalPath);
            // Example: install folder C:\Addin with code 2052 gives C:\Addin\Language\2052.
            return Path.Combine(appDir, "Language", s_language);
        }

        /// <summary>
        /// 按用户配置中保存的语言设置当前语言
        /// </summary>
        public static void Init()
        {
            s_language = ResolveLanguage(UserConfigHelper.GetValue(ToolLanguageKey));
        }

        /// <summary>
        /// 切换工具语言（"auto"、"2052"、"1033"），保存设置并重新加载语言文件
        /// </summary>
        public static void SetToolLanguage(string language)
        {
            // The raw value is stored, possibly "auto", so "auto" keeps following the system
            // language on later starts.
            UserConfigHelper.SetValue(ToolLanguageKey, language);
            s_language = ResolveLanguage(language);
            // s_language is set before the helpers are told to switch, so anything they read
            // through LanguageDir already sees the new folder.
            CommonHelper.SwitchLanguage();
            WinFormHelper.SwitchLanguage();
        }

        /// <summary>
        /// 窗体配置目录（用户的应用数据目录下），不存在时创建
        /// </summary>
        public static string GetWinConfig()
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SymeLia", "WinConfig");
            // CreateDirectory does nothing if the folder already exists, so repeated calls just
            // return the path.
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static string ResolveLanguage(string language)
        {
            if (string.IsNullOrEmpty(language) || language == AutoLanguage)
            {
                // Example: zh-CN or zh-TW interface cultures both give "2052", and fr-FR gives
                // "1033". Any other saved value is used unchecked as the folder name.
                return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh" ? "2052" : "1033";
            }
            return language;
        }
    }
}
