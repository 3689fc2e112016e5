using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// SaveAsUI is true when the Save As dialog will show; setting Cancel stops the save.
    /// </summary>
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.AppEvents_WorkbookBeforeSaveEventHandler")]
    public delegate void AppEvents_WorkbookBeforeSaveEventHandler([In][MarshalAs(UnmanagedType.Interface)] Workbook Wb, [In] bool SaveAsUI, [In][Out] ref bool Cancel);
}
