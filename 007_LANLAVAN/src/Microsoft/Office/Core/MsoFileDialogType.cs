/*
 * Office file dialog kinds, numbered from 1: Open 1, SaveAs 2, FilePicker 3, FolderPicker 4.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Core
{
    public enum MsoFileDialogType
    {
        msoFileDialogOpen = 1,
        msoFileDialogSaveAs,
        msoFileDialogFilePicker,
        msoFileDialogFolderPicker
    }
}
