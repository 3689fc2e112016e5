/*
 * Options for batch sheet creation: how sheets are counted, by a given quantity or from selected
 * content, and whether each starts blank or from an existing sheet.
 */
using SymeLia.Common;

namespace SymeLia.WpfApp.Common.BatCreateSheet
{
    public enum CreateOption
    {
        /// <summary>
        /// 指定数量
        /// </summary>
        Specify_the_Quantity,
        /// <summary>
        /// 依据指定的内容
        /// </summary>
        FromRegionSelect
    }

    public enum CreateType
    {
        NewBlankSheet,
        FromExistSheet
    }
}
