/*
 * Window-deactivate handler. It receives the workbook and the window that is losing activation.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public delegate void AppEvents_WindowDeactivateEventHandler([In][MarshalAs(UnmanagedType.Interface)] Workbook Wb, [In][MarshalAs(UnmanagedType.Interface)] Window Wn);
}
