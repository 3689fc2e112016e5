/*
 * Dispatch collection of the paths picked in a FileDialog. It can be walked with foreach through
 * IEnumerable, or read one entry at a time with Item.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Core
{
    [ComImport, Guid("000C0363-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMember("Item")]
    public interface FileDialogSelectedItems : _IMsoDispObj, IEnumerable
    {
        /// <summary>
        /// Default member at DispId 0. It returns the path at Index as a BSTR, converted to a
        /// managed string.
        /// </summary>
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string Item([In] int Index);
    }
}
