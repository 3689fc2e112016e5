using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.BasicModel;
using SymeLia.Common.ExceptionModel;
using SymeLia.Common.BaseLogic.LogicModels;
using SymeLia.Common.ExcelModels;
using SymeLia.Common.DataOperatorModel;
using SymeLia.Common.EventModel;
using SymeLia.Common.WinformModel.DataPackageModels;
using SymeLia.Common.HelpWindowModel;
using SymeLia.Common.Delegates;
using SymeLia.Common.Commands;
using SymeLia.Common.Commands.BasicAlgorithm;
using SymeLia.Common.Commands.ExcelCommands;
using SymeLia.Common.BaseModels.Extensions;
using SymeLia.Common.BaseModels.DataPackageExpands;
using SymeLia.LoggerModel;
using SymeLia.Common.AppEventModels;
using SymeLia.MainTab;
using IWin32Window = System.Windows.Forms.IWin32Window;
using SymeLia.Common.WinformModel;
using SymeLia.MainTab.ExcelEvents;

namespace LANLAVAN.Model
{
    public partial class RegionFillLogic:DataModelBase,IDataModelBase
    {
    }
}
