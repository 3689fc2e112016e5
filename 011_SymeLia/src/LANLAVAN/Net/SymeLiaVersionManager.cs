/*
 * Combines the version info the server reports with the local client version, then decides whether
 * activation is allowed and whether to prompt for an update. GetVersionInfo builds the
 * SymeLiaVersion that CanActivate and IsPrompt read. Both checks compare only the third
 * dot-separated part of each version as an integer.
 */
using System;
using System.Linq;

namespace LANLAVAN.Net
{
    public class SymeLiaVersionManager
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Fallback minimum for when the server reports a single version with no separator.
        /// </summary>
        private static string MIN_VERSION = "2.4.138.2024";
        public static SymeLiaVersion GetVersionInfo()
        {
            var response = UploadActiveLogic.GetClientVersionInfo();
            var clientVersion = response.ClientVersion;
            var version = KEnvironment.GetSymeLiaVersion();
            // With no server value only ClientVersion is set, so CanActivate returns true and
            // IsPrompt returns false.
            if (string.IsNullOrEmpty(clientVersion))
            {
                return new SymeLiaVersion()
                {
                    ClientVersion = version,
                };
            }
            else
            {
                // A value such as "2.4.100.2024|2.4.150.2024" gives min 2.4.100.2024 and current
                // 2.4.150.2024; any parts after the second are ignored.
                if (clientVersion.Contains("|"))
                {
                    string[] serverArry = clientVersion.Split('|');
                    return new SymeLiaVersion()
                    {
                        ServerMinVersion = serverArry[0],
                        ServerCurrentVersion = serverArry[1],
                        ClientVersion = version
                    };
                }
                else
                {
                    return new SymeLiaVersion()
                    {
                        ServerMinVersion = MIN_VERSION,
                        ServerCurrentVersion = clientVersion,
                        ClientVersion = version
                    };
                }
            }
        }

        public static bool CanActivate(SymeLiaVersion info)
        {
            if (string.IsNullOrEmpty(info.ServerCurrentVersion))
            {
                return true;
            }

            // For client 2.4.140.2024 against min 2.4.138.2024 this compares 140 with 138, so
            // activation is allowed. There is no try here, so a short or non-numeric version
            // string throws to the caller.
            var clientLaterVersion = Convert.ToInt32(info.ClientVersion.Split('.')[2]);
            var serverLaterVersion = Convert.ToInt32(info.ServerMinVersion.Split('.')[2]);
            return clientLaterVersion >= serverLaterVersion;
        }


        public static bool IsPrompt(SymeLiaVersion info)
        {
            if (string.IsNullOrEmpty(info.ServerCurrentVersion) || string.IsNullOrEmpty(info.ServerMinVersion))
            {
                return false;
            }
            try
            {
                var clientLaterVersion = Convert.ToInt32(info.ClientVersion.Split('.')[2]);
                var serverLaterVersion = Convert.ToInt32(info.ServerCurrentVersion.Split('.')[2]);
                var serverMinLaterVersion = Convert.ToInt32(info.ServerMinVersion.Split('.')[2]);

                // With min 138 and current 150, a client at 140 is prompted, and a client at 150
                // or above is not.
                return clientLaterVersion >= serverMinLaterVersion && clientLaterVersion < serverLaterVersion;
            }
            catch (Exception ex)
            {
                log.WarnFormat("ServerCurrentVersion: {0}", info.ServerCurrentVersion);
                log.WarnFormat("ServerMinVersion: {0}", info.ServerMinVersion);
                log.Error(ex);
                return false;
            }
        }
    }


    public class SymeLiaVersion
    {
        /// <summary>
        /// 服务器支持的最低版本
        /// </summary>
        public string ServerMinVersion { get; set; }
        /// <summary>
        /// 服务器最新版本
        /// </summary>
        public string ServerCurrentVersion { get; set; }
        /// <summary>
        /// 客户端版本
        /// </summary>
        public string ClientVersion { get; set; }
    }
}
