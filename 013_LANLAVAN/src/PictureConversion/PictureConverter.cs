namespace PictureConversion
{
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using stdole;
    using System.Windows.Forms;

    /// <summary>
    /// Derives from AxHost only to reach its protected static picture conversion helpers; it is
    /// never meant to be instantiated.
    /// </summary>
    internal class PictureConverter : AxHost
    {
        /// <summary>
        /// Private so no instance exists; the empty string satisfies AxHost's required class id
        /// argument.
        /// </summary>
        private PictureConverter() : base(string.Empty)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IPictureDisp ImageToPictureDisp(Image o)
        {
            return (IPictureDisp) AxHost.GetIPictureDispFromPicture(o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IPictureDisp IconToPictureDisp(Icon o)
        {
            // Icons go through a bitmap copy because the conversion helper accepts Image, not
            // Icon.
            return ImageToPictureDisp(o.ToBitmap());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Image PictureDispToImage(IPictureDisp o)
        {
            return AxHost.GetPictureFromIPicture(o);
        }
    }
}
