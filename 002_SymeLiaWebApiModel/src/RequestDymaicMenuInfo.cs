/*
 * Carries the client's current dynamic menu version together with its MachineId.
 */
namespace SymeLia.WebApi.Model
{
    public class RequestDymaicMenuInfo
    {
        public string CurrentClientDymaicMenuVersion { get; set; }
        public string MachineId { get; set; }
    }
}
