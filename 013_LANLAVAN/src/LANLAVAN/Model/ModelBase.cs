/*
 * Gives each model an Excel application and a worksheet, both read once when it is constructed.
 */
using Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Model
{
    public class ModelBase
    {
        public Application ExcelApp { get; set; }
        public Worksheet ActiveSheet { get; set; }
        public ModelBase()
        {
            // These are snapshots taken here; later changes are seen only if the properties are
            // reassigned.
            ActiveSheet = Units.CommFunc.GetActiveSheet();
            ExcelApp = Connect.ExcelApp;
        }
    }
}
