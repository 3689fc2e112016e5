/*
 * Builds the XML for a dynamic ribbon menu from data fetched from the server once per session.
 * InitDynamicMenu makes the request on its first call under a lock and remembers the result, or
 * null. On every call it renders that result, or an empty ResponseDymaicMenuInfo, in Excel or WPS
 * form depending on Connect.IsExcel.
 */
using System;
using log4net;
using Newtonsoft.Json;
using SymeLia.Common;
using SymeLia.WebApi.Model;
using WebApi.Common;

namespace LANLAVAN.Net
{
    /// <summary>
    /// 功能区“AppShare”动态菜单：向服务器（UrlInfo.DymaicMenu）取菜单按钮，取到后缓存；
    /// 服务器没有返回时给出空菜单。
    /// </summary>
    public static class EHOnlineResources
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private static readonly object s_lock = new object();
        private static ResponseDymaicMenuInfo s_menuInfo;
        private static bool s_requested;

        /// <summary>
        /// 返回动态菜单的 XML（&lt;menu&gt;）；第一次调用时向服务器请求（启动后的定时器先调用一次）
        /// </summary>
        public static string InitDynamicMenu()
        {
            lock (s_lock)
            {
                // 每次会话只请求一次：服务器没有返回时不在每次打开菜单时再等待
                if (!s_requested)
                {
                    s_menuInfo = RequestMenu();
                    s_requested = true;
                }
                ResponseDymaicMenuInfo menuInfo = s_menuInfo ?? new ResponseDymaicMenuInfo();
                return Connect.IsExcel() ? menuInfo.ToExcelXmlStringModel() : menuInfo.ToWpsXmlStringModel();
            }
        }

        private static ResponseDymaicMenuInfo RequestMenu()
        {
            try
            {
                // The request carries an empty CurrentClientDymaicMenuVersion and the machine id,
                // and is posted as JSON.
                var request = new RequestDymaicMenuInfo()
                {
                    CurrentClientDymaicMenuVersion = string.Empty,
                    MachineId = LocalMachineInfo.UserPCId
                };
                string httpResult = GetPostHttp.HttpPost(UrlInfo.DymaicMenu, JsonConvert.SerializeObject(request));
                // An empty reply gives null, which the caller renders as an empty menu.
                if (string.IsNullOrEmpty(httpResult))
                {
                    return null;
                }
                return JsonConvert.DeserializeObject<ResponseDymaicMenuInfo>(httpResult);
            }
            catch (Exception err)
            {
                // Network and JSON errors are logged and turned into null, so request failures do
                // not reach the ribbon callback.
                log.Error(err);
                return null;
            }
        }
    }
}
