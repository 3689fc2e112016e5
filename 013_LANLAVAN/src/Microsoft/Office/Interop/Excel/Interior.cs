/*
 * Gives read and write access to the fill of an Excel cell area in two forms, each forwarded
 * through IDispatch by its DispId.
 */
namespace Microsoft.Office.Interop.Excel
{
	using System.Runtime.InteropServices;

	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	[System.Runtime.InteropServices.Guid("00020870-0000-0000-C000-000000000046")]
	public interface Interior
	{
		/// <summary>
		/// Passed as a VARIANT, and Excel reads it as a number packing red + green*256 +
		/// blue*65536. For example, pure red is 255 and pure blue is 16711680.
		/// </summary>
		object Color
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
			[System.Runtime.InteropServices.DispId(99)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
			get;
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
			[System.Runtime.InteropServices.DispId(99)]
			[param: System.Runtime.InteropServices.In()]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
			set;
		}

		/// <summary>
		/// A VARIANT holding a position in the workbook palette rather than a packed color. Its
		/// DispId is 97, which differs from Color's 99, so the two properties are separate calls.
		/// </summary>
		object ColorIndex
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
			[System.Runtime.InteropServices.DispId(97)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
			get;
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
			[System.Runtime.InteropServices.DispId(97)]
			[param: System.Runtime.InteropServices.In()]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
			set;
		}
	}
}
