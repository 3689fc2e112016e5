namespace SymeLia.WpfApp.Common.HighDefinitionExportPicture
{
    /// <summary>
    /// Colour model used for exported images.
    /// </summary>
    public enum ColorSpace
    {
        Rgb,

        Cmyk,

        GrayScale,

        Monochrome,
    }

    /// <summary>
    /// Background and line handling for exported images.
    /// </summary>
    public enum Transparency
    {
        /// <summary>
        /// 白色画布
        /// </summary>
        WhiteCanvas,

        /// <summary>
        /// 透明的画布 + 透明的线条
        /// </summary>
        TransparentCanvas,

        /// <summary>
        /// 透明的画布 + 白色的线条
        /// </summary>
        TransparentWhite
    }
}
