/*
 * Bundles what a client sends to register: machine, Excel and client versions, Office language and
 * process, add-in names, LinceseCode and timestamps.
 */
namespace SymeLia.WebApi.Model
{
    public class RequestRegisterInfo
    {
        public string MachineId { get; set; }
        
        /// <summary>
        /// Excel版本号
        /// </summary>
        public string ExcelVersion { get; set; }

        /// <summary>
        /// 插件版本号
        /// </summary>
        public string ClientVersion { get; set; }

       /// <summary>
       /// Excel的语言代码
       /// </summary>
        public string OfficeLanguagId { get; set; }

        /// <summary>
        /// Excel进程名
        /// </summary>
        public string OfficeProcessName { get; set; }

        public string AddinNames { get; set; }
        /// <summary>
        /// ActiveDatetime, IP and DatetimeSN are kept as strings, so any parsing or checking
        /// happens wherever the object is consumed.
        /// </summary>
        public string ActiveDatetime { get; set; }
        public string IP { get; set; }

        public string LinceseCode { get; set; }
        public string DatetimeSN { get; set; }
    }
}
