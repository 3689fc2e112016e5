/*
 * Gives a SplitOrientation value a Chinese constant name.
 */
namespace SymeLia.WpfApp.Common.SplitWorksheet
{
    /// <summary>
    /// 拆分方向的中文名
    /// </summary>
    public static class EM_SplitDirection
    {
        public const SplitOrientation 按行拆分 = SplitOrientation.Line;
    }
}
