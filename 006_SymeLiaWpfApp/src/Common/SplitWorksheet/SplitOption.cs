/*
 * Collects the choices for splitting a worksheet: the orientation, the number of rows or columns
 * per page, flags for format, formula, comment, index, merge and bottom-formula handling, and the
 * columns that get a formula or are deleted.
 */
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;

namespace SymeLia.WpfApp.Common.SplitWorksheet
{
    public class SplitOption
    {
        /// <summary>
        /// Both lists start empty rather than null, so callers can add column names directly.
        /// </summary>
        public SplitOption()
        {
            FormulaColumnNames = new List<string>();

            DeleteColumns = new List<string>();
        }

        /// <summary>
        /// 拆分选项
        /// </summary>
        public SplitOrientation SplitOrientation { set; get; }

        /// <summary>
        /// 每页行列数目
        /// </summary>
        public uint LineOrColumnPerPage { set; get; }

        /// <summary>
        /// 忽略格式
        /// </summary>
        public bool IsIgnoreFormat { set; get; }


        /// <summary>
        /// 公式转值
        /// </summary>
        public bool IsFormulaConvertValue { set; get; }

        /// <summary>
        /// 忽略备注
        /// </summary>
        public bool IsIgnoreComment { set; get; }


        public bool IsAddIndexColumn { set; get; }

        public bool IsMergeOneLine { set; get; }

        public bool IsMergeOneColumn { set; get; }

        public bool IsAddFormula2Buttom { set; get; }

        /// <summary>
        /// 批量公式应用于指定列（可多选）
        /// </summary>
        public List<string> FormulaColumnNames { set; get; }

        /// <summary>
        /// The formula text is used together with FormulaColumnNames.
        /// </summary>
        public string Formula { set; get; }

        /// <summary>
        /// This flag is used together with DeleteColumns.
        /// </summary>
        public bool IsDeleteColumn { set; get; }
        /// <summary>
        /// 删除指定列（可多选）
        /// </summary>
        public List<string> DeleteColumns { set; get; }
    }
}
