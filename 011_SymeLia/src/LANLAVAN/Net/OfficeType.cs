/*
 * Distinguishes the two host kinds, with Excel as 0 and Wps as 1.
 */
namespace LANLAVAN.Net
{
    public enum OfficeType
    {
        Excel = 0,
        Wps = 1,
    }
}
