/*
 * Hides every visible sheet except the one picked in lstWorksheet, in the workbook behind the
 * window picked in lstWorkbook, and rewrites the list's two-character markers to match.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common.Units;
using SymeLia.Common.KExtensions;
using Microsoft.VisualBasic;
using SymeLia.Common;
using Newtonsoft.Json;

namespace LANLAVAN.Dlg.View
{
    /// <summary>
    /// FrmWorkbookSheetShowHide
    /// </summary>
    public partial class FrmWorkbookSheetShowHide : FrmBase
    {
		private void btnHideOtherSheet_Click( object sender, EventArgs e )
		{
			try {
				
				// Detached so rewriting list items does not fire the selection handler; the
				// finally block re-attaches it, even after the early return.
				lstWorksheet.SelectedIndexChanged -= lstWorksheet_SelectedIndexChanged;
				if ( !new KCondition().CheckCurrentWorkbook( true ).CheckActiveWorkbookProtect( false ).CheckVisibleWindow( true ).Build() ) {
					return;
				}

				// List entries carry a two-character prefix ("* " or "  "), so Mid from position 3
				// yields the bare name.
				string windowTitle = VBString.Mid( lstWorkbook.Text, 3 );
				string worksheetName = VBString.Mid( lstWorksheet.Text, 3 );

				Workbook wb = gxlApp.Windows[ windowTitle ].GetWorkbookFromWindow();
				KApplication.RunExcelApiActionsStart( XlEnableCancelKey.xlErrorHandler, false, false, false );
				Worksheet ws = wb.Sheets[ worksheetName ] as Worksheet;
				bool isNotShowErrorMessage = false;
				if( ws.Visible == XlSheetVisibility.xlSheetVeryHidden) {
					if( MessageBoxExt.Show( "select_sheet_is_deep_hide_is_cancel", MessageBoxButtons.YesNo, MessageBoxIcon.Question, this ) == DialogResult.No) {
						isNotShowErrorMessage = true;
					}
				}
				// Answering No to the very-hidden prompt skips all changes.
				if( !isNotShowErrorMessage ) {
					ws.Visible = KSheet.GetSheetVisible;
					lstWorksheet.Items[ lstWorksheet.SelectedIndex ] = "  " + worksheetName;
					foreach ( dynamic objSheet in wb.Sheets ) {
						if ( objSheet.Name != worksheetName ) {
							if ( KSheet.IsVisibleSheet( objSheet ) ) {
								// Sheets recorded for this workbook in mdicVeryHidden go back to
								// very hidden rather than plain hidden.
								if ( mdicVeryHidden[ objSheet.Parent.Name ].ContainsKey( objSheet.Name ) ) {

									objSheet.Visible = XlSheetVisibility.xlSheetVeryHidden;
								} else {

									objSheet.Visible = XlSheetVisibility.xlSheetHidden;
								}

								// Sheet Index is 1-based, so index 3 maps to list item 2.
								lstWorksheet.Items[ objSheet.Index - 1 ] = "* " + VBString.Mid( lstWorksheet.Items[ objSheet.Index - 1 ].ToString(), 3 );
							}
						}
					}
				}
			} catch ( Exception ex ) {

				log.Error( ex );
			} finally {
				KApplication.RunExcelApiActionsEnd( true, true, true );
				lstWorksheet.SelectedIndexChanged += lstWorksheet_SelectedIndexChanged;
			}
		}
    }
}
