/*
 * Declares two output choices, DetailInfo and FullInfo; an unset field of this type defaults to
 * DetailInfo, the zero value.
 */
namespace SymeLia.WpfApp.Common.FileReName
{
   public enum KOutputRenameType
    {
        DetailInfo, FullInfo
    }
}
