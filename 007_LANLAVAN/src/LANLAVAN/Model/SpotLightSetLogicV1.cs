/*
 * Implements ISpotLightSetLogic by pairing application-wide Excel event hooks with the static
 * SpotLightSetLogic. Starting hooks the events before lighting and returns the result, and closing
 * unhooks them before switching off.
 */
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using InteropServices = System.Runtime.InteropServices;
using SymeLia.MainTab.Logic;
using SymeLia.MainTab.ExcelEvents;

namespace LANLAVAN.Model
{
    public class SpotLightSetLogicV1 : ISpotLightSetLogic
    {
        public void CloseLighten()
        {
            ApplicationEvents.UnInitAppEvents();
            Model.SpotLightSetLogic.CloseLighten();
        }
        public bool StartLighten()
        {
            ApplicationEvents.InitAppEvents();
            var result = Model.SpotLightSetLogic.StartLighten();
            return result;
        }
    }
}
