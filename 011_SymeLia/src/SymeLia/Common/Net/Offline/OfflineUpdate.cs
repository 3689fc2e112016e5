using log4net;
using LANLAVAN.Melretro.KLocalhost;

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
            // Offline there is no server to ask, so the fixed download address is opened (the same
            // one SymeLia.Update's offline update opens); the host application has no such setting.
            string url = "https://updates.example";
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
