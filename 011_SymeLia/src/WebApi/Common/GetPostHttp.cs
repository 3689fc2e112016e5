/*
 * Sends synchronous HTTP requests with HttpWebRequest and returns the response body as text. Both
 * public methods build a request with a 10-second timeout and share ReadResponse. Any exception,
 * including the WebException raised for a non-success status, is logged and turned into an empty
 * string, which callers cannot tell apart from an empty body.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using log4net;

namespace WebApi.Common
{
    /// <summary>
    /// HTTP GET/POST 帮助类。请求失败时记录日志并返回空字符串，调用方据此判断没有结果。
    /// </summary>
    public static class GetPostHttp
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Used as HttpWebRequest.Timeout, which covers both GetRequestStream and GetResponse.
        /// </summary>
        private const int TimeoutMilliseconds = 10000;

        /// <summary>
        /// GET 请求，param 不为空时作为查询字符串附加在 url 后。
        /// </summary>
        public static string HttpGetString(string url, string param)
        {
            try
            {
                // param is appended after "?" unencoded, so it must already be a URL-encoded query
                // string such as a=1&b=2.
                string fullUrl = string.IsNullOrEmpty(param) ? url : url + "?" + param;
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(fullUrl);
                request.Method = "GET";
                request.Timeout = TimeoutMilliseconds;
                return ReadResponse(request);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// POST 请求，内容为 JSON 字符串。
        /// </summary>
        public static string HttpPost(string url, string jsonContent)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "application/json;charset=UTF-8";
                request.Timeout = TimeoutMilliseconds;
                // A null body is sent as zero bytes; ContentLength has to be set before the
                // request stream is opened.
                byte[] data = Encoding.UTF8.GetBytes(jsonContent ?? string.Empty);
                request.ContentLength = data.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
                return ReadResponse(request);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return string.Empty;
            }
        }

        private static string ReadResponse(HttpWebRequest request)
        {
            // The body is decoded as UTF-8 whatever charset the server declares.
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
