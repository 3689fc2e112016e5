/*
 * Loads an embedded PNG from the assembly's manifest resources on each call.
 */
using System.Drawing;

namespace LANLAVAN.Properties
{
    /// <summary>
    /// 程序集内嵌的图片资源
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// 反馈建议对话框中的公众号二维码图片。图片本身不在源码中，取不到时为 null（不显示图片）。
        /// </summary>
        internal static Image TGmi5tEXrp()
        {
            var stream = typeof(Resources).Assembly.GetManifestResourceStream("LANLAVAN.Properties.Resources.TGmi5tEXrp.png");
            // The stream is not disposed because Image.FromStream needs it open for the lifetime
            // of the image.
            return stream == null ? null : Image.FromStream(stream);
        }
    }
}
