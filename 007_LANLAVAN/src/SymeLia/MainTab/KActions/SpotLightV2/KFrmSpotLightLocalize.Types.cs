/*
 * Part of the spotlight overlay form: its logger, the point and handle helper types, a monitor DPI
 * kind enum, and an InitializeComponent that makes the form borderless, keeps it out of the
 * taskbar and hooks its Move event.
 */
using System;
using log4net;
using SymeLia.Common.Units;

namespace SymeLia.MainTab.KActions.SpotLightV2
{
    /// <summary>
    /// 聚光灯覆盖窗口用到的类型与成员（窗口本身无控件：区域由 SetPosition 画出）
    /// </summary>
    public partial class KFrmSpotLightLocalize
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(KFrmSpotLightLocalize));

        /// <summary>
        /// 聚光区的四个点：0 左上角，1/2 选区的起止边，3 右下角
        /// </summary>
        public class RECT6
        {
            public POINTAPI[] XY = new POINTAPI[4];
        }

        /// <summary>
        /// 窗口句柄
        /// </summary>
        public struct WindowHandle
        {
            public IntPtr Long;
        }

        /// <summary>
        /// The values follow the Windows MONITOR_DPI_TYPE enumeration used by the Shcore
        /// GetDpiForMonitor call.
        /// </summary>
        public enum MONITOR_DPI_TYPE
        {
            MDT_EFFECTIVE_DPI = 0,
            MDT_ANGULAR_DPI = 1,
            MDT_RAW_DPI = 2,
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            ShowInTaskbar = false;
            Move += KFrmSpotLightLocalize_Move;
        }
    }
}
