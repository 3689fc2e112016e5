/*
 * Holds the add-in's activation object and registration flag, and hands version and update-URL
 * requests to helper objects. The activation object is created on first access of Activation, so
 * AutoActivate and later callers share that one instance. IsRegistered reads false until the
 * activation flow sets it.
 */
using SymeLia.Common.Net;
using WebApi.Common;

namespace LANLAVAN.Net
{
    /// <summary>
    /// 插件运行环境：版本、激活对象和注册状态。
    /// </summary>
    public static partial class KEnvironment
    {
        private static IActivation s_activation;

        /// <summary>
        /// 是否已注册，只由激活流程（ActivationBase）设置
        /// </summary>
        public static bool IsRegistered { get; internal set; }

        public static IActivation Activation
        {
            get { return s_activation ?? (s_activation = new OnlineActivation()); }
        }

        /// <summary>
        /// 启动后自动激活（使用已保存的激活码）
        /// </summary>
        public static void AutoActivate()
        {
            Activation.DoActive(false);
        }

        public static string GetSymeLiaVersion()
        {
            return Update.GetDllVersion();
        }

        /// <summary>
        /// 打开服务器给出的升级下载地址
        /// </summary>
        public static bool OpenOnlineUpdateUrl()
        {
            return new OnlineUpdate().OpenUpdateUrl();
        }
    }
}
