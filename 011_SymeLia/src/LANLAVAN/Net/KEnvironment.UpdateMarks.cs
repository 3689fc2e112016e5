using SymeLia.Common.Update;

namespace LANLAVAN.Net
{
    /// <summary>
    /// 启动时的注册状态和升级、关闭设置的标记名（值由 UpdateManager 读写）。
    /// </summary>
    public static partial class KEnvironment
    {
        /// <summary>
        /// 升级程序发现新版本时写 "true"，功能区的“检查更新”按钮随之显示提示图标
        /// </summary>
        public const string UpdateShowUpdateTipsIconMark = "UpdateShowUpdateTipsIconMark";

        /// <summary>
        /// 升级程序发现必须升级时写 "true"
        /// </summary>
        public const string IsForceUpdateMark = "IsForceUpdateMark";

        /// <summary>
        /// 为 "True" 时宿主关闭后延时结束宿主进程（全局设置）
        /// </summary>
        public const string IsDelayedKillExcel = "IsDelayedKillExcel";

        /// <summary>
        /// 启动时的注册状态：未注册，直到激活流程（AutoActivate 或手动激活）从激活服务器得到有效结果
        /// </summary>
        public static void InitRegister()
        {
            IsRegistered = false;
        }

        public static bool UpdateShowUpdateTipsIcon()
        {
            return bool.TrueString.Equals(UpdateManager.Read(UpdateShowUpdateTipsIconMark), System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
