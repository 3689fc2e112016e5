using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Raised when a workbook window gains focus; both workbook and window are passed.
    /// </summary>
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.AppEvents_WindowActivateEventHandler")]
    public delegate void AppEvents_WindowActivateEventHandler([In][MarshalAs(UnmanagedType.Interface)] Workbook Wb, [In][MarshalAs(UnmanagedType.Interface)] Window Wn);
}
