/*
 * Positions a highlight window over Excel so that it covers the selected range's full columns and
 * rows, clipped to the visible area, as a cross-shaped window region. SetPosition reads the active
 * window and selection, shows the overlay only for a single-area range, and leaves the window
 * untouched when the corner points in PA match the last drawn set LA. DrawPoint turns one pane's
 * visible intersections into screen edges in a shared RECT6, using the bV, bH and T flags to pick
 * which pane supplies each edge. SetNewPosition resets state and shows the window, while HideNow,
 * HideOnly and Terminate stop the timer first.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using log4net;
using SymeLia.Common.Units;

namespace SymeLia.MainTab.KActions.SpotLightV2
{
    public partial class KFrmSpotLightLocalize : Form
    {
        /// <summary>
        /// Fills one pane's share of the corner points. bV and bH make the first pane that shows
        /// the column or row set the near edge, and later panes may only overwrite the far edge.
        /// </summary>
        private void DrawPoint(RECT6 p, int i)
        {
            // RO is the part of the selection visible in this pane's range. It stays null when the
            // selection is scrolled out of view.
            this.RO = ((_Application)Common.Connect.ExcelApp).Intersect(this.r, this.m_pange_visibleRange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            // RV and RH are the visible strips of the selection's whole columns and whole rows.
            // They bound the vertical and horizontal bands of the cross.
            this.RV = ((_Application)Common.Connect.ExcelApp).Intersect(this.r.EntireColumn, this.m_pange_visibleRange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            this.RH = ((_Application)Common.Connect.ExcelApp).Intersect(this.r.EntireRow, this.m_pange_visibleRange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            if (this.RV != null)
            {
                if (!this.bV)
                {
                    // GetInt4BoolUseVbRule returns -1 for true, so the near X edge goes to slot 2
                    // in right-to-left sheets and slot 1 otherwise. The far edge below mirrors
                    // this into slot 1 or 2.
                    p.XY[1 - GetInt4BoolUseVbRule(this.m_displayRightToLeft)].X = (int)((dynamic)this.activeWindow).Panes[i].PointsToScreenPixelsX(this.RV.Left);
                    this.bV = true;
                }
                // The far X edge is taken while no pane has shown the selection yet (T == 0), or
                // from the pane beside the first one when the window is split by columns.
                if ((this.T == 0) || (this.m_splitColumn && this.T == 1 && i == 2) || (this.m_splitColumn && this.T == 3 && i == 4))
                {
                    // The cell one column past the strip's last column gives the right edge, since
                    // its Left equals the strip's right border.
                    p.XY[2 + GetInt4BoolUseVbRule(this.m_displayRightToLeft)].X = (int)((dynamic)this.activeWindow).Panes[i].PointsToScreenPixelsX(this.RV.get__Default(1, this.RV.Columns.Count + 1).Left);
                }
            }
            if (this.RH != null)
            {
                if (!this.bH)
                {
                    // The top of the row strip becomes Y slot 1. The cell one row past the last
                    // row gives the bottom in slot 2.
                    p.XY[1].Y = (int)((dynamic)this.activeWindow).Panes[i].PointsToScreenPixelsY(this.RH.Top);
                    this.bH = true;
                }
                // The far Y edge comes from a pane below the first one, which depends on the split
                // layout and on which pane first showed the selection.
                if ((this.T == 0) || (this.m_splitColumn && this.m_panes_Count == 2 && this.T == 1 && i == 2) || (this.m_panes_Count == 4 && this.T == 1 && i == 3) || (this.m_panes_Count == 4 && this.T == 2 && i == 4))
                {
                    p.XY[2].Y = (int)((dynamic)this.activeWindow).Panes[i].PointsToScreenPixelsY(this.RH.get__Default(this.RH.Rows.Count + 1, 1).Top);
                }
            }
            // T keeps the index of the first pane that shows the selection. It is set only while
            // it is still 0, so later panes never move it.
            if (this.T == 0) this.T = this.RO != null ? i : 0;
        }

        /// <summary>
        /// Returns false and hides the window when there is no single-area range selection or an
        /// error occurs. Otherwise it returns true, redrawing only if a corner point moved.
        /// </summary>
        public bool SetPosition()
        {
            bool show = false;
            try
            {
                this.activeWindow = Common.Connect.ExcelApp.ActiveWindow;
                this.m_selection = Common.Connect.ExcelApp.Selection;

                this.m_selectionIsRange = this.m_selection is Microsoft.Office.Interop.Excel.Range;
                if (this.m_selectionIsRange)
                {
                    this.r = (Microsoft.Office.Interop.Excel.Range)this.m_selection;
                    // A multi-area selection such as A1,C3 has Areas.Count 2 and is not shown.
                    show = r.Areas.Count <= 1;
                }
                if (show)
                {
                    // RXL7 gets the screen rectangle of the hXL7 window before Excel7Positions
                    // rebuilds PA.
                    SymeLia.Common.Units.NativeMethods.GetWindowRect(hXL7.Long, ref RXL7);
                    Excel7Positions();
                    bool changed = false;
                    // Compares all four corner points with the last drawn set. If none changed,
                    // the region is not rebuilt.
                    for (int i = 0; i <= 3; i++)
                        if (PA.XY[i].X != LA.XY[i].X || PA.XY[i].Y != LA.XY[i].Y) { changed = true; break; }
                    if (!changed) return true;
                }
            }
            catch (Exception e)
            {
                log.Error(e);
                show = false;
            }
            if (!show)
            {
                HideNow();
                return false;
            }
            // The window stays at the parent's origin and is sized to PA.XY[3], so the corner
            // points can act as client coordinates.
            Common.Units.NativeMethods.MoveWindow(hWnd_.Long, 0, 0, PA.XY[3].X, PA.XY[3].Y, false);
            float d = UpdateDisplayScale();
            // The ten vertices trace the column band x1..x2 from y0 to y3, then the row band
            // x0..x3 from y1 to y2. With fill mode 1 (ALTERNATE), the square where the bands cross
            // is enclosed twice and left unfilled, so the selection itself stays uncovered.
            coors[0].X = (int)(PA.XY[1].X * d);
            coors[0].Y = (int)(PA.XY[0].Y * d);
            coors[1].X = (int)(PA.XY[2].X * d);
            coors[1].Y = (int)(PA.XY[0].Y * d);
            coors[2].X = (int)(PA.XY[2].X * d);
            coors[2].Y = (int)(PA.XY[3].Y * d);
            coors[3].X = (int)(PA.XY[1].X * d);
            coors[3].Y = (int)(PA.XY[3].Y * d);
            coors[4].X = (int)(PA.XY[1].X * d);
            coors[4].Y = (int)(PA.XY[2].Y * d);
            coors[5].X = (int)(PA.XY[3].X * d);
            coors[5].Y = (int)(PA.XY[2].Y * d);
            coors[6].X = (int)(PA.XY[3].X * d);
            coors[6].Y = (int)(PA.XY[1].Y * d);
            coors[7].X = (int)(PA.XY[0].X * d);
            coors[7].Y = (int)(PA.XY[1].Y * d);
            coors[8].X = (int)(PA.XY[0].X * d);
            coors[8].Y = (int)(PA.XY[2].Y * d);
            coors[9].X = (int)(PA.XY[1].X * d);
            coors[9].Y = (int)(PA.XY[2].Y * d);
            coors[10].X = coors[10].Y = 0;
            // Only the first 10 entries of coors are passed as vertices.
            hPolygon.Long = Common.Units.NativeMethods.CreatePolygonRgn(ref coors[0], 10, 1);
            bool setRedraw = true;
            // SetWindowRgn takes ownership of the region, so the handle is released here only
            // when the call failed and the region stayed with the application.
            if (Convert.ToInt32(Common.Units.NativeMethods.SetWindowRgn(hWnd_.Long, hPolygon.Long, ref setRedraw)) == 0)
                SymeLia.Common.Units.NativeMethods.DeleteObject(hPolygon.Long);
            // hMain is brought to the top after the region changes.
            SymeLia.Common.Units.NativeMethods.BringWindowToTop(hMain.Long);
            // Stores the drawn points so the next call can skip an unchanged redraw.
            this.LA = this.PA;
            return true;
        }

        /// <summary>
        /// Any nonzero value counts as true.
        /// </summary>
        private bool GetBool4IntUseVbRule(int value)
        {
            return value != 0;
        }

        /// <summary>
        /// Maps true to -1, as in VB, which DrawPoint uses to shift an array index.
        /// </summary>
        private static int GetInt4BoolUseVbRule(bool value)
        {
            return value ? -1 : 0;
        }

        /// <summary>
        /// Drops the references to the Excel window and range objects held by the form.
        /// </summary>
        ~KFrmSpotLightLocalize()
        {
            this.activeWindow = (null);
            this.RO = (null);
            this.m_pange_visibleRange = (null);
            this.RV = (null);
            this.RH = (null);
        }

        /// <summary>
        /// Detaches the window from its parent before closing it.
        /// </summary>
        public void Terminate()
        {
            this.LocalizeEndtime();
            Common.Units.NativeMethods.SetParent(hWnd_.Long, IntPtr.Zero);
            this.Close();
        }

        public void HideNow()
        {
            this.LocalizeEndtime();
            this.HideOnly();
        }

        /// <summary>
        /// Always returns true. Failures are logged and hide the overlay instead of propagating.
        /// </summary>
        public bool SetNewPosition()
        {
            try
            {
                // Clears the cached selection so SetPosition reads it again.
                this.r = (null);
                this.m_selection = (null);
                this.LocalizeEndtime();
                if (this.BackColor != LANLAVAN.Model.SpotLightInfo.CurrentColor)
                    this.BackColor = LANLAVAN.Model.SpotLightInfo.CurrentColor;

                // Opacity is reset to 40 on each call and applied through Transparent.
                this.opacity = 40;

                Transparent(opacity);

                // 5 is the Win32 SW_SHOW command.
                if (!SymeLia.Common.Units.NativeMethods.IsWindowVisible(hWnd_.Long))
                    SymeLia.Common.Units.NativeMethods.ShowWindow(hWnd_.Long, 5);
                // The window is reparented to hXL7 only when NewHandle reports a new handle.
                if (NewHandle())
                    SymeLia.Common.Units.NativeMethods.SetParent(hWnd_.Long, hXL7.Long);
                // The runtime call starts only after a successful placement.
                if (SetPosition()) KSpotLightModule.LocalizeRuntimeCall();
            }
            catch (Exception e)
            {
                log.Error(e);
                this.HideNow();
            }
            return true;
        }

        /// <summary>
        /// Stops the timer whose id is held in HCSTimeID. No window handle is passed.
        /// </summary>
        public void LocalizeEndtime()
        {
            SymeLia.Common.Units.NativeMethods.KillTimer(IntPtr.Zero, (int)HCSTimeID.Long);
        }

        public void HideOnly()
        {
            this.LocalizeEndtime();
            // Hiding is skipped when no positive window handle has been set.
            if ((int)hWnd_.Long > 0)
                SymeLia.Common.Units.NativeMethods.ShowWindow(hWnd_.Long, SymeLia.Common.Units.NativeConstants.SW_HIDE);
        }

        private void KFrmSpotLightLocalize_Move(object sender, EventArgs e)
        {
        }

        public void NewObjects(Microsoft.Office.Interop.Excel.Workbook newBook, string newKey)
        {
            this.book = (newBook);
            this.m_key = newKey;
        }

        /// <summary>
        /// Asks the controller to unload the entry for this form's key when its workbook closes.
        /// </summary>
        private void Book_BeforeClose(ref bool Cancel)
        {
            if (KSpotLightModule.pppApp != null)
                KSpotLightModule.pppApp.LocalizeController(this.m_key, null, null, EnumDirective.EDUnload);
        }

        /// <summary>
        /// Always 1, so corner points are used unscaled.
        /// </summary>
        private float UpdateDisplayScale()
        {
            return 1f;
        }
    }
}
