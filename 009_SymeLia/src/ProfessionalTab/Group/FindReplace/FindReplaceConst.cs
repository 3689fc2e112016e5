/*
 * Small helpers for find and replace: constants naming the find mode, an enum of cell data types
 * with a mapping from the OpenXML CellValues type, and a helper that opens Explorer with a file
 * selected.
 */
using System.Diagnostics;
using DocumentFormat.OpenXml.Spreadsheet;

namespace SymeLia.ProfessionalTab.Group.FindReplace
{
    /// <summary>
    /// 查找/替换的类型常量（KOOXML 的两种写法）
    /// </summary>
    public static class FindOrReplaceType
    {
        /// <summary>
        /// Both constants equal FindOrReplace.Find; only their names differ.
        /// </summary>
        public const FindOrReplace Find = FindOrReplace.Find;

        public const FindOrReplace xlFind = FindOrReplace.Find;
    }

    /// <summary>
    /// OOXML 单元格的数据类型（t 属性）
    /// </summary>
    public enum CellValuesConst
    {
        Boolean,
        Number,
        Error,
        SharedString,
        String,
        InlineString,
        Date
    }

    public static class CellValuesConstConvert
    {
        public static CellValuesConst GetCellValues(CellValues cellValues)
        {
            switch (cellValues)
            {
                case CellValues.Boolean: return CellValuesConst.Boolean;
                case CellValues.Error: return CellValuesConst.Error;
                case CellValues.SharedString: return CellValuesConst.SharedString;
                case CellValues.String: return CellValuesConst.String;
                case CellValues.InlineString: return CellValuesConst.InlineString;
                case CellValues.Date: return CellValuesConst.Date;
                // Number, and any value not listed above, maps to Number.
                default: return CellValuesConst.Number;
            }
        }
    }

    /// <summary>
    /// 在资源管理器中打开文件所在目录并选中该文件
    /// </summary>
    public static class KDirManger
    {
        public static void OpenAndSelectFile(string filePath)
        {
            // Explorer's /select, switch opens the folder that holds the file with the file
            // highlighted; quoting the path keeps paths with spaces intact.
            Process.Start("explorer.exe", "/select,\"" + filePath + "\"");
        }
    }
}
