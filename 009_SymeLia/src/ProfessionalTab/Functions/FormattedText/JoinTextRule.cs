/*
 * Holds the start and end placeholder markers, read from an XML file located under the DLL's
 * folder, and turns them into a regex and into Excel ranges. The static constructor loads the file
 * once, and ReInit can reload it. All other members rely on StartString and EndString having been
 * set by it.
 */
using SymeLia.Common;
using SymeLia.Common.KAssemblyInfo;
using SymeLia.Common.KExtensions;

using System;
using System.Linq;
using System.Xml;
using Excel = Microsoft.Office.Interop.Excel;

namespace SymeLia.ProfessionalTab.Functions.FormattedText
{
    public class JoinTextRule
    {
        private static string s_config_file;
        static JoinTextRule()
        {
            s_config_file = System.IO.Path.Combine("Functions", "FormattedText", "FormattedTextRule.xml");
            ReInit();
        }
        public static string StartString { get; set; }
        public static string EndString { get; set; }
        /// <summary>
        /// A marker equal to one of these strings is backslash-escaped before it goes into the
        /// pattern.
        /// </summary>
        public static string[] Regular_expressions_escape_characters = new string[]{ @"\", "[", "]", "(", ")", "{", "}","|","?", "+", "*", ".",@"/" };

        public static bool ReInit()
        {
            string targetFile1 = System.IO.Path.Combine(KDllHelper.GetDllPath(), s_config_file);
            var xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.Load(targetFile1);

            XmlNodeList xnlist = xmldoc.SelectNodes("/config/mark");
            // If there are several mark elements, the start and end attributes of the last one
            // win.
            foreach (XmlElement element in xnlist)
            {
                StartString = element.Attributes["start"].Value;
                EndString = element.Attributes["end"].Value;
            }
            return true;
        }
        public static string GetPattern()
        {
            string start_string = Regular_expressions_escape_characters.Contains(StartString)  ? @"\" + StartString : StartString;
            string end_string = Regular_expressions_escape_characters.Contains(EndString) ? @"\" + EndString : EndString;
            // With markers [ and ] the result is \[[^\[\]]+\]: a start marker, one or more
            // characters that are neither marker, then an end marker. Placeholders therefore
            // cannot be empty or nested.
            return string.Format(@"{0}[^{0}{1}]+{1}", start_string, end_string);
        }

        public static Excel.Range GetRange4A1(string address)
        {
            int sLen = StartString.Length;
            int eLen = EndString.Length;
            // Strips the markers from the matched text, leaving the address between them, such as
            // A1 from [A1].
            string cellAddress = address.Substring(sLen, address.Length - sLen - eLen);
            Excel.Range range = Connect.ExcelApp.Range[cellAddress];
            return range;
        }
        public static Excel.Range GetRange4ColumnAndRow(string address,int rowIndex)
        {
            int sLen = StartString.Length;
            int eLen = EndString.Length;
            string cellAddress = address.Substring(sLen, address.Length - sLen - eLen);
            // The inner text is treated as a column and the row number is appended, so [B] with
            // rowIndex 5 reads B5 through the application's Range, that is, on the active sheet.
            Excel.Range range = Connect.ExcelApp.Range[cellAddress+rowIndex.ToString()];
            return range;
        }

    }
}
