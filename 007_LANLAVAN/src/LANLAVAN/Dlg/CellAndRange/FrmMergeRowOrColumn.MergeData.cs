/*
 * Joins the cells of the user's Excel range into its first column (column mode) or its first row
 * (row mode), linking each cell's value with m_Delimiter. The first column or row is read into
 * oValue: a 2-D array for several cells, or a single value for one cell. Each later cell that is
 * not empty and not an error is appended to its entry, using either the displayed text or the raw
 * value. The source cells can then be cleared, or cleared and merged, and oValue is written back
 * as text. All the Excel work runs between RunExcelApiActionsStart and RunExcelApiActionsEnd, and
 * a progress bar shows for large ranges.
 */
using System;
using System.Data;
using System.Windows.Forms;
using log4net;
using LANLAVAN.Melretro.KLocalhost;
using SymeLia.Common.Units;
using SymeLia.Common.KExtensions;
using Microsoft.VisualBasic;
using Microsoft.Office.Interop.Excel;
namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmMergeRowOrColumn: FrmBase
    {
        private void MergeData()
        {
            int lCount, i, j, m;
            bool boolShowProgress = false;
            bool boolFormatted = false;
            dynamic oValue;
            const int nMaxProgressValue = 500;

            i = 0;
            // j is the row count and m is the column count; i counts the processed cells and
            // drives the progress bar.
            j = m_UserRange.Rows.Count;
            m = m_UserRange.Columns.Count;
            // Counts only the cells that get appended: every cell outside the first column, or
            // outside the first row in row mode. A 10x51 range in column mode gives 500, which
            // turns the progress bar on.
            lCount = optColumn.Checked ? m_UserRange.Rows.Count * (m_UserRange.Columns.Count - 1) : m_UserRange.Columns.Count * (m_UserRange.Rows.Count - 1);

            // This is paired with RunExcelApiActionsEnd in the finally block, so the end call runs
            // even when the merge throws.
            KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler);

            try
            {
                // Only ranges with 500 or more appended cells show the progress bar, which runs as
                // a percentage from 0 to 100.
                if (lCount >= nMaxProgressValue)
                {
                    fraProgress.Visible = true;
                    fraProgress.Value = 0;
                    fraProgress.Minimum = 0;
                    fraProgress.Maximum = 100;
                    boolShowProgress = true;
                }

                if (optColumn.Checked)
                {
                    // The Value of a multi-row column comes back as a 1-based object array indexed
                    // [row, 1]. A single cell comes back as a scalar, which sends every later step
                    // down the non-array branch.
                    oValue = m_UserRange.Columns[1].Value;
                    if (Information.IsArray(oValue))
                    {
                        boolFormatted = true;
                    }

                    for (int x = 1; x <= j; x++)
                    {
                        // With formatted values on, each seed entry is replaced by its displayed
                        // Text, so the whole joined string uses the same form.
                        if (chkFormattedValues.Checked)
                        {
                            if (boolFormatted)
                            {
                                oValue[x, 1] = m_UserRange.Cells[x, 1].Text;
                            }
                            else
                            {
                                // A scalar only occurs when the range has one row, so x is always
                                // 1 here and Cells[1,1] is the cell being seeded.
                                oValue = m_UserRange.Cells[1, 1].Text;
                            }
                        }

                        for (int y = 2; y <= m; y++)
                        {
                            if (boolShowProgress)
                            {
                                i = i + 1;
                                // nMaxProgressValue / 20 is 25, so the bar updates every 25 cells.
                                // For example, i = 250 with lCount = 500 gives a value of 50.
                                if (i % (nMaxProgressValue / 20) == 0)
                                {
                                    fraProgress.Value = (int)(100.0d * (i / (lCount * 1.0d)));
                                    // Lets the form repaint the progress bar while this
                                    // synchronous loop is still running.
                                    new Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase().DoEvents();
                                }
                            }

                            // Error and empty cells add nothing, not even a delimiter. For
                            // example, A, B, empty, C with "," gives "A,B,C".
                            if (!g_xlApp.WorksheetFunction.IsError(m_UserRange.Cells[x, y]) && !Information.IsDBNull(m_UserRange.Cells[x, y]) && !((Range)m_UserRange.Cells[x, y]).IsEmpty())
                            {
                                if (chkFormattedValues.Checked)
                                {
                                    if (boolFormatted)
                                    {
                                        oValue[x, 1] = oValue[x, 1] + m_Delimiter + m_UserRange.Cells[x, y].Text.ToString();
                                    }
                                    else
                                    {
                                        oValue = oValue + m_Delimiter + m_UserRange.Cells[x, y].Text.ToString();
                                    }
                                }
                                else
                                {
                                    if (boolFormatted)
                                    {
                                        // Without formatted values, the raw Value is turned into a
                                        // string by KCommFunc.ExcelValueToString instead of using
                                        // the displayed text.
                                        oValue[x, 1] = oValue[x, 1] + m_Delimiter + KCommFunc.ExcelValueToString(m_UserRange.Cells[x, y].Value);
                                    }
                                    else
                                    {
                                        oValue = oValue + m_Delimiter + KCommFunc.ExcelValueToString(m_UserRange.Cells[x, y].Value);
                                    }
                                }
                            }

                            // Only the Delete and Merge options empty the appended source cells;
                            // otherwise they keep their contents and only the first column
                            // changes.
                            if (optDelete.Checked || optMerge.Checked)
                            {
                                // A cell inside a larger merged area has a different MergeArea
                                // address. It is unmerged first, because Excel will not clear part
                                // of a merged area.
                                if (m_UserRange.Cells[x, y].Address != m_UserRange.Cells[x, y].MergeArea.Address)
                                {
                                    m_UserRange.Cells[x, y].UnMerge();
                                }

                                m_UserRange.Cells[x, y].ClearContents();
                            }
                        }

                        if (optMerge.Checked)
                        {
                            // Resize[1, m] from the first cell covers the whole row of the range.
                            // The other cells were cleared above, so the merge only keeps the
                            // first cell.
                            m_UserRange.Cells[x, 1].Resize[1, m].Merge();
                        }
                    }

                    // The text format is set before the write, so joined strings such as "1,2"
                    // stay text and Excel does not parse them as numbers or dates.
                    m_UserRange.Columns[1].NumberFormatLocal = "@";
                    // The whole array is written in one call. The merged rows have the first
                    // column as their top-left cell, so each joined string lands there.
                    m_UserRange.Columns[1].Value = oValue;
                }
                else
                {
                    // Row mode mirrors the column branch. The first row's Value is an array
                    // indexed [1, column], and it is a scalar only for a single cell.
                    oValue = m_UserRange.Rows[1].Value;
                    if (Information.IsArray(oValue))
                    {
                        boolFormatted = true;
                    }

                    for (int y = 1; y <= m; y++)
                    {
                        if (chkFormattedValues.Checked)
                        {
                            if (boolFormatted)
                            {
                                oValue[1, y] = m_UserRange.Cells[1, y].Text;
                            }
                            else
                            {
                                // A scalar here means the range has one column, so y is always 1.
                                oValue = m_UserRange.Cells[1, 1].Text;
                            }
                        }

                        for (int x = 2; x <= j; x++)
                        {
                            if (boolShowProgress)
                            {
                                i = i + 1;
                                // Row mode updates the bar every 100 cells instead of every 25.
                                if (i % 100 == 0)
                                {
                                    fraProgress.Value = (int)(100.0d * (i / (lCount * 1.0d)));
                                    new Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase().DoEvents();
                                }
                            }

                            // This is the same filter as in column mode, with emptiness checked
                            // before the error test.
                            if (!((Range)m_UserRange.Cells[x, y]).IsEmpty())
                            {
                                if (!g_xlApp.WorksheetFunction.IsError(m_UserRange.Cells[x, y]))
                                {
                                    if (chkFormattedValues.Checked)
                                    {
                                        if (boolFormatted)
                                        {
                                            oValue[1, y] = oValue[1, y] + m_Delimiter + m_UserRange.Cells[x, y].Text.ToString();
                                        }
                                        else
                                        {
                                            oValue = oValue + m_Delimiter + m_UserRange.Cells[x, y].Text.ToString();
                                        }
                                    }
                                    else
                                    {
                                        if (boolFormatted)
                                        {
                                            oValue[1, y] = oValue[1, y] + m_Delimiter + KCommFunc.ExcelValueToString(m_UserRange.Cells[x, y].Value);
                                        }
                                        else
                                        {
                                            oValue = oValue + m_Delimiter + KCommFunc.ExcelValueToString(m_UserRange.Cells[x, y].Value);
                                        }
                                    }
                                }
                            }

                            if (optDelete.Checked || optMerge.Checked)
                            {
                                if (m_UserRange.Cells[x, y].Address != m_UserRange.Cells[x, y].MergeArea.Address)
                                {
                                    m_UserRange.Cells[x, y].UnMerge();
                                }

                                m_UserRange.Cells[x, y].ClearContents();
                            }
                        }

                        if (optMerge.Checked)
                        {
                            // Resize[j, 1] covers the whole column of the range, starting from its
                            // first-row cell.
                            m_UserRange.Cells[1, y].Resize[j, 1].Merge();
                        }
                    }
                    // Text format is applied before the row is written back, for the same reason
                    // as in column mode.
                    m_UserRange.Rows[1].NumberFormatLocal = "@";
                    m_UserRange.Rows[1].Value = oValue;

                }

                // The bar is hidden when the merge finishes normally; the catch block hides it on
                // failure.
                fraProgress.Visible = false;
            }
            catch (Exception ep)
            {
                // The range can be left partly cleared, so the user is told.
                s_log.Error(ep);
                fraProgress.Visible = false;
                // The message box uses this form as its owner.
                MessageBoxExt.Show(ep.Message, MessageBoxButtons.OK, MessageBoxIcon.Error, this);
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd();
            }
        }
    }
}
