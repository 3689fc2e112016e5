/*
 * COM dispatch binding for an Office file dialog, so managed code can set it up, show it and read
 * what the user chose. Callers set Title, ButtonName, AllowMultiSelect, InitialFileName and
 * FilterIndex, and read Filters, before calling Show. Afterwards they read the chosen paths from
 * SelectedItems. Each member is reached by its DispId through IDispatch, not by vtable position,
 * so the DispId values must match the Office type and the order of members does not matter.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Core
{
    /// <summary>
    /// The Guid and InterfaceIsIDispatch tie this type to the Office COM interface. DefaultMember
    /// names Item as the member that late-bound callers reach without naming one.
    /// </summary>
    [ComImport, Guid("000C0362-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMember("Item")]
    public interface FileDialog : _IMsoDispObj
    {
        /// <summary>
        /// Position within Filters of the filter the dialog selects. The getter and setter share
        /// one DispId, which is how dispatch pairs them as one property.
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
        /// File-type filters shown in the dialog.
        /// </summary>
        [DispId(1610809345)]
        FileDialogFilters Filters
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809345)]
            get;
        }

        /// <summary>
        /// Caption of the dialog window.
        /// </summary>
        [DispId(1610809348)]
        string Title
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809348)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809348)]
            [param: In]
            set;
        }

        /// <summary>
        /// Text of the confirm button.
        /// </summary>
        [DispId(1610809350)]
        string ButtonName
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809350)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809350)]
            [param: In]
            set;
        }

        /// <summary>
        /// Whether the user may pick more than one file.
        /// </summary>
        [DispId(1610809352)]
        bool AllowMultiSelect
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809352)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809352)]
            [param: In]
            set;
        }

        /// <summary>
        /// Path or file name the dialog opens on.
        /// </summary>
        [DispId(1610809356)]
        string InitialFileName
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809356)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809356)]
            [param: In]
            set;
        }

        /// <summary>
        /// Paths the user picked, read once Show has returned. The collection is marshalled back as
        /// a COM interface pointer.
        /// </summary>
        [DispId(1610809358)]
        FileDialogSelectedItems SelectedItems
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809358)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Default member at DispId 0. It is returned as a BSTR and marshalled to a managed string.
        /// </summary>
        [DispId(0)]
        string Item
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Shows the dialog. Its int result is the dialog's return code, which callers check before
        /// reading SelectedItems.
        /// </summary>
        [DispId(1610809361)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int Show();
    }
}
