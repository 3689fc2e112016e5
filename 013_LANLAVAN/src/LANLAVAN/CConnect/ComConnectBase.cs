/*
 * Holds the COM add-in entry points Excel calls. OnConnection checks that the host object is an
 * Excel Application and then runs startup, which loads configuration, initialises the Connect
 * environment, hooks application and workbook-activate events, loads settings and starts two
 * periodic timers. Ribbon_Load passes the ribbon UI to m_ribbon and runs InitConfig a second time.
 * Shutdown undoes startup's work by stopping both timers and unhooking the same events. The timers
 * live in static KTimer members, so they are shared by every instance of this class.
 */
using System;
using Extensibility;
using Excel = Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.Units;
using LANLAVAN.Language;
using LANLAVAN.Units;

// One class with SymeLia.CConnect.ComConnectBase: this part holds the startup
// (ThisAddIn_Startup/Shutdown, InitConfig) and the members it had fuller than the SymeLia part.
namespace SymeLia.CConnect
{
    public partial class ComConnectBase : IDisposable
    {
        /// <summary>
        /// 加载Com控件
        /// </summary>
        /// <param name="application"></param>
        /// <param name="connectMode"></param>
        /// <param name="addInInst"></param>
        /// <param name="custom"></param>
        public void OnConnection(Object application, ext_ConnectMode connectMode, Object addInInst, ref Array custom)
        {
            Application = application as Excel.Application;
            // The as-cast gives null for any host that is not an Excel Application. Returning here
            // skips startup entirely, so no events, timers or configuration are set up.
            if (Application == null)
            {
                log.Error("当前进程不是excel/et");
                return;
            }
            ThisAddIn_Startup(null, null);
            // Applies visual styles and GDI+ text rendering to the Windows Forms windows the
            // add-in shows.
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            ClearEnv4Update();
        }

        public void Ribbon_Load(Microsoft.Office.Core.IRibbonUI pRibbonUI)
        {
            m_ribbon.Ribbon_Load(pRibbonUI);

            // InitConfig has already run during startup, so it runs again each time the ribbon
            // loads.
            InitConfig();
        }

        public bool getVisible(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            // Every ribbon control that asks for its visibility gets true.
            return true;
        }

        /// <summary>
        /// 停止定时器。
        /// </summary>
        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            try
            {
                // The null checks allow shutdown to run even when startup never created the
                // timers, for example after a non-Excel host returned early.
                if (KTimer.UpdateDymaicMeun != null)
                {
                    KTimer.UpdateDymaicMeun.Stop();
                    KTimer.UpdateDymaicMeun.Enabled = false;
                }
                if (KTimer.ActiveTimer != null)
                {
                    KTimer.ActiveTimer.Stop();
                    KTimer.ActiveTimer.Enabled = false;
                }
                // 解除启动时挂接的宿主事件
                if (Connect.ExcelApp != null)
                {
                    // Unhooks both event sets that startup hooked, together with the
                    // WorkbookActivate handler below.
                    SymeLia.MainTab.ExcelEvents.ApplicationEvents.UnInitAppEvents();
                    SymeLia.MountExcelEvents.ApplicationEvents.UnInitAppEvents();
                    ((Excel.AppEvents_Event)Connect.ExcelApp).WorkbookActivate -= ExcelEventApp_WorkbookActivate;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and not rethrown, so shutdown never passes an error back
                // to the host.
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
            Connect.InitEnv(Application);
            log.Info("InitAppEvents");
            // Event hooking comes after InitEnv has received the Excel application.
            SymeLia.MainTab.ExcelEvents.ApplicationEvents.InitAppEvents();
            SymeLia.MountExcelEvents.ApplicationEvents.InitAppEvents();
            // 切换工作簿时也安装辅助插件（InitAddins 只装一次）
            ((Excel.AppEvents_Event)Connect.ExcelApp).WorkbookActivate += ExcelEventApp_WorkbookActivate;
            log.Info("InitLoadSaveAppSets");
            Connect.InitLoadSaveAppSets();
            ReadConfig.LoadConfigs();
            log.Info("ActiveTimer");
            // The interval of 10000 ms raises Elapsed every 10 seconds. Setting Enabled already
            // starts the timer, so the Start call repeats that. System.Timers.Timer raises Elapsed
            // on a thread-pool thread, not Excel's UI thread.
            KTimer.ActiveTimer = new System.Timers.Timer(10000) { Enabled = true };
            KTimer.ActiveTimer.Elapsed += ActiveTimer_Elapsed;
            KTimer.ActiveTimer.Start();
            log.Info("UpdateDymaicMeun");
            // The interval of 15000 ms raises UpdateDymaicMeun_Elapsed every 15 seconds.
            KTimer.UpdateDymaicMeun = new System.Timers.Timer(15000);
            KTimer.UpdateDymaicMeun.Enabled = true;
            KTimer.UpdateDymaicMeun.Elapsed += UpdateDymaicMeun_Elapsed;
            KTimer.UpdateDymaicMeun.Start();
            // Hands this instance's UndoUtilities to the static KCommFunc field, so static code
            // can reach it.
            KCommFunc.m_UndoUtilities = UndoUtilities;
            log.Info("----load symelia----");
        }

        /// <summary>
        /// 初始化配置文件路径和语言、用户配置、撤销辅助类。
        /// </summary>
        private void InitConfig()
        {
            log.Info("++++ InitConfig ++++");
            // The configuration file paths are set up before the language, user-config and undo
            // helpers are initialised.
            ConfigFilePath.InitConfigFilePath();
            LanguageBaseHelperInfo.Init();
            UserConfigHelper.InitUserConfigHelper();
            LanguageHelper.InitCommonHelper();
            // 消息框按 id 取当前语言的文字（Common.xml），没有该 id 时显示原文
            LANLAVAN.Melretro.KLocalhost.MessageBoxExt.GetStringMethod = CommonHelper.GetValue;
            UndoHelper.InitUndoHelper();
        }
    }
}
