/*
 * Holds the settings for swapping the contents of two Excel worksheet ranges: the two ranges, the
 * swap type and a SwapOption of flags. SwapOption extends CommonOption, so one options object
 * carries both the shared formula, value and format choices and the swap-specific column width,
 * row height, validation and border flags.
 */
namespace SymeLia.WpfApp.Common.Cell
{
    public class Swap2RegionModel
    {
        public Microsoft.Office.Interop.Excel.Range FirstRange { get;  set; }
        public Microsoft.Office.Interop.Excel.Range SecondRange { get;  set; }

        public SwapType SwapType { get;  set; }
        
        public SwapOption SwapOption { get;  set; }
    }
    public class SwapOption :CommonOption
    {
        public string Text { get; set; }

        public bool All { get; set; }

        /// <summary>
        /// 列宽
        /// </summary>
        public bool ColumnWidth { get; set; }

        public bool Common { get; set; }

        /// <summary>
        /// 有效性
        /// </summary>
        public bool Validate { get; set; }

        public bool Except4Border { get; set; }


        /// <summary>
        /// 行宽
        /// </summary>
        public bool RowHeight { get; set; }
    }

    public class CommonOption
    {
        public bool OnlyFormula { get; set; }
        public bool FormulaAndFormat { get; set; }
        public bool OnlyNumberValue { get; set; }

        /// <summary>
        /// 数字及格式
        /// </summary>
        public bool NumberValueAndFormat { get; set; }
        public bool Format { get; set; }

    }
}
