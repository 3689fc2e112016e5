namespace LANLAVAN.Model
{
    /// <summary>
    /// Auto-properties do no checking, so an unset SelectRangeAddress stays null and both blank
    /// flags start false.
    /// </summary>
    public class  BlankRowOrColModel
    {
        /// <summary>
        /// 区域地址
        /// </summary>
        public string SelectRangeAddress
       {
            get;
            set;
       }
        /// <summary>
        /// 行空白
        /// </summary>
         public bool IsBlankRow
       {
            get;
            set;
       }
        /// <summary>
        /// 列空白
        /// </summary>
         public bool IsBlankColumn
       {
            get;
            set;
       }
        /// <summary>
        /// 倒置
        /// </summary>
         public decimal Invert
       {
            // Invert is a decimal rather than a flag, so any numeric value, including zero or
            // negatives, can be stored.
            get;
            set;
       }
        /// <summary>
        /// 总行数
        /// </summary>
         public decimal RowCount
       {
            get;
            set;
       }
    }
}
