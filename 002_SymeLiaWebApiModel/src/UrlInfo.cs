namespace SymeLia.WebApi.Model
{
    public class UrlInfo
    {
        public static string Prot = "443";
        /// <summary>
        /// Static initializers run in textual order, so Prot must stay above UrlRoot, and UrlRoot
        /// above the endpoints. Changing Prot later rebuilds none of them.
        /// </summary>
        public static string UrlRoot = string.Format("https://service.example:{0}/api", Prot);
        

        public static string Register = string.Format("{0}/{1}", UrlRoot, "Register");
        public static string UnRegister = string.Format("{0}/{1}", UrlRoot, "UnRegister");
        public static string ClientVersion = string.Format("{0}/{1}", UrlRoot, "ClientVersion");
        public static string DymaicMenu = string.Format("{0}/{1}", UrlRoot, "DymaicMenu");
    }
}
