/*
 * Fills the dialog's worksheet list for a chosen workbook window, shows that workbook's folder,
 * and counts a workbook's visible sheets. Each list entry starts with a two-character prefix: "* "
 * for a sheet that KSheet.IsVisibleSheet reports as hidden, two spaces otherwise. The sheet stored
 * in mdicActiveSht under the window caption is selected. That entry's prefix decides the hide/show
 * button's text and its Tag flag.
 */
using System;
using Microsoft.Office.Interop.Excel;
using log4net;
using SymeLia.Common.Units;
using System.Windows.Forms;
using SymeLia.Common.KExtensions;
using static SymeLia.Common.Connect;
using System.Data;

using LANLAVAN.Language;
using LANLAVAN.Units;

namespace LANLAVAN.Dlg.View
{
    public partial class FrmWorkbookSheetShowHide : LANLAVAN.Dlg.FrmBase
    {
        #region 窗体显示控件改变

        /// <summary>
        /// 窗体工作表列表填充
        /// </summary>
        /// <param name="wndSelectedWin">指向包含工作表的工作簿窗口</param>
        private void FillSheetsList(Window wndSelectedWin)
        {
            dynamic wksLocalSht;
            string strSquarePrefix;
            short intSelectedSheetIdx = 0;
            try
            {
                // Paired with RunExcelApiActionsEnd in the finally block, so the end call runs
                // even when filling fails and the error is only logged.
                KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler);
                lstWorksheet.Items.Clear();
                // Starts at -1 so the increment before the name check gives zero-based positions
                // that match the list box order.
                short i = -1;
                // 标记出选中工作表
                strSquarePrefix = mdicActiveSht[KCommFunc.ExcelValueToString(wndSelectedWin.Caption)];
                foreach (dynamic wksLocalSht_loopVariable in ((Workbook)wndSelectedWin.GetWorkbookFromWindow()).Sheets)
                {
                    wksLocalSht = wksLocalSht_loopVariable;
                    if (KSheet.IsVisibleSheet(wksLocalSht))
                    {
                        lstWorksheet.Items.Add("  " + wksLocalSht.Name);
                    }
                    else // 可见性为否
                    {
                        lstWorksheet.Items.Add("* " + wksLocalSht.Name);
                    }
                    // Counted for hidden and visible sheets alike; skipping hidden ones would
                    // shift every later index.
                    i++;
                    if (strSquarePrefix == wksLocalSht.Name)
                    {
                        intSelectedSheetIdx = i;
                    }
                }
                // If no sheet name matched, the index stays 0 and the first sheet is selected.
                lstWorksheet.SelectedIndex = intSelectedSheetIdx;
                // 设置按钮文字: 隐藏或显示工作表
                if (lstWorksheet.Text[0] == '*')
                {
                    this.btnHideSheet.Text = LanguageHelper.GetValue("show");
                    // A true Tag marks the selected sheet as hidden, so the button will show it;
                    // false means it will hide it.
                    btnHideSheet.Tag = true;
                }
                else
                {
                    this.btnHideSheet.Text = LanguageHelper.GetValue("hide");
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
        /// 显示当前选择的工作簿路径
        /// </summary>
        private void ShowWorkbookPath()
        {
            string strTemp;
            int intCharPosition = 0;
            short iPathLen = 34; //显示的路径长度

            // The first two characters of the workbook list entry are its prefix; the rest is used
            // as the window caption.
            string strPath = ExcelApp.Windows[lstWorkbook.Text.Substring(2)].GetWorkbookFromWindow().Path;

            // 优化路径名
            if (strPath.Length > iPathLen)
            {
                strPath = KCommFunc.GetShortPathName(strPath);
            }

            lblPath.Text = $"{LanguageHelper.GetValue("dir")}{strPath}";
            if (string.IsNullOrEmpty(strPath))
            {
                // An empty path means the workbook has never been saved, so this replaces the
                // directory text set just above.
                lblPath.Text = LanguageHelper.GetValue("no_save_book"); //"所在目录：未保存工作簿";
            }
            else
            {
                if (strPath.Length > iPathLen)
                {
                    // The split point is the last backslash within the first 33 characters. In
                    // both branches, the two pieces joined together rebuild the whole path.
                    strTemp = VBString.Left(strPath, iPathLen - 1);
                    intCharPosition = VBString.InStrRev(strTemp, "\\");
                    if (intCharPosition == 3 || VBString.Right(strTemp, 1) == "\\")
                    {
                        lblPath.Text = LanguageHelper.GetValue("dir") + strTemp + VBString.Mid(strPath, iPathLen);
                    }
                    else
                    {
                        strTemp = VBString.Left(strPath, intCharPosition);
                        lblPath.Text = LanguageHelper.GetValue("dir") + strTemp +
                                                VBString.Mid(strPath, intCharPosition + 1);
                    }
                }
            }
        }

        #endregion

        #region 执行操作和辅助函数

        /// <summary>
        /// 可见工作表的个数
        /// </summary>
        /// <param name="wkbBook"></param>
        /// <returns></returns>
        public int VisibleSheetsCount(Workbook wkbBook)
        {
            // Uses the same visibility test as the list prefixes; returns 0 when no sheet is
            // visible.
            int intVisibleCount = 0;
            foreach (dynamic sht_loopVariable in wkbBook.Sheets)
            {
                if (KSheet.IsVisibleSheet(sht_loopVariable))
                {
                    intVisibleCount++;
                }
            }
            return intVisibleCount;
        }

        #endregion

    }
}
