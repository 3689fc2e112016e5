/*
 * Looks up UI strings from WinForm.xml with the same name-attribute XPath that CommonHelper uses,
 * but with no cache and no write-back. A missing id yields a Chinese "element not found" message
 * that includes the id.
 */
using System.Xml;
using System.IO;

namespace LANLAVAN.Language
{
    public class WinFormHelper : LanguageBaseHelperInfo
    {
        static XmlDocument xmlDoc = new XmlDocument();
        static WinFormHelper()
        {
            SwitchLanguage();
        }

        public static bool SwitchLanguage()
        {
            string languageFile = Path.Combine(LanguageDir, "WinForm.xml");
            xmlDoc.Load(languageFile);

            return true;
        }

        public static string GetValue(string idName)
        {
            XmlNode node = xmlDoc.SelectSingleNode("//string[@name=" + "\"" + idName + "\"]");
            if (node == null)
            {
                // The id is embedded in a message rather than returned on its own, so a missing
                // key shows up plainly in the UI.
                return string.Format("未找到xml的元素, id = {0}", idName);
            }
            return node.InnerText;
        }
    }
}
