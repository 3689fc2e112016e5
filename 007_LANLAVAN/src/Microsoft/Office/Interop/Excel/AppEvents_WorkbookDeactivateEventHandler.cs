/*
 * Workbook-deactivate handler. It receives the workbook that lost activation.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public delegate void AppEvents_WorkbookDeactivateEventHandler([In][MarshalAs(UnmanagedType.Interface)] Workbook Wb);
}
