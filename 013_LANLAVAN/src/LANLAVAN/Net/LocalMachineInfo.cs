/*
 * Gathers facts about the local Excel host for registration: network state, the loaded add-ins,
 * and a machine id built from hardware serial numbers. The id is computed lazily on the first read
 * of UserPCId, where GenerateUserPCId queries WMI for BIOS, disk and CPU serials, interleaves them
 * and stores their MD5 hex digest through the setter. If generation fails the error is logged and
 * the cache stays empty, so the next read tries again.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using log4net;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;

namespace LANLAVAN.Net
{
    public class LocalMachineInfo
    {
        private static ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        [System.Runtime.InteropServices.DllImport("wininet.dll")]
        private static extern bool InternetGetConnectedState(out int flag, int dwReserved);
         

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static  bool IsConnected()
        {
            int flag;
            try
            {
                // The connection flags written to flag are not used; only the boolean result is
                // returned.
                return InternetGetConnectedState(out flag, 0);
            }
            catch (DllNotFoundException)
            {
                // wininet.dll exists only on Windows; elsewhere ask the network interfaces.
                return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
            }
        }

        /// <summary>
        /// Cache for the machine id; empty means not yet generated or the last generation failed.
        /// </summary>
        static string _UserPCId = string.Empty;
        readonly static object _lock = new object();

        /// <summary>
        /// 线程安全
        /// </summary>
        public static string UserPCId
        {
            get
            {
                // Double-checked lock: the outer test skips locking once an id exists, and the
                // inner test stops a thread that waited on the lock from generating the id a
                // second time.
                if (string.IsNullOrEmpty(_UserPCId))
                {
                    lock (_lock)
                    {
                        if (string.IsNullOrEmpty(_UserPCId))
                        {
                            GenerateUserPCId();
                        }
                    }
                }
                return _UserPCId;
            }
            set
            {
                _UserPCId = value;
            }

        }


        /// <summary>
        /// Returns loaded COM add-in descriptions, skipping those that start with a fixed prefix or
        /// with that prefix after an asterisk, then installed Excel add-in names, all joined with
        /// '|'; with none found the result is an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetAddinNames()
        {
            List<string> addinNames = new List<string>();
            foreach (Microsoft.Office.Core.COMAddIn addIn in Connect.ExcelApp.COMAddIns)
            {
                if (addIn.Connect)//加载
                {
                    if (!addIn.Description.StartsWith("Ehlvy"))
                    {
                        if (!addIn.Description.StartsWith("*Ehlvy"))
                        {
                            addinNames.Add(addIn.Description);
                        }
                    }
                }
            }
            // Only the Excel add-in loop is guarded: if it throws, the error is logged and the
            // names gathered so far are still returned.
            try
            {
                foreach (Microsoft.Office.Interop.Excel.AddIn addIn in Connect.ExcelApp.AddIns)
                {
                    if (addIn.Installed)
                        addinNames.Add(addIn.Name);
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }


            return String.Join("|", addinNames);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GenerateUserPCId()
        {
            try
            {
                ManagementScope scope = new ManagementScope("\\\\.\\root\\CIMV2");
                scope.Connect();
                string biosSN = string.Empty;
                ObjectQuery query = new ObjectQuery("SELECT * FROM Win32_BIOS");
                ManagementObjectSearcher search = new ManagementObjectSearcher(scope, query);
                ManagementObjectCollection oReturnCollection = search.Get();
                // Only the first BIOS entry is read; a null SerialNumber makes ToString throw,
                // which lands in the outer catch.
                foreach (ManagementObject oReturn in oReturnCollection)
                {
                    biosSN = oReturn["SerialNumber"].ToString();
                    break;
                }

                string hddSN = string.Empty;
                query = new ObjectQuery("SELECT * FROM Win32_DiskDrive");
                search = new ManagementObjectSearcher(scope, query);

                oReturnCollection = search.Get();
                foreach (ManagementObject oReturn in oReturnCollection)
                {
                    hddSN = oReturn["SerialNumber"].ToString();
                    break;
                }

                string cpuSN = string.Empty;
                query = new ObjectQuery("SELECT * FROM Win32_Processor");
                search = new ManagementObjectSearcher(scope, query);
                oReturnCollection = search.Get();
                foreach (ManagementObject oReturn in oReturnCollection)
                {
                    try
                    {
                        cpuSN = oReturn["SerialNumber"].ToString();
                        break;
                    }
                    catch (Exception e1)
                    {
                        // When the CPU serial cannot be read, the first four characters of the
                        // BIOS serial and of the disk serial are used in its place.
                        cpuSN = biosSN.Substring(0, 4) + hddSN.Substring(0, 4);
                        _log.Error(e1);
                        break;
                    }
                }

                int biosSNLen = biosSN.Length;
                int hddSNLen = hddSN.Length;
                int cpuSNLen = cpuSN.Length;
                // maxLen is the longest of the three serial lengths, e.g. lengths 10, 20 and 8
                // give 20 loop passes.
                int maxLen = (cpuSNLen > biosSNLen) ? cpuSNLen : biosSNLen;
                maxLen = maxLen > hddSNLen ? maxLen : hddSNLen;
                string tmpStr = string.Empty;
                for (int i = 1; i <= maxLen; i++)
                {
                    // Each pass appends the i-th character of the BIOS, disk and CPU serials in
                    // that order through the 1-based VBString.Mid, interleaving the three strings.
                    tmpStr += LANLAVAN.Units.VBString.Mid(biosSN, i, 1) + LANLAVAN.Units.VBString.Mid(hddSN, i, 1) + LANLAVAN.Units.VBString.Mid(cpuSN, i, 1);
                }
                string userPCId = MD5Hash(tmpStr); 
                UserPCId = userPCId;
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string MD5Hash(string strInput)
        {
            MD5CryptoServiceProvider mD5CryptoServiceProvider = new MD5CryptoServiceProvider();
            // BitConverter.ToString renders the 16 digest bytes as 47 characters of uppercase hex
            // pairs joined by dashes; removing the dashes leaves 32 hex characters.
            // Encoding.Default makes the hashed bytes depend on the system code page.
            string text = BitConverter.ToString(mD5CryptoServiceProvider.ComputeHash(Encoding.Default.GetBytes(strInput)));
            text = text.Replace("-", "");
            return text;
        }
    }
}
