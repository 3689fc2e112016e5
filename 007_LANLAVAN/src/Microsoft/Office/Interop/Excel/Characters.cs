/*
 * Dispatch binding to a run of characters within a cell or shape text. Count gives the run's
 * length, Font its formatting and Text its content.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("00020878-0000-0000-C000-000000000046")]
    public interface Characters
    {
        [DispId(118)]
        int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(118)]
            get;
        }

        /// <summary>
        /// Read-only here. To change formatting, set properties on the returned Font, and the
        /// change applies to this run of characters.
        /// </summary>
        [DispId(146)]
        Font Font
        {
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(146)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// The getter and setter both marshal as BSTR. Setting the property replaces the characters
        /// covered by this run.
        /// </summary>
        [DispId(138)]
        string Text
        {
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(138)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(138)]
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: In]
            set;
        }
    }
}
