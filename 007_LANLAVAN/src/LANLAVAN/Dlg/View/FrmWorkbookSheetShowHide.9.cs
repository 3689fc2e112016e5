/*
 * Lists the sheets of a chosen Excel window's workbook, marking each sheet's visibility with a
 * two-character prefix, and shows that workbook's save path. FillSheetsList writes each entry as a
 * blank or asterisk prefix plus the sheet name. The hide/show button then reads that prefix back
 * from the selected entry to set its caption and Tag. ShowWorkbookPath finds its window by the
 * workbook list text with the first two characters dropped.
 */
using SymeLia.Common.Connect;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using log4net;
using Microsoft.Office.Interop.Excel;
using System;
using System.Windows.Forms;

namespace LANLAVAN.Dlg.View
{
    public partial class FrmWorkbookSheetShowHide : FrmBase
    {
        #region 主要方法

        private void FillSheetsList(Window wndSelectedWin)
        {
            string sCurrSheetCaption;
            short sheetIndex;
            short queueIndex = 0;

            try
            {
                // Paired with RunExcelApiActionsEnd in the finally block, so the end call runs
                // even when filling throws.
                KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false);
                lstWorksheet.Items.Clear();


                // Starts at -1 so the first increment gives 0, the list position of the sheet just
                // added. If no name matches the remembered active sheet, queueIndex stays 0 and
                // the first entry is selected.
                sheetIndex = -1;
                sCurrSheetCaption = mdicActiveSht[KCommFunc.ExcelValueToString(wndSelectedWin.Caption)];
                foreach (dynamic sht in wndSelectedWin.GetWorkbookFromWindow().Sheets)
                {
                    if (KSheet.IsVisibleSheet(sht))
                    {
                        lstWorksheet.Items.Add("  " + sht.Name);   //状态带过去
                    }
                    else
                    {
                        lstWorksheet.Items.Add("* " + sht.Name);   //状态带过去
                    }

                    sheetIndex++;
                    if (sht.Name == sCurrSheetCaption)
                    {
                        queueIndex = sheetIndex;
                    }
                }
                lstWorksheet.SelectedIndex = queueIndex;

                // A Tag of true means the button will show the selected hidden sheet; false means
                // it will hide a visible one.
                if (lstWorksheet.Text[0] == '*')
                {
                    btnHideSheet.Text = Language.LanguageHelper.GetValue("show");
                    btnHideSheet.Tag = true;
                }
                else
                {
                    btnHideSheet.Text = Language.LanguageHelper.GetValue("hide");
                    btnHideSheet.Tag = false;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd();
            }
        }



        /// <summary>
        /// 加载Book路径信息，太长则截取
        /// </summary>
        private void ShowWorkbookPath()
        {
            string strPath;
            string strLeft;
            string strRight;
            int tiPos = 0;
            short diPathLen = 34;
            strPath = ExcelApp.Windows[lstWorkbook.Text.Substring(2)].GetWorkbookFromWindow().Path;
            // A path longer than 34 characters is first replaced by its short form, and is split
            // below only if it is still too long.
            if (strPath.Length > diPathLen)
            {
                strPath = KCommFunc.GetShortPathName(strPath);
            }
            lblPath.Text = Language.LanguageHelper.GetValue("dir") + strPath;

            if (string.IsNullOrEmpty(strPath))
            {
                lblPath.Text = Language.LanguageHelper.GetValue("no_save_book");
            }
            else if (strPath.Length > diPathLen)
            {
                strLeft = strPath.Left(diPathLen - 1);
                tiPos = strLeft.InStrRev("\\");

                // The split stays at the fixed length when the backslash position is 3 or the head
                // already ends with a backslash; otherwise it moves to that backslash.
                if (tiPos == 3 || strLeft.Right(1) == "\\")
                {
                    strRight = strPath.Mid(diPathLen);
                }
                else
                {
                    strLeft = strPath.Left(tiPos);
                    strRight = strPath.Mid(tiPos+1);
                }
                lblPath.Text = Language.LanguageHelper.GetValue("dir") + strLeft + strRight;
            }
        }

        /// <summary>
        /// Counts only sheets that KSheet.IsVisibleSheet accepts, and returns 0 when none are
        /// visible.
        /// </summary>
        public int VisibleSheetsCount(Workbook wkbBook)
        {
            int iTmpVisibleCt = 0;

            foreach (dynamic objSheet in wkbBook.Sheets)
            {
                if (KSheet.IsVisibleSheet(objSheet))
                {
                    iTmpVisibleCt++;
                }
            }
            return iTmpVisibleCt;
        }
        #endregion

    }
}
