/*
 * Exposes one page-setup setting of an Excel sheet, the left header text, read and written as a
 * BSTR through IDispatch with DispId 1018. Excel header text may hold ampersand formatting codes.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace Microsoft.Office.Interop.Excel
{
    [ComImport]
    [Guid("000208B4-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface PageSetup
    {
        string LeftHeader
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1018)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(1018)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
