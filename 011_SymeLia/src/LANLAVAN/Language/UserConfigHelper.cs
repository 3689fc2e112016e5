/*
 * Keeps user settings as one in-memory XmlDocument mirrored to UserConfig.xml in the window-config
 * folder. Every read and write goes through FindNode, which loads the file on first use, so
 * callers need not call InitUserConfigHelper first. A single lock guards the document and the file
 * path. Values are flat pairs under the root element, matched by their name attribute.
 */
using System.IO;
using System.Xml;

namespace LANLAVAN.Language
{
    /// <summary>
    /// 用户配置：窗体配置目录下的 UserConfig.xml，格式同语言文件（&lt;string name="键"&gt;值&lt;/string&gt;）。
    /// </summary>
    public static class UserConfigHelper
    {
        private static readonly object s_lock = new object();
        private static XmlDocument s_xmlDoc;
        private static string s_configFile;

        /// <summary>
        /// 加载配置文件，文件不存在时从空配置开始
        /// </summary>
        public static void InitUserConfigHelper()
        {
            lock (s_lock)
            {
                // This rebuilds the document from disk and discards any unsaved change held in
                // memory.
                s_configFile = Path.Combine(LanguageBaseHelperInfo.GetWinConfig(), "UserConfig.xml");
                s_xmlDoc = new XmlDocument();
                if (File.Exists(s_configFile))
                {
                    s_xmlDoc.Load(s_configFile);
                }
                else
                {
                    // The new root is named "strings". FindNode looks only at the direct children
                    // of whatever root the file has.
                    s_xmlDoc.AppendChild(s_xmlDoc.CreateElement("strings"));
                }
            }
        }

        /// <summary>
        /// 取配置值，没有该键时返回空字符串
        /// </summary>
        public static string GetValue(string key)
        {
            lock (s_lock)
            {
                XmlElement node = FindNode(key);
                // A missing key and a key saved with an empty value both return empty, so callers
                // cannot tell them apart.
                return node == null ? string.Empty : node.InnerText;
            }
        }

        /// <summary>
        /// 取配置值，没有该键（或为空）时返回 defaultValue
        /// </summary>
        public static string TryGetValue(string key, string defaultValue)
        {
            string value = GetValue(key);
            // Example: TryGetValue("Theme", "Light") returns "Light" both when Theme is absent and
            // when it is stored empty.
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        /// <summary>
        /// 设置配置值（没有该键时添加）并保存
        /// </summary>
        public static bool SetValue(string key, string value)
        {
            // Always reports true; a failed save throws instead of returning false.
            SetValue(key, value, true);
            return true;
        }

        /// <summary>
        /// 设置配置值（没有该键时添加）；isSave 为 true 时保存文件，isReload 为 true 时随后重新加载配置文件
        /// </summary>
        public static void SetValue(string key, string value, bool isSave, bool isReload = false)
        {
            lock (s_lock)
            {
                XmlElement node = FindNode(key);
                if (node == null)
                {
                    node = s_xmlDoc.CreateElement("string");
                    node.SetAttribute("name", key);
                    // New keys are added at the end of the root, while existing keys are updated
                    // in place.
                    s_xmlDoc.DocumentElement.AppendChild(node);
                }
                node.InnerText = value;
                if (isSave)
                {
                    // The save runs inside the lock, so the file matches the document at the
                    // moment of writing.
                    s_xmlDoc.Save(s_configFile);
                }
            }
            // Reloading re-reads the file, so the new value survives the reload only when isSave
            // also wrote it.
            if (isReload)
            {
                InitUserConfigHelper();
            }
        }

        /// <summary>
        /// 保存配置文件
        /// </summary>
        public static void SaveConfig()
        {
            lock (s_lock)
            {
                // The document is null before first use; nothing has been loaded, so there is
                // nothing to write.
                if (s_xmlDoc != null)
                {
                    s_xmlDoc.Save(s_configFile);
                }
            }
        }

        /// <summary>
        /// 从文件重新加载配置
        /// </summary>
        public static void ReLoadUserConfig()
        {
            InitUserConfigHelper();
        }

        private static XmlElement FindNode(string key)
        {
            // Loads on the first lookup. Callers already hold s_lock, and C# locks are re-entrant,
            // so InitUserConfigHelper can take it again.
            if (s_xmlDoc == null)
            {
                InitUserConfigHelper();
            }
            // A linear scan of the root's direct children that returns the first match; comments
            // and other non-element nodes are skipped.
            foreach (XmlNode node in s_xmlDoc.DocumentElement.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element != null && element.Name == "string" && element.GetAttribute("name") == key)
                {
                    return element;
                }
            }
            return null;
        }
    }
}
