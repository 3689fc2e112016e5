using LANLAVAN.Language;
using LANLAVAN.Melretro.EncryptionDecryption;

namespace SymeLia.Update
{
    /// <summary>
    /// 用户配置（UserConfigHelper）中升级程序使用的键名
    /// </summary>
    public static class AuthInfoKeyConstant
    {
        /// <summary>
        /// 下次自动检查更新的日期（以本机机器码为密钥 DES 加密）
        /// </summary>
        public const string nextUpdateDate = "nextUpdateDate";
    }

    /// <summary>
    /// 读取用户配置中加密保存的值
    /// </summary>
    public static class AuthInfo
    {
        /// <summary>
        /// 取配置值并以本机机器码为密钥解密；不是本机加密的值时抛出异常
        /// </summary>
        public static string DecryptDES4Config(string key)
        {
            return DESHeper.DecryptDES(UserConfigHelper.GetValue(key), LocalMachine.UserPCId());
        }
    }
}
