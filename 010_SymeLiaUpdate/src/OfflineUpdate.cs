/*
 * Update checker for offline activation: it never forces an update, always reports the latest
 * version, and opens a fixed page through the shell.
 */
using System;
using SymeLia.Common.Units;
using SymeLia.Common;
using LANLAVAN.Melretro.KLocalhost;

namespace SymeLia.Update
{
    public class OfflineUpdate : IUpdate
    {
        public bool IsForceUpdate()
        {
            return false;
        }

        public bool OpenUpdateUrl()
        {
            string url="https://updates.example";
            NativeMethods.ShellExecute(IntPtr.Zero, "open", url, "", "", NativeMethods.ShowCommands.SW_NORMAL);
            return true;
        }

        public bool IsLastVersion(bool manual = false)
        {
            // Only a manual check shows a notice explaining why no version comparison is possible.
            if (manual)
                MessageBoxExt.Show("当前是离线激活，无法判断是否有最新版本！");
            return true;
        }


    }
}
