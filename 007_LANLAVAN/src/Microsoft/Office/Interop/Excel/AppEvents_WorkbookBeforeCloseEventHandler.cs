/*
 * Before-close handler. Setting the ref Cancel to true stops the workbook from closing.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public delegate void AppEvents_WorkbookBeforeCloseEventHandler([In][MarshalAs(UnmanagedType.Interface)] Workbook Wb, [In][Out] ref bool Cancel);
}
