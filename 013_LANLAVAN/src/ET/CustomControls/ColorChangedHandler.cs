/*
 * Declares the callback signature for color-change notifications that carry a ColorChangeArgs
 * payload.
 */
namespace ET.CustomControls
{
    using System.Windows.Forms;

    public delegate void ColorChangedHandler(object sender, ColorChangeArgs e);
}
