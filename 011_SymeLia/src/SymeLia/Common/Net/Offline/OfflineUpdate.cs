using log4net;

using SymeLia.Common.Units;


namespace SymeLia.Common.Net.Offline
{
    /// <summary>
    /// 离线模式下更新调整为： 更新都调用此类， 不让其它版本来调用了
    /// </summary>
    public class OfflineUpdate : IUpdate
    {
        public bool IsForceUpdate()
        {
            return false;
        }
        public bool OpenUpdateUrl()
        {            
            // The download address comes from the Excel connection settings, not from a server
            // call.
            string url = Common.Connect.ExcelApp.UpgradeURL;
            NativeMethods.ShellExecute(System.IntPtr.Zero, "open", url, "", "", NativeMethods.ShowCommands.SW_SHOWNORMAL);
            ShowUpdateTipsIcon = false;
            return true;
        }

        public bool DoUpdate(bool manual = false)
        {
            if (manual)
            {
                MessageBoxExt.Show("请联系你们客户更新");
            }
            return true;
        }

        private bool showTipsIcon = false;
        public bool ShowUpdateTipsIcon
        {
            get
            {
                return showTipsIcon;
            }
            set
            {
                showTipsIcon = value;
            }
        }
    }
}
