/*
 * Lets callers count a collection of Excel pivot tables and loop over it with foreach. Both calls
 * are dispatched by DispId through IDispatch.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections;

namespace Microsoft.Office.Interop.Excel
{
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.Guid("00020873-0000-0000-C000-000000000046")]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public  interface PivotTables : IEnumerable
	{
	
		/// <summary>
		/// Read under DispId 118 and marshaled as a plain int. An empty collection gives 0.
		/// </summary>
		int Count
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
			[System.Runtime.InteropServices.DispId(118)]
			get;
		}

		/// <summary>
		/// DispId -4 asks Excel for its IEnumVARIANT, which the custom marshaler wraps as an
		/// IEnumerator. Each item is an untyped object for the caller to cast to PivotTable.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		[System.Runtime.InteropServices.DispId(-4)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		IEnumerator GetEnumerator();
	}
}
