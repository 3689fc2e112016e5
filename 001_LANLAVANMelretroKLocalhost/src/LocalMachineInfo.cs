/*
 * Builds a per-machine identifier by reading the CPU ProcessorId, BIOS serial number and a fixed
 * disk's volume serial number through WMI, interleaving their characters and hashing the result
 * with MD5 into an uppercase hex string. UserPCId is the entry point: it computes the value once
 * and caches it in szUserPCId, so later calls skip the queries. If connecting or any WMI query
 * throws, the file passed to UserPCId is run as a child process, and its output lines supply the
 * three values instead. Any value still empty is then replaced by a fixed default, so hashing
 * always has input. The three readers overwrite the same static query fields in turn, and they are
 * reached only from inside the lock in UserPCId.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Runtime.CompilerServices;
using log4net;
using System.Security.Cryptography;
using System.Management;
using Microsoft.VisualBasic;

namespace LANLAVAN.Melretro.KLocalhost
{
    public class LocalMachineInfo
    {
        private static readonly ILog log = LogManager.GetLogger
                                             (MethodBase.GetCurrentMethod().DeclaringType);

        //存储UserPCId值
        private static string szUserPCId = string.Empty;
        /// <summary>
        /// Guards the one-time computation of szUserPCId.
        /// </summary>
        private static Object objLock = new Object();

        static ObjectQuery oQuery;
        static ManagementObjectSearcher oSearcher;
        static ManagementObjectCollection oReturnCollection;

        /// <summary>
        /// Local WMI namespace that all three readers query; GetPcSysSerialNunber connects it
        /// before the first query.
        /// </summary>
        static ManagementScope managementScope = new ManagementScope("\\\\.\\root\\CIMV2");

        [System.Runtime.InteropServices.DllImport("wininet.dll")]
        public extern static bool InternetGetConnectedState(out int connectionDescription, int reservedValue);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string UserPCId(string filename)
        {
            // Double-checked locking: the outer test skips the lock once the ID is cached, and the
            // inner test stops a thread that waited on the lock from computing it again.
            if (string.IsNullOrEmpty(szUserPCId))
            {
                lock (objLock)
                {
                    if (string.IsNullOrEmpty(szUserPCId))
                    {
                        // The filename is used only on the fallback path, when WMI fails.
                        GetPcSysSerialNunber(filename);
                    }
                }
            }

            return szUserPCId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetPcSysSerialNunber(string o)
        {
            string mobSN = "";
            string mboSN = "";
            string hhdSN = "";

            try
            {
                managementScope.Connect();

                //获取CPU序列号
                mobSN = GetCPUSerialNum();
                // If the board query throws, the CPU value already read is kept, and the fallback
                // below overwrites it only when the helper returns at least three lines.
                mboSN = GetMOBoardSerialNum();
                hhdSN = GetHardDiskSerialNum();
            }
            catch (Exception ex)
            {

                log.Info(ex);
                // The helper's output order is CPU, disk, board. Empty lines are dropped, so a
                // blank line shifts the later values up.
                var output = ProcessCall(o, "CB6AE469-C147-470E-A42E-B2CF8EFAF3C2");
                string[] list = output.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                if (list.Length >= 3)
                {
                    mobSN = list[0];//cpu
                    hhdSN = list[1];//disk
                    mboSN = list[2];//board
                }
            }
            finally
            {
                // Runs on both the success and the failure path, so every later step sees three
                // non-empty strings.
                if (string.IsNullOrEmpty(mobSN)) { mobSN = "11M844U1BWZ1VGW"; }
                if (string.IsNullOrEmpty(hhdSN)) { hhdSN = "CN240GT170B144"; }
                if (string.IsNullOrEmpty(mboSN)) { mboSN = "SVFN3PDT78L9DZZA001K"; }
            }

            try
            {

                //2018年11月27日, 这里我们对SerialNumber进行处理,取前中后的char
                int mLength = mobSN.Length;
                int mbLength = mboSN.Length;
                int hhLength = hhdSN.Length;
                GetUserPcId(mobSN, mboSN, hhdSN, mLength, mbLength, hhLength);
            }
            catch (Exception ex)
            {
                // If hashing fails, szUserPCId stays empty, and the next UserPCId call repeats the
                // whole lookup.
                log.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ProcessCall(string filename, string args)
        {
            string cmdoutput = "";
            using (Process processes = new Process())
            {
                try
                {
                    processes.StartInfo.FileName = filename;
                    processes.StartInfo.Arguments = args;
                    processes.StartInfo.UseShellExecute = false;
                    processes.StartInfo.RedirectStandardOutput = true;
                    processes.StartInfo.RedirectStandardInput = true;
                    processes.StartInfo.RedirectStandardError = true;

                    processes.Start();
                    // Waits at most 10 seconds. If the process is still running, reading ExitCode
                    // throws InvalidOperationException, which is caught below, and an empty string
                    // is returned.
                    processes.WaitForExit(10000);

                    // On a nonzero exit, the stderr text with its newlines removed is kept in
                    // cmdoutput and also thrown. The catch only prints it, so that single-line
                    // text is returned, and the caller's three-line check then ignores it.
                    if (processes.ExitCode != 0)
                    {
                        cmdoutput = processes.StandardError.ReadToEnd();
                        cmdoutput = cmdoutput.ToString().Replace(Environment.NewLine, string.Empty);
                        cmdoutput = cmdoutput.ToString().Replace("\r\n", string.Empty);
                        throw new Exception(cmdoutput.ToString());
                    }

                    cmdoutput = processes.StandardOutput.ReadToEnd();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
            return cmdoutput;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetUserPcId(string mobSN, string mboSN, string hhdSN, int mLength, int mbLength, int hhLength)
        {
            int i = 0;
            // Strings.Mid is 1-based and returns an empty string past the end. For example, "ABC",
            // "12" and "xyz9" give a maximum length of 4 and produce "A1x" + "B2y" + "Cz" + "9" =
            // "A1xB2yCz9".
            int iMaxLength = Math.Max(hhLength, Math.Max(mLength, mbLength));
            string szSerialNumber = string.Empty;
            for (i = 1; i <= iMaxLength; i++)
            {
                //check if the this time the i has exceed the length of the string, if yes,
                //then, no harm, just use empty string.
                szSerialNumber += Strings.Mid(mobSN, i, 1) + Strings.Mid(mboSN, i, 1) + Strings.Mid(hhdSN, i, 1);
            }
            string md5s = GetMd5Str(szSerialNumber);
            szUserPCId = md5s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetHardDiskSerialNum()
        {
            string s = "CN240GT170B144";
            // MediaType 12 selects fixed hard disks. Only the first match is used.
            oQuery = new ObjectQuery("SELECT DeviceID,VolumeSerialNumber FROM Win32_LogicalDisk WHERE MediaType=12");
            oSearcher = new ManagementObjectSearcher(managementScope, oQuery);  //用于查询一些如系统信息的管理对象
            oReturnCollection = oSearcher.Get();                //WMI查询结果的集合，集合中的每一个都是一个如系统信息的管理对象

            // With no results, the default is kept. A null property makes ToString throw, which is
            // logged, and s keeps its default.
            foreach (ManagementObject oReturn in oReturnCollection)
            {
                try
                {

                    s = oReturn["VolumeSerialNumber"].ToString();
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }

                break;
            }
            // Replaces an empty serial number reported by WMI.
            if (string.IsNullOrEmpty(s))
            {
                s = "CN240GT170B144";
            }
            return s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetMOBoardSerialNum()
        {
            string s = "SVFN3PDT78L9DZZA001K";
            oQuery = new ObjectQuery("SELECT * FROM Win32_BIOS");
            oSearcher = new ManagementObjectSearcher(managementScope, oQuery); //用于查询一些如系统信息的管理对象
            oReturnCollection = oSearcher.Get();                //WMI查询结果的集合，集合中的每一个都是一个如系统信息的管理对象
            foreach (ManagementObject oReturn in oReturnCollection)
            {
                try
                {
                    // BIOS values often come back blank or as placeholder text. Blank values are
                    // replaced below, but placeholder text is hashed as is.
                    s = oReturn["SerialNumber"].ToString();
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }

                break;
            }
            if (string.IsNullOrEmpty(s))
            {
                s = "SVFN3PDT78L9DZZA001K";
            }
            return s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetCPUSerialNum()
        {
            string s = "11M844U1BWZ1VGW";

            oQuery = new ObjectQuery("SELECT ProcessorId FROM Win32_Processor");
            oSearcher = new ManagementObjectSearcher(managementScope, oQuery); //用于查询一些如系统信息的管理对象
            oReturnCollection = oSearcher.Get();                //WMI查询结果的集合，集合中的每一个都是一个如系统信息的管理对象
            foreach (ManagementObject oReturn in oReturnCollection)
            {
                try
                {
                    // As with the other readers, only the first processor returned is used.
                    s = oReturn["ProcessorId"].ToString();
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }

                break;
            }
            if (string.IsNullOrEmpty(s))
            {
                s = "11M844U1BWZ1VGW";
            }
            return s;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetMd5Str(string str)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            // Encoding.Default depends on the runtime and the system code page, so non-ASCII
            // serial characters may hash differently on other machines.
            byte[] reStr = md5.ComputeHash(Encoding.Default.GetBytes(str));
            // BitConverter yields pairs such as "9F-0A-…". Removing the dashes leaves 32 uppercase
            // hex characters.
            string pwd = BitConverter.ToString(reStr);
            pwd = pwd.Replace("-", "");
            return pwd;
        }
    }
}
