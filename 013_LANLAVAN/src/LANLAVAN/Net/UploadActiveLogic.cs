/*
 * Talks to the registration web service: fetches client version info and posts an activation
 * request describing this machine. PostClientInfo builds the request in _PostClientInfo, with each
 * field DES-encrypted under the shared DesKey, posts it as JSON through PostMachineInfo, then
 * DecryptData decodes the response's Valid flag using the machine id as the key. Any exception on
 * that path is logged and turns into a null result.
 */
using System;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Microsoft.Office.Core;
using System.Management;
using System.Diagnostics;
using log4net;
using Newtonsoft.Json;
using SymeLia.WebApi.Model;
using WebApi.Common;
using SymeLia.Common;
using LANLAVAN.Melretro.EncryptionDecryption;

namespace LANLAVAN.Net
{
    public class UploadActiveLogic
    {
        private static ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Key passed to DESHeper for every request field; the response flag is decrypted with the
        /// machine id instead.
        /// </summary>
        private const string DesKey = "CHANGEME";

        /// <summary>
        /// Cached version info; once set, later online calls return it without another request.
        /// </summary>
        static ClientVersionInfo _ClientVersionInfo = null;
        /// <summary>
        /// 获取客户端版本信息
        /// </summary>
        static public ClientVersionInfo GetClientVersionInfo()
        {
            // While offline the default info is returned and cached on every call, so that default
            // is also kept after the connection returns.
            if (!LocalMachineInfo.IsConnected())
            {
                _ClientVersionInfo = GetDefaultClientVersionInfo();
            }
            if (_ClientVersionInfo == null)
            {

                string httpResult = GetPostHttp.HttpGetString(UrlInfo.ClientVersion , "");

                // An empty or null HTTP reply falls back to the default; otherwise the body is
                // parsed as JSON.
                if (string.IsNullOrEmpty(httpResult))
                {
                    _ClientVersionInfo = GetDefaultClientVersionInfo();
                }
                else
                {
                    _ClientVersionInfo = JsonConvert.DeserializeObject<ClientVersionInfo>(httpResult);
                }
                
            }
            return _ClientVersionInfo;
        }

        private static ClientVersionInfo GetDefaultClientVersionInfo()
        {
            ClientVersionInfo clientVersionInfo = new ClientVersionInfo();
            clientVersionInfo.ClientVersion = "SYMELIAV2.2.12";
            clientVersionInfo.IsForceUdpate = false;
            clientVersionInfo.UpdateUrl = "https://downloads.example/applicationdowload";
            return clientVersionInfo;

        }
        /// <param name="active_code">授权码</param>
        static public ResponseRegisterInfo PostClientInfo(string active_code)
        {
            // Stays null if building, posting or decrypting throws.
            ResponseRegisterInfo rMachineInfo= null;
            try
            {
                rMachineInfo = _PostClientInfo(active_code);
            }
            catch (Exception ex)
            {
                 
                _log.Error(ex);
            }
            return rMachineInfo;
        }


        private static ResponseRegisterInfo _PostClientInfo(string activeCode)
        {
            RequestRegisterInfo machineInfo = new RequestRegisterInfo();
            machineInfo.MachineId = DESHeper.EncryptDES(LocalMachineInfo.UserPCId, DesKey);
            // Keeps only the first two characters of the Excel version, e.g. "16.0" becomes "16".
            machineInfo.ExcelVersion = DESHeper.EncryptDES(Connect.ExcelApp.Version.Substring(0, 2), DesKey); ;
            machineInfo.ClientVersion = DESHeper.EncryptDES(Update.GetDllVersion(), DesKey);
            // The UI language id is sent as its numeric string.
            machineInfo.OfficeLanguagId = DESHeper.EncryptDES(Connect.ExcelApp.LanguageSettings.get_Language(MsoAppLanguageID.msoLanguageIDUI).ToString(), DesKey);
            machineInfo.AddinNames = DESHeper.EncryptDES(LocalMachineInfo.GetAddinNames(), DesKey);
            machineInfo.OfficeProcessName = DESHeper.EncryptDES(Process.GetCurrentProcess().ProcessName, DesKey);
            machineInfo.LinceseCode = DESHeper.EncryptDES(activeCode, DesKey);
            machineInfo.DatetimeSN = DESHeper.EncryptDES(KDatetime.CreateNowDateTime("yyyyMMddHHmmss"), DesKey);
            ResponseRegisterInfo rMachineInfo = PostMachineInfo(machineInfo);
            if (rMachineInfo == null)
            {
                _log.Error("POST请求没有任何返回结果");
            }
            // With a null response DecryptData dereferences it and throws, which PostClientInfo
            // catches and turns into a null result.
            DecryptData(rMachineInfo);
            return rMachineInfo;
        }


        /// <param name="requestRegisterInfo"></param>
        /// <returns></returns>
        public static ResponseRegisterInfo PostMachineInfo(RequestRegisterInfo requestRegisterInfo)
        {
            string jsonStrPost = JsonConvert.SerializeObject(requestRegisterInfo);

            // Posts the serialized request to UrlInfo.Register; a null or empty reply yields null.
            string httpResult = GetPostHttp.HttpPost(UrlInfo.Register, jsonStrPost);

            if (String.IsNullOrEmpty(httpResult))
            {

                return null;
            }
            ResponseRegisterInfo respRegisterModel = JsonConvert.DeserializeObject<ResponseRegisterInfo>(httpResult);
            
            return respRegisterModel;
        }


        /// <summary>
        /// 解密数据
        /// </summary>
        /// <param name="responseRegisterInfo"></param>
        /// <returns></returns>
        public static bool DecryptData(ResponseRegisterInfo responseRegisterInfo)
        {

            // Convert.ToBoolean accepts only "True" or "False" ignoring case, so any other
            // decrypted text throws FormatException; the parsed value goes into _Valid while Valid
            // keeps the encrypted text.
            responseRegisterInfo._Valid = Convert.ToBoolean(DESHeper.DecryptDES(responseRegisterInfo.Valid, LocalMachineInfo.UserPCId));
            // Always returns true; failures surface as exceptions instead.
            return true;
        }
    }
}
