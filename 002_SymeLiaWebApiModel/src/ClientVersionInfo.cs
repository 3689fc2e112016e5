/*
 * Carries a client version string, an update URL and the IsForceUdpate flag.
 */
namespace SymeLia.WebApi.Model
{
    public class ClientVersionInfo
    {
        public string ClientVersion { get; set; }
        public string UpdateUrl { get; set; }
        public bool IsForceUdpate { get; set; }
    }
}
