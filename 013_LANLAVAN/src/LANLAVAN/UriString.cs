/*
 * Holds address strings as static fields, each filled during type initialization by passing a
 * fixed number to Protection.StringDecoder.Decode.
 */
namespace LANLAVAN
{
    /// <summary>
    /// The fields are public and not readonly, so any caller can replace a value after it is
    /// decoded.
    /// </summary>
    public class UriString
    {
        /// <summary>
        /// api接口
        /// </summary>

        public static string FeedbackAdvice = Protection.StringDecoder.Decode(4310);

        /// <summary>
        /// 当前服务器帮助的中心url
        /// </summary>
        public static string HelpRootAddress = Protection.StringDecoder.Decode(37072);

        /// <summary>
        /// 协议文章接口
        /// </summary>
        public static string Agreements = Protection.StringDecoder.Decode(37142);

        public static string DevTerm = Protection.StringDecoder.Decode(37212);

        public static string Thank = Protection.StringDecoder.Decode(37276);
    }
}
