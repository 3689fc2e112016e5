/*
 * Splits rows of the active workbook into per-item worksheets inside that same workbook. For each
 * pending item in the model, the item's row list from m_splitDict is joined into a comma-separated
 * string. One path writes the 2-D array that aSplit returns straight into cells; the other hands
 * the string to CopyRange. Sheet names are matched case-insensitively against a name-to-sheet map:
 * an existing sheet is appended to, overwritten or skipped after asking the user, and protected
 * sheets are only reported. Missing sheets are created at the end of the workbook, with optional
 * header rows copied from m_headingRowsRange.
 */
using LANLAVAN.Language;
using LANLAVAN.Melretro.KLocalhost;
using SymeLia.Common;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Windows.Forms;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public partial class FrmSplitSheets : FrmBase
    {
        /// <summary>
        /// Works only on g_xlApp.ActiveWorkbook and reports progress per item through
        /// UpdateProgress, but only while bProgress is true after ShowProcgress.
        /// </summary>
        private void SplitAllItemSaveAsCurrentWorkbook(ref bool bProgress, SymeLia.MainTab.Dlg.WorkbookAndSheets.Model.SplitSheetDataModel model)
        {
            // Keys are upper-cased so that an item such as "north" finds a sheet named "North".
            Dictionary<string, _Worksheet> dictionary = new Dictionary<string, _Worksheet>();
            object[,] value;
            Microsoft.Office.Interop.Excel.Workbook workbook = base.g_xlApp.ActiveWorkbook;

            // The whole split is skipped when the workbook structure is protected, since adding,
            // moving and naming sheets is part of it.
            if (!workbook.ProtectStructure)
            {
                this.ShowProcgress(ref bProgress, model);

                // Excel's Worksheets collection is 1-based, so index i reads sheet i + 1.
                for (int i = 0; i < workbook.Worksheets.Count; i++)
                {
                    dictionary.Add(((Worksheet)workbook.Worksheets[i + 1]).Name.ToUpper(), (Worksheet)workbook.Worksheets[i + 1]);
                }

                // Raw value arrays are written only when formulas become values and formatting is
                // ignored; otherwise every item goes through CopyRange.
                if (model.FormulaConvertValue && model.IgnoreFormat)
                {
                    int num2 = 0;
                    foreach (string text in model.WaitSplitItems)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        Clipboard.Clear();
                        // The joined list is the key aSplit turns into the array written below,
                        // and the same string is what the other branch passes to CopyRange.
                        string rows = string.Join(",", this.m_splitDict[text]);
                        value = this.aSplit(rows);
                        if (dictionary.ContainsKey(text.ToUpper()))
                        {
                            if (!dictionary[text.ToUpper()].ProtectContents)
                            {
                                // Yes appends, No replaces the contents, and Cancel leaves the
                                // sheet as it is and moves on to the next item.
                                DialogResult num3 = MessageBoxExt.Show(text + LanguageHelper.GetValue("sheet_isexists_append_data_ync"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, this);
                                _Worksheet worksheet = dictionary[text.ToUpper()];
                                if (num3 == DialogResult.Yes)
                                {
                                    // Searching "*" backwards by rows through formulas finds the
                                    // last used row; writing starts in column A one row below it,
                                    // so a sheet filled to row 12 gets new data from row 13.
                                    Range item = (Range)worksheet.Cells[worksheet.UsedRange.Find("*", Type.Missing, XlFindLookIn.xlFormulas, Type.Missing, XlSearchOrder.xlByRows, XlSearchDirection.xlPrevious, Type.Missing, Type.Missing, Type.Missing).Row + 1, 1];
                                    // The target block is as tall as the array and m_lastColumn
                                    // columns wide, so its shape matches the array it receives.
                                    item.Resize[value.GetLength(0), this.m_lastColumn].Value2 = value;
                                }
                                else if (num3 == DialogResult.No)
                                {
                                    worksheet.Cells.Clear();
                                    if (model.HeaderLineCount > 0)
                                    {
                                        // Header rows are copied first, and their formats are
                                        // cleared right after, so only their values remain.
                                        m_headingRowsRange.Copy(worksheet.Cells[1, 1]);
                                        worksheet.UsedRange.ClearFormats();
                                    }
                                    ((Range)worksheet.Cells[model.HeaderLineCount + 1, 1]).Resize[Information.UBound(value, 1) + 1, this.m_lastColumn].Value2 = value;
                                }
                            }
                            else
                            {
                                MessageBoxExt.Show(dictionary[text.ToUpper()].Name + LanguageHelper.GetValue("sheet_protect_yes_next"), this);
                            }
                        }
                        else
                        {
                            // Sheets.Add places the new sheet before the active one, so it is
                            // moved behind the last sheet before being named after the item.
                            Worksheet worksheet2 = workbook.Sheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing) as Worksheet;
                            Range rangeref = (Range)worksheet2.Cells[1, 1];
                            worksheet2.Move(After: workbook.Sheets[workbook.Sheets.Count]);
                            worksheet2.Name = text;
                            // Data starts just below the headers: with HeaderLineCount 2 the first
                            // data row is row 3.
                            if (model.HeaderLineCount > 0)
                            {
                                m_headingRowsRange.Copy(rangeref);
                                worksheet2.UsedRange.ClearFormats();
                            }
                            ((Range)worksheet2.Cells[model.HeaderLineCount + 1, 1]).Resize[Information.UBound(value, 1) + 1, this.m_lastColumn].Value2 = value;
                        }
                        // The fraction counts the current item as done, so the third of four items
                        // reports 0.75.
                        double valueProgress = ((double)num2 + 1) / (double)model.WaitSplitItems.Count;
                        if (bProgress)
                        {
                            this.UpdateProgress(valueProgress);
                        }
                        num2++;
                    }
                }
                else
                {
                    int num4 = 0;
                    foreach (object obj in model.WaitSplitItems)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        Clipboard.Clear();
                        string text2 = string.Join(",", this.m_splitDict[(string)obj]);
                        value = this.aSplit(text2);
                        if (dictionary.ContainsKey(((string)obj).ToUpper()))
                        {
                            _Worksheet worksheet3 = dictionary[((string)obj).ToUpper()];
                            if (!worksheet3.ProtectContents)
                            {
                                // Here there is no Cancel: No clears the sheet, copies the headers
                                // back and then writes, just as Yes does without clearing.
                                if (MessageBoxExt.Show(obj.ToString() + LanguageHelper.GetValue("sheet_isexists_append_data"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, this) == DialogResult.Yes)
                                {
                                    this.CopyRange(text2, worksheet3);
                                }
                                else
                                {
                                    worksheet3.Cells.Clear();
                                    if (model.HeaderLineCount > 0)
                                    {
                                        m_headingRowsRange.Copy(worksheet3.Cells[1, 1]);
                                    }
                                    this.CopyRange(text2, worksheet3);
                                }
                            }
                            else
                            {
                                MessageBoxExt.Show(worksheet3.Name + LanguageHelper.GetValue("sheet_protect_yes_next"), this);
                            }
                        }
                        else
                        {
                            (workbook.Sheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing) as Worksheet).Name = (string)obj;
                            // The new sheet is looked up again by the name it was just given
                            // before being moved to the end.
                            Worksheet worksheet4 = workbook.Sheets[obj] as Worksheet;
                            worksheet4.Move(After: workbook.Sheets[workbook.Sheets.Count]);
                            if (model.HeaderLineCount > 0)
                            {
                                m_headingRowsRange.Copy(worksheet4.Cells[1, 1]);
                            }
                            this.CopyRange(text2, worksheet4);
                        }
                        // This fraction divides by the number of entries in
                        // lstExpectantSplitItems.
                        double valueProgress = ((double)num4 + 1) / (double)this.lstExpectantSplitItems.Items.Count;
                        if (bProgress)
                        {
                            this.UpdateProgress(valueProgress);
                        }
                        num4++;
                    }
                }
            }
            else
            {
                // With protected structure, nothing is changed and only this message is shown.
                MessageBoxExt.Show("active_workbook_protect_cancel_after_try_again", this);
            }
        }
    }
}
