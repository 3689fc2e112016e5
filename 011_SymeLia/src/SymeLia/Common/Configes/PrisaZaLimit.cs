/*
 * Holds one mutable static integer limit, readable and changeable anywhere.
 */
namespace SymeLia.Common.Configes
{
    public class PrisaZaLimit
    {

        public static int MergeCell_MaxCount = 1888;


    }
}
