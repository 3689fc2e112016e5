/*
 * Collects the outcome of a registration check: per-field error messages, licence details as
 * strings and a validity flag. The instance starts valid, and assigning any error property marks
 * it invalid. Callers can therefore set errors as they find them and read _Valid at the end.
 */
namespace SymeLia.WebApi.Model
{
    public class ResponseRegisterInfo
    {
        /// <summary>
        /// AuthorizedUser starts as the text 0, ActiveCode and EntityName start empty, and
        /// AppendInfo takes the caller's default text.
        /// </summary>
        public ResponseRegisterInfo(string defaultAppendInfo)
        {
            ActiveCode = "";
            AuthorizedUser = "0";
            EntityName = "";
            _Valid = true;
            AppendInfo = defaultAppendInfo;
        }

        private string _MachineId_Error;
        public string MachineId_Error { 
            get { return _MachineId_Error;}
            // Any assignment flips _Valid to false, even null or an empty string; no error setter
            // ever sets it back to true.
            set
            {
                _MachineId_Error = value;
                _Valid = false;
            }
        }

        private string _ClientVersion_Error;
        public string ClientVersion_Error
        {
            get { return _ClientVersion_Error; }
            set
            {
                _ClientVersion_Error = value;
                _Valid = false;
            }
        }

        private string _OfficeLanguagId_Error;
        public string OfficeLanguagId_Error
        {
            get { return _OfficeLanguagId_Error; }
            set
            {
                _OfficeLanguagId_Error = value;
                _Valid = false;
            }
        }

        private string _OfficeProcessName_Error;
        public string OfficeProcessName_Error
        {
            get { return _OfficeProcessName_Error; }
            set
            {
                _OfficeProcessName_Error = value;
                _Valid = false;
            }
        }

        private string _AddinNames_Error;
        public string AddinNames_Error
        {
            get { return _AddinNames_Error; }
            set
            {
                _AddinNames_Error = value;
                _Valid = false;
            }
        }

        private string _LinceseCode_Error;
        public string LinceseCode_Error
        {
            get { return _LinceseCode_Error; }
            set
            {
                _LinceseCode_Error = value;
                _Valid = false;
            }
        }

        private string _DatetimeSN_Error;
        public string DatetimeSN_Error
        {
            get { return _DatetimeSN_Error; }
            set
            {
                _DatetimeSN_Error = value;
                _Valid = false;
            }
        }

        /// <summary>
        /// ExcelVersion_Error follows the same rule but has no matching message in ConstString.
        /// </summary>
        private string _ExcelVersion_Error;

        public string ExcelVersion_Error
        {
            get { return _ExcelVersion_Error; }
            set
            {
                _ExcelVersion_Error = value;
                _Valid = false;
            }
        }



        /// <summary>
        /// _Valid is publicly settable, so it can be reset to true directly; the string Valid is
        /// separate, and nothing shown keeps the two in step.
        /// </summary>
        public bool _Valid { get; set; }

        public string Valid { get; set; }

        /// <summary>
        /// 授权实体及授权名称
        /// </summary>
        public string EntityName { get; set; }

        /// <summary>
        /// _Duration holds a number while Duration holds text; neither is derived from the other
        /// here.
        /// </summary>
        public long _Duration { get; set; }

        /// <summary>
        /// 剩余天数
        /// </summary>
        public string Duration { get; set; }

        /// <summary>
        /// 授权用户数
        /// </summary>
        public string AuthorizedUser { get; set; }

        public string ActiveCode { get; set; }
        public string ExpireDate { get; set; }
        public string CurrentDatetime { get; set; }
        public string AppendInfo { get; set; }
    }
}
