/*
 * Reads an Excel pivot table late-bound, giving its full area on the sheet, its name and the cache
 * behind it, each fetched through IDispatch.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// No member here has a setter, so any change to the table has to work on the returned Range or
    /// cache objects.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Reflection.DefaultMember("_Default")]
    [System.Runtime.InteropServices.Guid("00020872-0000-0000-C000-000000000046")]
    public interface PivotTable
    {

        /// <summary>
        /// Marshaled as an interface, so it comes back as a Range. In Excel this range covers the
        /// whole table including its page fields.
        /// </summary>
        Range TableRange2
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [System.Runtime.InteropServices.DispId(700)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Name of the pivot table as shown in Excel.
        /// </summary>
        string Name
        {
            // Get-only BSTR under DispId 110, the same id Name uses for its own label.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
            [System.Runtime.InteropServices.DispId(110)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// The cache the pivot table reads its data from; refreshing it refreshes the table.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        PivotCache PivotCache();
    }
}
