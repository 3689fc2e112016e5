/*
 * Strips characters from the cells of an Excel range with a regular expression picked by the
 * m_deleteSpecialCharactersOption field, and routes space removal to one of four helpers picked by
 * m_deleteSpaceOption. DelSpeicalCharacters picks a pattern, compiles it through CreateRegEx into
 * m_RegEx, then rewrites each area of the range while leaving formulas untouched. Its Excel work
 * sits between RunExcelApiActionsStart and RunExcelApiActionsEnd, and the end call is in finally
 * so it runs even after an error.
 */
using SymeLia.Common.KExtensions;
using System;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using SymeLia.Common.Units;

namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmTextManager : FrmBase
    {
        /// <summary>
        /// “平扫”
        /// </summary>
        public void DelSpeicalCharacters(Microsoft.Office.Interop.Excel.Range rngSource)
        {

            // strPattern stays empty when the option matches none of the eight cases below.
            string strPattern = string.Empty;

            KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false);
            try
            {
                // For example, Non_numerical_and_non_alphabetic_character keeps letters, digits
                // and the dot, so "a-1.5!" becomes "a1.5".
                switch (m_deleteSpecialCharactersOption)
                {
                    case DeleteSpecialCharactersOption.Non_numberic_character: strPattern = @"\D"; break;
                    // Only form feed, newline, carriage return, tab and vertical tab count as
                    // non-printing here.
                    case DeleteSpecialCharactersOption.Non_printing_character: strPattern = @"[\f\n\r\t\v]"; break;
                    case DeleteSpecialCharactersOption.Numberic_character: strPattern = "\\d"; break;
                    case DeleteSpecialCharactersOption.Letter_character: strPattern = "[A-Za-z]"; break;
                    case DeleteSpecialCharactersOption.Non_chinese_characters: strPattern = @"[^\u3447-\uFA29]"; break;
                    case DeleteSpecialCharactersOption.Non_numerical_and_non_alphabetic_character: strPattern = @"[^A-Za-z0-9.]"; break;
                    case DeleteSpecialCharactersOption.Chinese_characters: strPattern = @"[\u3447-\uFA29]"; break;
                    // Chr(10) is the line feed, and as a pattern it matches just that single
                    // character.
                    case DeleteSpecialCharactersOption.Soft_return: strPattern = Strings.Chr(10).ToString(); break;
                }

                // This must run before the loop, because every replacement below uses m_RegEx.
                CreateRegEx(strPattern);

                // Each area is one contiguous block of a possibly multi-block selection, so each
                // yields one rectangular Formula array.
                foreach (Microsoft.Office.Interop.Excel.Range rng in rngSource.Areas)
                {
                    string sTemp;

                    // A single cell's Formula is a scalar rather than an array, so it needs its own
                    // path.
                    if (rng.Cells.Count == 1)
                    {
                        sTemp = KCommFunc.ExcelValueToString((rng.Formula));
                        // Text starting with "=" is a formula and is skipped; any other text is
                        // cleaned and written to Value.
                        if (!sTemp.StartsWith("="))
                            rng.Value = m_RegEx.Replace(sTemp, "");
                    }
                    else
                    {
                        // For several cells Formula is a 2-D array with 1-based bounds, so the loops
                        // run from 1 to UBound inclusive.
                        var v = (rng.Formula);

                        int i = 1;
                        while (i <= Information.UBound(v))
                        {
                            int j = 1;
                            while (j <= Information.UBound(v, 2))
                            {
                                // Every cell is read as its formula text: a blank cell reads "" and
                                // stays blank, a formula is written back unchanged, and numbers and
                                // dates are written back as their changed text.
                                sTemp = Convert.ToString(v[i, j]);
                                if (!sTemp.StartsWith("="))
                                    v[i, j] = m_RegEx.Replace(sTemp, "");
                                j = j + 1;
                            }
                            i = i + 1;
                        }

                        // The whole changed array goes back in a single write, rather than one
                        // write per cell.
                        rng.Formula = v;
                    }
                }

            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so areas already written keep their
                // changes.
                s_log.Error(ex);
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd(true, true, true);
            }

        }

        //平扫
        public void DelSpace(Microsoft.Office.Interop.Excel.Range rngSource)
        {
            // Any option other than these four leaves the range unchanged.
            switch (m_deleteSpaceOption)
            {
                case DeleteSpaceOption.Excess_space://清除多余空格
                    DelExtraSpace(rngSource);
                    break;
                case DeleteSpaceOption.The_leading_space://清除前导空格
                    DelLeadingSpace(rngSource);
                    break;
                case DeleteSpaceOption.Tail_space://清除后导空格
                    DelTrailingSpace(rngSource);
                    break;
                case DeleteSpaceOption.All_space://清除所有空格
                    DelAllSpaces(rngSource);
                    break;
            }
        }

    }
}
