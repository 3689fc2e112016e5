/*
 * Dispatch view of the separate blocks that make up a possibly multi-part Range. Count gives the
 * number of blocks, the indexer returns one block as a Range, and GetEnumerator lets foreach walk
 * them.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("00020860-0000-0000-C000-000000000046")]
    public interface Areas : IEnumerable
    {
        [DispId(118)]
        int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(118)]
            get;
        }

        /// <summary>
        /// DispId -4 is the COM new-enum member. The custom marshaler wraps the IEnumVARIANT that
        /// Excel returns as a managed IEnumerator.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();

        /// <summary>
        /// IndexerName gives the C# indexer the COM default-member name _Default, and DispId 0 maps
        /// it to Excel's default member.
        /// </summary>
        [IndexerName("_Default")]
        [DispId(0)]
        Range this[[In] int Index]
        {
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
