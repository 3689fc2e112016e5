/*
 * Fills blank cells in a single contiguous Excel selection, working either from a custom character
 * or from the cells above or to the left, with undo support. Action first checks the selection and
 * adjusts it. It then counts the cells, counting each merge area once, and stops if nothing is
 * blank or the sheet is protected. Next it saves undo information and passes the shared working
 * state by reference to DoCustomChar, DoUp or DoLeft. Finally it registers the undo action.
 */
using SymeLia.Common;
using LANLAVAN.Language;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SymeLia.Common.ApiDiff;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using LANLAVAN.Melretro.KLocalhost;


namespace LANLAVAN.Model
{

    public partial class RegionFillLogic : DataModelBase, IDataModelBase
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(RegionFillLogic));

        /// <summary>
        /// Label whose text is cleared at the start of each Action run.
        /// </summary>
        public System.Windows.Forms.Label ToolTip;

        /// <summary>
        /// Picks which selection adjustment and which fill routine Action uses.
        /// </summary>
        public SelectType SelectType;

        public string SpecCharacter;

        /// <summary>
        /// Returns false when validation stops the fill before any change is made. Otherwise it
        /// returns true, including when an exception was caught and logged.
        /// </summary>
        public bool Action()
        {
            // These locals are shared with the Do* routines through ref parameters, so their
            // values after the counting pass are what those routines start from.
            int KRow = 0;
            int KCol = 0;
            int num = 0;
            int num2 = 0;
            string Tips = string.Empty;
            string text = string.Empty;
            bool flag = false;
            bool flag2 = false;
            object Format = null;
            try
            {
                ToolTip.Text = string.Empty;
                if (base.SelectRange == null)
                {
                    MessageBoxExt.Show("region_fill_cell_cover_selectRegion_Invalid_Please_Try_Again");
                    return false;
                }
                // A multi-area selection, such as ranges picked with Ctrl, is rejected because the
                // rest of the code treats the range as one rectangular block.
                if (base.SelectRange.Areas.Count != 1)
                {
                    MessageBoxExt.Show("region_fill_cell_cover_select_no_continuityRegion");
                    return false;
                }
                KApiDiff.AdaptEnableCancelKey(XlEnableCancelKey.xlErrorHandler);
                Range range;
                Dictionary<string, string> BeChangeDic = new Dictionary<string, string>();
                Dictionary<string, string> BePosDic = new Dictionary<string, string>();
                range = base.SelectRange;
                switch (SelectType)
                {
                    case SelectType.BlankCell_Up_NoNullValue:
                        // When the selection starts in row 1, that row has nothing above it. A
                        // single-row selection there only sets Tips and flag2, and the range
                        // itself is left unchanged.
                        if (((Range)range.Cells[1]).Row != 1 || range.Rows.Count != 1)
                        {
                            if (((Range)range.Cells[1]).Row == 1)
                            {
                                // Drops the first row. For example, A1:C5 is offset to A2:C6 and
                                // then resized to 4 rows, which gives A2:C5.
                                range = range.Offset[1].Resize[range.Rows.Count - 1];
                            }
                        }
                        else
                        {
                            Tips = LanguageHelper.GetValue("region_fill_cell_cover_only_one_row");
                            flag2 = true;
                        }
                        break;
                    case SelectType.BlankCell_Left_NoBlankValue:
                        if (((Range)range.Cells[1]).Column != 1 || range.Columns.Count != 1)
                        {
                            if (((Range)range.Cells[1]).Column == 1)
                            {
                                // The column version of the same trim. For example, A1:E3 becomes
                                // B1:E3.
                                range = range.Offset[Type.Missing, 1].Resize[Type.Missing, range.Columns.Count - 1];
                            }
                        }
                        else
                        {
                            Tips = LanguageHelper.GetValue("region_fill_cell_cover_only_one_col");
                            flag2 = true;
                        }
                        break;
                    case SelectType.Custom_Character:
                        break;
                }
                // When MergeCells is null, each cell is visited so that every merge area is
                // counted once. Its first cell seen, scanning row by row, is recorded as a
                // position.
                if (range.MergeCells == null)
                {
                    flag = true;
                    for (KRow = 1; KRow <= range.Rows.Count; KRow++)
                    {
                        for (KCol = 1; KCol <= range.Columns.Count; KCol++)
                        {
                            if (((Range)range.Cells[KRow, KCol]).HasMergeCells())
                            {
                                // The A1-style address of the merge area is the key, so later
                                // cells of the same merged block are skipped.
                                if (!BeChangeDic.ContainsKey(((Range)range.Cells[KRow, KCol]).MergeArea.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing]))
                                {
                                    num++;
                                    BeChangeDic[((Range)range.Cells[KRow, KCol]).MergeArea.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing]] = string.Empty;
                                    // Positions are stored as "row<TAB>column" keys relative to
                                    // the adjusted range.
                                    BePosDic[KRow + "\t" + KCol] = string.Empty;
                                }
                            }
                            else
                            {
                                num++;
                                BePosDic[KRow + "\t" + KCol] = string.Empty;
                            }
                        }
                    }
                }
                else
                {
                    // In this branch BePosDic stays empty and every cell counts.
                    num = range.Cells.Count;
                }
                // If the count of non-empty cells equals the cell count, nothing is blank. For
                // example, 4 plain cells plus one merged pair give num 5, and CountA of 5 means
                // there is nothing to fill.
                if (SymeLia.Common.Connect.ExcelApp.WorksheetFunction.CountA(range) == num)
                {
                    MessageBoxExt.Show("region_fill_cell_cover_selectRegion_no_blankCell", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                if (range.GetWorksheetFromRange().ProtectContents)
                {
                    MessageBoxExt.Show("region_fill_cell_cover_selectRegion_please_cancel_protect_sheet", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                // Screen updating is turned off before the undo snapshot and the fill. The finally
                // block turns it back on whatever happens.
                SymeLia.Common.Connect.ExcelApp.ScreenUpdating = false;
                // The range state is saved before the Do* routines change any cells, and it is
                // attached as an undo entry afterwards.
                KCommFunc.m_UndoUtilities.SaveRangeInfo();
                switch (SelectType)
                {
                    case SelectType.Custom_Character:
                        DoCustomChar(ref range, ref num2, ref Tips, ref text, ref Format, flag, ref KCol, ref KRow, ref BePosDic);
                        break;
                    case SelectType.BlankCell_Up_NoNullValue:
                        DoUp(flag2, ref range, ref num2, ref Tips, ref text, ref Format, flag, ref KCol, ref KRow, ref BePosDic);
                        break;
                    case SelectType.BlankCell_Left_NoBlankValue:
                        DoLeft(flag2, ref range, ref num2, ref Tips, ref text, ref Format, flag, ref KCol, ref KRow, ref BePosDic);
                        break;
                }
                KCommFunc.m_UndoUtilities.AttachUndoRangeInfo(UndoAction.Undo_btnRegionFill);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                SymeLia.Common.Connect.ExcelApp.ScreenUpdating = true;
            }
            return true;
        }
    }

}
