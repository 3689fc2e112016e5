/*
 * Wraps VB's StrConv to convert strings between half-width (narrow) and full-width (wide)
 * characters, passing locale ID 0.
 */
using Microsoft.VisualBasic;

namespace SymeLia.ProfessionalTab.Group.FindReplace
{
    public class FullHalfAngle
    {
        /// <summary>
        /// 全角转换为半角
        /// </summary>
        public static string ToNarrow(string testStr)
        {
            return Strings.StrConv(testStr, VbStrConv.Narrow, 0);
        }

        /// <summary>
        ///  半角转换为全角
        /// </summary>
        public static string ToWide(string testStr)
        {
            return Strings.StrConv(testStr, VbStrConv.Wide, 0);
        }
    }
}
