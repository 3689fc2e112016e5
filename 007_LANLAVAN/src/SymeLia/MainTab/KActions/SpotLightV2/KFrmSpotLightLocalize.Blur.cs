/*
 * Fades the form by setting its layered-window alpha in proportion to how far a step number falls
 * short of the step count FD.
 */
namespace SymeLia.MainTab.KActions.SpotLightV2
{
    using Common.Units;
    using System.Windows.Forms;

    public partial class KFrmSpotLightLocalize : Form
    {
        #region blur
        public bool Blurred(int order)
        {
            bool res = (FD <= 0);
            // With FD 4 and opacity 255, order 1 gives alpha 255*3/4 = 191 and order 4 gives 0; an
            // order above FD returns false and leaves the alpha unchanged.
            if (FD > 0 && order <= FD)
            {
                res = true;
                Transparent((int)(opacity * (FD - order) / FD));
            }
            return res;
        }

        private void Transparent(int opacity = 0xFF)
        {
            // With LWA_ALPHA the byte is applied to the whole window, where 0 is fully transparent
            // and 255 fully opaque.
            NativeMethods.SetLayeredWindowAttributes(hWnd_.Long, (int)0, (byte)(opacity), NativeMethods.LWA_ALPHA);
        }
        #endregion
    }
}
