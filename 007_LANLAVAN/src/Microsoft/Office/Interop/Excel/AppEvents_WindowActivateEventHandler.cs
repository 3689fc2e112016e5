/*
 * Window-activate handler. It receives the owning workbook and the window that was activated.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public delegate void AppEvents_WindowActivateEventHandler([In][MarshalAs(UnmanagedType.Interface)] Workbook Wb, [In][MarshalAs(UnmanagedType.Interface)] Window Wn);
}
