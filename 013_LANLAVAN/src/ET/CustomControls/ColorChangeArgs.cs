/*
 * Event arguments carrying the one Color value reported by a color change.
 */
using System;
using System.Drawing;

namespace ET.CustomControls
{
    public class ColorChangeArgs : EventArgs
    {
        public Color color;
        public ColorChangeArgs(Color color)
        {
            this.color = color;
        }
    }
}
