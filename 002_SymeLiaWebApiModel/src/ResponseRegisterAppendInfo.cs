/*
 * Carries two flags about a registration: whether it is a community edition and whether it is the
 * first registration; both start false unless passed in.
 */
namespace SymeLia.WebApi.Model
{
    public class ResponseRegisterAppendInfo
    {
        public ResponseRegisterAppendInfo()
        {
            IsCommunityEdition = false;
            IsFirstRegister = false;
        }

        public ResponseRegisterAppendInfo(bool isCommunityEdition,bool isFirstRegister)
        {
            IsCommunityEdition = isCommunityEdition;
            IsFirstRegister = isFirstRegister;
        }

        /// <summary>
        /// 是否是社区版
        /// </summary>
        public bool IsCommunityEdition { get; set; }

        /// <summary>
        /// 是否是第一次注册
        /// </summary>
        public bool IsFirstRegister { get; set; }
    }
}
