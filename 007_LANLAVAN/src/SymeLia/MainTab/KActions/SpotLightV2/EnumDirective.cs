namespace SymeLia.MainTab.KActions.SpotLightV2
{
    /// <summary>
    /// 聚光灯控制指令
    /// </summary>
    public enum EnumDirective
    {
        /// <summary>
        /// 立即结束
        /// </summary>
        EDUnload = -1,
        /// <summary>
        /// 立即隐藏
        /// </summary>
        EDHide = 0,
        /// <summary>
        /// 等待用户鼠标点击聚光灯
        /// </summary>
        EDWait,
        /// <summary>
        /// 显示聚光灯
        /// </summary>
        EDShow
    }
}
