/*
 * Command-line entry for the update check. Main picks automatic or manual mode from the first
 * argument, then runs SymeLiaUpdateFlow's before, check and after steps in that order.
 * SymeLiaTrigger chooses an online or offline checker by network state on each check and keeps it
 * in a static field for the later notify and force queries. The flow clears earlier marks first
 * and writes the tips-icon and force marks last.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Net.NetworkInformation;
using log4net;
using SymeLia.WebApi.Model;
using SymeLia.Common;
using SymeLia.Common.Units;
using SymeLia.Common.Update;
using LANLAVAN.Net;
using LANLAVAN.Melretro.EncryptionDecryption;
using LANLAVAN.Language;
using SymeLia.CConnect;
namespace SymeLia.Update
{
    public class Program
    {
        private static readonly ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// One flow instance is shared by the three steps, so the after step sees the checker
        /// chosen during the check.
        /// </summary>
        static IUpdateFlow s_updateFlow = new SymeLiaUpdateFlow();
        [STAThread]
        static int Main(string[] args)
        {
            log4net.Config.XmlConfigurator.Configure();
            // 消息框按 id 取当前语言的文字（Common.xml），没有该 id 时显示原文
            LANLAVAN.Melretro.KLocalhost.MessageBoxExt.GetStringMethod = CommonHelper.GetValue;
            // With no arguments nothing is checked: a feature page opens and the exit code is 0.
            if (args.Count() == 0)
            {
                string url = "https://updates.example/features/t900/";
                NativeMethods.ShellExecute(IntPtr.Zero, "open", url, "", "", NativeMethods.ShowCommands.SW_NORMAL);
                return 0;
            }
            TipInfo tipInfo = new TipInfo();
            // Only the first argument is read; auto runs quietly, while manual shows the outcome.
            if (args[0] == "auto")
                tipInfo.IsMind = false;
            else if (args[0] == "manual")
                tipInfo.IsMind = true;
            else
            {
                // Any other first argument joins every argument with trailing bars (x and y give
                // x|y|), shows and logs the result, and exits with -1.
                StringBuilder sb = new StringBuilder();
                foreach (var item in args)
                {
                    sb.Append(item);
                    sb.Append("|");
                }
                MessageBox.Show("未知参数：" + sb.ToString(), "易用宝");
                s_log.Error(sb.ToString());
                return -1;
            }
            // The exit code is 0 whatever the steps return.
            TriggerBefore();
            Trigger(tipInfo);
            TriggerAfter();
            return 0;

        }

        private static bool TriggerBefore()
        {
            return s_updateFlow.FlowBefore();
        }

        private static bool Trigger(TipInfo tipInfo)
        {
            return s_updateFlow.Trigger(tipInfo);
        }

        private static bool TriggerAfter()
        {
            return s_updateFlow.FlowAfter();
        }
    }


    public class TipInfo
    {
        public bool IsMind { get; set; }
    }


    public class SymeLiaTrigger
    {
        /// <summary>
        /// Static and set by each Trigger call; Notify and IsForceUpdate use the last checker
        /// chosen, so Trigger must run before them.
        /// </summary>
        private static IUpdate s_update;

        public bool Trigger(bool isRemind)
        {
            if (LocalMachine.IsConnected())
            {
                s_update = new OnlineUpdate();
            }
            else
            {
                s_update = new OfflineUpdate();
            }
            return s_update.IsLastVersion(isRemind);
        }

        public bool Notify()
        {
            return s_update.OpenUpdateUrl();
        }

        public bool IsForceUpdate()
        {
            return s_update.IsForceUpdate();
        }

    }

    public class SymeLiaUpdateFlow : IUpdateFlow
    {
        SymeLiaTrigger m_trigger = new SymeLiaTrigger();
        static ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public bool FlowBefore()
        {
            return DeleteMark();
        }

        public bool Trigger(TipInfo tipInfo)
        {
            var ret = m_trigger.Trigger(tipInfo.IsMind);
            // Only manual runs show the result; when the version is not the latest, the update
            // page also opens.
            if (tipInfo.IsMind)
            {
                if (!ret)
                {
                    MessageBox.Show("您当前的版本不是最新版本，建议升级。", "易用宝");
                    m_trigger.Notify();
                }
                else
                    MessageBox.Show("当前已是最新版本，不需要升级！", "易用宝");
            }
            return ret;
        }

        public bool FlowAfter()
        {
            return CreateMark();
        }

        private bool CreateMark()
        {
            // The tips-icon mark is written as true on every run; the force mark is written only
            // when the checker reports a forced update.
            UpdateManager.Writer(KEnvironment.UpdateShowUpdateTipsIconMark, "true");
            if (m_trigger.IsForceUpdate())
                UpdateManager.Writer(KEnvironment.IsForceUpdateMark, "true");
            return true;
        }

        private bool DeleteMark()
        {
            // Clearing earlier marks is delegated to ComConnectBase.ClearEnv4Update, and its
            // result is returned as this step's result.
            return ComConnectBase.ClearEnv4Update();
        }
    }
}
