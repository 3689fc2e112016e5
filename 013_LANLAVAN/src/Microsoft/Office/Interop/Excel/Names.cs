/*
 * Lets managed code walk Excel's collection of defined names with foreach, which is all this
 * interface offers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using System.Reflection;

namespace Microsoft.Office.Interop.Excel
{
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Reflection.DefaultMember("_Default")]
    [System.Runtime.InteropServices.Guid("000208B8-0000-0000-C000-000000000046")]
    public interface Names
    {
        /// <summary>
        /// DispId -4 is the standard enumerator id. The custom marshaler wraps the IEnumVARIANT
        /// Excel returns as an IEnumerator, whose items arrive as untyped objects that callers can
        /// cast to Name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [System.Runtime.InteropServices.DispId(-4)]
        System.Collections.IEnumerator GetEnumerator();
    }
}
