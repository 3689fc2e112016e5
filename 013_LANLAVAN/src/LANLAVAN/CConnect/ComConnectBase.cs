using System;
using System.Diagnostics;
using System.Threading;
using Extensibility;
using Microsoft.Office.Interop;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;
using Microsoft.Win32;
using SymeLia.Common;
using SymeLia.Common.Configes;
using SymeLia.Common.Configes.Hotkeys;
using SymeLia.Common.EventArgeExtensions;
using SymeLia.Common.Units;
using SymeLia.Common.Units.ContentSwitch;
using SymeLia.Common.Update;
using SymeLia.Common.Utils;
using SymeLia.Common.Tips;
using FastExcelWordsSum.RightMenu;
using SymeLia.Common.Formulas;
using SymeLia.Common.Views;
using SymeLia.Common.AutoFillColor;
using SymeLia.Common.AutoFillColor.Views;
using SymeLia.Common.ConditionSelect.New;
using SymeLia.Common.ConditionSelect.Views;
using SymeLia.Common.ConditionSelect.Views.New;
using SymeLia.Common.NewBeeHappiness;
using SymeLia.Common.Query.QueryView;
using SymeLia.Common.CollectTable;
using SymeLia.Common.CollectTable.Models;
using SymeLia.Common.CollectTable.Units;
using SymeLia.Common.ExcelTaskPane;
using SymeLia.Common.MoveRange;
using SymeLia.Common.MoveRange.Views;
using SymeLia.Common.CopyRange;
using SymeLia.Common.CopyRange.Views;
using SymeLia.Common.NewBeeHappiness.Views;
using SymeLia.Common.OnlyRead;
using SymeLia.Common.OnlyRead.Views;
using SymeLia.Common.ProtectBook;
using SymeLia.Common.PuttyRange;
using SymeLia.Common.PuttyRange.Views;
using SymeLia.Common.Query;
using SymeLia.Common.RangeAddrCopyViews;
using SymeLia.Common.RangeLinkAddr.Views;
using SymeLia.Common.RangeLinkSum;
using SymeLia.Common.RangeLinkSum.Views;
using SymeLia.Common.ReportExport.Excels;
using SymeLia.Common.ReportExport.Excels.Views;
using SymeLia.Common.ReportExport.Wps;
using SymeLia.Common.ReportExport.Wps.Views;
using SymeLia.Common.Sheets;
using SymeLia.Common.Sheets.Views;
using SymeLia.Common.SpeedSum;
using SymeLia.Common.SpeedSum.Views;
using SymeLia.Common.Splitters;
using SymeLia.Common.Splitters.Form;
using SymeLia.Common.Translates;
using SymeLia.Common.Translates.Views;
using SymeLia.Common.VarsSwitch.Models;
using SymeLia.Common.VarsSwitch.Views;
using SymeLia.Common.VBACommentsBackup;
using SymeLia.Common.VBACommentsBackup.Views;
using SymeLia.Common.VBAComponent;
using SymeLia.Common.VBAComponent.Views;
using SymeLia.Common.WorkbookCompare.WorkSheetRowColCompare.Views;
using SymeLia.Common.WorkbookCompare.WorkSheetCellCompare.Views;
using SymeLia.Common.WorkbookCompare;
using SymeLia.MainTab.Configs;
using SymeLia.MainTab.ExcelEvents;
using SymeLia.MainTab.ItemSelectForm;
using LANLAVAN.Net;
using LANLAVAN.Office;
using log4net;
using LANLAVAN.Language;
using log4net.Appender;

namespace LANLAVAN.CConnect
{
    public partial class ComConnectBase : IDisposable
    {
        /// <summary>
        /// The logger is keyed by the declaring type, so log lines from both partial files share
        /// one logger name.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// excel Application
        /// </summary>
        public static Excel.Application Application;

        /// <summary>
        /// Delay in milliseconds before the current process is killed after a host-shutdown
        /// disconnect; 5000 means five seconds.
        /// </summary>
        private int delayed = 5000;
        private Ribbon m_ribbon = new Ribbon();

        /// <summary>
        /// Logging is configured first so that everything later in construction and connection can
        /// log.
        /// </summary>
        public ComConnectBase()
        {
            KLog.InitLog();
            UndoUtilities = new UndoUtilities();
        }

        /// <summary>
        /// 加载Com控件
        /// </summary>
        /// <param name="application"></param>
        /// <param name="connectMode"></param>
        /// <param name="addInInst"></param>
        /// <param name="custom"></param>
        public void OnConnection(Object application, ext_ConnectMode connectMode, Object addInInst, ref Array custom)
        {
            // The host object is cast to the Excel interop type; a host that is not
            // Excel-compatible yields null, and the add-in then stays inert without starting
            // timers or events.
            Application = application as Excel.Application;
            if (Application == null)
            {
                log.Error("当前进程不是excel/et");
                return;
            }
            // Startup runs before visual styles are enabled, so any form shown during startup gets
            // the default rendering settings.
            ThisAddIn_Startup(null, null);
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            // Update-tip and force-update marks are cleared on every connect and again on
            // disconnect.
            ClearEnv4Update();
        }

        public void OnAddInsUpdate(ref Array custom)
        {
        }

        /// <summary>
        /// Timers are stopped here and again in UninstallComObjects; stopping twice is harmless
        /// because each timer is checked for null and stopping an already stopped timer has no
        /// effect.
        /// </summary>
        public void OnBeginShutdown(ref Array custom)
        {
            ThisAddIn_Shutdown(null, null);
        }

        /// <summary>
        /// 卸载com控件
        /// </summary>
        /// <param name="removeMode"></param>
        /// <param name="custom"></param>
        public void OnDisconnection(ext_DisconnectMode removeMode, ref Array custom)
        {
            ClearEnv4Update();
            // The kill thread starts only when the host itself is closing, not when the user
            // unloads the add-in, so unloading alone never ends the process.
            if (removeMode == ext_DisconnectMode.ext_dm_HostShutdown)
            {
                Thread t = new Thread(doDelayedEexecution);
                // As a background thread it does not keep the process alive; if the host exits
                // within the delay, the thread dies with it and the kill never runs.
                t.IsBackground = true;
                t.Start();
            }
            // Runs right after the kill thread starts, so cleanup has the whole delay to finish
            // before the process is ended.
            UninstallComObjects();
        }

        /// <summary>
        /// 由当前类启一个线程来发动延时进程的杀除。
        /// 因为win7/win8系统下的两个excel/et进程关闭其中之一时，
        /// 会导致com组件的进程并没有被杀掉，而挂在系统中。
        /// 所以有了这个自动杀进程的机制。
        /// </summary>
        private void doDelayedEexecution()
        {
            // Blocks only this background thread, leaving the host's shutdown free to finish
            // first.
            Thread.Sleep(delayed);
            log.Info("因插件没有释放进程，而导致延时杀进程机制被触发.");
            Process proc = Process.GetCurrentProcess();
            // Kill ends the whole host process at once with no further cleanup, so nothing placed
            // after this line would run.
            proc.Kill();
        }

        /// <summary>
        /// 释放com组件占有的资源。
        /// </summary>
        private void UninstallComObjects()
        {
            // The collection exists only after CTPFactoryAvailable has been called; setting it to
            // null afterwards makes a second call, such as from Dispose, do nothing.
            if (CustomTaskPaneCollection != null)
            {
                CustomTaskPaneCollection.RemoveAll();
                CustomTaskPaneCollection = null;
            }
            ThisAddIn_Shutdown(null, null);
        }

        public void OnStartupComplete(ref Array custom)
        {
        }

        /// <summary>
        /// // Use the CTPFactoryAvailable method to get a reference to the instance
        /// of the shared add-in utility's CTPFactory object after the utility has
        /// finished its initialization.
        /// </summary>
        /// <param name="CTPFactoryInst"></param>
        public void CTPFactoryAvailable(Microsoft.Office.Core.ICTPFactory CTPFactoryInst)
        {
            // Task panes can be created only after the host hands over the factory; until then
            // CustomTaskPaneCollection stays null.
            CustomTaskPaneCollection = new KCustomTaskPaneCollection(CTPFactoryInst);
        }

        /// <summary>
        /// 获取Excel ribbon自定义界面视图
        /// </summary>
        /// <param name="RibbonID"></param>
        /// <returns></returns>
        public string GetCustomUI(string RibbonID)
        {
            return m_ribbon.GetCustomUI(RibbonID);
        }

        public void Ribbon_Load(Microsoft.Office.Core.IRibbonUI pRibbonUI)
        {
            m_ribbon.Ribbon_Load(pRibbonUI);

            // Config is initialised here as well as in startup, because the ribbon can load before
            // OnConnection; repeating it must stay harmless.
            InitConfig();
        }

        public string getSupertip(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            return m_ribbon.getSupertip(ribbonControl);
        }

        public string getScreentip(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            return m_ribbon.getScreentip(ribbonControl);
        }

        public string getDynamicMenu(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            return m_ribbon.getDynamicMenu(ribbonControl);
        }

        public void getOpenLink(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            m_ribbon.getOpenLink(ribbonControl);
        }

        public string getLabel(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            return m_ribbon.getLabel(ribbonControl);
        }

        public string getText(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            return m_ribbon.getText(ribbonControl);
        }

        public bool getPressed(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            return m_ribbon.getPressed(ribbonControl);
        }
        /// <summary>
        /// 暂时留着供romanify使用。用处不大。
        /// </summary>
        /// <param name="ribbonControl"></param>
        /// <returns></returns>
        public string getTip(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            // Always returns an empty string, whatever the control.
            return "";
        }

        /// <summary>
        /// 暂时留着供romanify使用。用处不大。
        /// </summary>
        /// <param name="ribbonControl"></param>
        /// <returns></returns>
        public string getContent(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            return "";
        }

        public stdole.IPictureDisp getImage(Microsoft.Office.Core.IRibbonControl ImageName)
        {
            return m_ribbon.getImage(ImageName);
        }
        //获取VBA选项卡是否可见
        public bool GetInnerTabVisible(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            // Every control these callbacks answer for is always visible and enabled.
            return true;
        }

        public bool getEnabled(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            return true;
        }

        public bool getVisible(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            return true;
        }

        public string getItemLabel(Microsoft.Office.Core.IRibbonControl Control, int Index)
        {
            return m_ribbon.getItemLabel(Control, Index);
        }

        public int getItemCount(Microsoft.Office.Core.IRibbonControl Control)
        {
            return m_ribbon.getItemCount(Control);
        }

        public void onButtonAction(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            m_ribbon.onButtonAction(ribbonControl);
        }
        public void onCheckBoxAction(Microsoft.Office.Core.IRibbonControl ribbonControl, bool pressed)
        {
            m_ribbon.onCheckBoxAction(ribbonControl, pressed);
        }

        public void onToggleButtonAction(Microsoft.Office.Core.IRibbonControl ribbonControl, bool pressed)
        {
            m_ribbon.onToggleButtonAction(ribbonControl, pressed);
        }

        /// <summary>
        /// 更新screenTip.
        /// </summary>
        /// <param name="Control"></param>
        /// <param name="Index"></param>
        /// <returns></returns>
        public string getItemScreentip(Microsoft.Office.Core.IRibbonControl Control, int Index)
        {
            return m_ribbon.getItemScreentip(Control, Index);
        }

        public void onChange(Microsoft.Office.Core.IRibbonControl control, string content)
        {
            m_ribbon.onChange(control, content);
        }

        /// <summary>
        /// 撤销/后退功能
        /// </summary>
        /// <param name="cmd"></param>
        public void Undo(string cmd)
        {
            // An unknown command is ignored without logging; "ViewSetInfo" and "ActiveCellInfo"
            // both undo the active-cell info.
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
                    //后退操作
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
        /// 停止定时器。
        /// </summary>
        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            try
            {
                // Either timer may be null if startup never ran, for example when the host was not
                // Excel-compatible.
                if (KTimer.UpdateDymaicMeun != null)
                {
                    KTimer.UpdateDymaicMeun.Stop();
                    // Enabled is set to false together with Stop so the timer stays off even if
                    // another caller reads or changes Enabled.
                    KTimer.UpdateDymaicMeun.Enabled = false;
                }
                if (KTimer.ActiveTimer != null)
                {
                    KTimer.ActiveTimer.Stop();
                    KTimer.ActiveTimer.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 初始化配置、环境、事件和定时器。
        /// </summary>
        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            log.Info("++++load symelia++++");
            log.Info("++++LanguageBaseHelperInfo.Init()++++");
            InitConfig();
            log.Info("++++load InitEnv++++");
            // Runs after InitConfig so the environment sees the configured paths and language, and
            // before the events are hooked.
            Connect.InitEnv(Application);
            log.Info("InitAppEvents");
            SymeLia.MainTab.ExcelEvents.ApplicationEvents.InitAppEvents();
            LANLAVAN.MountExcelEvents.ApplicationEvents.InitAppEvents();
            log.Info("InitLoadSaveAppSets");
            Connect.InitLoadSaveAppSets();
            // Settings are loaded only after both event sets are attached.
            ReadConfig.LoadConfigs();
            log.Info("ActiveTimer");
            // The activation timer fires once, 10 seconds after startup; its handler turns it off
            // at the first tick.
            KTimer.ActiveTimer = new System.Timers.Timer(10000) { Enabled = true };
            KTimer.ActiveTimer.Elapsed += ActiveTimer_Elapsed;
            KTimer.ActiveTimer.Start();
            log.Info("UpdateDymaicMeun");
            // The menu refresh fires once, 15 seconds after startup, and its handler turns it off
            // too.
            KTimer.UpdateDymaicMeun = new System.Timers.Timer(15000);
            KTimer.UpdateDymaicMeun.Enabled = true;
            KTimer.UpdateDymaicMeun.Elapsed += UpdateDymaicMeun_Elapsed;
            KTimer.UpdateDymaicMeun.Start();
            // The same undo helper instance is shared with KCommFunc so that actions recorded
            // there can be undone through Undo.
            KCommFunc.m_UndoUtilities = UndoUtilities;
            log.Info("----load symelia----");
        }

        /// <summary>
        /// 初始化配置文件路径和语言、用户配置、撤销辅助类。
        /// </summary>
        private void InitConfig()
        {
            log.Info("++++ InitConfig ++++");
            ConfigFilePath.InitConfigFilePath();
            LanguageBaseHelperInfo.Init();
            UserConfigHelper.InitUserConfigHelper();
            LanguageHelper.InitCommonHelper();
            UndoHelper.InitUndoHelper();
        }

        private void ActiveTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // The timer is stopped before the work, so a slow or failing AutoActivate is not
                // run again by a later tick.
                KTimer.ActiveTimer.Stop();
                KTimer.ActiveTimer.Enabled = false;
                KEnvironment.AutoActivate();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, not the host's UI thread; exceptions are logged and
        /// swallowed so they cannot end the process.
        /// </summary>
        private void UpdateDymaicMeun_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                KTimer.UpdateDymaicMeun.Stop();
                KTimer.UpdateDymaicMeun.Enabled = false;
                EHOnlineResources.InitDynamicMenu();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Static storage means every ComConnectBase instance replaces the undo helper that all
        /// instances share.
        /// </summary>
        private static UndoUtilities _undoUtilities;

        public static UndoUtilities UndoUtilities
        {
            get
            {
                return _undoUtilities;
            }
            set
            {
                _undoUtilities = value;
            }
        }

    }
}
