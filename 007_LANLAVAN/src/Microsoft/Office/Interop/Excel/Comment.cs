/*
 * Dispatch binding to a cell comment. It exposes the comment's drawing Shape and the Text method,
 * which reads or writes the comment's content.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("00024427-0000-0000-C000-000000000046")]
    public interface Comment
    {
        [DispId(1582)]
        Shape Shape
        {
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(1582)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// All three arguments are optional VARIANTs. Called with none, Text returns the current
        /// content. Supplying Text, with Start and Overwrite, edits the content.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(138)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Text([In][Optional][MarshalAs(UnmanagedType.Struct)] object Text, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Start, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Overwrite);
    }
}
