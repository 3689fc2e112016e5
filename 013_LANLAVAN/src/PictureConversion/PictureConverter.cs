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
            try
            {
                return (IPictureDisp) AxHost.GetIPictureDispFromPicture(o);
            }
            catch (System.NotImplementedException)
            {
                // Mono has no OLE pictures; the image is handed over as it is.
                return new ImagePictureDisp(o);
            }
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
            ImagePictureDisp picture = o as ImagePictureDisp;
            return picture != null ? picture.Image : AxHost.GetPictureFromIPicture(o);
        }
    }

    /// <summary>
    /// A picture for the host where OLE pictures are not available (Mono): it carries the image itself.
    /// </summary>
    public sealed class ImagePictureDisp : IPictureDisp
    {
        public ImagePictureDisp(Image image)
        {
            Image = image;
        }

        public Image Image { get; private set; }
    }
}
