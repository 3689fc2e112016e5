/*
 * Dispatch binding to Excel's format criteria for searching or replacing by format. It exposes the
 * font, the local number format and the alignment, and Clear resets them all. The Font is set
 * through a COM interface pointer. The other values travel as VARIANTs, so callers pass boxed
 * values.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("00024450-0000-0000-C000-000000000046")]
    public interface CellFormat
    {
        /// <summary>
        /// Font can be both read and replaced here, and in both directions it is marshalled as a
        /// COM interface.
        /// </summary>
        [DispId(146)]
        Font Font
        {
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(146)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(146)]
            [param: MarshalAs(UnmanagedType.Interface)]
            [param: In]
            set;
        }

        /// <summary>
        /// Typed object and marshalled as a VARIANT (UnmanagedType.Struct), so a format-code string
        /// is passed through as is. The Local variant takes the code as written in the user's
        /// locale.
        /// </summary>
        [DispId(1097)]
        object NumberFormatLocal
        {
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(1097)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(1097)]
            [param: MarshalAs(UnmanagedType.Struct)]
            [param: In]
            set;
        }

        /// <summary>
        /// A VARIANT as well. Callers pass an Excel alignment constant boxed as object.
        /// </summary>
        [DispId(136)]
        object HorizontalAlignment
        {
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(136)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(136)]
            [param: MarshalAs(UnmanagedType.Struct)]
            [param: In]
            set;
        }

        [DispId(137)]
        object VerticalAlignment
        {
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(137)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(137)]
            [param: MarshalAs(UnmanagedType.Struct)]
            [param: In]
            set;
        }

        /// <summary>
        /// Removes the criteria set through this object, so a later search by format no longer
        /// applies them.
        /// </summary>
        [DispId(111)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void Clear();
    }
}
