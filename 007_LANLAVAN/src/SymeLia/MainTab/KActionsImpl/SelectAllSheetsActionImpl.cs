/*
 * Adds every visible sheet of the active workbook to the current sheet selection, grouping them,
 * and saves the previous selection for undo. The undo record is attached only after the loop
 * completes; any exception makes the method return false.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop.Excel;

using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using LANLAVAN.Language;

namespace SymeLia.MainTab.KActionsImpl
{
	public class SelectAllSheetsActionImpl : KCommFunc
	{
		#region constructor
		[MethodImpl(MethodImplOptions.NoInlining)]
        public SelectAllSheetsActionImpl()
        {
        }
		#endregion

		#region protected method
        /// <summary>
		/// 选中所有选定Sheet
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SelectAllSheets()
        {
            if ( !KApplication.CurrentSatisfyCondition( KTrue, KFalse,KFalse, KFalse,KFalse, KFalse,KTrue, KFalse))
                return false;
			
			// 捕获按键
			Connect.ExcelApp.EnableCancelKey = XlEnableCancelKey.xlErrorHandler;
			
			try
            {            
                // The selection is saved before any Select call so that undo can restore the
                // original group.
                m_UndoUtilities.SaveSelectSheets();
				foreach(dynamic sheet in Connect.ExcelApp.ActiveWorkbook.Sheets)
				{
					// Hidden sheets cannot be selected; passing false to Select adds the sheet to the
					// existing group instead of replacing the selection.
					if((int)sheet.Visible == (int)XlSheetVisibility.xlSheetVisible)
					{
						sheet.Select(false);
					}
				}
				
				m_UndoUtilities.AttachUndoSelectSheets(UndoAction.Undo_btnSelectAllSheets);    					
		    }
            catch
            {
                // The exception is swallowed without logging; sheets already added remain grouped
                // and no undo record is attached.
                return false;
            }

            return true;
        }
		#endregion
	}
}
