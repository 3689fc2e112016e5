using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.Helpers;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using LANLAVAN.Dlg;
using System.Reflection;
using log4net;

namespace SymeLia.MainTab.KActionsImpl
{
	/// <summary>
	/// Action class for merging equal cells; it currently holds only a shared logger.
	/// </summary>
	public class MergeSameCellActionImpl : KCommFunc
	{
		#region private field
        private static ILog m_Logger;
		
		#endregion
		#region constructor
		[MethodImpl(MethodImplOptions.NoInlining)]
        public MergeSameCellActionImpl()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static MergeSameCellActionImpl()
        {
            // The static constructor runs once per type, so all instances share one logger named
            // after this class.
            m_Logger = LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );
        }
				#endregion
	}
}
