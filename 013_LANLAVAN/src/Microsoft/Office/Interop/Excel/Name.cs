/*
 * Wraps one Excel defined name through late-bound IDispatch calls. Its label can be read or
 * renamed, and its target can be read or replaced. When the target is a cell area, it can also be
 * fetched as a Range object. The members carry only DispIds, so Excel decides what each call does.
 */
using System;
namespace Microsoft.Office.Interop.Excel
{
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Reflection.DefaultMember("_Default")]
    [System.Runtime.InteropServices.Guid("000208B9-0000-0000-C000-000000000046")]
    public interface Name
    {
        /// <summary>
        /// Read and written as a BSTR. DispId 110 is also used for PivotTable's Name, since
        /// dispatch ids are resolved per object.
        /// </summary>
        string Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [System.Runtime.InteropServices.DispId(110)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [System.Runtime.InteropServices.DispId(110)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// A VARIANT, because Excel hands back the target as formula text such as "=Sheet1!$A$1".
        /// Writing a new formula repoints the name.
        /// </summary>
        object RefersTo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [System.Runtime.InteropServices.DispId(938)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [System.Runtime.InteropServices.DispId(938)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            set;
        }
        /// <summary>
        /// Get-only and marshaled as an interface pointer, so it yields a Range object rather than
        /// text.
        /// </summary>
        Range RefersToRange
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [System.Runtime.InteropServices.DispId(1160)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }
}
