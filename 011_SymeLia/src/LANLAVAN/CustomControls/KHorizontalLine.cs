/*
 * Two Label subclasses that each draw a 2-pixel separator. AutoSize is turned off so the fixed
 * height or width holds, and the Fixed3D border draws the sunken line.
 */
using System.Windows.Forms;

namespace LANLAVAN.CustomControls
{
    /// <summary>
    /// 分隔用的水平线（凹陷边框）
    /// </summary>
    public class KHorizontalLine : Label
    {
        public KHorizontalLine()
        {
            AutoSize = false;
            Height = 2;
            BorderStyle = BorderStyle.Fixed3D;
        }
    }

    /// <summary>
    /// 分隔用的竖线（凹陷边框）
    /// </summary>
    public class VerticalLine : Label
    {
        public VerticalLine()
        {
            AutoSize = false;
            Width = 2;
            BorderStyle = BorderStyle.Fixed3D;
        }
    }
}
