/*
 * Handler signature for Excel's new-workbook event. It receives the created workbook as a COM
 * interface.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public delegate void AppEvents_NewWorkbookEventHandler([In][MarshalAs(UnmanagedType.Interface)] Workbook Wb);
}
