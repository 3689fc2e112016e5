/*
 * Holds the options for a blank row or column action: a selected range address, row and column
 * flags, and two decimal amounts.
 */
namespace LANLAVAN.Model
{
    public class BlankRowOrColModel
    {
        /// <summary>
        /// 选择区域地址
        /// </summary>
        public string SelectRangeAddress { get; set; }

        public bool IsBlankRow { get; set; }

        public bool IsBlankColumn { get; set; }

        public decimal Invert { get; set; }

        public decimal RowCount { get; set; }
    }

}
