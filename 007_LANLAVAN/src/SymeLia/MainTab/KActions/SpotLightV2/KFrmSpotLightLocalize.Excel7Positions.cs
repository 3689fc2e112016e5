/*
 * Computes four anchor points for the active Excel window, stores them as PA, and on failure logs
 * the error and clears several cached ranges. Points 0 and 3 bound the usable cell area in screen
 * pixels; DrawPoint or DrawPoint2 is then called per pane and receives the same point set. All
 * four points are converted to client coordinates of the hXL7 window, mirrored for right-to-left
 * sheets, and clamped so point 2 stays inside point 3.
 */
using System;
using System.Windows.Forms;
using System.Dynamic;

using log4net;

using Excel = Microsoft.Office.Interop.Excel;
using SymeLia.Common.Units;
using Microsoft.VisualBasic.CompilerServices;

namespace SymeLia.MainTab.KActions.SpotLightV2
{
  public partial class KFrmSpotLightLocalize : System.Windows.Forms.Form
  {
    private void Excel7Positions()
    {
      try
      {
        KFrmSpotLightLocalize.RECT6 pa = new KFrmSpotLightLocalize.RECT6();
        // FD is 4000 only when the selection is an Excel range, otherwise 0.
        FD = !(m_selection is Excel.Range) ? 0 : 4000;
        this.m_displayRightToLeft = activeWindow.DisplayRightToLeft;
        bool verticalScrollBar = activeWindow.DisplayVerticalScrollBar;
        bool horizontalScrollBar = activeWindow.DisplayHorizontalScrollBar;
        bool workbookTabs = activeWindow.DisplayWorkbookTabs;
        this.m_splitRow = Convert.ToBoolean(activeWindow.SplitRow);
        this.m_splitColumn = Convert.ToBoolean(activeWindow.SplitColumn);
        this.m_panes_Count = activeWindow.Panes.Count;
        this.m_activepane_index = activeWindow.ActivePane.Index;
        // A visible scroll bar takes 20 pixels on 2013 or later and 26 before; a hidden one takes
        // 0 or 4.
        this.m_verticalScrollBarWidth = (verticalScrollBar ? (KSpotLightModule.AppGreatEqual2013 ? 20 : 26) : (KSpotLightModule.AppGreatEqual2013 ? 0 : 4));
        dynamic firstPane = activeWindow.Panes[1];
        this.m_pange_visibleRange = firstPane.VisibleRange;
        int paneLeft = firstPane.PointsToScreenPixelsX(Convert.ToInt32(this.m_pange_visibleRange.Left));
        int paneTop = firstPane.PointsToScreenPixelsY(Convert.ToInt32(this.m_pange_visibleRange.Top));
        if (this.m_displayRightToLeft)
        {
          pa.XY[0].X = this.RXL7.Left + this.m_verticalScrollBarWidth;
          // In right-to-left mode the pane offset is mirrored: with Left 100, Right 900 and
          // paneLeft 150, point 3 gets X 850.
          pa.XY[3].X = this.RXL7.Right - paneLeft + this.RXL7.Left;
        }
        else
        {
          pa.XY[0].X = paneLeft;
          pa.XY[3].X = this.RXL7.Right - (verticalScrollBar ? this.m_verticalScrollBarWidth : 0);
        }
        pa.XY[0].Y = paneTop;
        // The bottom loses 26 pixels when either the horizontal scroll bar or the workbook tabs
        // are shown.
        pa.XY[3].Y = this.RXL7.Bottom - ((horizontalScrollBar | workbookTabs ? 26 : 0));
        this.T = 0;
        this.bV = false;
        this.bH = false;
        int paneIndex;
        if (this.m_selectionIsRange)
        {
          // Panes are 1-based; the pane's visible range is reassigned to the field before each
          // call.
          for (paneIndex = 1; paneIndex <= this.m_panes_Count; ++paneIndex)
          {
            this.m_pange_visibleRange = activeWindow.Panes[paneIndex].VisibleRange;
            if (activeWindow.FreezePanes)
              this.DrawPoint(pa, paneIndex);
            else if (!activeWindow.Split || this.m_activepane_index == paneIndex)
              this.DrawPoint(pa, paneIndex);
          }
        }
        else
        {
          for (int index = 1; index <= this.m_panes_Count; ++index)
          {
            this.m_pange_visibleRange = activeWindow.Panes[index].VisibleRange;
            if (activeWindow.FreezePanes)
              this.DrawPoint2(pa, index);
            if (!activeWindow.Split || this.m_activepane_index == index)
              this.DrawPoint2(pa, index);
          }
        }
        for (int pointIndex = 0; pointIndex <= 3; ++pointIndex)
          NativeMethods.ScreenToClient(this.hXL7.Long, ref pa.XY[pointIndex]);
        if (this.m_displayRightToLeft)
        {
          // Mirrors X back after client conversion: with point 3 at 800, point 2 at 300, paneLeft
          // 150, Left 100 on 2013 or later, point 2 becomes 550.
          pa.XY[2].X = pa.XY[3].X - pa.XY[2].X + paneLeft - this.RXL7.Left - (KSpotLightModule.AppGreatEqual2013 ? 0 : 9);
          pa.XY[1].X = pa.XY[3].X - pa.XY[1].X + paneLeft - this.RXL7.Left - (KSpotLightModule.AppGreatEqual2013 ? 0 : 9);
          if (pa.XY[1].X < pa.XY[0].X)
            pa.XY[1].X = pa.XY[0].X;
        }
        if (pa.XY[2].X > pa.XY[3].X)
          pa.XY[2].X = pa.XY[3].X;
        if (pa.XY[2].Y > pa.XY[3].Y)
          pa.XY[2].Y = pa.XY[3].Y;
        if (this.m_selectionIsRange)
        {
          // Integer division: with point 3 at X 900 the limit is 600, so a width of 700 zeroes
          // that coordinate.
          if (pa.XY[2].X - pa.XY[1].X > pa.XY[3].X * 2 / 3)
            pa.XY[3].X = 0;
          if (pa.XY[2].Y - pa.XY[1].Y > pa.XY[3].Y * 2 / 3)
            pa.XY[3].Y = 0;
        }
        this.PA = pa;
      }
      catch (Exception ex)
      {
        // PA is not assigned here, so it keeps its earlier value.
        log.Error(ex);
        this.r = null;
        this.m_pange_visibleRange = null;
        this.RO = null;
        this.RV = null;
        this.RH = null;
      }
    }
  }
}
