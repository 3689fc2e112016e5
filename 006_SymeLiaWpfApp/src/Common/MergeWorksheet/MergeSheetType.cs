/*
 * Defines four merge modes, combining the source choice (path or workbook content) with the match
 * rule (same position or same field). Also declares two callback signatures that fill the body of
 * a merge result.
 */
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;

namespace SymeLia.WpfApp.Common.MergeWorksheet
{
    public enum MergeSheetType
    {
        /// <summary>
        /// 依据路径；相同的位置
        /// </summary>
        Path_Position,

        /// <summary>
        /// 依据文件内容；相同的位置
        /// </summary>
        Workbook_Position,

        /// <summary>
        /// 依据路径；相同的字段
        /// </summary>
        Path_Field,

        /// <summary>
        /// 依据文件内容；相同的字段
        /// </summary>
        Workbook_Field
    }

    /// <summary>
    /// The ref parameters let the callback replace the result sheet and advance the running row
    /// count shared with the caller.
    /// </summary>
    public delegate void SetBodyContent4Workbook(Workbook resultWorkbook, ref Worksheet mergeResultSheet, ref int resultRowsCount, int ignoreStartingRows, Worksheet sourceSheet, int sourceLastRow, int sourceColumnCount, MergeSheetType mergeSheetType);

    /// <summary>
    /// Unlike the workbook variant, resultRowsCount is passed by value. Any update the callback
    /// makes to it reaches the caller only through the returned int.
    /// </summary>
    public delegate int SetBodyContent4Path(int ignoreStartingRows, int resultRowsCount, Workbook wkbMergeResultWorkbook, Worksheet sheet, int actLastRow, int columnCount, Dictionary<string, int> soureDict, Dictionary<string, int> mergetDict, MergeSheetType mergeSheetType);
}
