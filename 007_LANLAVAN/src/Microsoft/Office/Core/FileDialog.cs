using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Core
{
    /// <summary>
    /// Embedded Office COM interface for the file dialog; the GUID must match the type library or
    /// binding fails.
    /// </summary>
    [ComImport, Guid("000C0362-0000-0000-C000-000000000046"), TypeIdentifier]
    [DefaultMember("Item")]
    public interface FileDialog : _IMsoDispObj
    {
        /// <summary>
        /// One-based index of the selected filter; the DispId must stay as declared for late
        /// binding.
        /// </summary>
        [DispId(1610809346)]
        int FilterIndex
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809346)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809346)]
            [param: In]
            set;
        }

        /// <summary>
        /// Files or folders the user picked, valid after Show returns.
        /// </summary>
        [DispId(1610809358)]
        FileDialogSelectedItems SelectedItems
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809358)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Default member returning the dialog's path text.
        /// </summary>
        [DispId(0)]
        string Item
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Shows the dialog and returns nonzero when the user confirms, zero when cancelled.
        /// </summary>
        [DispId(1610809361)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int Show();
    }
}
