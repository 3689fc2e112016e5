/*
 * A base class that captures the active worksheet and the Excel application object from
 * KCommFunc.gxlApp once, at construction. Subclasses keep using that sheet even if another sheet
 * becomes active later.
 */
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Model
{
    public class ModelBase
    {
        public ModelBase()
        {
            ActiveSheet = Connect.ExcelApp.GetActiveSheet();
            ExcelApp = KCommFunc.gxlApp;
        }

        /// <summary>
        /// Excel application.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Application ExcelApp { get; set; }

        /// <summary>
        /// Sheet basic object.
        /// </summary>
        public _Worksheet ActiveSheet { get; set; }
    }
}
