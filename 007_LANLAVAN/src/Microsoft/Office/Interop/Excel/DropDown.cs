/*
 * Dispatch binding to a form drop-down control. It exposes whether the control is enabled, and its
 * default int value.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("_Default"), Guid("0002088B-0000-0000-C000-000000000046")]
    public interface DropDown
    {
        /// <summary>
        /// A get/set pair that shares DispId 600, which is how dispatch matches the two accessors
        /// as one property.
        /// </summary>
        [DispId(600)]
        bool Enabled
        {
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(600)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(600)]
            set;
        }

        /// <summary>
        /// Default member at DispId 0, read and written as an int. It is also the member that
        /// late-bound callers reach without naming one.
        /// </summary>
        [DispId(0)]
        int _Default
        {
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(0)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(0)]
            set;
        }
    }
}
