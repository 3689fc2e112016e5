/*
 * Dispatch collection of the charts embedded on a sheet. It can be enumerated, and _Default
 * fetches one item.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("_Default"), Guid("000208D0-0000-0000-C000-000000000046")]
    public interface ChartObjects : System.Collections.IEnumerable
    {
        /// <summary>
        /// Index is a VARIANT, so either a position or a name can be passed. The item comes back
        /// late-bound as IDispatch, and callers cast it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(0)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object _Default([In][MarshalAs(UnmanagedType.Struct)] object Index);
    }
}
