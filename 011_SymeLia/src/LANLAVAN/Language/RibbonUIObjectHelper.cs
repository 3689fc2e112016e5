/*
 * Supplies ribbon callbacks with text from Ribbon.xml in the current language folder.
 * GetFunctionsDict caches the parsed id-to-name map together with the file path it came from. It
 * reloads whenever LanguageDir gives a different path, so a language switch takes effect on the
 * next callback. Label, screentip and supertip all return the same text.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Microsoft.Office.Core;

namespace LANLAVAN.Language
{
    /// <summary>
    /// 功能区控件的标签和提示：当前语言目录下的 Ribbon.xml（&lt;string name="控件id"&gt;标签&lt;/string&gt;）。
    /// 切换语言后语言目录改变，下次取值时重新加载。
    /// </summary>
    public static class RibbonUIObjectHelper
    {
        private static readonly object s_lock = new object();
        private static string s_languageFile;
        private static Dictionary<string, RibbonFunctionInfo> s_functionsDict;

        public static string GetLabel(IRibbonControl ribbonControl)
        {
            RibbonFunctionInfo info;
            // 语言文件里没有的 id 显示 id 本身
            return GetFunctionsDict().TryGetValue(ribbonControl.Id, out info) ? info.functionName : ribbonControl.Id;
        }

        public static string GetScreentip(IRibbonControl ribbonControl)
        {
            // Returns the label text; no separate tooltip entries are read.
            return GetLabel(ribbonControl);
        }

        public static string GetSupertip(IRibbonControl ribbonControl)
        {
            return GetLabel(ribbonControl);
        }

        /// <summary>
        /// 帮助页地址：帮助中心地址（CommonDialogTitle.HelpRootAddress）+ 页面键，如 "online_support"
        /// </summary>
        public static string GetHelpUrl(string key)
        {
            // Plain string concatenation, so no separator is added between the root and the key.
            return SymeLia.MainTab.Dlg.CommonDialogTitle.HelpRootAddress + key;
        }

        /// <summary>
        /// 控件 id → 功能名称，供功能搜索框使用
        /// </summary>
        public static Dictionary<string, RibbonFunctionInfo> GetFunctionsDict()
        {
            // The lock covers the path check and the reload together, so two callers cannot both
            // reload or see the two fields out of step.
            lock (s_lock)
            {
                // The path is recomputed on every call, and reading LanguageDir may trigger the
                // first language resolution.
                string languageFile = Path.Combine(LanguageBaseHelperInfo.LanguageDir, "Ribbon.xml");
                if (s_functionsDict == null || languageFile != s_languageFile)
                {
                    // Load throws if the file is missing or malformed. The cached fields then keep
                    // their old values, and the exception reaches the caller.
                    s_functionsDict = Load(languageFile);
                    s_languageFile = languageFile;
                }
                return s_functionsDict;
            }
        }

        private static Dictionary<string, RibbonFunctionInfo> Load(string languageFile)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(languageFile);
            var dict = new Dictionary<string, RibbonFunctionInfo>();
            // The XPath matches string elements with a name attribute at any depth. If a name
            // repeats, the last one's text wins.
            foreach (XmlElement node in xmlDoc.SelectNodes("//string[@name]"))
            {
                dict[node.GetAttribute("name")] = new RibbonFunctionInfo(node.InnerText);
            }
            return dict;
        }
    }

    /// <summary>
    /// 功能搜索框的一项；与字符串比较时比较功能名称
    /// </summary>
    public class RibbonFunctionInfo
    {
        public string functionName;

        public RibbonFunctionInfo(string functionName)
        {
            this.functionName = functionName;
        }

        /// <summary>
        /// Comparing against a plain string lets a search list match an item by its name:
        /// info.Equals("Sort") is true when functionName is "Sort". The reverse,
        /// "Sort".Equals(info), is false.
        /// </summary>
        public override bool Equals(object obj)
        {
            string name = obj as string;
            if (name != null)
            {
                return name == functionName;
            }
            RibbonFunctionInfo other = obj as RibbonFunctionInfo;
            return other != null && other.functionName == functionName;
        }

        public override int GetHashCode()
        {
            // The hash uses the same field that Equals compares, so equal items hash alike; a null
            // name hashes to 0.
            return functionName == null ? 0 : functionName.GetHashCode();
        }
    }
}
