/*
 * Sheet-activate handler. The sheet arrives as a late-bound IDispatch object, which the caller
 * casts.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public delegate void AppEvents_SheetActivateEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object Sh);
}
