/*
 * Before-save handler. SaveAsUI flags a Save As dialog, and setting Cancel to true stops the save.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public delegate void AppEvents_WorkbookBeforeSaveEventHandler([In][MarshalAs(UnmanagedType.Interface)] Workbook Wb, [In] bool SaveAsUI, [In][Out] ref bool Cancel);
}
