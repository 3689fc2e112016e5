/*
 * Turns the spotlight highlight of the current row and column on and off. Lighting always goes
 * through one drawing routine. Closing clears the shared open flag, the timer, the settings window
 * and the visible range, then makes the view window repaint so the highlight disappears.
 */
using System;
using SymeLia.Common.Units;
using static SymeLia.Common.Connect;

namespace LANLAVAN.Model
{
    /// <summary>
    /// 聚光灯：点亮与关闭
    /// </summary>
    public static partial class SpotLightSetLogic
    {
        /// <summary>
        /// 按当前选区点亮所在行列（2007 及以后的宿主共用同一绘制方法）
        /// </summary>
        public static void LightenRowColumn()
        {
            LightenRowcolumn_2010_2007();
        }

        /// <summary>
        /// 关闭聚光灯：停止定时器、关闭设置窗口，并重绘视图窗口去掉着色
        /// </summary>
        public static void CloseLighten()
        {
            SpotLightInfo.IsOpen = false;
            // -1 marks "no timer"; resetting it means a second close does not kill the timer
            // again.
            if (s_timerID != -1)
            {
                NativeMethods.KillTimer(IntPtr.Zero, s_timerID);
                s_timerID = -1;
            }
            if (s_frmSpotLightSetModel != null)
            {
                s_frmSpotLightSetModel.Close();
                s_frmSpotLightSetModel = null;
            }
            s_rangeVisible = null;
            try
            {
                // A failure here is only logged, since all state above has already been reset.
                NativeMethods.InvalidateRect(HostWindow.GetViewHwnd(0), IntPtr.Zero, true);
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
            }
        }
    }
}
