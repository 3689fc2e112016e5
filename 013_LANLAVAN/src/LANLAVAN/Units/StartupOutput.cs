/*
 * Groups two IntPtr values, hook and unhook, into one value-type struct.
 */
namespace LANLAVAN.Units
{
    using System;
    using System.Windows.Forms;

    public struct StartupOutput
    {
        public IntPtr hook;
        public IntPtr unhook;
    }
}
