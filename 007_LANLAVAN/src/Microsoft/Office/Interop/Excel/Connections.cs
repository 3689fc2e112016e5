/*
 * Dispatch collection of a workbook's data connections. Enumeration is the only member exposed.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("_Default"), Guid("00024486-0000-0000-C000-000000000046")]
    public interface Connections : IEnumerable
    {
        /// <summary>
        /// DispId -4 is the COM new-enum member. The custom marshaler turns the IEnumVARIANT it
        /// returns into a managed IEnumerator, so foreach works.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
    }
}
