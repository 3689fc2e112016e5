using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.Helpers;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using LANLAVAN.Dlg.CellAndRange;
using LANLAVAN.Language;

namespace LANLAVAN.Dlg
{
    public partial class FrmAdvancedSubOrSuperScript : FrmBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
		public bool Do() 
		{
			// Returns false without touching undo data when the current application state does not
			// meet the action's conditions.
			if( !KApplication.CurrentSatisfyCondition( KCommFunc.KTrue, null,null,null,null,null,KCommFunc.KTrue,null ) )
				return false;
			bool bIsSelectRange = false;
			if( LoadData( ref bIsSelectRange ) )
			{
				using( FrmSetSubscript dlg = new FrmSetSubscript() )
				{			
					// Without a selected range, empty range info is saved so the undo entry
					// attached after the dialog still has something to record.
					if( !bIsSelectRange )
						m_UndoUtilities.SaveRangeInfo( null, null);
					dlg.ShowDialog();
					m_UndoUtilities.AttachUndoRangeInfo( UndoAction.SetSub );
				}
			}
			
			// Returns true even when LoadData fails and no dialog is shown.
			return true;
		}
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FrmAdvancedSubOrSuperScript()
        {
        }
    }
}
