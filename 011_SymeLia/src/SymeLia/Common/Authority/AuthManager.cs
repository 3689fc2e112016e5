/*
 * Gates usage-limited functions. Each GetAuthInfo call returns a new AuthInfo whose registration
 * snapshot stays false until Update copies KEnvironment.IsRegistered. IsLimitUseFunction then
 * allows the call when the user is registered or usage is within the limit; otherwise it shows msg
 * and refuses.
 */
using LANLAVAN.Melretro.KLocalhost;
using LANLAVAN.Net;

namespace SymeLia.Common.Authority
{
    /// <summary>
    /// 功能的使用权限：商业版（已激活）不限，社区版有数量上限
    /// </summary>
    public interface IAuthInfo
    {
        /// <summary>重新读取激活状态</summary>
        void Update();

        /// <summary>
        /// 社区版用户的用量 currentValue 超过 limitCount 时提示 msg 并返回 false；商业版总是 true
        /// </summary>
        bool IsLimitUseFunction(int limitCount, int currentValue, string msg);
    }

    public static class AuthManager
    {
        public static IAuthInfo GetAuthInfo()
        {
            return new AuthInfo();
        }

        private class AuthInfo : IAuthInfo
        {
            private bool m_isRegistered;

            public void Update()
            {
                // 激活状态只由激活流程设置
                m_isRegistered = KEnvironment.IsRegistered;
            }

            public bool IsLimitUseFunction(int limitCount, int currentValue, string msg)
            {
                // The limit is inclusive: with limitCount 10, currentValue 10 passes, while 11
                // shows the message and returns false.
                if (m_isRegistered || currentValue <= limitCount)
                {
                    return true;
                }
                MessageBoxExt.Show(msg);
                return false;
            }
        }
    }
}
