/*
 * Stores a list of strings as a text file under the folder from
 * LanguageBaseHelperInfo.GetWinConfig() and reads it back, one entry per line, so Load after Save
 * returns the entries as long as none contains a line break.
 */
using LANLAVAN.Language;
using System.Collections.Generic;
using System.IO;

namespace SymeLia.Common.CustomConfig
{
    /// <summary>
    /// 自定义的配置管理
    /// </summary>
    public class CustomConfigManger
    {
        /// <summary>
        /// 保存
        /// </summary>
        public static void Save(string fileName, List<string> contentList)
        {

            // Passing false replaces any existing file rather than appending to it.
            using (StreamWriter sw = new StreamWriter(Path.Combine(LanguageBaseHelperInfo.GetWinConfig(), fileName), false))
            {
                foreach (var content in contentList)
                {
                    sw.WriteLine(content);
                }

            }
        }
        /// <summary>
        /// 加载
        /// </summary>
        public static List<string> Load(string fileName)
        {
            string fileNamePath = Path.Combine(LanguageBaseHelperInfo.GetWinConfig(), fileName);
            // A missing file returns an empty list, just as an empty file does.
            if (!File.Exists(fileNamePath))
            {
                return new List<string>();
            }

            List<string> resultList = new List<string>();


            using (StreamReader sr = new StreamReader(fileNamePath))
            {
                // The final newline written by WriteLine does not add an extra empty entry.
                while (!sr.EndOfStream)
                {
                    resultList.Add(sr.ReadLine());
                }
            }

            return resultList;
        }
    }
}
