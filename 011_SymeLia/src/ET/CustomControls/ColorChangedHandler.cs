/*
 * Declares the handler signature for color changes that carry ColorChangeArgs.
 */
namespace ET.CustomControls
{
    public delegate void ColorChangedHandler(object sender, ColorChangeArgs e);
}
