/*
 * Online update check that limits server queries with an encrypted next-check date kept in user
 * config. IsLastVersion runs callers one at a time on a shared lock and asks IsUpdateCycle whether
 * a check is due. It then compares server version info and reports the result through its return
 * value and through ShowUpdateTipsIcon, which holds or releases a named system mutex. A check that
 * needs no prompt moves the next date 31 days ahead; a failure reading or decrypting the stored
 * date moves it one day ahead.
 */
using System;
using System.Reflection;
using log4net;
using System.Windows.Forms;
using System.Threading;
using LANLAVAN.Net;
using SymeLia.WebApi.Model;
using SymeLia.Common;
using MessageBoxExt = LANLAVAN.Melretro.KLocalhost.MessageBoxExt;
using LANLAVAN.Language;
using SymeLia.Common.Authority;
using LANLAVAN.Melretro.EncryptionDecryption;

namespace SymeLia.Update
{
    public class OnlineUpdate:IUpdate
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Days added to the next-check date after a check that needs no prompt.
        /// </summary>
        static double m_updateDay = 31;
        /// <summary>
        /// Static lock object, so checks from any instance run one at a time.
        /// </summary>
        private static object s_this = new object();
        public OnlineUpdate() { }
        public bool ShowUpdateTipsIcon
        {
            // Each set opens or creates the named system mutex and asks for initial ownership; a
            // false value then releases it, while a true value leaves it held.
            set
            {
                Mutex mutex;
                bool ret;
                mutex = new Mutex(true, KEnvironment.UpdateShowUpdateTipsIconMark, out ret);
                if (!value)
                {
                    if (mutex != null)
                        mutex.ReleaseMutex();
                }
            }
        }

        public bool IsLastVersion(bool manual = false)
        {
            lock (s_this)
            {
                try
                {
                    // Automatic runs before the stored date skip the server and report up to date;
                    // a manual run always queries.
                    if (!IsUpdateCycle() && !manual)
                    {
                        ShowUpdateTipsIcon = false;
                        return true;
                    }
                    var ver = SymeLiaVersionManager.GetVersionInfo();
                    // Empty server versions mean the server could not be read; this counts as up
                    // to date, but the tips icon is still held.
                    if (string.IsNullOrEmpty(ver.ServerCurrentVersion) || string.IsNullOrEmpty(ver.ServerMinVersion))
                    {
                        if (manual)
                        {
                            MessageBoxExt.Show("no-network", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            KEnvironment.OpenOnlineUpdateUrl();
                        }
                        ShowUpdateTipsIcon = true;
                        return true;
                    }
                    // A version that can no longer be activated returns false and opens the update
                    // page, even on automatic runs.
                    if (!SymeLiaVersionManager.CanActivate(ver))
                    {
                        MessageBoxExt.Show("当前版本太旧，不能激活！请重新下载最版本！", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        KEnvironment.OpenOnlineUpdateUrl();
                        return false;
                    }
                    // No prompt is needed, so release the icon and defer the next check by
                    // m_updateDay.
                    if (! SymeLiaVersionManager.IsPrompt(ver))
                    {
                        ShowUpdateTipsIcon = false;
                        ChangeNextUpdateDate();
                        return true;
                    }
                    ShowUpdateTipsIcon = true;
                    return false;
                }
                catch (Exception ex)
                {
                    // Any failure is logged and treated as up to date, so an error is never
                    // reported as a needed update.
                    log.Error(ex);
                    return true;
                }
            }
        }

        public bool OpenUpdateUrl()
        {
            return KEnvironment.OpenOnlineUpdateUrl();
        }

        private bool IsUpdateCycle()
        {
            try
            {
                // A missing stored date, as on a first run, makes the check due at once.
                if (string.IsNullOrEmpty(UserConfigHelper.GetValue(AuthInfoKeyConstant.nextUpdateDate)))
                {
                    ShowUpdateTipsIcon = true;
                    return true;
                }
                string encryptTime = AuthInfo.DecryptDES4Config(AuthInfoKeyConstant.nextUpdateDate);
                try
                {
                    // The check is due only once the current time is strictly past the stored
                    // date; a parse failure is logged and also counts as due.
                    var nextUpdateDate = KDatetime.String2Date(encryptTime);
                    if (DateTime.Compare(DateTime.Now, nextUpdateDate) > 0)
                        return true;
                    return false;
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                    ShowUpdateTipsIcon = true;
                    return true;
                }
            }
            catch
            {
                // Reading or decrypting the stored value failed, so the next check is set for
                // tomorrow, yet a check still runs now.
                TomorrowUpdateDate();
                return true;
            }
        }

        private bool TomorrowUpdateDate()
        {
            string encryptTime;
            DateTime nextUpdateDate = DateTime.Now;
            nextUpdateDate = nextUpdateDate.AddDays(1);
            // The formatted date is DES-encrypted with the user PC id as key before it is stored.
            encryptTime = DESHeper.EncryptDES(nextUpdateDate.ToString(KDatetime.DBDateFormat).ToString(), LocalMachine.UserPCId());
            return UserConfigHelper.SetValue(AuthInfoKeyConstant.nextUpdateDate, encryptTime);
        }

        private bool ChangeNextUpdateDate()
        {
            string encryptTime;
            DateTime nextUpdateDate = DateTime.Now;
            // For example, a check that needs no prompt stores now plus 31 days, so automatic runs
            // skip the server until then.
            nextUpdateDate = nextUpdateDate.AddDays(m_updateDay);
            encryptTime = DESHeper.EncryptDES(nextUpdateDate.ToString(KDatetime.DBDateFormat).ToString(), LocalMachine.UserPCId());
            return UserConfigHelper.SetValue(AuthInfoKeyConstant.nextUpdateDate, encryptTime);
        }
        private string GetClientVersion4Server()
        {
            var cv = UploadActiveLogic.GetClientVersionInfo();
            return cv.ClientVersion;
        }
        public bool IsForceUpdate()
        {
            var cv = UploadActiveLogic.GetClientVersionInfo();
           // A server force flag counts only while the local version differs from the server's
           // client version; a flagged update with equal versions returns false.
           bool isforce = cv.IsForceUdpate;
            if (isforce)
            {
                var clientVersion = GetClientVersion4Server();
                return KEnvironment.GetSymeLiaVersion() != clientVersion;
            }
            return isforce;
        }
    }
}
