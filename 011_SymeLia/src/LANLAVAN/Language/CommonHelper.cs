/*
 * Loads Common.xml from the base class's LanguageDir into one static XmlDocument the first time
 * the type is used, and loads it again whenever SwitchLanguage is called. Lookups find the string
 * element whose name attribute matches the id and return its text. When no element matches, they
 * return the id itself. GetToolName caches one looked-up value until the next load clears it.
 * SetValue edits a node in memory and writes the whole document back to the file loaded last.
 */
using System.Xml;
using System.IO;

namespace LANLAVAN.Language
{
    public class CommonHelper : LanguageBaseHelperInfo
    {
        static XmlDocument xmlDoc = new XmlDocument();
        //静态变量没地方释放，所以这里是单例模式
        static string languageFile;
        static string toolName = string.Empty;

        static CommonHelper()
        {
            LoadLanguage();
        }

        public static bool SwitchLanguage()
        {
            return LoadLanguage();
        }

        static bool LoadLanguage()
        {
            languageFile = Path.Combine(LanguageDir, "Common.xml");
            // Load throws if the file is missing or malformed. When this runs from the static
            // constructor, the failure surfaces as a TypeInitializationException on first use of
            // the type.
            xmlDoc.Load(languageFile);

            //切换语言后，清除工具名称缓存
            toolName = string.Empty;
            return true;
        }

        public static string GetValue(string idName)
        {
            // The "//" axis searches every depth, and SelectSingleNode returns the first match in
            // document order, so when names repeat, the earliest one wins.
            XmlNode node = xmlDoc.SelectSingleNode("//string[@name=" + "\"" + idName + "\"]");
            if (node == null)
            {
                // Falling back to the id means callers get visible text instead of null for an
                // unknown key.
                return idName;
            }
            return node.InnerText;
        }

        public static string GetValue(string idName, params object[] args)
        {
            XmlNode node = xmlDoc.SelectSingleNode("//string[@name=" + "\"" + idName + "\"]");
            if (node == null)
            {
                return idName;
            }
            // The found text is used as a composite format string, so {0}, {1} and so on are
            // filled from args in order. When the node is missing, args are ignored.
            return string.Format(node.InnerText, args);
        }
       

        /// <summary>
        /// 取得工具名称
        /// </summary>
        /// <returns></returns>
        public static string GetToolName()
        {
            // An empty cache is refilled here, so the value is looked up again after LoadLanguage
            // clears it. If the looked-up text is itself empty, it is looked up again on every
            // call.
            if (string.IsNullOrEmpty(toolName))
            {
                toolName = GetValue("TL_WordFull");
            }

            // FunctionName is read on each call rather than cached, and two spaces separate it
            // from the tool name.
            return toolName + "  " + LanguageBaseHelperInfo.FunctionName;
        }
        /// <summary>
        /// 设置value值
        /// </summary>
        /// <param name="id"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool SetValue(string id, string value)
        {
            XmlNode node = xmlDoc.SelectSingleNode("//string[@name=" + "\"" + id + "\"]");
            if (node != null)
            {
                node.InnerText = value;
                // Only a matched id causes a save. The method returns true whether or not anything
                // changed.
                xmlDoc.Save(languageFile);               
            }
            return true;
        }
    }
}
