/*
 * Plain data holder with four boolean flags and a region string; unset values stay false and null.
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
