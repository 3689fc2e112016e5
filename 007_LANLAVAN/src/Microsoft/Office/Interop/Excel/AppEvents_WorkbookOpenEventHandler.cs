/*
 * Workbook-open handler. It receives the workbook that was just opened, as a COM interface.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public delegate void AppEvents_WorkbookOpenEventHandler([In][MarshalAs(UnmanagedType.Interface)] Workbook Wb);
}
