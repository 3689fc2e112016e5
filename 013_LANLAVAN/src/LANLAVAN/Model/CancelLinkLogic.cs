/*
 * Removes hyperlinks in Excel according to the flags on a CancelLinkModel: the active sheet, the
 * sheets of the active workbook, or a range given as text. Action brackets the work between
 * CommFunc's Excel start and end calls and logs any exception. DeleteLinks then runs each flagged
 * scope in turn, so one call can clear several scopes. Before deleting, each scope runs CommFunc's
 * checks and saves undo state; after deleting, it attaches an undo entry.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop.Excel;
using LANLAVAN.Language;
using LANLAVAN.Units;
using LANLAVAN.Melretro.KLocalhost;

namespace LANLAVAN.Model
{
        public class CancelLinkLogic : ModelBase, IDataModelBase
        {
                /// <summary>
                /// Holds the user's choices; the constructor fills it and callers may replace it
                /// through the property.
                /// </summary>
                private CancelLinkModel m_CancelLinkModel;
                /// <summary>
                /// Shared logger, set once by the static constructor before any instance exists.
                /// </summary>
                private static log4net.ILog log;

                public CancelLinkLogic()
                {
                        CancelLinkModel = new CancelLinkModel();
                }


                public CancelLinkModel CancelLinkModel
                {
                        get
                        {
                                return m_CancelLinkModel;
                        }
                        set
                        {
                                m_CancelLinkModel = value;
                        }
                }

                /// <summary>
                /// Returns true even when an exception was caught and logged, so the result does
                /// not show whether links were removed.
                /// </summary>
                public bool Action()
                {
                        try
                        {
                                CommFunc.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false);
                                DeleteLinks();
                        }
                        catch (Exception ex)
                        {
                                log.Error(ex);
                        }
                        finally
                        {
                                // Runs after success or failure, so the end call always pairs with
                                // the start call above.
                                CommFunc.RunExcelApiActionsEnd(true, true, true);
                        }
                        return true;
                }

                public void DeleteLinks()
                {
                        // The flags are independent and run in the order sheet, workbook, region,
                        // so enabling all three processes the active sheet more than once.
                        if (CancelLinkModel.IsCurrentSheet)
                        {
                                DeleteCurrentSheetLinks();
                        }
                        if (CancelLinkModel.IsCurrentWorkbook)
                        {
                                DeleteWorkbookLinks();
                        }
                        if (CancelLinkModel.IsSelectRegion)
                        {
                                DeleteSelectRegionLinks();
                        }
                }

                public void DeleteSelectRegionLinks()
                {
                        // An invalid range string shows message AM0012 and returns before any undo
                        // state is saved.
                        if (!CommFunc.IsRange(CancelLinkModel.SelectRegion))
                        {
                                MessageBoxExt.Show(TxtMain.AM0012, null );
                                return;
                        }
                        Range currentSelectedRange = CommFunc.GetRangeFormStr(CancelLinkModel.SelectRegion);
                        Worksheet worksheet = CommFunc.GetWorksheetFromRange(currentSelectedRange);
                        // If no worksheet can be resolved from the range, nothing is deleted and
                        // no message is shown.
                        if (worksheet == null)
                        {
                                return;
                        }
                        if (CommFunc.CurrentSatisfyCondition(CommFunc.True, null , null , CommFunc.True_True , CommFunc.True_True , null , CommFunc.True, null) == false)
                        {
                                return;
                        }
                        // Undo state is saved only after every check passes, so an early return
                        // leaves no pending undo entry.
                        CommFunc.m_UndoUtilities.SaveRangeInfo(null , null);

                        // In filter mode a cell is skipped when its entire row or column is
                        // hidden, so only visible cells lose their links; otherwise every cell in
                        // the range is cleared.
                        if (worksheet.FilterMode)
                        {
                                foreach (dynamic item in currentSelectedRange)
                                {
                                        // Hidden arrives through a dynamic COM call, so
                                        // Convert.ToBoolean turns it into a bool before the test.
                                        if (Convert.ToBoolean(item.EntireRow.Hidden) || Convert.ToBoolean(item.EntireColumn.Hidden))
                                        {
                                                continue;
                                        }
                                        else
                                        {
                                                item.Hyperlinks.Delete();
                                        }
                                }
                        }
                        else
                        {
                                foreach (dynamic item in currentSelectedRange)
                                {
                                        item.Hyperlinks.Delete();
                                }
                        }
                        // Pairs with SaveRangeInfo above and records the deletion as one undo
                        // step.
                        CommFunc.m_UndoUtilities.AttachUndoRangeInfo(UndoAction.Undo_CancelLinkHyperlink);
                }

                public void DeleteWorkbookLinks()
                {
                        // When this call returns true, the method exits before the workbook is
                        // saved for undo.
                        if (CommFunc.Stop4FilterModeSheet(TxtMain.CL0006, null))
                        {
                                return;
                        }

                        CommFunc.m_UndoUtilities.SaveCurrentWorkbook();
                        foreach (dynamic item in ExcelApp.ActiveWorkbook.Sheets)
                        {
                                if (CommFunc.CurrentSatisfyCondition(CommFunc.True, CommFunc.True, null, null, CommFunc.True, null, CommFunc.True, null))
                                {
                                        // With IsContainHideSheets set, every sheet is cleared;
                                        // otherwise a sheet is cleared only when CheckErr returns
                                        // true for it.
                                        if (CancelLinkModel.IsContainHideSheets)
                                        {
                                                item.Hyperlinks.Delete();
                                        }
                                        else if (CommFunc.CheckErr(item))
                                        {
                                                item.Hyperlinks.Delete();
                                        }
                                }
                        }
                        // The whole workbook pass becomes a single undo entry.
                        CommFunc.m_UndoUtilities.AttachUndoCurrentWorkbook(UndoAction.Undo_CancelLinkHyperlink);
                }

                public void DeleteCurrentSheetLinks()
                {
                        if (CommFunc.CurrentSatisfyCondition(CommFunc.True, CommFunc.True, null, CommFunc.True_True, CommFunc.True, CommFunc.True, CommFunc.True, null) == false)
                        {
                                return;
                        }
                        // With no active sheet, neither undo state nor deletion happens.
                        if (ActiveSheet != null)
                        {
                                CommFunc.m_UndoUtilities.SaveRangeInfo(null , null);
                                // One call removes every hyperlink on the sheet instead of looping
                                // over cells.
                                ActiveSheet.Hyperlinks.Delete();
                                CommFunc.m_UndoUtilities.AttachUndoRangeInfo(UndoAction.Undo_CancelLinkHyperlink);
                        }
                }

                static CancelLinkLogic()
                {
                        log = log4net.LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
                }
        }

}
