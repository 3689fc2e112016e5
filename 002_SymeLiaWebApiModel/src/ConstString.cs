/*
 * Holds user-facing Chinese error messages for checking registration request fields, with one
 * general and one length message per field, named to match the error properties of
 * ResponseRegisterInfo.
 */
namespace SymeLia.WebApi.Model
{
    public static class ConstString
    {
        /// <summary>
        /// These are public static fields without readonly, so any code can reassign the text at
        /// run time.
        /// </summary>
        public static string MachineId_Error = "机器硬件序列号出错！（可能是恶意数据）";
        public static string MachineId_Error_Length = "机器硬件序列号长度出错！（可能是恶意数据）";

        public static string ClientVersion_Error = "客户端版本号出错！（可能是恶意数据）";
        public static string ClientVersion_Error_Length = "客户端版本号长度出错！（可能是恶意数据）";

        public static string OfficeLanguagId_Error = "Office版本号出错！（可能是恶意数据）";
        public static string OfficeLanguagId_Error_Length = "Office版本号长度出错！（可能是恶意数据）";

        public static string OfficeProcessName_Error = "Office进程名不合法出错！（可能是恶意数据）";
        public static string OfficeProcessName_Error_Length = "Office版本号长度出错！（可能是恶意数据）";

        public static string AddinNames_Error = "插件名称出错！（可能是恶意数据）";
        public static string AddinNames_Error_Length = "插件名称长度出错！（可能是恶意数据）";

        /// <summary>
        /// Only the LinceseCode messages ask the user to enter the value again; the others flag the
        /// input as possibly malicious or forged.
        /// </summary>
        public static string LinceseCode_Error = "激活码错误！（请重新输入）";
        public static string LinceseCode_Error_Length = "激活码长度错误！（请重新输入）";

        public static string DatetimeSN_Error = "时间戳不合法！（可能是伪造数据！）";
        public static string DatetimeSN_Error_Lennth = "时间戳长度错误！（可能是伪造数据）";
    }
}
