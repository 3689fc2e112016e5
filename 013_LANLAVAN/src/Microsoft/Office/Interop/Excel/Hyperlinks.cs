/*
 * Exposes the two Excel hyperlink-collection operations this program uses, adding a link and
 * clearing the collection, as a late-bound IDispatch interface. The runtime turns each call into
 * an Invoke carrying the DispId given on the member, so the member names only matter to C#
 * callers.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace Microsoft.Office.Interop.Excel
{
	/// <summary>
	/// Local COM interface matched to Excel's Hyperlinks by GUID, so only
	/// the members declared here exist; each call is dispatched by DispId through IDispatch.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.Guid("00024430-0000-0000-C000-000000000046")]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	[System.Reflection.DefaultMember("_Default")]
	public  interface Hyperlinks
	{
		/// <summary>
		/// Anchor crosses as an IDispatch pointer, so it must be an Excel COM object such as a cell
		/// range, while Address goes as a BSTR. The three optional VARIANT parameters can be left
		/// out by C# callers, and the new hyperlink comes back as an untyped object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		[System.Runtime.InteropServices.DispId(181)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
		object Add(
			[System.Runtime.InteropServices.In()]
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
			object Anchor,
			[System.Runtime.InteropServices.In()]
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			string Address,
			[System.Runtime.InteropServices.In()]
			[System.Runtime.InteropServices.Optional()]
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
			object SubAddress,
			[System.Runtime.InteropServices.In()]
			[System.Runtime.InteropServices.Optional()]
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
			object ScreenTip,
			[System.Runtime.InteropServices.In()]
			[System.Runtime.InteropServices.Optional()]
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
			object TextToDisplay);
		
		/// <summary>
		/// Takes no arguments and acts on the whole collection in one dispatch call.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
		[System.Runtime.InteropServices.DispId(117)]
		void Delete();
	}
}
