// Stands in for the Excel interop types WorkbookConnection and OLEDBConnection (Excel primary interop assembly),
// with only the members RefreshPQQueryLogic calls. Declared without [ComImport]: the stand-in has no data
// connections; with a real Excel the cast of a connection to this interface fails, is logged, and RefreshAll still runs.
namespace Microsoft.Office.Interop.Excel
{
    public interface WorkbookConnection
    {
        OLEDBConnection OLEDBConnection { get; }

        void Refresh();
    }

    public interface OLEDBConnection
    {
        bool BackgroundQuery { get; set; }
    }
}
