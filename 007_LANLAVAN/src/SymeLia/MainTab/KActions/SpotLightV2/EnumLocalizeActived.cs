namespace SymeLia.MainTab.KActions.SpotLightV2
{
    /// <summary>
    /// Directives that the spotlight feature acts on; Unknown closes the overlay window outright.
    /// </summary>
    public enum EnumLocalizeActived
    {
        /// <summary>
        /// 未知指令（直接关闭隐聚光灯水印窗口）
        /// </summary>
        Unknown,
        /// <summary>
        /// 打开
        /// </summary>
        EHA_on,
        /// <summary>
        /// 关闭
        /// </summary>
        EHA_off,
        /// <summary>
        /// 启用光标追踪模式
        /// </summary>
        EHA_set,
        /// <summary>
        /// 调整不透明度
        /// </summary>
        EHA_Opacity,
        /// <summary>
        /// 设置渐变效果
        /// </summary>
        EHA_Fading,
        /// <summary>
        /// 修改颜色
        /// </summary>
        EHA_Color,
        /// <summary>
        /// 仅垂直方向聚光
        /// </summary>
        EHA_Spin,
        /// <summary>
        /// 恢复原始状态
        /// </summary>
        EHA_Reset,
        /// <summary>
        /// 退出
        /// </summary>
        EHA_quit,
        /// <summary>
        /// 卸载
        /// </summary>
        EHA_Uninstall
    }
}
