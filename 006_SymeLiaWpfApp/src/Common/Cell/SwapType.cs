/*
 * Chooses whether a cell swap moves only text or also formatting.
 */
namespace SymeLia.WpfApp.Common.Cell
{
    public enum SwapType
    {
        OnlyText,
        ContainFormat
    }
}
