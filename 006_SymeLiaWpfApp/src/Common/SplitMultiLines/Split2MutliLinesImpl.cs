/*
 * Splits each non-empty cell of a range into several rows, either at a delimiter or into
 * fixed-length chunks, and copies the cell's row once for each extra piece. Invoke wraps DoInvoke
 * between the KApplication start and end calls and logs any failure. DoInvoke edits the active
 * sheet through ExcelApp.
 */
using System;
using System.Linq;

using static SymeLia.Common.Connect;
using System.Reflection;
using log4net;
using SymeLia.WpfApp.Common.SplitMultiLines;
using Excel = Microsoft.Office.Interop.Excel;
using SymeLia.Common.KExtensions;

namespace SymeLia.WpfApp.Common.SplitMultiLines
{
    public class Split2MutliLinesImpl
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public static void Invoke(Split2MutliLinesModel model)
        {
            try
            {
                KApplication.RunExcelApiActionsStart(); ;
                DoInvoke(model);
            }
            catch (Exception ex)
            {
                // Failures are logged but not rethrown, and any rows already inserted stay in the
                // sheet.
                log.Error(ex);
            }
            finally
            {
                // This runs in finally so that the end call always follows the start call, even
                // when the split throws.
                KApplication.RunExcelApiActionsEnd();
            }
        }
        private static void DoInvoke(Split2MutliLinesModel model)
        {
            int lineCount = model.SourceRange.Cells.Count;
            var sheet = ExcelApp.ActiveSheet;

            // Cells are visited bottom-up because rows inserted at a cell's row shift only that
            // row and the rows below it, so the cells still to visit keep their positions.
            for (int i = lineCount; i >= 1; i--)
            {
                var cell = model.SourceRange.Cells[i];
                if (!string.IsNullOrEmpty(cell.Text))
                {
                    var text = (string)cell.Text;
                    if (model.SplitType == SplitType.Delimiter)
                    {
                        // Empty pieces are dropped, so "a,,b" split on "," gives "a" and "b". Text
                        // made only of delimiters yields no pieces and leaves the cell unchanged.
                        var chars = text.Split(new string[] { model.SplitString }, StringSplitOptions.RemoveEmptyEntries);
                        if (chars.Count() >= 1)
                        {
                            cell.Value = chars[0];
                            for (int j = 1; j < chars.Count(); j++)
                            {
                                sheet.Rows[cell.Row].Copy();
                                sheet.Rows[cell.Row].Insert(Excel.XlDirection.xlDown);
                                cell.Value = chars[j];
                            }
                        }
                    }
                    else
                    {
                        // The chunk count is rounded up, so 10 characters with Length 4 give 3
                        // rows holding 4, 4 and 2 characters. Min covers text shorter than Length.
                        var lines = (int)Math.Ceiling(text.Length * 1.0 / model.Length);
                        if (lines >= 1)
                        {
                            cell.Value = text.Substring(0, Math.Min(model.Length, text.Length));
                            for (int j = 1; j < lines; j++)
                            {
                                sheet.Rows[cell.Row].Copy();
                                sheet.Rows[cell.Row].Insert(Excel.XlDirection.xlDown);

                                if (j != lines - 1)
                                {
                                    cell.Value = text.Substring(model.Length * j, model.Length);
                                }
                                else
                                {
                                    cell.Value = text.Substring(model.Length * j);
                                }
                            }
                        }
                    }

                }
            }
            ExcelApp.CutCopyMode = Excel.XlCutCopyMode.xlCut;
        }
    }
}
