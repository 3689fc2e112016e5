/*
 * A thin pass-through to LocalMachineInfo for the machine id and the connection check. Each call
 * reads the current value; nothing is cached here.
 */
using LANLAVAN.Net;

namespace LANLAVAN.Melretro.EncryptionDecryption
{
    /// <summary>
    /// 本机信息：机器码与联网状态，取自 LocalMachineInfo。
    /// </summary>
    public static class LocalMachine
    {
        public static string UserPCId()
        {
            return LocalMachineInfo.UserPCId;
        }

        public static bool IsConnected()
        {
            return LocalMachineInfo.IsConnected();
        }
    }
}
