/*
 * Converts the edges of a selected Excel range into screen-pixel points stored in p.XY, one window
 * pane at a time, so the selection's row and column bands can be drawn over the sheet. DrawPoint2
 * intersects r, its whole column and its whole row with m_pange_visibleRange. It writes the start
 * points once, guarded by bV and bH, and the end points for the pane chosen by T and the split
 * flags. bV, bH and T keep their values between calls, so the result depends on the order in which
 * pane indexes i are passed.
 */
using System;
using System.Windows.Forms;

using SymeLia.Common;
using Microsoft.Office.Interop.Excel;

namespace SymeLia.MainTab.KActions.SpotLightV2
{
    public partial class KFrmSpotLightLocalize : Form
    {
        /// <summary>
        /// i picks the entry of activeWindow.Panes whose PointsToScreenPixelsX and
        /// PointsToScreenPixelsY turn point positions into screen pixels for that pane.
        /// </summary>
        private void DrawPoint2(RECT6 p, int i)
        {
            // Intersect returns null when the ranges share no cells, so RO tests r itself, RV its
            // column band and RH its row band against the visible range; the trailing Type.Missing
            // values fill the unused optional COM parameters.
            this.RO = ((_Application)Connect.ExcelApp).Intersect(this.r, this.m_pange_visibleRange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            this.RV = ((_Application)Connect.ExcelApp).Intersect(this.r.EntireColumn, this.m_pange_visibleRange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            this.RH = ((_Application)Connect.ExcelApp).Intersect(this.r.EntireRow, this.m_pange_visibleRange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            if (!object.ReferenceEquals(this.RV, null))
            {
                if (!this.bV)
                {
                    // Which XY slot receives the start X depends on m_displayRightToLeft through
                    // GetInt4BoolUseVbRule, and the end X below uses the matching offset from 2.
                    p.XY[1 - KFrmSpotLightLocalize.GetInt4BoolUseVbRule(this.m_displayRightToLeft)].X = (int)this.activeWindow.Panes[i].PointsToScreenPixelsX(this.m_selection.Left);
                    // The start is clamped to the visible left edge: if the selection maps to
                    // pixel 120 and the visible edge to 150, the start becomes 150, so the band
                    // begins at the pane's edge.
                    if (p.XY[1 - KFrmSpotLightLocalize.GetInt4BoolUseVbRule(this.m_displayRightToLeft)].X <= this.activeWindow.Panes[i].PointsToScreenPixelsX(this.m_pange_visibleRange.Left))
                    {
                        p.XY[1 - KFrmSpotLightLocalize.GetInt4BoolUseVbRule(this.m_displayRightToLeft)].X = (int)this.activeWindow.Panes[i].PointsToScreenPixelsX(this.m_pange_visibleRange.Left);
                    }
                    // Once bV is set, later panes keep this start X.
                    this.bV = true;
                }
                // The end X is written when no pane is recorded in T yet, or for pane 2 or pane 4
                // when columns are split and T holds pane 1 or pane 3.
                if (this.T == 0 || (this.m_splitColumn && this.T == 1 && i == 2) || (this.m_splitColumn && this.T == 3 && i == 4))
                {
                    if (i == 1 || i == 3)
                    {
                        // For panes 1 and 3 the end is the cell one column past the visible range,
                        // for example column 11 when 10 columns are visible, whose Left is the
                        // pane's right edge; other panes use the selection's right edge, Left plus
                        // Width.
                        p.XY[2 + KFrmSpotLightLocalize.GetInt4BoolUseVbRule(this.m_displayRightToLeft)].X = (int)this.activeWindow.Panes[i].PointsToScreenPixelsX(this.m_pange_visibleRange[1, this.m_pange_visibleRange.Columns.Count + 1].Left);
                    }
                    else
                    {
                        p.XY[2 + KFrmSpotLightLocalize.GetInt4BoolUseVbRule(this.m_displayRightToLeft)].X = (int)this.activeWindow.Panes[i].PointsToScreenPixelsX(this.m_selection.Left + this.m_selection.Width);
                    }
                }
            }
            if (!object.ReferenceEquals(this.RH, null))
            {
                if (!this.bH)
                {
                    // This mirrors the column case for the top Y in XY[1]: it is clamped to the
                    // pane's top edge and guarded by bH.
                    p.XY[1].Y = (int)this.activeWindow.Panes[i].PointsToScreenPixelsY(this.m_selection.Top);
                    if (p.XY[1].Y <= this.activeWindow.Panes[i].PointsToScreenPixelsY(this.m_pange_visibleRange.Top))
                    {
                        p.XY[1].Y = (int)this.activeWindow.Panes[i].PointsToScreenPixelsY(this.m_pange_visibleRange.Top);
                    }
                    this.bH = true;
                }
                // This block writes the end X again, gated here on m_splitRow for pane 2.
                if (this.T == 0 || (this.m_splitRow && this.T == 1 && i == 2) || (this.m_splitColumn && this.T == 3 && i == 4))
                {
                    if (i == 1 || i == 3)
                    {
                        p.XY[2 + KFrmSpotLightLocalize.GetInt4BoolUseVbRule(this.m_displayRightToLeft)].X = (int)this.activeWindow.Panes[i].PointsToScreenPixelsX(this.m_pange_visibleRange[1, this.m_pange_visibleRange.Columns.Count + 1].Left);
                    }
                    else
                    {
                        p.XY[2 + KFrmSpotLightLocalize.GetInt4BoolUseVbRule(this.m_displayRightToLeft)].X = (int)this.activeWindow.Panes[i].PointsToScreenPixelsX(this.m_selection.Left + this.m_selection.Width);
                    }
                }
            }
            if (!object.ReferenceEquals(this.RH, null))
            {
                if (!this.bH)
                {
                    p.XY[1].Y = (int)this.activeWindow.Panes[i].PointsToScreenPixelsY(this.m_selection.Top);
                    if (p.XY[1].Y <= this.activeWindow.Panes[i].PointsToScreenPixelsY(this.m_pange_visibleRange.Top))
                    {
                        p.XY[1].Y = (int)this.activeWindow.Panes[i].PointsToScreenPixelsY(this.m_pange_visibleRange.Top);
                    }
                    this.bH = false;
                }
                // The bottom Y is written when T is unset, for pane 2 of a two-pane row split, or
                // in a four-pane window for pane 3 after T=1 or pane 4 after T=2.
                if (this.T == 0 || (this.m_splitRow && this.m_panes_Count == 2 && this.T == 1 && i == 2) || ((this.m_panes_Count == 4 && this.T == 1 && i == 3) || (this.m_panes_Count == 4 && this.T == 2 && i == 4)))
                {
                    // For panes 1 and 2 the bottom edge is the top of the row just below the
                    // visible range; other panes use the selection's Top plus Height.
                    if (i == 1 || i == 2)
                    {
                        p.XY[2].Y = (int)this.activeWindow.Panes[i].PointsToScreenPixelsY(this.m_pange_visibleRange[this.m_pange_visibleRange.Rows.Count + 1, 1].Top);
                    }
                    else
                    {
                        p.XY[2].Y = (int)this.activeWindow.Panes[i].PointsToScreenPixelsY(this.m_selection.Top + this.m_selection.Height);
                    }
                }
            }
            // T records the first pane in which r itself is visible. With T=0 and a non-null RO
            // for i=1, T becomes 1, and later calls test that value in the split conditions above.
            // If RO is null, T stays 0.
            if (this.T == 0)
            {
                if (object.ReferenceEquals(this.RO, null))
                {
                    this.T = 0;
                }
                else
                {
                    this.T = i;
                }
            }
        }
    }
}
