/*
 * Remembers the last ribbon button or toggle-button handler so it can be run again through Do.
 * Each property setter stores its handler and clears the other field, so after a property
 * assignment only one handler is held.
 */
using System.Windows.Forms;
using EH.EH_Extensions;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
namespace LANLAVAN
{
    public static class LastEvent
    {
        public static ClickButtonEvent s_lastClickButtonEvent;

        public static ClickToggleButtonEvent s_lastClickToggleButtonEvent;

        public static ClickButtonEvent LastClickButtonEvent { get => s_lastClickButtonEvent; set { s_lastClickButtonEvent = value; s_lastClickToggleButtonEvent = null; } }
        public static ClickToggleButtonEvent LastClickToggleButtonEvent { get => s_lastClickToggleButtonEvent; set { s_lastClickToggleButtonEvent = value; s_lastClickButtonEvent = null; } }



        /// <summary>
        /// Runs whichever stored handler is non-null with the given control; when neither is set it
        /// does nothing.
        /// </summary>
        public static void Do(IRibbonControl control)
        {
            if (s_lastClickButtonEvent != null)
            {
                s_lastClickButtonEvent(control);
            }
            if (s_lastClickToggleButtonEvent != null)
            {
                s_lastClickToggleButtonEvent(control, false);//这里buttonState没有用
            }

        }

    }
}
