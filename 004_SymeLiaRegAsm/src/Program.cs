/*
 * Registers two 32-bit and two 64-bit assemblies with RegAsm.exe, running an unregister command
 * and then a register command for each. Main sets up logging and calls the parameterless RegAsm,
 * which finds the two framework folders and the DLL folder. It hands each DLL to the
 * three-argument RegAsm, which builds both command lines and passes each to RunCmd to run hidden.
 * Errors are logged rather than thrown, so the remaining DLLs are still processed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using SymeLia.Common.KAssemblyInfo;
using log4net;
using log4net.Config;

namespace SymeLia.RegAsm
{
    internal class Program
    {
        private static readonly ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static string symelia_32 = "SymeLia32.dll";
        private static string baseCustomTaskPane_32 = "SymeLia.BaseCustomTaskPane.dll";

        private static string symelia_64 = "SymeLia64.dll";
        private static string baseCustomTaskPane_64 = "SymeLia.BaseCustomTaskPane64.dll";

        private static string unregister_dll = "/unregister \"{0}\"";
        /// <summary>
        /// The placeholder appears twice, so "C:\x\a.dll" becomes "\"C:\x\a.dll\" /tlb
        /// \"C:\x\a.dll\" /codebase"; quoting keeps paths with spaces as one argument.
        /// </summary>
        private static string register_dll = "\"{0}\" /tlb \"{0}\" /codebase";

        private static void Main(string[] args)
        {
            // Loads log4net settings from the application config before the first s_log call, so
            // every message below goes to the configured appenders.
            log4net.Config.XmlConfigurator.Configure();
            s_log.Info("start");
            RegAsm();
            s_log.Info("end");
        }

        private static void RegAsm()
        {
            string workDir_32 = Get32Framework();
            string workDir_64 = Get64Framework();

            //注册32位文件
            string dllPath = KDllHelper.GetDllPath();
            foreach (string dllName in new String[] { symelia_32, baseCustomTaskPane_32 })
            {
                RegAsm(workDir_32, dllPath, Path.Combine(dllPath, dllName));
            }

            //注册64位文件
            foreach (string dllName in new String[] { symelia_64, baseCustomTaskPane_64 })
            {
                RegAsm(workDir_64, dllPath, Path.Combine(dllPath, dllName));
            }
        }

        private static string Get32Framework()
        {
            // Returns the folder of the runtime loaded in this process, where RegAsm.exe is looked
            // up.
            return System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory();
        }

        private static string Get64Framework()
        {
            // Builds the 64-bit folder by text replacement, so "...\Framework\v4.0.30319\" becomes
            // "...\Framework64\v4.0.30319\".
            return System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory().Replace("Framework", "Framework64");
        }

        private static void RegAsm(string regAsmworkDir, string dllPath, string dllFullPath)
        {
            // A missing framework folder is only logged, and this DLL is skipped without running
            // anything.
            if (!Directory.Exists(regAsmworkDir))
            {
                s_log.Info(regAsmworkDir + "不存在！");
                return;
            }

            string regAsmpath = Path.Combine(regAsmworkDir, "RegAsm.exe");
            string unregisterDll = string.Format(unregister_dll, dllFullPath);
            string registerDLl = string.Format(register_dll, dllFullPath);

            //先卸载
            RunCmd(dllPath, regAsmpath, unregisterDll);

            //再注册
            RunCmd(dllPath, regAsmpath, registerDLl);
        }

        private static void RunCmd(string dllPath, string regAsmPath, string arguments)
        {
            s_log.InfoFormat("dllPath: {0}", dllPath);
            s_log.InfoFormat("regAsmPath: {0}", regAsmPath);
            s_log.InfoFormat("arguments: {0}", arguments);

            ProcessStartInfo psi = new ProcessStartInfo(regAsmPath, arguments);
            // Redirecting standard output requires UseShellExecute to be false.
            psi.UseShellExecute = false;
            psi.RedirectStandardInput = false;
            psi.RedirectStandardOutput = true;
            psi.CreateNoWindow = true;
            psi.WorkingDirectory = dllPath;

            Process p = new Process();
            p.StartInfo = psi;

            try
            {
                p.Start();
                // Output is read to its end before waiting, so RegAsm never blocks on a full pipe.
                string output = p.StandardOutput.ReadToEnd();
                //注意让主程序等待外部程序执行完在退出
                p.WaitForExit();
                // The exit code is not read, so RegAsm's own error messages appear only in this
                // logged output.
                s_log.Info(output);
            }
            catch (Exception ex)
            {
                // Only the message is logged, and the caller goes on to the next command.
                s_log.Error("Error: " + ex.Message);
            }
        }
    }
}
