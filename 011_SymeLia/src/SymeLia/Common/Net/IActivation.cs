using SymeLia.WebApi.Model;

namespace SymeLia.Common.Net
{
    /// <summary>
    /// Covers activation and saving license and update information.
    /// </summary>
    public interface IActivation
    {
        /// <summary>
        /// 执行激活
        /// </summary>
        /// <returns></returns>
        bool DoActive(bool manual = false);

        /// <summary>
        /// 是否显示激活提示图标
        /// </summary>
        bool ShowActivationTipsIcon { get; set; }

        /// <summary>
        /// 保存下次自动升级时间和最后免费激活时间
        /// </summary>
        /// <returns></returns>
        bool SaveNextUpdateDateAndLastActiveDate(ResponseRegisterInfo responseRegisterInfo);

        /// <summary>
        /// 保存授权信息
        /// </summary>
        /// <param name="responseRegisterInfo"></param>
        /// <param name="isOfflineActivate">是否在线激活之外的方式，如离线激活</param>
        /// <returns></returns>
        bool SaveAuthInfo(ResponseRegisterInfo responseRegisterInfo, bool isOfflineActivate);
    }
}
