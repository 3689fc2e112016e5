/*
 * DoActive takes a code, typed into FrmActivation when manual or decrypted from config otherwise,
 * and posts it through UploadActiveLogic. A null reply, an empty code or _Valid false counts as
 * failure and clears KEnvironment.IsRegistered. On success it stores the code, entity name and
 * expiry, then the next-update and last-active dates. Every stored value passes through
 * EncryptConfig/DecryptConfig keyed by the machine id, so values saved with another id decrypt to
 * empty.
 */
using System;
using System.Windows.Forms;
using log4net;
using LANLAVAN.Language;
using LANLAVAN.Melretro.EncryptionDecryption;
using LANLAVAN.Melretro.KLocalhost;
using SymeLia.WebApi.Model;

namespace LANLAVAN.Net
{
    /// <summary>
    /// 激活的公共流程：激活码提交到激活服务器（UploadActiveLogic），只有服务器返回有效结果才算注册；
    /// 没有激活码、服务器无返回或返回无效，都以“未注册”结束。授权信息用机器码 DES 加密后存入用户配置。
    /// </summary>
    public class ActivationBase
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Config keys for the encrypted values; renaming one leaves values already saved
        /// unreadable under the new key.
        /// </summary>
        private const string ActiveCodeKey = "ActiveCode";
        private const string EntityNameKey = "EntityName";
        private const string ExpireDateKey = "ExpireDate";
        private const string NextUpdateDateKey = "nextUpdateDate";
        private const string LastActiveDateKey = "lastActiveDate";

        /// <summary>
        /// 手动激活时输入激活码的窗口
        /// </summary>
        public LANLAVAN.Dlg.FrmOnlineActivate FrmActivation { get; set; }

        /// <summary>
        /// 是否显示激活提示图标（未注册时显示）
        /// </summary>
        public bool ShowActivationTipsIcon { get; set; } = true;

        /// <summary>
        /// 执行激活。manual 为 true 时由用户输入激活码，否则使用已保存的激活码。
        /// </summary>
        public virtual bool DoActive(bool manual = false)
        {
            string activeCode;
            if (manual)
            {
                // Cancelling keeps the current registration state and skips the server call
                // entirely.
                if (FrmActivation.ShowDialog() != DialogResult.OK)
                {
                    return KEnvironment.IsRegistered;
                }
                activeCode = FrmActivation.ActiveCode;
            }
            else
            {
                // Gives empty when nothing is saved or decryption fails, which ends below as not
                // registered without contacting the server.
                activeCode = DecryptConfig(ActiveCodeKey);
            }

            // An empty code short-circuits to null, so no request is sent.
            ResponseRegisterInfo response = string.IsNullOrEmpty(activeCode) ? null : UploadActiveLogic.PostClientInfo(activeCode);
            if (response == null || !response._Valid)
            {
                KEnvironment.IsRegistered = false;
                ShowActivationTipsIcon = true;
                log.Info("not registered");
                if (manual)
                {
                    // Only manual attempts show a message; automatic ones just log, so an
                    // automatic check gives no prompt.
                    MessageBoxExt.Show(GetErrorText(response), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }

            // Falls back to the submitted code when the reply omits it, so a valid activation
            // never stores an empty code.
            if (string.IsNullOrEmpty(response.ActiveCode))
            {
                response.ActiveCode = activeCode;
            }
            // SaveAuthInfo sets the registered flag and the tip icon from _Valid, which is true at
            // this point.
            SaveAuthInfo(response, false);
            SaveNextUpdateDateAndLastActiveDate(response);
            return true;
        }

        /// <summary>
        /// 保存下次自动升级时间（一天后）和最后激活时间
        /// </summary>
        public bool SaveNextUpdateDateAndLastActiveDate(ResponseRegisterInfo responseRegisterInfo)
        {
            DateTime now = DateTime.Now;
            // Both dates come from one DateTime.Now, so they are exactly one day apart, and both
            // use KDatetime.DBDateFormat.
            EncryptConfig(NextUpdateDateKey, now.AddDays(1).ToString(SymeLia.WebApi.Model.KDatetime.DBDateFormat));
            EncryptConfig(LastActiveDateKey, now.ToString(SymeLia.WebApi.Model.KDatetime.DBDateFormat));
            return true;
        }

        /// <summary>
        /// 保存授权信息；注册状态取服务器返回的有效标志
        /// </summary>
        public bool SaveAuthInfo(ResponseRegisterInfo responseRegisterInfo, bool isOfflineActivate)
        {
            // The registration flag and the tip icon are updated before anything is stored; an
            // invalid reply stores nothing.
            KEnvironment.IsRegistered = responseRegisterInfo._Valid;
            ShowActivationTipsIcon = !responseRegisterInfo._Valid;
            if (!responseRegisterInfo._Valid)
            {
                return false;
            }
            // A null field is stored as an encrypted empty string, because EncryptConfig replaces
            // null with empty.
            EncryptConfig(ActiveCodeKey, responseRegisterInfo.ActiveCode);
            EncryptConfig(EntityNameKey, responseRegisterInfo.EntityName);
            EncryptConfig(ExpireDateKey, responseRegisterInfo.ExpireDate);
            return true;
        }

        private static string GetErrorText(ResponseRegisterInfo response)
        {
            if (response != null)
            {
                // Returns the first non-empty server error in this fixed order, so a licence-code
                // error is shown ahead of machine or version errors.
                foreach (string error in new[] { response.LinceseCode_Error, response.MachineId_Error, response.ClientVersion_Error,
                    response.ExcelVersion_Error, response.OfficeLanguagId_Error, response.OfficeProcessName_Error,
                    response.AddinNames_Error, response.DatetimeSN_Error })
                {
                    if (!string.IsNullOrEmpty(error))
                    {
                        return error;
                    }
                }
            }
            // Used when there is no reply, such as when no code was sent, or when the reply
            // carries no error text.
            return "激活失败，未注册。";
        }

        private static void EncryptConfig(string key, string value)
        {
            // The two-argument SetValue saves the file immediately, once for every key written.
            UserConfigHelper.SetValue(key, DESHeper.EncryptDES(value ?? string.Empty, LocalMachine.UserPCId()));
        }

        /// <summary>
        /// 读取并解密配置值；没有或无法解密（如配置来自别的机器）时返回空字符串
        /// </summary>
        private static string DecryptConfig(string key)
        {
            string value = UserConfigHelper.GetValue(key);
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            try
            {
                return DESHeper.DecryptDES(value, LocalMachine.UserPCId());
            }
            catch (Exception ex)
            {
                // Any failure, such as text that is not Base64 or a machine id that differs from
                // the one used to encrypt, is logged and read as no value.
                log.Error(ex);
                return string.Empty;
            }
        }
    }
}
