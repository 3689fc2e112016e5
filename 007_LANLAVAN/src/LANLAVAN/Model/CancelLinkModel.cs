/*
 * Carries scope flags for the current sheet, the current workbook, hidden sheets and a selected
 * region, with the region address held as text.
 */
namespace LANLAVAN.Model
{
    public class CancelLinkModel
    {
        public bool IsCurrentSheet { get; set; }

        public bool IsCurrentWorkbook { get; set; }

        public bool IsContainHideSheets { get; set; }

        public bool IsSelectRegion { get; set; }

        public string SelectRegion { get; set; }

    }
}
