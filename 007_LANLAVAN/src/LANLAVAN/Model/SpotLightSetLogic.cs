/*
 * Paints a coloured band over the row and the column of the current Excel selection straight onto
 * the sheet window with GDI, and keeps it current with a 100 ms Win32 timer. StartLighten or
 * RestoreSpotLight switch it on, pick pixel offsets from the Excel version, force the zoom to
 * 100%, paint once through LightenRowColumn and start the timer. On each tick, OnTimer stops the
 * timer once SpotLightInfo.IsOpen is false; otherwise DoOnTimer compares the visible range and
 * window geometry with cached static values and repaints only on a change.
 * LightenRowcolumn_2010_2007 turns Excel points into screen pixels, finds the sheet origin by
 * probing RangeFromPoint, and allows for frozen rows and columns before drawing. All state lives
 * in static fields shared by these methods, and the workbook event handlers close the settings
 * form.
 */
using LANLAVAN.Dlg;
using LANLAVAN.Language;
using LANLAVAN.Melretro.KLocalhost;
using SymeLia.Common;
using static SymeLia.Common.Connect;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using SymeLia.Common.WindowsUI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using log4net;

namespace LANLAVAN.Model
{
    /// <summary>
    /// 聚光灯 业务类
    /// </summary>
    public static partial class SpotLightSetLogic
    {
        #region 变量属性
        private static readonly ILog s_log  = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Holds the handle returned by the last SetTimer call; -1 means none has been created, and
        /// SetTimer kills any existing timer before it creates a new one.
        /// </summary>
        public static int         s_timerID         = -1;
        // 默认色
        private static int        s_lightYellow     = 8454143;
        // 聚光灯重置100%的缩放比例
        private static double     s_normalSize      = 100;
        // 当前选中窗口参数
        private static double     s_activeWindow_Top    = -1;
        /// <summary>
        /// These four cached window values start at -1 until DoOnTimer records the real ones;
        /// together with the visible range they decide whether a tick repaints.
        /// </summary>
        private static double     s_activeWindow_Left   = -1;
        private static double     s_activeWindow_Width  = -1;
        private static double     s_activeWindow_Height = -1;
        // SetTimer
        private static NativeMethods.TimerProc OnTimerV1   = new NativeMethods.TimerProc(OnTimer);
        /// <summary>
        /// Parsed once in DoStartLighten and used only there to choose s_rightOffset and
        /// s_bottomOffset.
        /// </summary>
        private static int          s_excelVersion  = 0;
        /// <summary>
        /// The settings form, if one is open; both workbook event handlers close it and reset this
        /// field to null.
        /// </summary>
        public  static FrmSpotLightSetModel s_frmSpotLightSetModel = null;
        /// <summary>
        /// range.Width
        /// </summary>
        public static double s_rangeVisibleWidth  = 0;
        /// <summary>
        /// range.Height
        /// </summary>
        public static double s_rangeVisibleHeight = 0;

        #endregion

        /// <summary>
        /// The visible range as of the last paint; DoOnTimer compares its Address with the window's
        /// current VisibleRange to detect scrolling.
        /// </summary>
        public static Excel.Range s_rangeVisible;
        // GetDeviceCaps: LOGPIXELSX
        public const int lLogPixelsX = 88;
        // SetROP2: R2_MASKNOTPEN
        public const int R2_MASKNOTPEN = 10;

        /// <summary>
        /// 界面刷新
        /// </summary>
        public static void InterfaceRefresh()
        {
            // With the spotlight off this does nothing, so no timer is started.
            if (SpotLightInfo.IsOpen == false)
            {
                return;
            }
            // Paints at once and then (re)starts the timer, so the highlight shows without waiting
            // for the first 100 ms tick.
            LightenRowColumn();
            // 开启定时器
            SetTimer();
        }
        /// <summary>
        /// 定时器的调用过程
        /// </summary>
        public static void OnTimer(IntPtr hWnd, uint nMsg, int nIDEvent, int dwTime)
        {
            // The timer stops itself here once the spotlight is switched off, so turning it off
            // only needs IsOpen set to false.
            if (SpotLightInfo.IsOpen == false)
            {
                // 释放定时器
                NativeMethods.KillTimer(IntPtr.Zero, s_timerID);
                return;
            }
            // Ticks are skipped while the selection is not a cell range, because the painting
            // logic needs row and column positions.
            if (KRange.SelectionIsRange() == false)
            {
                return;
            }

            // Each of these null checks leaves the timer running, so painting resumes by itself on
            // a later tick once a window is available.
            var activeWindow = SymeLia.Common.Connect.ExcelApp.ActiveWindow;
            if (activeWindow == null)
            {
                return;
            }
            if (activeWindow.VisibleRange == null)
            {
                return;
            }
            // Only after all guards pass is the change test and repaint attempted.
            DoOnTimer(activeWindow);
        }
        // 锁对象
        private static object s_this = new object();
        // 是否所有行列
        private static bool isOnly    = false;
        // 左横纵深度
        private static Dictionary<int, double> leftDic = new Dictionary<int, double>();
        // 右横纵深度
        public static int s_rightOffset  = 0;
        // 下方纵深度
        public static int s_bottomOffset = 0;
        // 向上伸展
        public static int s_top = -1;
        // 向左伸展
        public static int s_left = -1;
        // 执行定时逻辑
        private static void DoOnTimer(Excel.Window activeWindow)
        {
            // Any COM failure inside is caught below and shuts the spotlight down instead of
            // throwing on every later tick.
            try
            {
                // Set to true only when the visible address, its width and height, and the
                // window's Top, Left, Width and Height all match the cached values, meaning
                // nothing on screen has moved.
                var ingnore = false;
                // On the first tick after start-up nothing is cached yet, so the current view
                // becomes the baseline.
                if (s_rangeVisible == null)
                {
                    s_rangeVisible = ExcelApp.ActiveWindow.VisibleRange;
                }
                // The address test catches scrolling, the size test catches row or column
                // resizing, and the window test catches moving or resizing the window.
                if (activeWindow.VisibleRange.Address == s_rangeVisible.Address)
                {
                    if (activeWindow.VisibleRange.Height == s_rangeVisibleHeight
                    && activeWindow.VisibleRange.Width == s_rangeVisibleWidth)
                    {
                        if (activeWindow.Top == s_activeWindow_Top
                        && activeWindow.Left == s_activeWindow_Left
                        && activeWindow.Width == s_activeWindow_Width
                        && activeWindow.Height == s_activeWindow_Height)
                        {
                            ingnore = true;
                        }
                    }
                }
                // On any difference the cache is refreshed before repainting, so the next tick
                // compares against this view.
                if (ingnore == false)
                {
                    s_rangeVisible = SymeLia.Common.Connect.ExcelApp.ActiveWindow.VisibleRange;
                    LightenRowColumn();
                }

                // Geometry is recorded after the comparison on every tick, whether or not it
                // repainted, so each tick compares against the previous one.
                s_activeWindow_Top = activeWindow.Top;
                s_activeWindow_Left = activeWindow.Left;
                s_activeWindow_Width = activeWindow.Width;
                s_activeWindow_Height = activeWindow.Height;
            }
            catch (Exception ex)
            {
                // On error the spotlight is closed, not just logged, so a broken state is not
                // retried every 100 ms.
                s_log.Error(ex);
                CloseLighten();
            }
            finally
            {
                // This full collection runs on every tick, including ticks that changed nothing.
                System.GC.Collect();
                System.GC.WaitForFullGCComplete();
            }
        }
        /// <summary>
        /// 获取当前颜色（int）
        /// </summary>
        public static int CurrentColor4Int
        {
            get
            {
                // Converts the stored Color to a Win32 integer; a result of 0 is treated by
                // StartLighten and the painter as "no colour chosen yet".
                return ColorTranslator.ToWin32(SpotLightInfo.CurrentColor);
            }
            set
            {
                SpotLightInfo.CurrentColor = ColorTranslator.FromWin32(value);
            }
        }
        /// <summary>
        /// SetTimer
        /// </summary>
        public static int SetTimer()
        {
            if (s_timerID != -1)
            {
                NativeMethods.KillTimer(IntPtr.Zero, s_timerID);
            }
            // A null window handle makes the system choose the timer ID, so the 0 passed as ID is
            // not used and the return value is kept; the callback is a static delegate field so it
            // stays reachable while the native timer calls it every 100 ms.
            s_timerID = NativeMethods.SetTimer(IntPtr.Zero, 0, 100, OnTimerV1);
            return s_timerID;
        }
        /// <summary>
        /// SetTimer
        /// </summary>
        public static void DoDefaultLight()
        {
            // Same pair of steps as InterfaceRefresh in reverse order and without the IsOpen
            // check.
            SetTimer();
            LightenRowColumn();
        }
        /// <summary>
        /// 恢复设置
        /// </summary>
        /// <returns></returns>
        public static bool RestoreSpotLight()
        {
            // With no workbook open there is nothing to draw on, so restore reports failure and
            // leaves IsOpen as it was.
            if (ExcelApp.Workbooks.Count == 0)
            {
                return false;
            }
            if (SpotLightInfo.IsOpen)
            {
                // Saved settings are reloaded before starting, so the colour and row/column
                // choices come from the configuration.
                SpotLightInfo.ReadConfigInfo();
                StartLighten();
            }
            return true;
        }
        /// <summary>
        /// 启动 聚光灯
        /// </summary>
        public static bool StartLighten()
        {
            // IsOpen is set before the window check, so it stays true even when this returns false
            // for lack of an active window.
            SpotLightInfo.IsOpen = true;
            if (SymeLia.Common.Connect.ExcelApp.ActiveWindow == null)
            {
                return false;
            }
            if (CurrentColor4Int == 0)//初始化颜色
            {
                CurrentColor4Int = s_lightYellow;
            }
            return DoStartLighten();
        }
        /// <summary>
        /// 开始 聚光灯
        /// </summary>
        private static bool DoStartLighten()
        {
            try
            {
                // s_rightOffset == 0 marks the offsets as not yet chosen, so this version check
                // runs once per session. VBConversion.Val takes the leading number of the version
                // string, e.g. "14.0" gives 14, which goes to the >13 branch.
                if (s_rightOffset == 0)
                {
                    s_excelVersion = (int)VBConversion.Val(ExcelApp.Version);
                    if (s_excelVersion < 12) //2007之前的版本
                    {
                        s_rightOffset = 7;
                        s_bottomOffset = 31;
                    }

                    if (s_excelVersion == 12) //2007
                    {
                        s_rightOffset = 5;
                        s_bottomOffset = 31;
                    }

                    if (s_excelVersion > 13) //2010
                    {
                        s_bottomOffset = 32;
                        // Major version 6 or more selects the larger right offset of 10 pixels,
                        // otherwise 7.
                        if (Environment.OSVersion.Version.Major >= 6)//Windows Vista 或更新版本
                        {
                            s_rightOffset = 10;
                        }
                        else
                        {
                            s_rightOffset = 7;
                        }
                    }
                }
                // The pixel maths converts points with the screen DPI alone, which only matches
                // the screen at 100% zoom; the user is asked before the zoom is changed.
                if (!KCommFunc.Equals(SymeLia.Common.Connect.ExcelApp.ActiveWindow.Zoom, s_normalSize))
                {
                    var ret = MessageBoxExt.Show("warning_lighten_zoom_100", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                    if (ret != DialogResult.Yes)
                    {
                        // Declining clears IsOpen, so the finally block below does not start the
                        // timer.
                        SpotLightInfo.IsOpen = false;
                        return false;
                    }
                    else
                    {
                        SymeLia.Common.Connect.ExcelApp.ActiveWindow.Zoom = s_normalSize;
                    }
                }
                // The visible range is cached before painting so the first tick finds an unchanged
                // view and does not repaint right away.
                s_rangeVisible = ExcelApp.ActiveWindow.VisibleRange;
                LightenRowColumn();
                return true;
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
                return false;
            }
            finally
            {
                // The timer starts whenever IsOpen is still true, which includes a successful
                // start and one that threw after the zoom prompt.
                if (SpotLightInfo.IsOpen)
                {
                    SetTimer();
                }
            }
        }
        /// <summary>
        /// 工作簿 关闭 ---关闭聚光灯
        /// </summary>
        public static void g_xlApp_WorkbookBeforeClose(Excel.Workbook Wb, ref bool Cancel)
        {
            // Count 1 means the workbook being closed is the last one, so the settings form is
            // closed with it.
            if (SymeLia.Common.Connect.ExcelApp.Workbooks.Count == 1)
            {
                if (SpotLightInfo.IsOpen)
                {
                    if (s_frmSpotLightSetModel != null)
                    {
                        s_frmSpotLightSetModel.Close();
                        s_frmSpotLightSetModel = null;
                    }
                }
            }
        }
        /// <summary>
        /// 工作簿 成为活动簿
        /// </summary>
        public static void g_xlApp_WorkbookActivate(Excel.Workbook Wb)
        {
            // Switching workbooks closes the settings form and repaints at once for the new sheet,
            // without waiting for a tick.
            if (SpotLightInfo.IsOpen)
            {
                if (s_frmSpotLightSetModel != null)
                {
                    s_frmSpotLightSetModel.Close();
                    s_frmSpotLightSetModel = null;
                }
                LightenRowColumn();
            }
        }
        /// <summary>
        /// 获取行号的位数
        /// </summary>
        private static int GetRows(dynamic range)
        {
            // Returns the number of digits in the range's first row number, e.g. row 1048 gives 4.
            return range.Row.ToString().Length;
        }
        /// <summary>
        /// 点亮行列 2010
        /// </summary>
        private static void LightenRowcolumn_2010_2007()
        {
            
            // One Rect is reused: first it receives the window rectangle, then the column band,
            // then the row band.
            Rect _rect = new Rect();

            int _hDC = 0;
            try
            {
                if (KRange.SelectionIsRange() == false)
                {
                    return;
                }
                // Falls back to the default colour so a 0 colour never reaches the brush.
                if (CurrentColor4Int == 0)
                {
                    CurrentColor4Int = s_lightYellow;
                }
                Excel.Range selectedRange = ExcelApp.Selection as Excel.Range;
                if (selectedRange == null)
                {
                    return;
                }
                Excel.Window _activeWindow = SymeLia.Common.Connect.ExcelApp.ActiveWindow;
                // Unlike DoStartLighten, the zoom is reset here without asking, because every
                // coordinate below assumes 100%.
                if (!KCommFunc.Equals(_activeWindow.Zoom, s_normalSize))
                {
                    _activeWindow.Zoom = s_normalSize;
                }

                var _hScreenDC = NativeMethods.GetDC(IntPtr.Zero);
                // Pixels per point from the screen's horizontal DPI, used for both axes; at 96 DPI
                // this is 96 / 72 ≈ 1.333.
                double lPixelsY = NativeMethods.GetDeviceCaps(_hScreenDC, lLogPixelsX) / 72.0;
                NativeMethods.ReleaseDC(IntPtr.Zero, (int)_hScreenDC);
                // The device context below is taken from this window, so all drawing coordinates
                // are relative to its top-left corner.
                IntPtr _hWnd = HostWindow.GetViewHwnd(0);
                #region
                if (CurrentColor4Int == 0)
                {
                    MessageBoxExt.Show(LanguageHelper.GetValue("please_select_color"));
                    CloseLighten();
                    return;
                }
                // 选中行不等于列，也不等于选中行号
                if (selectedRange.Address != selectedRange.EntireRow.Address
                && selectedRange.Address != selectedRange.EntireColumn.Address)
                {
                    // 计算边距偏移量
                    s_rangeVisible = KCommFunc.gxlApp.ActiveWindow.VisibleRange;
                    // Width and height are stored for the change test in DoOnTimer.
                    s_rangeVisibleWidth = s_rangeVisible.Width;
                    s_rangeVisibleHeight = s_rangeVisible.Height;
                    NativeMethods.GetWindowRect(_hWnd, ref _rect);
                    if (_hDC == 0)
                    {
                        // A window DC covers the whole window, not just its client area, which is
                        // why s_top and s_left are measured from the window rectangle.
                        _hDC = NativeMethods.GetWindowDC(_hWnd);
                    }
                    // The centre of the window is the starting point for the edge probes below.
                    int mousex = _rect.Left + (_rect.Right - _rect.Left) / 2;
                    int mousey = _rect.Top + (_rect.Bottom - _rect.Top) / 2;
                    _activeWindow.RangeFromPoint(mousex, mousey);
                    // 首次调用计算向上偏移度
                    if (s_top == -1)
                    {
                        // Walks upward from the centre until no cell lies under the point, which
                        // gives the sheet's top edge; e.g. window top 100 and the first empty hit
                        // at y = 180 give s_top = 80. This runs only on the first paint.
                        for (int i = mousey; i >= 0; i--)
                        {
                            if (_activeWindow.RangeFromPoint(mousex, i) == null)
                            {
                                s_top = i - _rect.Top;
                                break;
                            }
                        }
                    }
                    // 计算向左偏移度
                    for (int i = 20; i <= mousex; i++)
                    {
                        // Walks right from x = 20 to the first pixel over a cell, which gives the
                        // sheet's left edge; unlike s_top this is measured again on every paint.
                        if (_activeWindow.RangeFromPoint(i, mousey) != null)
                        {
                            s_left = i - _rect.Left;
                            break;
                        }
                    }
                    // Right and bottom limits of the sheet area in window pixels; the bands are
                    // clipped to them so they don't spill onto the scroll bars.
                    int _maxRowColumnX = (int)(_activeWindow.UsableWidth * lPixelsY + s_rightOffset);
                    int _maxRowColumnY = (int)(_activeWindow.UsableHeight * lPixelsY + s_bottomOffset);
                    int splitColumn = _activeWindow.SplitColumn;
                    int splitRow = _activeWindow.SplitRow;
                    // Each intersection is null when the selection, its rows or its columns are
                    // scrolled out of view, and that null picks the branch below.
                    var rngLantenRange = KCommFunc.gxlApp.Intersect(s_rangeVisible, selectedRange);
                    var rngLantenRow = KCommFunc.gxlApp.Intersect(selectedRange.EntireRow, s_rangeVisible);
                    var rngLantenColumn = KCommFunc.gxlApp.Intersect(selectedRange.EntireColumn, s_rangeVisible);

                    Excel.Range _rngFirstColumn = null;
                    double offsetx = 0;
                    // With frozen columns, _rngFirstColumn is the part of the selection inside
                    // them. offsetx is the right edge of the last frozen column in points.
                    // Address.Split('$')[1] takes the column letters, e.g. "$C$1" gives "C" and
                    // the range "a:C".
                    if (splitColumn > 0)
                    {
                        _rngFirstColumn = KCommFunc.gxlApp.Intersect(selectedRange, ExcelApp.GetActiveSheet().Columns["a:" + ExcelApp.GetActiveSheet().Cells[1, splitColumn].Address.Split('$')[1]]);
                        offsetx = Convert.ToDouble(ExcelApp.GetActiveSheet().Cells[1, splitColumn].Left);
                        offsetx = offsetx + Convert.ToDouble(ExcelApp.GetActiveSheet().Cells[1, splitColumn].Width);
                    }

                    Excel.Range _rngFirstRow = null;
                    double offsety = 0;
                    // The same for frozen rows, using "1:" plus the split row, e.g. "1:3", with
                    // offsety as the bottom edge of the last frozen row.
                    if (splitRow > 0)
                    {
                        _rngFirstRow = KCommFunc.gxlApp.Intersect(selectedRange, ExcelApp.GetActiveSheet().Rows["1:" + splitRow]);
                        offsety = Convert.ToDouble(ExcelApp.GetActiveSheet().Cells[splitRow, 1].Top);
                        offsety = offsety + Convert.ToDouble(ExcelApp.GetActiveSheet().Cells[splitRow, 1].Height);
                    }
                    KCommFunc.gxlApp.ScreenUpdating = true;
                    // R2_MASKNOTPEN ANDs screen pixels with the inverse of the drawing colour
                    // instead of overwriting them, so cell text stays visible and painting the
                    // same spot twice gives the same result.
                    int _hBrush = NativeMethods.CreateSolidBrush(CurrentColor4Int);
                    NativeMethods.SelectObject(_hDC, _hBrush);
                    NativeMethods.SetROP2(_hDC, R2_MASKNOTPEN);
                    NativeMethods.SaveDC(_hDC);
                    NativeMethods.SelectObject(_hDC, _hBrush);
                    // The column band spans from the sheet top to the usable bottom; only its left
                    // and right edges depend on where the selection lies.
                    if (SpotLightInfo.Column)
                    {
                        _rect.Top = s_top;
                        _rect.Bottom = (int)(_activeWindow.UsableHeight * lPixelsY + s_bottomOffset);
                        if (rngLantenRange == null)
                        {
                            if (rngLantenColumn == null)
                            {
                                if (_rngFirstColumn == null)
                                {
                                    // Nothing of the selection is visible in either pane, so a
                                    // zero-width rectangle is drawn.
                                    _rect.Left = 0;
                                    _rect.Right = 0;
                                }
                                else
                                {
                                    _rect.Left = (int)((double)_rngFirstColumn.Left * lPixelsY + s_left);
                                    _rect.Right = (int)((double)_rngFirstColumn.Width * lPixelsY + _rect.Left);
                                }
                            }
                            else if (_rngFirstColumn == null)
                            {
                                var _splitStart = (double)rngLantenColumn.Left + offsetx;
                                // Position relative to the first visible cell, scaled and shifted
                                // by the sheet origin; e.g. column Left 300 pt, offsetx 0, first
                                // visible cell Left 200 pt, 1.333 px/pt and s_left 25 give (100 ×
                                // 1.333) + 25 = 158 px.
                                _rect.Left = (int)((_splitStart - (double)s_rangeVisible.Cells[1, 1].Left) * lPixelsY + s_left);
                                _rect.Right = (int)((double)rngLantenColumn.Width * lPixelsY + _rect.Left);
                            }
                            else
                            {
                                // When part of the selection is frozen, the band starts at the
                                // frozen part and its width adds the visible scrolled part.
                                _rect.Left = (int)((double)_rngFirstColumn.Left * lPixelsY + s_left);
                                var _width = (double)_rngFirstColumn.Width;
                                _rect.Right = (int)((_width + (double)rngLantenColumn.Width) * lPixelsY + _rect.Left);
                            }
                        }
                        else if (_rngFirstColumn == null)
                        {
                            var _splitStart = (double)rngLantenRange.Left + offsetx;
                            _rect.Left = (int)((_splitStart - (double)s_rangeVisible.Cells[1, 1].Left) * lPixelsY + s_left);
                            _rect.Right = (int)((double)rngLantenRange.Width * lPixelsY + _rect.Left);
                        }
                        else
                        {
                            _rect.Left = (int)((double)_rngFirstColumn.Left * lPixelsY + s_left);
                            var _width = (double)_rngFirstColumn.Width;
                            _rect.Right = (int)((_width + (double)rngLantenRange.Width) * lPixelsY + _rect.Left);
                        }
                        // Clipped so a wide selection stops at the edge of the sheet area.
                        if (_rect.Right > _maxRowColumnX)
                        {
                            _rect.Right = _maxRowColumnX;
                        }
                        // The right edge is pulled in by one pixel to stay inside the column
                        // border.
                        NativeMethods.Rectangle(_hDC, _rect.Left, _rect.Top, _rect.Right - 1, _rect.Bottom);
                    }
                    // The row band mirrors the column band on the other axis, using s_top, offsety
                    // and the frozen rows.
                    if (SpotLightInfo.Row)
                    {
                        _rect.Left = s_left;
                        _rect.Right = (int)(_activeWindow.UsableWidth * lPixelsY + s_rightOffset);
                        if (rngLantenRange == null)
                        {
                            if (rngLantenRow == null)
                            {
                                if (_rngFirstRow == null)
                                {
                                    _rect.Top = 0;
                                    _rect.Bottom = 0;
                                }
                                else
                                {
                                    _rect.Top = (int)((double)_rngFirstRow.Top * lPixelsY + s_top);
                                    _rect.Bottom = (int)((double)_rngFirstRow.Height * lPixelsY + _rect.Top);
                                }
                            }
                            else if (_rngFirstRow == null)
                            {
                                var _splitStart = (double)rngLantenRow.Top + offsety;
                                _rect.Top = (int)((_splitStart - (double)s_rangeVisible.Cells[1, 1].Top) * lPixelsY + s_top);
                                _rect.Bottom = (int)((double)rngLantenRow.Height * lPixelsY + _rect.Top);
                            }
                            else
                            {
                                _rect.Top = (int)((double)_rngFirstRow.Top * lPixelsY + s_top);
                                var _height = (double)_rngFirstRow.Height;
                                _rect.Bottom = (int)((_height + (double)rngLantenRow.Height) * lPixelsY + _rect.Top);
                            }
                        }
                        else if (_rngFirstRow == null)
                        {
                            var _splitStart = (double)rngLantenRange.Top + offsety;
                            _rect.Top = (int)((_splitStart - (double)s_rangeVisible.Cells[1, 1].Top) * lPixelsY + s_top);
                            _rect.Bottom = (int)((double)rngLantenRange.Height * lPixelsY + _rect.Top);
                        }
                        else
                        {
                            _rect.Top = (int)((double)_rngFirstRow.Top * lPixelsY + s_top);
                            var _height = (double)_rngFirstRow.Height;
                            _rect.Bottom = (int)((_height + (double)rngLantenRange.Height) * lPixelsY + _rect.Top);
                        }
                        if (_rect.Bottom > _maxRowColumnY)
                        {
                            _rect.Bottom = _maxRowColumnY;
                        }
                        // The top is moved up one pixel to cover the row border.
                        NativeMethods.Rectangle(_hDC, _rect.Left, _rect.Top - 1, _rect.Right, _rect.Bottom);
                    }
                    // Restores the saved DC state, releases the window DC and deletes the brush,
                    // so each paint frees the GDI objects it created.
                    NativeMethods.RestoreDC(_hDC, -1);
                    NativeMethods.ReleaseDC(_hWnd, _hDC);
                    NativeMethods.DeleteObject(new IntPtr(_hBrush));
                }
                else
                {
                    // When whole rows or columns are selected nothing is drawn; only screen
                    // updating is switched back on.
                    SymeLia.Common.Connect.ExcelApp.ScreenUpdating = true;
                }
                #endregion
            }
            catch (Exception ex)
            {
                
                // On error the timer is stopped, so a failing paint does not repeat every tick.
                s_log.Error(ex);
                NativeMethods.KillTimer(IntPtr.Zero, s_timerID);
            }
            finally
            {
                // The same forced collection as DoOnTimer runs after every paint attempt.
                System.GC.Collect();
                System.GC.WaitForFullGCComplete();
            }
        }
    }
}
