/*
 * Looks up a word through the iciba JSON endpoint and returns the raw response text; GetJsonData
 * builds the URL and GetData performs the blocking download.
 */
using System;
using System.Net;

namespace SymeLia.ProfessionalTab.Group
{
    public class KTranslate

    {
        /// <summary>
        /// Template whose {0} receives the escaped search word.
        /// </summary>
        static string url = "https://www.iciba.com/_next/data/Nt7IrrEbCwNqlVcTA905_/word.json?w={0}";

        public string GetJsonData(string key)
        {
            // 对中文进行URL编码
            string encodedKey = Uri.EscapeDataString(key);
            // 构建带编码后的URL
            string url = string.Format(KTranslate.url, encodedKey); ;

            // For example, key "a b" becomes "a%20b" in the query; WebException from
            // DownloadString is not caught here.
            string result = GetData(url);
            Console.WriteLine(result);
            return result;
        }

        /// <summary>
        /// 调用url
        /// </summary>
        private string GetData(string url)
        {
            // 创建一个 WebClient 实例
            using (WebClient client = new WebClient())
            {
                // 下载并读取网页内容
                string content = client.DownloadString(url);
                return content; // 返回读取到的网页内容
            }
        }
    }
}
