/*
 * Dispatch collection of a sheet's drawing objects. It can be enumerated, and it exposes a Count
 * and a readable and writable default int property.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("_Default"), Guid("0002086F-0000-0000-C000-000000000046")]
    public interface DrawingObjects : IEnumerable
    {
        /// <summary>
        /// Default member at DispId 0. It is both read and written as a plain int, which needs no
        /// MarshalAs.
        /// </summary>
        [DispId(0)]
        int _Default
        {
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(0)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(0)]
            set;
        }

        /// <summary>
        /// Number of drawing objects the collection holds.
        /// </summary>
        [DispId(118)]
        int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(118)]
            get;
        }
    }
}
