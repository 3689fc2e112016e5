/*
 * Dispatch binding to a worksheet AutoFilter. Only the range it covers is exposed.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("00024432-0000-0000-C000-000000000046")]
    public interface AutoFilter
    {
        /// <summary>
        /// The range under the filter, returned as an interface pointer. Callers read it to locate
        /// the filtered block.
        /// </summary>
        [DispId(197)]
        Range Range
        {
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(197)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
