/*
 * Decides whether the update tips icon should show, by comparing the newest client version
 * reported by UploadActiveLogic with the local version. A time gate controls when that check runs:
 * CanUpdate reads a "next check" date from user config, DES-encrypted with the machine's UserPCId,
 * and a check is due once the current time passes it. A one-day date is written when reading that
 * setting fails, and a 31-day date is written when the versions match. Manual calls skip the gate,
 * show message boxes and open the update URL. A static lock serializes DoUpdate across all
 * instances.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using LANLAVAN.Melretro.EncryptionDecryption;
using LANLAVAN.Melretro.KLocalhost;
using LANLAVAN.Language;

namespace LANLAVAN.Net
{
    using SymeLia.Common;
    using SymeLia.Common.Net;
    using SymeLia.Common.Units;

    using SymeLia.WebApi.Model;
    public class OnlineUpdate : IUpdate
    {
        private static readonly ILog LOGGER = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Days added to the current time when the local version already matches the newest one.
        /// </summary>
        private static double UPDATE_TIP_DELAY_DAYS = 31.0;
        /// <summary>
        /// The lock is static, so concurrent DoUpdate calls on different instances still run one at
        /// a time.
        /// </summary>
        private static Object lockObject = new Object();
        /// <summary>
        /// 是否显示图标   
        /// </summary>
        private bool isShow = false;
        public bool ShowUpdateTipsIcon
        {
            get { return isShow; }
            set { isShow = value; }
        }

        public bool DoUpdate(bool manual = false)
        {
            // When Connect.ExcelApp.UserControl is false, nothing is checked and the icon keeps
            // its current value.
            if (!Connect.ExcelApp.UserControl)
            {
                return true;
            }
            string csv_new_version = string.Empty;
            string csv_cur_version = string.Empty;
            lock (lockObject)
            {
                try
                {
                    // A manual call ignores the delay date and always goes on to compare versions.
                    if (!CanUpdate() && !manual)
                    {
                        ShowUpdateTipsIcon = false;
                        return true;
                    }

                    csv_new_version = GetClientNewVersion();
                    csv_cur_version = KEnvironment.GetSymeLiaVersion();
                     
                    //获取版本号失败，不做下载操作
                    if (string.IsNullOrEmpty(csv_new_version))
                    {
                        //当最新版本不存在时，提示并打开更新地址
                        if (manual)
                        {
                            MessageBoxExt.Show(CommonHelper.GetValue("3800"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            OpenUpdateUrl();
                        }
                        ShowUpdateTipsIcon = true;
                        return true;
                    }

                    // The versions are compared as plain strings with no ordering, so any
                    // difference, older or newer, counts as an update being available.
                    if (csv_cur_version == csv_new_version)
                    {
                        ShowUpdateTipsIcon = false;
                        //当前版本是最新版，再更新延迟时间31天后更新
                        ResetUpdateDelayDate();
                        return true;
                    }

                    ShowUpdateTipsIcon = true;

                    if (manual)
                    {
                        OpenUpdateUrl();
                    }
                }
                finally
                {
                    // This finally block also runs after the early returns inside try. For a
                    // manual call, it shows the "1358" message when both version strings are equal
                    // and always leaves the icon hidden.
                    if (manual)
                    {
                        if (csv_cur_version == csv_new_version)
                        {
                            MessageBoxExt.Show(CommonHelper.GetValue("1358"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                        // This clears the icon even when a newer version was found, because the
                        // manual path has already opened the update URL.
                        ShowUpdateTipsIcon = false;
                    }
                }
            }

            return true;
        }

        public bool OpenUpdateUrl()
        {
            // The version info is requested again on every call rather than reused from DoUpdate.
            string url = UploadActiveLogic.GetClientVersionInfo().UpdateUrl;
            // The "open" verb with a URL hands it to the shell's default handler.
            NativeMethods.ShellExecute(IntPtr.Zero, "open", url, "", "", NativeMethods.ShowCommands.SW_SHOWNORMAL);
            ShowUpdateTipsIcon = false;
            return true;
        }

        /// <summary>
        /// 版本更新，在个人版选项卡中显示图标，用户点击图标时进行版本更新
        /// </summary>
        /// <returns></returns>
        private bool CanUpdate()
        {
            bool hasError = false;
            //获取更新延迟时间
            try
            {
                // When no delay date is stored yet, a check is due and the icon is shown.
                string updateDate = UserConfigHelper.GetValue("UpdateDelayDate");
                if (string.IsNullOrEmpty(updateDate))
                {
                    ShowUpdateTipsIcon = true;
                    return true;         
                }
                // The key is the machine's UserPCId, the same key that SetUpdateDelayDate and
                // ResetUpdateDelayDate use when encrypting.
                string enc = DESHeper.DecryptDES(updateDate, LocalMachine.UserPCId());
                try
                {
                    DateTime updateDateTime = SymeLia.WebApi.Model.KDatetime.String2Date(enc);
                    // A check is due only when the current time is strictly later than the stored
                    // date.
                    if (DateTime.Compare(DateTime.Now, updateDateTime) > 0)
                    {
                        return true;    
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (System.Exception ex)
                {
                    // A date that fails to parse is logged and then treated as due, because
                    // hasError becomes true and is returned below.
                    LOGGER.Error(ex);
                    hasError = true;
                    ShowUpdateTipsIcon = true;
                }               
            }
            catch
            {
                // A failure while reading or decrypting the setting writes a one-day delay and
                // reports the check as due.
                SetUpdateDelayDate();
                return true;
            }


            // The flow reaches this line only through the inner catch, so it returns true there.
            return hasError;
        }

        private bool SetUpdateDelayDate()
        {
            DateTime dt = DateTime.Now;
            // For example, a failure at 10:00 postpones the next timed check until after 10:00 the
            // following day.
            DateTime dtd = dt.AddDays(1);
            // The date is written in KDatetime.DBDateFormat, the format that CanUpdate later
            // parses back with String2Date.
            string strs = dtd.ToString(SymeLia.WebApi.Model.KDatetime.DBDateFormat);
            string s = DESHeper.EncryptDES(strs.ToString(), LocalMachine.UserPCId());

            return UserConfigHelper.SetValue("UpdateDelayDate", s);
        }

        private bool ResetUpdateDelayDate()
        {
            DateTime dt = DateTime.Now;
            DateTime dtd = dt.AddDays(UPDATE_TIP_DELAY_DAYS);
            string strs = dtd.ToString(SymeLia.WebApi.Model.KDatetime.DBDateFormat);
            string s = DESHeper.EncryptDES(strs.ToString(), LocalMachine.UserPCId());

            return UserConfigHelper.SetValue("UpdateDelayDate", s);
        }

        private string GetClientNewVersion()
        {
            return UploadActiveLogic.GetClientVersionInfo().ClientVersion;

        }


        /// <summary>
        /// 强制更新接口
        /// </summary>
        /// <returns></returns>
        public bool IsForceUpdate()
        {
            // The server's force flag only matters when the versions differ. If the local version
            // already equals the newest one, the result is false.
            bool isFroceUpdate = UploadActiveLogic.GetClientVersionInfo().IsForceUdpate;
            if (isFroceUpdate)
            {
                string csv_new_version = GetClientNewVersion();
                string csv_cur_version = KEnvironment.GetSymeLiaVersion();
                return csv_cur_version != csv_new_version;
            }
            return isFroceUpdate;
        }

    }
}
