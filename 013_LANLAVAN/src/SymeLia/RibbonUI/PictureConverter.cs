/*
 * Derives from AxHost only to reach its protected static GetIPictureDispFromPicture, which turns a
 * System.Drawing image into an OLE IPictureDisp.
 */
using System.Windows.Forms;
using stdole;

namespace SymeLia.RibbonUI
{
    public class PictureConverter : AxHost
    {
        public PictureConverter()
            : base(string.Empty)
        {
        }

        public static IPictureDisp ImageToPictureDisp(System.Drawing.Image image)
        {
            return (IPictureDisp)GetIPictureDispFromPicture(image);//调用静态方法GetIPictureDispFromPicture函数
        }
    }
}
