using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Raised when a new workbook is created; Wb is the new workbook.
    /// </summary>
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.AppEvents_NewWorkbookEventHandler")]
    public delegate void AppEvents_NewWorkbookEventHandler([In][MarshalAs(UnmanagedType.Interface)] Workbook Wb);
}
