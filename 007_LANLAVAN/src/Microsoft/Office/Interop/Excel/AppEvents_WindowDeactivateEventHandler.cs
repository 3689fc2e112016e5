using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Raised when a workbook window loses focus; receives the workbook and its window.
    /// </summary>
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.AppEvents_WindowDeactivateEventHandler")]
    public delegate void AppEvents_WindowDeactivateEventHandler([In][MarshalAs(UnmanagedType.Interface)] Workbook Wb, [In][MarshalAs(UnmanagedType.Interface)] Window Wn);
}
