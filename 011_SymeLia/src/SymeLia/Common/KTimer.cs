namespace SymeLia.Common
{
    /// <summary>
    /// 插件启动后的一次性定时器：自动激活、动态菜单更新。由 ComConnectBase 创建、停止。
    /// </summary>
    public static class KTimer
    {
        /// <summary>
        /// 自动激活定时器
        /// </summary>
        public static System.Timers.Timer ActiveTimer { get; set; }

        /// <summary>
        /// 动态菜单更新定时器
        /// </summary>
        public static System.Timers.Timer UpdateDymaicMeun { get; set; }
    }
}
