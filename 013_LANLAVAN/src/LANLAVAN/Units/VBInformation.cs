/*
 * Static pass-throughs to the Visual Basic runtime's Information helpers, so C# callers can use
 * them directly.
 */
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Units {
    public class VBInformation {
        /// <summary>
        /// 判断指定的数据是否是异常值、验证该arg是否是异常值
        /// </summary>
        public static bool IsError(object range) {
            return Microsoft.VisualBasic.Information.IsError(range);
        }
        /// <summary>
        /// Returns the name of the value's type as VB reports it.
        /// </summary>
        public static string TypeName(object varName) {
            return Microsoft.VisualBasic.Information.TypeName(varName);
        }
    }
}
