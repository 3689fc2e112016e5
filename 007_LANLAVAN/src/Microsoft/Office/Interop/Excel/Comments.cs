/*
 * Dispatch collection of a sheet's cell comments. It can be walked with foreach, and Count gives
 * how many comments exist.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("_Default"), Guid("00024426-0000-0000-C000-000000000046")]
    public interface Comments : System.Collections.IEnumerable
    {
        /// <summary>
        /// Count is zero when the sheet has no comments.
        /// </summary>
        [DispId(118)]
        int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(118)]
            get;
        }
    }
}
