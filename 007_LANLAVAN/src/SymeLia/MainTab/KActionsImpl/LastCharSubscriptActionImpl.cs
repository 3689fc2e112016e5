using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.Helpers;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using LANLAVAN.Dlg;

namespace SymeLia.MainTab.KActionsImpl
{
	/// <summary>
	/// Action class for subscripting a cell's final character; only a constructor is defined here.
	/// </summary>
	public class LastCharSubscriptActionImpl : KCommFunc
	{
		#region constructor
		[MethodImpl(MethodImplOptions.NoInlining)]
        public LastCharSubscriptActionImpl()
        {
        }
		#endregion
		
	}
}
