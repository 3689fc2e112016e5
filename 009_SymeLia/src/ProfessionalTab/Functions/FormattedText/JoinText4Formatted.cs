/*
 * Fills cells from a template whose text contains marked placeholders. Each placeholder is
 * replaced with the displayed text of the cell it names, and that cell's font is copied onto the
 * inserted characters. SingleJoin copies the template's first cell into the target's first cell
 * and reads each placeholder as a full address. BatJoin copies it into one output cell per input
 * row and reads each placeholder as a column completed by that row's number. Both bracket the
 * Excel work with RunExcelApiActionsStart and RunExcelApiActionsEnd, the latter in a finally
 * block, and JoinTextRule supplies the pattern and the lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Excel = Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.KAssemblyInfo;

namespace SymeLia.ProfessionalTab.Functions.FormattedText
{
    public class JoinText4Formatted
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public bool BatJoin(Excel.Range templateRange, Excel.Range inputRange, Excel.Range outputRange)
        {
            if (templateRange == null)
            {
                log.Error("templateRange=null");
                return false;
            }
            if (inputRange == null)
            {
                log.Error("inputRange=null");
                return false;
            }
            if (outputRange == null)
            {
                log.Error("outputRange=null");
                return false;
            }
            // Only the first template cell is used, whatever the size of templateRange.
            Excel.Range templateContentRange = templateRange.Cells[1];
            Dictionary<int, Excel.Range> inputRows = new Dictionary<int, Excel.Range>();
            int j = 1;
            // Pairs each input row, keyed by its worksheet row number, with the next output cell
            // in order, so the third input row goes to outputRange.Cells[3]. A repeated row number
            // makes Add throw before the Excel actions start.
            foreach (Excel.Range row in inputRange.Rows)
            {
                inputRows.Add(row.Row, outputRange.Cells[j++]);
            }
            try
            {
                KApplication.RunExcelApiActionsStart(Excel.XlEnableCancelKey.xlErrorHandler, false, false, false, null);
                foreach (int rowIndex in inputRows.Keys)
                {
                    Excel.Range outRange = inputRows[rowIndex];
                    new KRange().CopyRange(templateContentRange, outRange,true,true);
                    // The row number passed here completes column-only placeholders: a placeholder
                    // naming column B, in the output for worksheet row 7, reads cell B7.
                    ReplaceTemplateContent(outRange, JointTextType.Bat, rowIndex);
                }
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd(true, true, true);
            }

            return true;
        }
        public bool SingleJoin(Excel.Range templateRange, Excel.Range targetRange)
        {
            if (templateRange == null)
            {
                log.Error("templateRange=null");
                return false;
            }
            if (targetRange == null)
            {
                log.Error("targetRange=null");
                return false;
            }
            try
            {
                KApplication.RunExcelApiActionsStart(Excel.XlEnableCancelKey.xlErrorHandler, false, false, false, null);
                Excel.Range targetContentRange = targetRange.Cells[1, 1];
                Excel.Range inputContentRange = templateRange.Cells[1, 1];
                new KRange().CopyRange(inputContentRange, targetContentRange, true, true);
                // On the Single path rowIndex is not used, because placeholders are complete
                // addresses.
                ReplaceTemplateContent(targetContentRange, JointTextType.Single,0);
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd(true, true, true);
            }
            return true;
        }

        /// <summary>
        /// Repeatedly takes the first placeholder in the cell text and replaces it in place through
        /// Characters, which keeps the cell's other rich formatting. It then resumes the search
        /// just past the inserted text. Example with markers [ and ]: in "Hi [A1]!" the match is at
        /// index 3 with length 4, Characters[4, 4] becomes the text of A1 (say "Tom"), and the next
        /// search starts at index 6, so inserted text is never rescanned.
        /// </summary>
        private bool ReplaceTemplateContent(Excel.Range targetRange, JointTextType jointTextType,int rowIndex = 0)
        {
            string pattern = JoinTextRule.GetPattern();
            MatchCollection match = Regex.Matches(targetRange.Characters[1].Text,pattern);
            while (match.Count != 0)
            {
                int startIndex = -1;
                int length = -1;
                string value = string.Empty;
                // Only the first match is used. The matches are recomputed after every replacement
                // because positions shift whenever the replacement length differs from the
                // placeholder length.
                foreach (System.Text.RegularExpressions.Match m in match)
                {
                    startIndex = m.Index;
                    length = m.Length;
                    value = m.Value;
                    break;
                }
                Excel.Range replaceRange ;
                if(jointTextType == JointTextType.Single)
                {
                    replaceRange = JoinTextRule.GetRange4A1(value);
                }
                else
                {
                    replaceRange = JoinTextRule.GetRange4ColumnAndRow(value, rowIndex);
                }
                // If the lookup returns no range, the placeholder is removed (replaced by an empty
                // string) and no font is copied.
                string replaceText = "";                
                if (replaceRange!=null)
                {
                    replaceText = (string)replaceRange.Text;
                }
                int replaceLength = replaceText.Length;  //替换后的长度
                // Regex indexes are zero-based while Characters is one-based, hence the +1.
                targetRange.Characters[startIndex+1,length].Text = replaceText;
                Excel.Font ori_font = replaceRange?.Font;
                if (replaceRange != null && ori_font != null && replaceLength>0)
                {
                    // If the source font's Size or Color is not an int, double or float, the font
                    // of the source's first character is used instead.
                    if(!HasValue(ori_font.Size.GetType()) || !HasValue(ori_font.Color.GetType()))
                    {
                        ori_font = replaceRange.Characters[1, 1].Font;
                    }
                    Excel.Font new_font = targetRange.Characters[startIndex + 1, replaceLength].Font;
                    new_font.Size = ori_font.Size;
                    new_font.Bold = ori_font.Bold;
                    new_font.Color = ori_font.Color;
                    new_font.FontStyle = ori_font.FontStyle;
                    new_font.Italic = ori_font.Italic;
                    new_font.Name = ori_font.Name;
                    new_font.Size = ori_font.Size;
                    new_font.Strikethrough = ori_font.Strikethrough;
                    new_font.Subscript = ori_font.Subscript;
                    new_font.Underline = ori_font.Underline;
                }
                match = new Regex(pattern).Matches(targetRange.Characters[1].Text, startIndex + replaceLength);
            }

            

            targetRange.NumberFormat = "General";
            return true;
        }

        private bool HasValue(Type type)
        {
            return type == typeof(int) || type == typeof(double) || type == typeof(float);
        }

    }

}
