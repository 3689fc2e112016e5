using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Core
{
    /// <summary>
    /// Embedded copy of the Office enum; values must match the type library exactly.
    /// </summary>
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoFileDialogType")]
    public enum MsoFileDialogType
    {
        /// <summary>
        /// Numbering starts at 1, so zero is not a valid dialog type.
        /// </summary>
        msoFileDialogOpen = 1,
        msoFileDialogSaveAs,
        msoFileDialogFilePicker,
        msoFileDialogFolderPicker
    }
}
