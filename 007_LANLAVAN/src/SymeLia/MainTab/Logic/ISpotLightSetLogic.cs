namespace SymeLia.MainTab.Logic
{
    /// <summary>
    /// 聚光灯实现类的通用借口
    /// </summary>
    public interface ISpotLightSetLogic
    {
        /// <summary>
        /// 激活聚光灯
        /// </summary>
        bool StartLighten();
        /// <summary>
        /// 关闭聚光灯
        /// </summary>
        void CloseLighten();
    }
}
