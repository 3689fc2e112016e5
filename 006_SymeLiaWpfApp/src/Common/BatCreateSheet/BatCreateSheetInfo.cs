/*
 * Holds the settings for bulk sheet creation: the count, prefix and suffix of numbered sheets, an
 * optional range of names, the template to copy and a cell address that receives each sheet's
 * name.
 */
using Microsoft.Office.Interop.Excel;
using PdfSharp.Pdf.Content.Objects;

namespace SymeLia.WpfApp.Common.BatCreateSheet
{
    public class BatCreateSheetInfo
    {
       
        public CreateType CreateType { get; set; }

        public CreateOption CreateOption { get; set; }
        
        public uint NewBlankCount { get; set; }
        public  string NewBlankSheetName_Prefix { get; set; }

        public  string NewBlankSheetName_Suffix { get; set; }
        public  Microsoft.Office.Interop.Excel.Range NameRegion { get; set; }

        public Microsoft.Office.Interop.Excel.Worksheet TemplateWorksheet { get; set; }
        public string FillWorksheetName2CellsAddress { get; set; }
    }
}
