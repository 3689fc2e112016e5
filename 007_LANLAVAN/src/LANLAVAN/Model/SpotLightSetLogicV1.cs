using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.BaseLogic.LogicModels;
using SymeLia.Common.ExceptionModel;
using SymeLia.Common.AbstractModels;
using SymeLia.Common.ExcelModels;
using SymeLia.Common.EventModel;
using SymeLia.Common.Delegates;
using SymeLia.Common.DataOperatorModel;
using SymeLia.Common.WinformModel.DataPackageModels;
using SymeLia.Common.Commands;
using SymeLia.Common.Commands.ExcelCommands;
using SymeLia.LoggerModel;
using SymeLia.Common.BaseModels.Extensions;
using SymeLia.Common.Commands.BasicAlgorithm;
using SymeLia.Common.HelpModel;
using SymeLia.Common.HelpWindowModel;
using SymeLia.Common.BasicModel;
using SymeLia.Common.BaseModels.DataPackageExpands;
using Main = SymeLia.MainTab.ThisAddIn;
using ButtonLogic = SymeLia.MainTab.ButtonLogic;
using InteropServices = System.Runtime.InteropServices;
using SymeLia.Common.AppEventModels;
using SymeLia.MainTab.Logic;
using SymeLia.MainTab.ExcelEvents;

namespace LANLAVAN.Model
{
    public class SpotLightSetLogicV1 : ISpotLightSetLogic
    {
        public void CloseLighten()
        {
            // Application events are released before the highlight is turned off.
            ApplicationEvents.UnInitAppEvents();
            Model.SpotLightSetLogic.CloseLighten();
        }
        /// <summary>
        /// Returns whatever the inner StartLighten reports.
        /// </summary>
        public bool StartLighten()
        {
            // Application events are hooked before the highlight starts, so selection changes are
            // received from the first one on.
            ApplicationEvents.InitAppEvents();
            var result = Model.SpotLightSetLogic.StartLighten();
            return result;
        }
    }
}
