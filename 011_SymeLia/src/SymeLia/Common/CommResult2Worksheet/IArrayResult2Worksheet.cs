/*
 * Supplies a whole result as a two-dimensional array of cell values.
 */
namespace SymeLia.Common.CommResult2Worksheet
{
    public interface IArrayResult2Worksheet
    {
        //写数据到工作表中
        object[,] GetArrayObject();
    }
}
