/*
 * Supplies one worksheet row as an array of cell values.
 */
namespace SymeLia.Common.CommResult2Worksheet
{
    /// <summary>
    /// 协议-一定要实现
    /// </summary>
    public interface IArrayItem2Worksheet
    {
        object[] GetValues();
    }
}
