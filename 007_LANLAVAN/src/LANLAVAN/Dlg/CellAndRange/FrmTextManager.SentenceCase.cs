/*
 * Capitalizes the first letter of every sentence in the text of an Excel range, one area at a
 * time. The work is wrapped between KApplication.RunExcelApiActionsStart and
 * RunExcelApiActionsEnd. The sentence pattern must load through CreateRegEx into the shared
 * m_RegEx before any cell is read. Single-cell areas are edited as one string. Larger areas are
 * read into a 2-D array, changed in memory and written back in one assignment.
 */
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using Microsoft.Office.Interop.Excel;
using System;
using System.Text.RegularExpressions;
using SymeLia.Common;
using Microsoft.VisualBasic;
using System.Windows.Forms;
using LANLAVAN.Units;
using URange = Microsoft.Office.Interop.Excel.Range;

namespace LANLAVAN.Dlg.CellAndRange
{
public partial class FrmTextManager : FrmBase
{
    /// <summary>
    /// 標題字首字母大寫
    /// </summary>
    public void SentenceCaps(Range rngSource)
    {
        KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false);
        try
        {
            string str1;
            string resultString;
            string firstChar;
            short matchPosition;

            // A sentence starts at a non-space character other than . ! ?, may contain terminators
            // not followed by an optional quote and whitespace or end, and ends before whitespace
            // or end; "hi there. bye" gives "hi there." and "bye".
            string Pattern = @"[^.!?\s][^.!?]*(?:[.!?](?!['""]?\s|$)[^.!?]*)*[.!?]?['""]?(?=\s|$)";

            // If the pattern cannot be set up, nothing is changed, though the finally block still
            // runs.
            if (!CreateRegEx(Pattern))
            {
                return;
            }

            foreach (Range rng in rngSource.Areas)
            {
                if (rng.Cells.Count == 1)
                {
                    // An empty cell converts to an empty string, which has no matches, so it is
                    // not written back.
                    str1 = Convert.ToString((object)rng.Value);

                    var matches = m_RegEx.Matches(str1);
                    if (matches.Count > 0)
                    {
                        foreach (Match match in matches)
                        {
                            resultString = "";
                            matchPosition = 1;
                            firstChar = VBString.Left(match.Value, 1);
                            // Codes 34 and 39 are the double and single quote; the quote is kept
                            // and the next character is uppercased, so "'ok now" becomes "'Ok
                            // now".
                            if (Strings.Asc(firstChar) == 34 || Strings.Asc(firstChar) == 39)
                            {
                                matchPosition = 2;
                                resultString = firstChar;
                            }
                            resultString += VBString.Mid(match.Value, matchPosition, 1).ToUpper() + VBString.Mid(match.Value, matchPosition + 1);

                            // Count -1 with a text compare replaces every case-insensitive
                            // occurrence of the sentence, not only this match.
                            str1 = Strings.Replace(str1, match.Value, resultString, 1, -1, Microsoft.VisualBasic.CompareMethod.Text);
                        }
                        rng.Value = str1;
                    }
                }
                else
                {
                    var xx = rng.Value;
                    // Value and Formula give parallel 1-based arrays, so the same indexes address
                    // one cell in both.
                    object[,] ff = rng.Formula;
                    for (int i = 1; i <= Information.UBound(xx); i++)
                    {
                        for (int j = 1; j <= Information.UBound(xx, 2); j++)
                        {
                            // Formula cells keep their formula when the block is written back.
                            if (ff[i, j] is string f && f.StartsWith("="))
                            {
                                xx[i, j] = f;
                                continue;
                            }
                            // Numbers, dates and empty cells are left as read.
                            if (!(xx[i, j] is string))
                            {
                                continue;
                            }
                            MatchCollection matches = m_RegEx.Matches(xx[i, j]);
                            if (matches.Count > 0)
                            {
                                foreach (Match match in matches)
                                {
                                    resultString = "";
                                    matchPosition = 1;
                                    firstChar = VBString.Left(match.Value, 1);
                                    if (Strings.Asc(firstChar) == 34 || Strings.Asc(firstChar) == 39)
                                    {
                                        matchPosition = 2;
                                        resultString = firstChar;
                                    }
                                    resultString += VBString.Mid(match.Value, matchPosition, 1).ToUpper() + VBString.Mid(match.Value, matchPosition + 1);

                                    xx[i, j] = Strings.Replace(xx[i, j], match.Value, resultString, 1, -1, Microsoft.VisualBasic.CompareMethod.Text);
                                }
                            }
                        }
                    }
                    // Formula cells hold their formula text here, so this write does not replace
                    // them with computed values.
                    rng.Value = xx;
                }
            }
        }
        catch (Exception e)
        {
            // The error is logged and not rethrown; areas written before it keep their changes.
            s_log.Error(e);

        }
        finally
        {
            // Runs after an early return as well as after an error.
            KApplication.RunExcelApiActionsEnd(true, true, true);
        }
    }

}
}
