/*
 * Chooses splitting text either at a delimiter or at a fixed length.
 */
namespace SymeLia.WpfApp.Common.SplitMultiLines
{
    public enum SplitType
    {
        Delimiter,

        Length
    }
}
