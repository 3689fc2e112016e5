/*
 * Acts as the COM add-in connection for an Excel or WPS host. The host calls its connection,
 * task-pane and ribbon callbacks, and most ribbon callbacks forward to a single Ribbon instance.
 * On workbook activation it installs helper add-ins once: a macro template workbook when the host
 * is Excel, and an XLL whose bitness matches the process. On disconnection it clears the update
 * marks, can start a delayed kill of the host process, disposes the task panes and runs shutdown.
 * Application, CustomTaskPaneCollection, UndoUtilities and the load flag are static, so every
 * instance and other code share them.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using System.Runtime.InteropServices;
using Extensibility;
using System.Windows.Forms;
using SymeLia.Common.Units;
using LANLAVAN.Net;
using SymeLia.Common;
using SymeLia.Common.Configes;
using SymeLia.Common.Update;
using System.Threading;
using SymeLia.RibbonUI;
using System.Diagnostics;

using log4net;
using System.Reflection;
using Microsoft.Win32;

using SymeLia.Common.KRegistry;
using SymeLia.Common.ExcelTaskPane;
using SymeLia.Common.KAssemblyInfo;
using LANLAVAN.Language;

namespace SymeLia.CConnect
{
    public sealed partial class ComConnectBase : IDisposable
    {
        #region 初始化

        /// <summary>
        /// Milliseconds the delayed-kill thread sleeps before ending the host process: 5000 ms,
        /// which is five seconds after disconnection.
        /// </summary>
        private int m_delayed = 5000; // 延时触发关闭Excel程序时间


        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region 成员变量

        // The {Excel/WPS}/COM host application.
        public static Microsoft.Office.Interop.Excel.Application Application { get; set; }

        /// <summary>
        /// Field initializers run before the constructor body, so Ribbon's constructor (and its
        /// KEnvironment.InitRegister call) runs before KLog.InitLog has configured log4net.
        /// </summary>
        private Ribbon m_ribbon = new Ribbon();
        #endregion


        public ComConnectBase()
        {
            // Logging is configured first so later calls write to the configured file.
            // UndoUtilities is a static property, so each new instance replaces the shared object.
            KLog.InitLog();
            UndoUtilities = new UndoUtilities();
        }

        #endregion

        #region COM相关

        public void OnAddInsUpdate(ref Array custom)
        {
        }

        /// <summary>
        /// Runs the shutdown routine as soon as the host starts shutting down. UninstallComObjects
        /// calls the same routine again during disconnection.
        /// </summary>
        public void OnBeginShutdown(ref Array custom)
        {
            ThisAddIn_Shutdown(null, null);
        }

        public void OnDisconnection(ext_DisconnectMode removeMode, ref Array custom)
        {
            // The order matters. Update marks are cleared first, then the optional kill thread
            // starts, and only then are panes disposed, so the five-second countdown overlaps the
            // cleanup.
            ClearEnv4Update();
            if (removeMode == ext_DisconnectMode.ext_dm_HostShutdown)
            {
                // The setting is read as text. Only the exact string "True" (Boolean.TrueString,
                // with case-sensitive Equals) enables the delayed kill; "true", an empty value or
                // null leave it off.
                string offLi = UpdateManager.Read(KEnvironment.IsDelayedKillExcel);
                if (Boolean.TrueString.Equals(offLi))
                {
                    log.Warn("启用了离线激活设置！");
                    ThreadStart mythread = new ThreadStart(doDelayedEexecution);
                    Thread thread = new Thread(mythread);
                    // A background thread does not keep the process alive, so if the host exits
                    // normally within m_delayed, the kill never happens.
                    thread.IsBackground = true;
                    thread.Start();

                }
            }
            UninstallComObjects();
        }

        /// <summary>
        /// Runs on its own thread. It sleeps m_delayed milliseconds, logs, and then
        /// force-terminates the current process, which is the host itself, with no further cleanup.
        /// </summary>
        private void doDelayedEexecution()
        {
            Thread.Sleep(m_delayed);
            log.Info("因插件没有释放进程，而导致延时杀进程机制被触发.");
            System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
            currentProcess.Kill();
        }


        /// <summary>
        /// Disposes every pane, empties the collection and drops the static reference, so later
        /// code sees null. It then runs the same shutdown routine as OnBeginShutdown.
        /// </summary>
        private void UninstallComObjects()
        {
            if (CustomTaskPaneCollection != null)
            {
                foreach (KCustomTaskPane taskpane in CustomTaskPaneCollection.m_Items)
                {
                    taskpane.Dispose();
                }
                CustomTaskPaneCollection.RemoveAll();
                CustomTaskPaneCollection = null;
            }
            ThisAddIn_Shutdown(null, null);
        }

        /// <summary>
        /// Releases the runtime callable wrapper only for non-null COM objects. Managed objects are
        /// skipped instead of making Marshal.ReleaseComObject throw.
        /// </summary>
        private void ReleaseComObject(object obj)
        {
            if (obj != null && Marshal.IsComObject(obj))
            {
                Marshal.ReleaseComObject(obj);
            }
        }

        public void OnStartupComplete(ref Array custom)
        {
        }

        public void CTPFactoryAvailable(ICTPFactory CTPFactoryInst)
        {
            // Builds the shared task-pane collection from the factory the host supplies.
            // UninstallComObjects later disposes it and sets it back to null.
            CustomTaskPaneCollection = new KCustomTaskPaneCollection(CTPFactoryInst);
        }

        /// <summary>
        /// This callback and the ones below pass straight through to m_ribbon, so each control's
        /// behaviour lives in Ribbon. Only getTip and getContent (empty strings) and
        /// GetInnerTabVisible and getEnabled (always true) answer here.
        /// </summary>
        public string GetCustomUI(string RibbonID)
        {
            return m_ribbon.GetCustomUI(RibbonID);
        }

        public string getSupertip(IRibbonControl ribbonControl)
        {
            return m_ribbon.getSupertip(ribbonControl);
        }

        public string getScreentip(IRibbonControl ribbonControl)
        {
            return m_ribbon.getScreentip(ribbonControl);
        }

        public string getDynamicMenu(IRibbonControl ribbonControl)
        {
            return m_ribbon.getDynamicMenu(ribbonControl);
        }

        public void getOpenLink(IRibbonControl ribbonControl)
        {
            m_ribbon.getOpenLink(ribbonControl);
        }

        public string getLabel(IRibbonControl ribbonControl)
        {
            return m_ribbon.getLabel(ribbonControl);
        }

        public string getText(IRibbonControl ribbonControl)
        {
            return m_ribbon.getText(ribbonControl);
        }


        public bool getPressed(IRibbonControl ribbonControl)
        {
            return m_ribbon.getPressed(ribbonControl);
        }


        public string getTip(IRibbonControl ribbonControl)
        {
            return "";
        }

        public string getContent(IRibbonControl ribbonControl)
        {
            return "";
        }

        public stdole.IPictureDisp getImage(IRibbonControl ImageName)
        {
            return m_ribbon.getImage(ImageName);
        }
        public bool GetInnerTabVisible(IRibbonControl ribbonControl)
        {
            return true;
        }

        public bool getEnabled(IRibbonControl ribbonControl)
        {
            return true;
        }

        public string getItemLabel(IRibbonControl Control, int Index)
        {
            return m_ribbon.getItemLabel(Control, Index);
        }
        public int getItemCount(IRibbonControl Control)
        {
            return m_ribbon.getItemCount(Control);
        }
        public void onButtonAction(IRibbonControl ribbonControl)
        {
            m_ribbon.onButtonAction(ribbonControl);
        }
        public void onCheckBoxAction(IRibbonControl ribbonControl, bool pressed)
        {
            m_ribbon.onCheckBoxAction(ribbonControl, pressed);
        }

        public void onToggleButtonAction(IRibbonControl ribbonControl, bool pressed)
        {
            m_ribbon.onToggleButtonAction(ribbonControl, pressed);
        }
        public string getItemScreentip(IRibbonControl Control, int Index)
        {
            return m_ribbon.getItemScreentip(Control, Index);
        }
        public void onChange(IRibbonControl control, string content)
        {
            m_ribbon.onChange(control, content);
        }

        #endregion

        #region 插件相关
        // Stores state if the Excel host is shutting down.
        static bool s_shutdown = false;

        /// <summary> Executes actions under this object lock. </summary>
        static object s_this = new object();


        /// <summary> Occurs when the user has switched active workbook. </summary>
        private static void ExcelEventApp_WorkbookActivate(Workbook Wb)
        {
            // Every activation calls InitAddins, which returns at once after the first load, so
            // installation normally happens on the first activated workbook only.
            InitAddins();
        }

        /// <summary>
        /// One-shot handler. The timer is stopped and disabled before AutoActivate so it cannot
        /// fire again, then disposed. If AutoActivate throws, the error is logged and Dispose is
        /// skipped.
        /// </summary>
        private void ActiveTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (KTimer.ActiveTimer == null)
                {
                    return;
                }
                KTimer.ActiveTimer.Stop();
                KTimer.ActiveTimer.Enabled = false;
                LANLAVAN.Net.KEnvironment.AutoActivate();
                KTimer.ActiveTimer.Dispose();
            }
            catch (Exception err)
            {
                log.Error(err);
            }
        }
        /// <summary>
        /// Same one-shot pattern for the menu timer: stop, disable, rebuild the dynamic menu
        /// content, then dispose. The menu string that InitDynamicMenu returns is not kept here.
        /// </summary>
        private void UpdateDymaicMeun_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                KTimer.UpdateDymaicMeun.Stop();
                KTimer.UpdateDymaicMeun.Enabled = false;
                EHOnlineResources.InitDynamicMenu();
                KTimer.UpdateDymaicMeun.Dispose();

            }
            catch (Exception err)
            {
                log.Error(err);
            }
        }
        /// <summary>
        /// Written by InitAddins after installation and by InstallMacroTemplate, which sets it to
        /// false when both finding and opening the template fail.
        /// </summary>
        private static bool s_IsLoadAddins { set; get; }

        #region private、internal方法

        public static void InitAddins()
        {
            // Fast exit without taking the lock once loading has completed.
            if (s_IsLoadAddins)
            {
                return;
            }

            // The lock serializes installation. The flag is set to true after DoInstallAddins
            // returns, whatever InstallMacroTemplate set, so later activations do not retry a
            // failed template open.
            lock (s_this)
            {
                DoInstallAddins();
            }
            s_IsLoadAddins = true;
        }


        private static void DoInstallAddins()
        {
            // The macro template workbook is installed only under Excel, while the XLL is
            // attempted for every host.
            if (Common.Connect.IsExcel())
            {
                InstallMacroTemplate();
            }
            InstallXLLAddin();
        }

        /// <summary>
        /// 辅助插件函数——TalraBex.UDF.xll
        /// </summary>
        static string xll32_Name = "TalraBex.UDF-packed";
        static string xll64_Name = "TalraBex.UDF64-packed";

        /// <summary>
        /// 辅助插件宏工作簿
        /// </summary>
        private static void InstallMacroTemplate()
        {
            log.Info("InstallMacroTemplate start");
            try
            {
                // The Workbooks indexer throws when no open workbook has this name. Control then
                // moves to the catch, which opens the file from disk instead.
                Common.Connect.ExcelToolsInfo.AddinMarcoWorkbook = Common.Connect.ExcelApp.Workbooks[KRegistryConfig.SYMELIA_TEMPLATE];
                s_IsLoadAddins = true;
            }
            catch
            {
                try
                {
                    // Starts from the default open arguments and turns on AddToMru. The file path
                    // is the DLL directory joined with the template name.
                    Dictionary<Workbook_Open_Args_Type, object> dictArgs = KOfficeFallibleApi.CreateDefaultWorkbooksOpenArgs();
                    dictArgs[Workbook_Open_Args_Type.AddToMru] = true;
                    Common.Connect.ExcelToolsInfo.AddinMarcoWorkbook = KOfficeFallibleApi.OpenNotThrowException(GetAddinMarcoWorkbookFileName(), dictArgs, null);
                    s_IsLoadAddins = true;
                }
                catch
                {
                    // The flag is left false only when both the lookup and the open fail.
                    s_IsLoadAddins = false;
                }
            }
            log.Info("InstallMacroTemplate end");
        }

        /// <summary>
        /// 辅助插件xll
        /// </summary>
        private static void InstallXLLAddin()
        {
            log.Info("InstallXLLAddin start");
            try
            {
                //判断进程位数
                if (Environment.Is64BitProcess)
                {
                    DoInstallXllAddin(xll64_Name);
                }
                else
                {
                    //32位处理
                    DoInstallXllAddin(xll32_Name);
                }
            }
            catch (Exception err)
            {
                log.Error(err);
            }
            log.Info("InstallXLLAddin end");
        }

        private static void DoInstallXllAddin(string xllfileName)
        {
            string xllAddinPath = System.IO.Path.Combine(ExcelToolsInfo.GetToolPath(), xllfileName + ".xll");
            // A missing XLL file is not an error: the method returns without installing or logging
            // anything.
            if (!System.IO.File.Exists(xllAddinPath)) return;

            bool exist = false;
            foreach (AddIn addin in Common.Connect.ExcelApp.AddIns)
            {
                // Entries are matched by full path, ignoring case. An entry that is already
                // installed ends the method; one that is present but not installed is switched on.
                if (addin.FullName.Equals(xllAddinPath, StringComparison.OrdinalIgnoreCase))
                {
                    exist = true;
                    if (addin.Installed) return;
                    addin.Installed = true;
                    break;
                }
            }
            if (!exist)
            {
                // A new entry is added by full path, then looked up by the bare name (without
                // ".xll") to mark it installed.
                Common.Connect.ExcelApp.AddIns.Add(xllAddinPath);
                Common.Connect.ExcelApp.AddIns[xllfileName].Installed = true;
            }
        }

        private static string GetAddinMarcoWorkbookFileName()
        {
            return System.IO.Path.Combine(KDllHelper.GetDllPath(), KRegistryConfig.SYMELIA_TEMPLATE);
        }

        /// <summary>
        /// 从注册表中删除辅助插件xll的加载项
        /// </summary>
        private void DoDeleteExcelAddin4Registry()
        {
            try
            {
                // Builds the 50 value names OPEN and OPEN1 through OPEN49, under which Excel lists
                // add-ins to auto-load in the current user's Options key.
                List<string> valueNames = new List<string>();
                valueNames.Add("OPEN");
                for (int i = 1; i < 50; i++)
                {
                    valueNames.Add("OPEN" + i.ToString());
                }
                // The path contains the host's Version string, so each Office version has its own
                // Options key. If that key does not exist, nothing happens.
                string keyPath = "Software\\Microsoft\\Office\\" + Application.Version + "\\Excel\\Options";
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath, true))
                {
                    if (key != null)
                    {
                        foreach (string valueName in valueNames)
                        {
                            object value = key.GetValue(valueName);
                            // A case-insensitive substring match on "TalraBex.UDF" catches both
                            // the 32- and 64-bit file names. Because of the break, only the first
                            // matching value is deleted.
                            if (value != null && value.ToString().ToLower().Contains("TalraBex.UDF".ToLower()))
                            {
                                key.DeleteValue(valueName);
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Registry errors such as denied access are logged by message only and not
                // rethrown.
                log.Error(err.Message);
            }
        }


        #endregion

        #endregion

        #region 公用方法

        /// <summary>
        /// 撤销操作对象
        /// </summary>
        public static UndoUtilities UndoUtilities { get; set; }

        /// <summary>
        /// 任务窗格集合，宿主调用 CTPFactoryAvailable 后才有
        /// </summary>
        public static KCustomTaskPaneCollection CustomTaskPaneCollection { get; set; }

        /// <summary>
        /// 执行撤销命令
        /// </summary>
        /// <param name="cmd"></param>
        public void Undo(string cmd)
        {
            // Maps a command name to one UndoUtilities call. ViewSetInfo and ActiveCellInfo both
            // undo the active-cell info, and an unknown name does nothing.
            switch (cmd)
            {
                case "ViewSetInfo":
                    UndoUtilities.UndoActiveCellInfo();
                    break;
                case "CurrentPosition":
                    UndoUtilities.UndoCurrentPosition();
                    break;
                case "WorkbooksStatus":
                    UndoUtilities.UndoWorkbooksStatus();
                    break;
                case "RangeInfo":
                    UndoUtilities.UndoRangeInfo();
                    break;
                case "CurrentWorkbook":
                    UndoUtilities.UndoCurrentWorkbook();
                    break;
                case "ActiveCellInfo":
                    UndoUtilities.UndoActiveCellInfo();
                    break;
                case "SelectSheets":
                    UndoUtilities.UndoSelectSheets();
                    break;
                case "SheetsVisibleInfo":
                    UndoUtilities.UndoSheetsVisibleInfo();
                    break;
                case "SortSheetsInfo":
                    UndoUtilities.UndoSortSheetsInfo();
                    break;
                case "BatRenameSheetsInfo":
                    UndoUtilities.UndoBatRenameSheetsInfo();
                    break;
            }
        }

        /// <summary>
        /// 清理更新环境
        /// </summary>
        /// <returns></returns>
        public static bool ClearEnv4Update()
        {
            try
            {
                // Blanks both update marks. If writing fails, the error is logged and false is
                // returned instead of throwing, so OnDisconnection continues either way.
                UpdateManager.Writer(KEnvironment.UpdateShowUpdateTipsIconMark, "");
                UpdateManager.Writer(KEnvironment.IsForceUpdateMark, "");
                return true;
            }
            catch (Exception err)
            {
                log.Error(err);
                return false;
            }
        }
        #endregion
    }
}
