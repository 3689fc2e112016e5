using System.Configuration;

namespace SymeLia.WebApi.Model
{
    public class UrlInfo
    {
        public static string Prot = "443";
        /// <summary>
        /// Static initializers run in textual order, so Prot must stay above UrlRoot, and UrlRoot
        /// above the endpoints. Changing Prot later rebuilds none of them. The root is the UrlRoot setting of
        /// SymeLia.WebApi.Model.dll.config beside this assembly, else the product's own address.
        /// </summary>
        public static string UrlRoot = ConfigurationManager.OpenExeConfiguration(typeof(UrlInfo).Assembly.Location).AppSettings.Settings["UrlRoot"]?.Value
            ?? string.Format("https://service.example:{0}/api", Prot);
        

        public static string Register = string.Format("{0}/{1}", UrlRoot, "Register");
        public static string UnRegister = string.Format("{0}/{1}", UrlRoot, "UnRegister");
        public static string ClientVersion = string.Format("{0}/{1}", UrlRoot, "ClientVersion");
        public static string DymaicMenu = string.Format("{0}/{1}", UrlRoot, "DymaicMenu");
    }
}
