/*
 * Splits a worksheet's data range into groups by the distinct values of a chosen column, writing
 * each group either to a sheet of the active workbook or to its own .xlsx file. Choosing a range
 * (in Load or txtSelectedRange_RegionChange) reads its values into a 1-based array and lists its
 * columns. Picking a split column or a header-row count runs GetList, which maps each distinct
 * value to its row numbers in m_splitDict and fills the candidate list. OK moves every candidate
 * into the pending list, builds a SplitSheetDataModel, checks the size limits and hands off to a
 * writer. Writers either assign value blocks built by aSplit or copy rows through the clipboard
 * with CopyRange. The two list boxes only exist once Load has run; calculation stays manual during
 * a split until DoEndAction or the catch in cmdOk_Click restores it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using log4net;
using LANLAVAN.CustomControls;
using System.Collections.Generic;
using LANLAVAN.Language;
using LANLAVAN.Melretro.KLocalhost;
using Microsoft.VisualBasic.ApplicationServices;
using SymeLia.Common;
using SymeLia.Common.Units;
using SymeLia.MainTab.Dlg.WorkbookAndSheets.Model;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public partial class FrmSplitSheets4SpeedVersion : FrmBase
    {

        #region 类级别字段

        /// <summary>
        /// Logger keyed on the declaring type; cmdOk_Click writes any exception from a split here
        /// before showing its message.
        /// </summary>
        private static ILog s_log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 显示进度条
        /// </summary>
        /// <remarks></remarks>
        private static int s_showProgress = 10;

        /// <summary>
        /// 原始数据行数
        /// </summary>
        /// <remarks></remarks>
        private static int s_speedversion_data_line_count = 2000;

        /// <summary>
        /// 分割项的数量
        /// </summary>
        /// <remarks></remarks>
        private static int s_speedversion_split_item_count = 20;

        /// <summary>
        /// 待选拆分项、已选（待拆分）拆分项：Load 时新建，不放在窗体上
        /// </summary>
        private ListBox lstChoiceSplitItems;
        /// <summary>
        /// Pending items: GetCurrentDataModel copies its entries, in list order, into
        /// WaitSplitItems; cmdAddAll_Click fills it from lstChoiceSplitItems and GetList empties
        /// it.
        /// </summary>
        private ListBox lstExpectantSplitItems;

        /// <summary>
        /// 数据区域及其值（下标从 1 起的二维数组）、列数、表头行区域
        /// </summary>
        private Range m_sourceRange;
        /// <summary>
        /// Values of m_sourceRange as returned by Range.Value: both indices start at 1, and the
        /// first is the row within the range, so the row numbers stored in m_splitDict index
        /// straight into it.
        /// </summary>
        private object[,] m_arrayData;
        /// <summary>
        /// Column count of the source range; every block written by aSplit or CopyRange is this
        /// wide.
        /// </summary>
        private int m_lastColumn;
        /// <summary>
        /// Top rows of the source range that are copied to each output sheet as its header; only
        /// GetList sets it, and only when the header count is above zero and at least one item was
        /// found.
        /// </summary>
        private Range m_headingRowsRange;

        /// <summary>
        /// 拆分项 → 它在数据数组中的各行号；已选拆分项（值不用）
        /// </summary>
        private Dictionary<string, List<int>> m_splitDict;
        /// <summary>
        /// Recreated empty at the end of every GetList; cmdAddAll_Click adds keys, and the
        /// workbook-per-main-value split reads its keys.
        /// </summary>
        private Dictionary<string, string> m_expectantSplitItemsDict;
        #endregion

        public FrmSplitSheets4SpeedVersion()
        {
            InitializeComponent();
            // This is a static setting on Control, so it turns off cross-thread call checks for
            // every control in the process, not just this form.
            Control.CheckForIllegalCrossThreadCalls = false;
            //五语种修改
            txtDirectory.Title = LanguageHelper.GetValue("please_dir");
        }

        #region 实例的基本操作，load和cancel按钮

        #region Load
        /// <summary>
        /// Takes the active sheet's used range as the source only when it has more than one cell,
        /// so that Range.Value yields a two-dimensional array rather than a single value.
        /// cmbMainSplitFields is not filled here; only txtSelectedRange_RegionChange fills it.
        /// </summary>
        private void FrmMergeSheets_Load(object sender, System.EventArgs e)
        {
            fraProgress.Value = 0;
            if (SymeLia.Common.KExtensions.KExcelExtensions.GetActiveSheet(SymeLia.Common.Connect.ExcelApp).UsedRange.Cells.Count > 1)
            {
                m_sourceRange = SymeLia.Common.KExtensions.KExcelExtensions.GetActiveSheet(SymeLia.Common.Connect.ExcelApp).UsedRange;
                SymeLia.Common.KExtensions.KRangeExtensions.DeleteBlank(m_sourceRange);
                this.txtSelectedRange.SelectRange = m_sourceRange;
                m_arrayData = m_sourceRange.Value;
                this.m_lastColumn = m_sourceRange.Columns.Count;
            }

            // Entry at index k means k+1 header rows; GetList relies on this when it sizes
            // m_headingRowsRange from SelectedIndex.
            for (int i = 1; i <= 20; i++)
            {
                //读取表头行数下拉内容
                this.cmbHeadingRows.Items.Add(i);
            }
            // Applies the initial check state: with chkTitle checked the combo is enabled and set
            // to one header row. Changing the index raises cmbHeadingRows_SelectedIndexChanged,
            // but no split column is chosen yet, so no rebuild happens.
            chkTitle_CheckedChanged(null, null);
            // optCurrenWorkbook starts checked, so this disables the folder picker.
            optCurrenWorkbook_CheckedChanged(null, null);
            // Created only after the two handler calls above. Those calls don't reach GetList
            // because no split column is selected yet, so they never touch these lists.
            this.lstExpectantSplitItems = new System.Windows.Forms.ListBox();
            this.lstChoiceSplitItems = new System.Windows.Forms.ListBox();
        }
        #endregion

        #region OK按钮

        /// <summary>
        /// Wraps the split between RunExcelApiActionsStart and RunExcelApiActionsEnd; the end call
        /// sits in finally so it runs on failure too.
        /// </summary>
        private void cmdOk_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                SymeLia.Common.KExtensions.KApplication.RunExcelApiActionsStart();
                DoSplit();
            }
            catch (System.Exception ex)
            {
                s_log.Error(ex);
                // DoSplit switches to manual calculation before writing, and only DoEndAction
                // switches it back, so a failure partway through has to restore automatic
                // calculation here.
                g_xlApp.Calculation = XlCalculation.xlCalculationAutomatic;
                MessageBoxExt.Show(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error, this);
            }
            finally
            {
                SymeLia.Common.KExtensions.KApplication.RunExcelApiActionsEnd();
            }
        }

        /// <summary>
        /// Copies the form's state into a SplitSheetDataModel. Convert.ToInt32 throws
        /// FormatException when the heading-row text is not a whole number (an empty text, for
        /// example); that exception ends up in cmdOk_Click's catch.
        /// </summary>
        private SymeLia.MainTab.Dlg.WorkbookAndSheets.Model.SplitSheetDataModel GetCurrentDataModel()
        {
            var model = new SymeLia.MainTab.Dlg.WorkbookAndSheets.Model.SplitSheetDataModel()
            {
                TargetDataSource = txtSelectedRange.SelectRange,
                IsContainsHeaderLine = chkTitle.Checked,
                HeaderLineCount = Convert.ToInt32(cmbHeadingRows.Text),
                WaitSplitItems = new List<string>()
            };

            foreach (var s in lstExpectantSplitItems.Items)
            {
                model.WaitSplitItems.Add(s.ToString());
            }

            // Only the two radio options are mapped here; when neither is checked, SplitOption
            // keeps whatever value the model starts with.
            if (optCurrenWorkbook.Checked)
            {
                model.SplitOption = SymeLia.MainTab.Dlg.WorkbookAndSheets.Model.SplitOption.AllSplitItemSaveasCurrentWorkbook;
            }
            else if (optNewWorkbook.Checked)
            {
                model.SplitOption = SymeLia.MainTab.Dlg.WorkbookAndSheets.Model.SplitOption.AllSplitItemSaveasNewWorkbook;
            }

            model.FormulaConvertValue = chkFormulaTransformationValue.Checked;
            model.IgnoreFormat = chkIgnoreFormat.Checked;
            // Taken from the picker's text box; only the new-workbook writers check that it is not
            // empty.
            model.SelectDirPath = txtDirectory.TextBox.Text;
            return model;
        }

        /// <summary>
        /// 执行拆分
        /// </summary>
        /// <remarks></remarks>
        private void DoSplit()
        {
            // ShowProcgress sets this to true when more than ten items are split; the writers then
            // update fraProgress, and DoEndAction hides it.
            bool bProgress = false;
            //检查被拆分项，如果为空，则自动添加
            cmdAddAll_Click(null, null);
            // cmdAddAll_Click above has moved every remaining candidate into the pending list, so
            // the model built here covers every group GetList found.
            var model = GetCurrentDataModel();

            //当拆分项数量为0的时候，就不要执行了
            if (model.WaitSplitItems.Count <= 0)
            {
                MessageBoxExt.Show("wait_split_frame_is_not_data", this);
                return;
            }

            //检查数据量设置
            if (!CheckLimitData(model))
            {
                return;
            }
            // Clears the completion text left by a previous run.
            lblSummary.Visible = false;
            lblSummary.Text = "";

            // Calculation stays manual while many cells are written; DoEndAction restores it.
            g_xlApp.Calculation = XlCalculation.xlCalculationManual;
            if (model.SplitOption == SymeLia.MainTab.Dlg.WorkbookAndSheets.Model.SplitOption.AllSplitItemSaveasCurrentWorkbook)
            {
                SplitAllItemSaveAsCurrentWorkbook(ref bProgress, model);
            }
            else if (model.SplitOption == SymeLia.MainTab.Dlg.WorkbookAndSheets.Model.SplitOption.AllSplitItemSaveasNewWorkbook)
            {
                SplitAllItemSaveasNewWorkbook(ref bProgress, model);
            }
            else if (model.SplitOption == SymeLia.MainTab.Dlg.WorkbookAndSheets.Model.SplitOption.ParimaryField2NewWorkbook_MinorField2Worksheet)
            {
                SplitParimaryField2NewWorkbook_MinorField2Worksheet(ref bProgress, model);
            }
            // Also runs when a writer returned early because no folder was chosen or the workbook
            // structure is protected.
            DoEndAction(bProgress);
        }


        /// <summary>
        /// 每个主要拆分项保存到独立的工作簿子文件夹中
        /// </summary>
        /// <param name="bProgress"></param>
        /// <remarks>每个主要拆分项比如对应某个单位名称的数据，保存到独集的工作簿中，然后再根据次要拆分项，保存为不同的工作表</remarks>
        private void SplitParimaryField2NewWorkbook_MinorField2Worksheet(ref bool bProgress, SplitSheetDataModel model)
        {
            // Holds the main part of the key whose workbook is currently open; because it starts
            // empty, the first item opens a workbook.
            string strAreaTemp = string.Empty;
            //单个拆分结果工作簿的完整路径
            if (!string.IsNullOrEmpty(model.SelectDirPath))
            {
                ShowProcgress(ref bProgress, model);

                double Progress;
                object[,] avsData;
                // Keys have the form main-minor, as built by GetList's two-field branch. Example:
                // after sorting, A-1, A-2, B-1 produce A.xlsx with sheets 1 and 2, then B.xlsx
                // with sheet 1, because a new workbook is opened whenever the text before the
                // first hyphen changes.
                List<string> arrayItems = m_expectantSplitItemsDict.Keys.ToList();
                // Sorts in place so that keys sharing a main part follow one another, as in the
                // example above.
                ExpectantSplitItemsSortEx(arrayItems);
                string strMainTemp;
                Workbook wkbFileWorkbook = null;
                _Worksheet wksSheet;
                var nDataCount = arrayItems.Count;
                // The designer leaves both boxes checked and disabled, so this value-only branch
                // is the one that runs; the branch below copies through the clipboard and keeps
                // formats.
                if (model.FormulaConvertValue && model.IgnoreFormat)
                {
                    for (int i = 0; i < nDataCount; i++)
                    {
                        // Pumps the message queue so the form repaints and the bar moves between
                        // items.
                        new WindowsFormsApplicationBase().DoEvents();
                        Clipboard.Clear();
                        // Row numbers joined as text, for example "3,7,12"; aSplit turns them into
                        // a zero-based block of 3 rows by m_lastColumn columns.
                        var sData = string.Join(",", m_splitDict[arrayItems[i]]);
                        avsData = aSplit(sData);
                        strMainTemp = Strings.Split(arrayItems[i], "-")[0];
                        if (strMainTemp != strAreaTemp)
                        {
                            if (wkbFileWorkbook != null)
                            {
                                // Close(true) saves the previous main part's workbook before it is
                                // closed.
                                wkbFileWorkbook.Close(true);
                            }
                            // xlWBATWorksheet gives a workbook with one worksheet, which takes the
                            // first minor item of this main part.
                            wkbFileWorkbook = g_xlApp.Workbooks.Add(XlWBATemplate.xlWBATWorksheet);
                            //新工作簿的当前工作表
                            wksSheet = wkbFileWorkbook.ActiveSheet as _Worksheet;
                            //保存小文件    
                            string validFile = Path.Combine(model.SelectDirPath, SymeLia.Common.Units.KIO.ValidFilename(strMainTemp));
                            // Saving at once fixes the file's name and folder, so the Save calls
                            // later in the loop write to folder\main.xlsx. 51 is the
                            // xlOpenXMLWorkbook file format, which matches the .xlsx extension.
                            wkbFileWorkbook.SaveAs(validFile + ".xlsx", 51);
                            //保存工作簿后，把工作簿名称存入字符串
                            strAreaTemp = strMainTemp;
                        }
                        else
                        {
                            //添加工作表
                            wksSheet = wkbFileWorkbook.Sheets.Add() as _Worksheet;
                            // Sheets.Add inserts before the active sheet, so the new sheet is
                            // moved to the end to keep the sorted order.
                            wksSheet.Move(After: wkbFileWorkbook.Sheets[wkbFileWorkbook.Sheets.Count]);
                        }
                        var arr = Strings.Split(arrayItems[i], "-");
                        // The sheet is renamed only when the key holds exactly one hyphen;
                        // otherwise Excel's default name stays.
                        if (arr.Count() == 2)
                        {
                            wksSheet.Name = arr[1];
                        }

                        // The header goes to row 1, and the data block starts at row
                        // HeaderLineCount+1. The block is UBound+1 rows tall because aSplit's
                        // array is zero-based; with 3 rows, UBound is 2.
                        if (model.HeaderLineCount > 0)
                        {
                            //复制表头
                            m_headingRowsRange.Copy(wksSheet.Cells[1, 1]);
                            // At this point the header is the sheet's only content, so this strips
                            // source formatting from the header alone.
                            wksSheet.UsedRange.ClearFormats();
                        }

                        // 复制筛选得到的拆分单元格
                        wksSheet.Cells[model.HeaderLineCount + 1, 1].Resize[Information.UBound(avsData, 1) + 1, m_lastColumn].Value2 = avsData;

                        //保存到目标簿
                        wkbFileWorkbook.Save();


                        //环境修改内容
                        Progress = (i * 1.0) / nDataCount;
                        //如果bProgress=true则更新状态栏显示百分比
                        if (bProgress)
                        {
                            // Progress is i/n before the item counts as done. With 12 items the
                            // bar shows 0, 8, 16 … up to 91.
                            UpdateProgress(Progress);
                        }
                    }

                    //保存新工作簿  以拆分第一个为例
                    if (wkbFileWorkbook != null)
                    {
                        // The loop leaves the last workbook open; it is saved and closed here.
                        wkbFileWorkbook.Close(true);
                    }

                    // Returns so that the clipboard branch below does not also run.
                    return;
                }

                for (int i = 0; i < nDataCount; i++)
                {
                    new WindowsFormsApplicationBase().DoEvents();
                    Clipboard.Clear();
                    var sData = string.Join(",", m_splitDict[arrayItems[i]]);
                    avsData = aSplit(sData);
                    strMainTemp = Strings.Split(arrayItems[i], "-")[0];
                    // Same grouping by main part as the branch above.
                    if (strMainTemp != strAreaTemp)
                    {
                        //关闭上一个工作簿
                        if (wkbFileWorkbook != null)
                        {
                            wkbFileWorkbook.Close(true);
                        }

                        wkbFileWorkbook = g_xlApp.Workbooks.Add(XlWBATemplate.xlWBATWorksheet);

                        //新工作簿的当前工作表
                        wksSheet = wkbFileWorkbook.ActiveSheet as _Worksheet;

                        //保存小文件
                        string validFile = System.IO.Path.Combine(model.SelectDirPath, SymeLia.Common.Units.KIO.ValidFilename(strMainTemp));
                        wkbFileWorkbook.SaveAs(validFile + ".xlsx", 51);

                        //保存工作簿后，把工作簿名称存入字符串
                        strAreaTemp = strMainTemp;
                    }
                    else
                    {
                        //添加工作表
                        wksSheet = wkbFileWorkbook.Sheets.Add() as _Worksheet;
                        // Moves the new sheet to the end, as in the branch above.
                        wksSheet.Move(After: wkbFileWorkbook.Sheets[wkbFileWorkbook.Sheets.Count]);
                    }

                    //重命名工作表
                    wksSheet.Name = Strings.Split(arrayItems[i], "-")[1];

                    // The header is copied with its formats. It has to be in place first because
                    // CopyRange appends below existing content; CopyRange also clears formats at
                    // the end when chkIgnoreFormat is checked.
                    if (model.HeaderLineCount > 0)
                    {
                        //复制表头
                        m_headingRowsRange.Copy(Destination: wksSheet.Cells[1, 1]);
                    }
                    //拆分数据并复制到每个工作表
                    CopyRange(sData, wksSheet);

                    //环境修改内容
                    Progress = (i * 1.0) / nDataCount;

                    //如果bProgress=true则更新状态栏显示百分比
                    if (bProgress)
                    {
                        // Same i/n progress as the branch above.
                        UpdateProgress(Progress);
                    }


                }
                //保存新工作簿  以拆分第一个为例
                if (wkbFileWorkbook != null)
                {
                    // Saves and closes the last workbook the loop left open.
                    wkbFileWorkbook.Close(true);
                }
            }
            else
            {
                // Without a folder nothing is written, and DoSplit then goes on to DoEndAction.
                MessageBoxExt.Show("please_select_target_dir", this);
            }
        }

        /// <summary>
        /// Only ever turns the flag on: with 11 or more items the bar and the wait label appear.
        /// DoSplit starts each run with the flag false.
        /// </summary>
        private void ShowProcgress(ref bool bProgress, SplitSheetDataModel model)
        {
            //当数据超过10个的时候，显示进度条
            if (model.WaitSplitItems.Count > s_showProgress)
            {
                this.fraProgress.Visible = true;
                bProgress = true;
                this.lblSummary.Visible = true;
            }
        }

        /// <summary>
        /// 每个拆分项保存为独立的工作簿
        /// </summary>
        /// <param name="bProgress"></param>
        /// <remarks></remarks>
        private void SplitAllItemSaveasNewWorkbook(ref bool bProgress, SplitSheetDataModel model)
        {
            // A folder is required; without one no workbook is created.
            if (string.IsNullOrEmpty(model.SelectDirPath))
            {
                MessageBoxExt.Show("please_select_target_dir", this);
                return;
            }

            ShowProcgress(ref bProgress, model);

            double sngProgress;
            object[,] avsData;
            int nCounter = 0;
            if (model.FormulaConvertValue && model.IgnoreFormat)
            {
                // Each item gets its own workbook with one sheet, saved as
                // folder\cleaned-item-name.xlsx.
                foreach (var item in model.WaitSplitItems)
                {
                    new WindowsFormsApplicationBase().DoEvents();
                    Clipboard.Clear();
                    var sData = string.Join(",", m_splitDict[item]);
                    avsData = aSplit(sData);
                    Workbook wkbFileWorkbook = g_xlApp.Workbooks.Add(XlWBATemplate.xlWBATWorksheet);
                    _Worksheet wksSheet = wkbFileWorkbook.ActiveSheet as _Worksheet;

                    if (model.HeaderLineCount > 0)
                    {
                        //复制表头
                        m_headingRowsRange.Copy(Destination: wksSheet.Cells[1, 1]);
                        //5.9版本增加，不剪贴表头格式
                        wksSheet.UsedRange.ClearFormats();
                    }

                    //复制数据到新工作簿
                    wksSheet.Cells[model.HeaderLineCount + 1, 1].Resize[Information.UBound(avsData, 1) + 1, m_lastColumn].Value2 = avsData;

                    //保存工作簿 并 关闭 
                    wkbFileWorkbook.SaveAs(model.SelectDirPath + "\\" + SymeLia.Common.Units.KIO.ValidFilename(item) + ".xlsx", 51);
                    // Saved and closed before the next item starts, so only one output workbook is
                    // open at a time.
                    wkbFileWorkbook.Close();

                    // The counter goes up before the division, so the last item reports 1.0 (100);
                    // with 12 items the first update shows 8.
                    nCounter++;
                    //计算进度
                    sngProgress = (nCounter * 1.0) / (model.WaitSplitItems.Count);
                    if (bProgress)
                    {
                        UpdateProgress(sngProgress);
                    }
                }
                return;
            }

            nCounter = 0;
            foreach (var item in model.WaitSplitItems)
            {
                new WindowsFormsApplicationBase().DoEvents();
                Clipboard.Clear();
                var sData = string.Join(",", m_splitDict[item]);
                avsData = aSplit(sData);
                Workbook wkbFileWorkbook = g_xlApp.Workbooks.Add(XlWBATemplate.xlWBATWorksheet);
                _Worksheet wksSheet = wkbFileWorkbook.ActiveSheet as _Worksheet;
                // The header comes first so that CopyRange, which appends below existing content,
                // places the data rows under it.
                if (model.HeaderLineCount > 0)
                {
                    //复制表头
                    m_headingRowsRange.Copy(Destination: wksSheet.Cells[1, 1]);
                }

                //拆分数据并复制到工作表
                CopyRange(sData, wksSheet);
                //保存工作簿成一个文件
                wkbFileWorkbook.SaveAs(model.SelectDirPath + "\\" + SymeLia.Common.Units.KIO.ValidFilename(item) + ".xlsx", 51);
                
                //close上一次被拆分数据的工作簿后
                wkbFileWorkbook.Close();

                //计算进度
                nCounter++;
                sngProgress = (nCounter * 1.0) / (model.WaitSplitItems.Count);
                //设置进度条
                if (bProgress)
                {
                    UpdateProgress(sngProgress);
                }
            }
        }

        /// <summary>
        /// Restores automatic calculation and hides the bar when it was shown. lblSummary is always
        /// left visible with the completion text, whether or not progress was shown.
        /// </summary>
        private void DoEndAction(bool bProgress)
        {
            g_xlApp.Calculation = XlCalculation.xlCalculationAutomatic;

            if (bProgress)
            {
                fraProgress.Visible = false;
                lblSummary.Visible = false;
            }
            lblSummary.Visible = true;
            lblSummary.Text = LanguageHelper.GetValue("split_done_readme");
        }

        /// <summary>
        /// Writes each item to the worksheet of the same name in the active workbook, creating the
        /// sheet when it does not exist.
        /// </summary>
        private void SplitAllItemSaveAsCurrentWorkbook(ref bool bProgress, SplitSheetDataModel model)
        {
            //创建工作表索引键值对
            Dictionary<string, _Worksheet> wksIndext = new Dictionary<string, _Worksheet>();

            double sngProgress;
            object[,] avsData;

            //获取当前活动工作簿
            Workbook wkbCurrentWorkbook = g_xlApp.ActiveWorkbook;
            // Adding sheets is blocked while the workbook structure is protected, so the whole run
            // is refused with a message.
            if (wkbCurrentWorkbook.ProtectStructure == false)
            {
                //根据拆分项数量决定是否显示进度条
                ShowProcgress(ref bProgress, model);

                //创建工作表索引,只在当前工作簿创建工作表索引
                foreach (_Worksheet wk in wkbCurrentWorkbook.Worksheets)
                {
                    // Excel sheet names ignore case, so the index and the lookups both use upper
                    // case; item "north" finds sheet "North".
                    wksIndext.Add(wk.Name.ToUpper(), wk);
                }

                if (model.FormulaConvertValue && model.IgnoreFormat)
                {
                    int nCounter = 0;
                    //遍历准确拆分项，为每个工作表创建拆分内容
                    foreach (var item in model.WaitSplitItems)
                    {
                        new WindowsFormsApplicationBase().DoEvents();
                        Clipboard.Clear();
                        var sData = string.Join(",", m_splitDict[item]);
                        avsData = aSplit(sData);
                        //如果存在要复制的工作表，则直接复制，不存在则新建
                        if (wksIndext.ContainsKey(item.ToUpper()))
                        {
                            //取得要做增减改的工作表
                            _Worksheet wk = wksIndext[item.ToUpper()];
                            //判断该工作表是否受到保护
                            if (wk.ProtectContents == false)
                            {
                                // Yes appends, No replaces the contents, and Cancel skips only
                                // this item while the loop goes on.
                                int result = (int)MessageBoxExt.Show(item + LanguageHelper.GetValue("sheet_isexists_append_data_ync"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question,this);
                                if (result == (int)DialogResult.Yes)
                                {
                                    //取得该工作表中需要粘贴的开始单元格
                                    Microsoft.Office.Interop.Excel.Range lastCell = wk.UsedRange.Find("*", Missing.Value, XlFindLookIn.xlFormulas, Missing.Value, XlSearchOrder.xlByRows, XlSearchDirection.xlPrevious);
                                    // Searching backwards by rows for "*" in formulas finds the
                                    // last filled row; writing starts on the next row, or at row 1
                                    // when the sheet is empty. Example: last content on row 40
                                    // puts the block at row 41, with no header.
                                    Microsoft.Office.Interop.Excel.Range cell = wk.Cells[lastCell == null ? 1 : (int)lastCell.Row + 1, 1] as Microsoft.Office.Interop.Excel.Range;
                                    cell.Resize[Information.UBound(avsData, 1) + 1, m_lastColumn].Value2 = avsData;
                                }
                                else if (result == (int)DialogResult.No)
                                {
                                    //清除工作表内容
                                    wk.Cells.Clear();
                                    // After the clear, the header and data are laid out as on a
                                    // new sheet.
                                    if (model.HeaderLineCount > 0)
                                    {
                                        //复制表头
                                        m_headingRowsRange.Copy(Destination: wk.Cells[1, 1]);
                                        //5.9版本增加，不剪贴表头格式
                                        wk.UsedRange.ClearFormats();
                                    }

                                    //取得该工作表中需要粘贴的开始单元格
                                    Microsoft.Office.Interop.Excel.Range cell = wk.Cells[model.HeaderLineCount + 1, 1] as Microsoft.Office.Interop.Excel.Range;
                                    cell.Resize[Information.UBound(avsData, 1) + 1, m_lastColumn].Value2 = avsData;
                                }
                            }
                            else
                            {
                                // Protected sheets are skipped with a message, and the loop
                                // continues.
                                MessageBoxExt.Show(wk.Name + LanguageHelper.GetValue("sheet_protect_yes_next"), this);
                            }
                        }
                        else
                        {
                            //如果工作表内不存在该工作表，则添加并命名，并复制数据
                            Worksheet wkAdd = wkbCurrentWorkbook.Sheets.Add() as Worksheet;
                           
                            // Sheets.Add inserts before the active sheet; the move puts the new
                            // sheet last.
                            wkAdd.Move(After: wkbCurrentWorkbook.Sheets[wkbCurrentWorkbook.Sheets.Count]);

                            // Excel raises an error for a name it does not accept as a sheet name;
                            // that error ends the whole run through cmdOk_Click's catch.
                            wkAdd.Name = item;
                            // Records the new sheet so that later lookups by name find it.
                            wksIndext[item.ToUpper()] = wkAdd;

                            //复制数据
                            if (model.HeaderLineCount > 0)
                            {
                                //复制表头
                                m_headingRowsRange.Copy(wkAdd.Cells[1, 1]);
                                wkAdd.UsedRange.ClearFormats();
                            }

                            //复制筛选得到的拆分单元格
                            var r=wkAdd.Cells[model.HeaderLineCount + 1, 1];
                            r.Resize[Information.UBound(avsData, 1) + 1, m_lastColumn].Value2 = avsData;
                        }

                        //计算进度
                        sngProgress = (nCounter + 1.0) / (model.WaitSplitItems.Count);

                        //如果bProgress=true则更新状态栏显示百分比
                        if (bProgress)
                        {
                            // Counts the current item as done: (nCounter+1)/n, so the last item
                            // gives 100.
                            UpdateProgress(sngProgress);
                        }
                        nCounter++;
                    }
                }
                else
                {
                    int nCounter = 0;

                    //遍历准确拆分项，为每个工作表创建拆分内容
                    foreach (var item in model.WaitSplitItems)
                    {
                        new WindowsFormsApplicationBase().DoEvents();
                        Clipboard.Clear();
                        var sData = string.Join(",", m_splitDict[item]);
                        avsData = aSplit(sData);
                        //如果存在要复制的工作表，则直接复制，不存在则新建
                        if (wksIndext.ContainsKey(item.ToUpper()))
                        {
                            //取得要做增减改的工作表
                            _Worksheet wk = wksIndext[item.ToUpper()];
                            //判断该工作表是否受到保护
                            if (wk.ProtectContents == false)
                            {
                                // This branch offers only Yes or No; No clears the sheet and
                                // rewrites it.
                                if (MessageBoxExt.Show(item + LanguageHelper.GetValue("sheet_isexists_append_data"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, this) == DialogResult.Yes)
                                {
                                    // CopyRange sees the sheet's existing content and appends
                                    // below it.
                                    CopyRange(sData, wk);
                                }
                                else
                                {
                                    //清除工作表内容
                                    wk.Cells.Clear();
                                    if (model.HeaderLineCount > 0)
                                    {
                                        //复制表头
                                        m_headingRowsRange.Copy(Destination: wk.Cells[1, 1]);
                                    }

                                    CopyRange(sData, wk);
                                }
                            }
                            else
                            {
                                MessageBoxExt.Show(wk.Name + LanguageHelper.GetValue("sheet_protect_yes_next"), this);
                            }
                        }
                        else
                        {
                            //如果工作表内不存在该工作表，则添加并命名，并复制数据
                            (wkbCurrentWorkbook.Sheets.Add() as Worksheet).Name = item;
                            // The new sheet is fetched back by the name just given to it.
                            Worksheet wkAdd = wkbCurrentWorkbook.Sheets[item]as Worksheet;
                            wksIndext[item.ToUpper()] = wkAdd;
                            // Moves the new sheet after all the others.
                            wkAdd.Move(After: wkbCurrentWorkbook.Sheets[wkbCurrentWorkbook.Sheets.Count]);

                            //复制数据
                            if (model.HeaderLineCount > 0)
                            {
                                //复制表头
                                m_headingRowsRange.Copy(wkAdd.Cells[1, 1]);
                            }

                            //拆分数据并复制到工作表
                            CopyRange(sData, wkAdd);
                        }

                        //计算进度
                        sngProgress = (nCounter + 1.0) / (lstExpectantSplitItems.Items.Count);

                        //如果bProgress=true则更新状态栏显示百分比
                        if (bProgress)
                        {
                            // Divides by the list's count, which equals WaitSplitItems' count
                            // because the model was built from this list.
                            UpdateProgress(sngProgress);
                        }
                        nCounter++;
                    }
                }

            }
            else
            {
                // Nothing is written while the workbook structure is protected.
                MessageBoxExt.Show("active_workbook_protect_cancel_after_try_again", this);
            }
        }

        #endregion

        #region 提示limit数据

        /// <summary>
        /// Limits for this version: the array's UBound is the range's row count, header rows
        /// included, and must be below 2000, and the number of pending items must be below 20.
        /// Example: 1500 rows with 12 items pass; 2000 rows, or 20 items, fail with an error
        /// message.
        /// </summary>
        private bool CheckLimitData(SplitSheetDataModel model)
        {
            //总行数小于2000行并且拆分项少于20个时才允许拆分，否则提示数据超出限制
            if (Information.UBound(m_arrayData) < s_speedversion_data_line_count && lstExpectantSplitItems.Items.Count < s_speedversion_split_item_count)
            {
                return true;
            }
            else
            {
                MessageBoxExt.Show(LanguageHelper.GetValue("limit_splitsheet_data_info"), MessageBoxButtons.OK, MessageBoxIcon.Error, this);
                return false;
            }

        }
        #endregion

        #region Cancel

        /// <summary>
        /// Closes the form without splitting.
        /// </summary>
        private void cmkCancel_Click(System.Object sender, System.EventArgs e)
        {
            base.Close();
        }
        #endregion

        #endregion

        #region 基本数据选择部分
        /// <summary>
        /// Moves every candidate into the pending list, records each one as a key in
        /// m_expectantSplitItemsDict, then empties the candidates, so a second call adds nothing.
        /// GetList has created the dictionary whenever candidates exist.
        /// </summary>
        private void cmdAddAll_Click(System.Object sender, System.EventArgs e)
        {
            int i = 0;
            if (lstChoiceSplitItems.Items.Count > 0)
            {
                for (i = 0; i <= lstChoiceSplitItems.Items.Count - 1; i++)
                {
                    lstExpectantSplitItems.Items.Add(lstChoiceSplitItems.Items[i]);
                    m_expectantSplitItemsDict[lstChoiceSplitItems.Items[i].ToString()] = "";
                    //将右侧选中的值增加到左侧准备拆分
                }

                lstChoiceSplitItems.Items.Clear();

            }
        }

        private void chkTitle_CheckedChanged(object sender, System.EventArgs e)
        {
            //确认=》获取标题含几行
            if (chkTitle.Checked == false)
            {
                // If this changes the index, cmbHeadingRows_SelectedIndexChanged runs while the
                // text still reads 1, so that rebuild counts one header row; the text is then
                // forced to 0.
                cmbHeadingRows.SelectedIndex = 0;
                cmbHeadingRows.Text = "0";
                cmbHeadingRows.Enabled = false;
                // Setting the text raises no index change, so lists built with a header are rebuilt here.
                if (cmbMainSplitFields.SelectedIndex > -1)
                {
                    GetList();
                }
            }
            else
            {
                // Checked again: one header row, and the count can be edited.
                cmbHeadingRows.Enabled = true;
                cmbHeadingRows.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// An empty count means no header, so the title box is unchecked and the lists are rebuilt;
        /// they are rebuilt again below when a split column is chosen.
        /// </summary>
        private void cmbHeadingRows_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //如果表头行数为空时-》清空 选择要拆分的列名的窗体
            if (this.cmbHeadingRows.Text == "")
            {
                chkTitle.Checked = false;
                chkTitle_CheckedChanged(null, null);
                this.GetList();
            }
            if (this.cmbMainSplitFields.SelectedIndex > -1)
            {
                this.GetList();
            }
        }

        /// <summary>
        /// Each click rebuilds the lists; with no split column chosen, GetList only clears them.
        /// </summary>
        private void cmbHeadingRows_Click(object sender, System.EventArgs e)
        {
            this.GetList();
        }

        private void cmbMainSplitFields_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (cmbMainSplitFields.SelectedIndex == -1)
            {
                // No main column selected: the secondary choice and both item lists are reset.
                cmbSecondarySplitFields.SelectedIndex = -1;
                cmbSecondarySplitFields.Enabled = false;
                lstExpectantSplitItems.Items.Clear();
                lstChoiceSplitItems.Items.Clear();
            }

            if (cmbMainSplitFields.SelectedIndex > -1)
            {
                // A secondary column exists only when the main column is not the last one in the
                // range.
                if (cmbMainSplitFields.SelectedIndex < m_sourceRange.Columns.Count - 1)
                {
                    cmbSecondarySplitFields.Enabled = true;
                    cmbSecondarySplitFields.Items.Clear();
                    // Lists the columns after the main one by their 1-based index in the range.
                    // With 5 columns and main index 1 (column 2), the entries are columns 3, 4 and
                    // 5, and GetList maps secondary index 0 back to column 3. An address such as
                    // $D$1 splits on '$' into "", "D", "1", so [1] is the sheet column letter.
                    for (int i = cmbMainSplitFields.SelectedIndex + 2; i <= m_sourceRange.Columns.Count; i++)
                        cmbSecondarySplitFields.Items.Add(string.Format(LanguageHelper.GetValue("txtchange_col_index"), i, m_sourceRange.Cells[1, i].Address.Split('$')[1]));
                }
                else
                {
                    // The main column is the last one, so there is nothing to offer as a secondary
                    // column.
                    cmbSecondarySplitFields.SelectedIndex = -1;
                    cmbSecondarySplitFields.Items.Clear();
                    cmbSecondarySplitFields.Enabled = false;
                }
                // Regroups the rows for the new column.
                GetList();

            }
        }

        /// <summary>
        /// 获取选择拆分的列名，住拆和次拆的拆分方式相同
        /// </summary>
        /// <remarks></remarks>
        private void GetList()
        {
            // Without a source there is nothing to group, and the lists keep their items.
            if (m_sourceRange == null)
            {
                return;
            }
            //清除右侧窗体的所有数据和左侧窗体的信息
            lstChoiceSplitItems.Items.Clear();
            lstExpectantSplitItems.Items.Clear();
            //主拆分字段列数
            int MianColumn = cmbMainSplitFields.SelectedIndex + 1;
            int EndColumn;
            //-1为空
            int HeadingRows=Convert.ToInt32(VBConversion.Val(cmbHeadingRows.Text));
            // A new dictionary on every rebuild, so groups from an earlier column or range do not
            // carry over.
            m_splitDict = new Dictionary<string, List<int>>();
            //修改数据数组，匹配拆分
            if ((cmbMainSplitFields.SelectedIndex > -1) && (cmbSecondarySplitFields.SelectedIndex > -1))
            {
                //双字段拆分=======================
                EndColumn = MianColumn + cmbSecondarySplitFields.SelectedIndex + 1;
                //从表头行数开始取值
                for (int i = HeadingRows + 1; i <= m_arrayData.GetUpperBound(0); i++)
                {
                    //整列检索，如果存在，并且拆分项不为空，
                    if (Strings.Len(m_arrayData[i, MianColumn]) > 0 && Strings.Len(m_arrayData[i, EndColumn]) > 0)
                    {
                        // The key is the main value, a hyphen, then the secondary value: "North"
                        // and "Q1" give "North-Q1". Rows where either cell is empty are left out.
                        // The workbook-per-main-value split reads the key back by splitting on
                        // hyphens.
                        string sItem = m_arrayData[i, MianColumn] + "-" + m_arrayData[i, EndColumn];
                        if (m_splitDict.ContainsKey(sItem) == false)
                        {
                            m_splitDict.Add(sItem, new List<int>());
                        }
                        // Rows are visited from top to bottom, so each list is in ascending order:
                        // "North" on rows 3, 7 and 12 gives [3, 7, 12].
                        m_splitDict[sItem].Add(i);
                    }
                }
            }
            else if ((cmbMainSplitFields.SelectedIndex > -1) && (cmbSecondarySplitFields.SelectedIndex == -1))
            {
                //单字段拆分=============================

                for (int i = HeadingRows + 1; i <= m_arrayData.GetUpperBound(0); i++)
                {
                    // Rows whose main cell is empty (null in the array) join no group and go to no
                    // output.
                    if (Strings.Len(m_arrayData[i, MianColumn]) > 0)
                    {
                        string sItem = FrmSplitSheets.GetShowData(m_arrayData, MianColumn, i);
                        if (m_splitDict.ContainsKey(sItem) == false)
                        {
                            m_splitDict.Add(sItem, new List<int>());
                        }

                        m_splitDict[sItem].Add(i);
                    }
                }
            }

            if (m_splitDict.Count > 0)
            {
                // Candidates appear in the order the dictionary enumerates its keys.
                var dbKeys = m_splitDict.Keys.ToList();
                for (int i = 0; i <= m_splitDict.Count - 1; i++)
                {
                    //填充右侧窗体
                    lstChoiceSplitItems.Items.Add(dbKeys[i]);
                }
                if (HeadingRows > 0)
                {
                    // The header range spans SelectedIndex+1 rows at the top of the source (index
                    // 2 gives 3 rows), across all of its columns.
                    m_headingRowsRange = m_sourceRange.Cells[1, 1].Resize[cmbHeadingRows.SelectedIndex + 1, m_sourceRange.Columns.Count] as Microsoft.Office.Interop.Excel.Range;
                }
            }
            // Resets the pending keys so that none from an earlier grouping survive.
            m_expectantSplitItemsDict = new Dictionary<string, string>();

        }
        #region RegionChange

        /// <summary>
        /// Checks a new selection and, when it is usable, makes it the source and lists its
        /// columns.
        /// </summary>
        private void txtSelectedRange_RegionChange(object sender, System.EventArgs e)
        {
            int i = 0;
            Microsoft.Office.Interop.Excel.Range myRng = null; //用于存储原始数据范围

            myRng = this.txtSelectedRange.SelectRange;
            //如果选择的是无效范围，则返回
            if (myRng == null)
            {
                return;
            }

            // Trims the selection to the sheet's used range, so selecting whole columns yields
            // only the filled part. Intersect returns null when there is no overlap, which the
            // last else branch handles.
            m_sourceRange =g_xlApp.Intersect(myRng, SymeLia.Common.KExtensions.KExcelExtensions.GetWorksheetFromRange(myRng).UsedRange);
            // The keys of an earlier selection go (the index first, which also resets the second
            // key and the item lists), so none is picked while the source is rejected.
            this.cmbMainSplitFields.SelectedIndex = -1;
            this.cmbMainSplitFields.Items.Clear();
            //分析提取数据的有效范围
            if (m_sourceRange != null)
            {
                //删除空行
                SymeLia.Common.KExtensions.KRangeExtensions.DeleteBlank(m_sourceRange);
                //判断选择区域是否是一个连续的矩形
                if (m_sourceRange.Areas.Count == 1 && m_sourceRange.Cells.Count > 1)
                {
                    //分析数据范围
                    if (g_xlApp.WorksheetFunction.CountA(m_sourceRange) > 0)
                    {
                        //选定范围
                        this.txtSelectedRange.Text = m_sourceRange.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing];

                        //读取数据到数组中
                        m_arrayData = m_sourceRange.Value; ;
                        //获取最后一列
                        m_lastColumn = m_sourceRange.Columns.Count;

                        //修改头行列选择项
                        this.cmbMainSplitFields.Items.Clear();
                        for (i = 1; i <= m_lastColumn; i++)
                        {
                            // Each entry is built from the range's column index i and that
                            // column's sheet letter, taken from an address such as $C$1.
                            this.cmbMainSplitFields.Items.Add(string.Format(LanguageHelper.GetValue("txtchange_col_index"), i, (m_sourceRange.Cells[(1), (i)]).Address.Split('$')[1]));
                        }
                        return;
                    }
                    else
                    {
                        MessageBoxExt.Show("select_regions_all_blank_cells_please_try_again", this);
                        this.txtSelectedRange.Text = "";
                        this.txtSelectedRange.Focus();
                        // A null source makes GetList return without grouping; the same reset
                        // follows each rejection below.
                        m_sourceRange = null;
                        return;
                    }
                }
                else
                {
                    MessageBoxExt.Show("region_fill_cell_cover_select_no_continuityRegion", this);
                    this.txtSelectedRange.Text = "";
                    this.txtSelectedRange.Focus();
                    m_sourceRange = null;
                    return;
                }

            }
            else
            {
                MessageBoxExt.Show("select_region_is_not_data_please_renew_select", this);

                this.txtSelectedRange.Text = "";
                this.txtSelectedRange.Focus();
                m_sourceRange = null;
                return;
            }
        }
        #endregion
        #endregion



        #region 拆分范围
        #region 通过全局变量取值assplit
        /// <summary>
        /// Builds a zero-based block from the listed array rows. Example: "3,7" with 4 columns
        /// gives a 2×4 array holding rows 3 and 7, ready to assign to Value2.
        /// </summary>
        private object[,] aSplit(string strTemp)
        {
            int i, j;
            string[] strTemp2 = Strings.Split(strTemp, ",");

            //正式赋值==============================
            object[,] avsData = new object[strTemp2.Length, m_lastColumn];
            for (i = 0; i < strTemp2.Length; i++)
            {
                for (j = 1; j <= m_lastColumn; j++)
                {
                    // The first index is a source row number; column j of the 1-based array goes
                    // to j-1.
                    avsData[i, j - 1] = m_arrayData[Convert.ToInt32(strTemp2[i]), j];
                }
            }

            return avsData;
        }

        #endregion

        #region 复制区域CopyRang 字符串 wksSheet

        /// <summary>
        /// Copies the listed source rows to wksSht through the clipboard, keeping formats and
        /// column widths, and places them below any existing content. The row numbers are relative
        /// to m_sourceRange, and so is Range["a"+n] on that range, so "a5" is the source range's
        /// fifth row, matching array row 5.
        /// </summary>
        private void CopyRange(string strTemp, _Worksheet wksSht)
        {
            int i, j;

            Microsoft.Office.Interop.Excel.Range avsData = null; //此变量用来将拆分的行选择为一个区域

            string[] recordArray = Strings.Split(strTemp, ",");

            i = 0;
            for (j = 0; j <= Information.UBound(recordArray, 1); j++)
            {
                i++;
                //首列的拆分行取得范围
                if (i == 1)
                {
                    // The first row of a batch starts a new range that spans the full width.
                    avsData = m_sourceRange.Range["a" + recordArray[j]].Resize[Type.Missing, m_lastColumn];
                }
                else
                {
                    // Further rows join the union as separate areas.
                    avsData = g_xlApp.Union(avsData, m_sourceRange.Range["a" + recordArray[j]].Resize[Type.Missing, m_lastColumn]);
                }

                //Excel被选择区域最多禁止区域数量不能超过255个，因此每次复制255个区域，为条件执行一次复制，然后置空继续取值，拆分单条记录，每一个行是一个range

                if (i == 255)
                {
                    //原有内容的拆表和直接拆表保存格式不同，因此分开计算差异
                    if (g_xlApp.WorksheetFunction.CountA(wksSht.UsedRange) > 0)
                    {
                        //复制数据并粘贴到工作簿
                        avsData.Copy();
                        //获取要粘贴的单元格
                        Microsoft.Office.Interop.Excel.Range r = wksSht.Cells[(int)wksSht.UsedRange.Find("*", Missing.Value, XlFindLookIn.xlFormulas, Missing.Value, XlSearchOrder.xlByRows, XlSearchDirection.xlPrevious).Row + 1, 1] as Microsoft.Office.Interop.Excel.Range;
                        //源工作表有数据
                        //使用选择性粘贴，否则会连同源工作表的格式一起复制
                        PasteFormat4Width(r);
                        // After the widths, everything is pasted; when the box is checked, a
                        // values paste over the same cells then replaces formulas with their
                        // results.
                        r.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone);
                        if (chkFormulaTransformationValue.Checked)
                        {
                            r.PasteSpecial(XlPasteType.xlPasteValues, XlPasteSpecialOperation.xlPasteSpecialOperationNone);
                        }
                    }
                    else
                    {
                        avsData.Copy();
                        //复制到一个新的工作簿,直接复制以保留格式
                        //使用选择性粘贴，否则会连同源工作表的格式一起复制
                        Microsoft.Office.Interop.Excel.Range r = wksSht.Cells[1, 1] as Microsoft.Office.Interop.Excel.Range;
                        PasteFormat4Width(r);
                        r.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone);
                        if (chkFormulaTransformationValue.Checked)
                        {
                            r.PasteSpecial(XlPasteType.xlPasteValues, XlPasteSpecialOperation.xlPasteSpecialOperationNone);
                        }
                    }

                    //每次复制行结束后，取消复制状态
                    g_xlApp.CutCopyMode = XlCutCopyMode.xlCopy;
                    // Starts a new batch. Example: 600 rows are pasted as 255, 255, then 90 by the
                    // block below; a count that is an exact multiple of 255 leaves i at 0, and
                    // that block is skipped.
                    i = 0;
                    avsData = null;
                }
            }

            //复制余下的数据区域
            if (i > 0)
            {

                // The last partial batch follows the same placement rule: below the last filled
                // row when the sheet already holds content (a header, say), otherwise at A1.
                if (g_xlApp.WorksheetFunction.CountA(wksSht.UsedRange) > 0)
                {
                    avsData.Copy();//复制要拆出来的数据

                    Microsoft.Office.Interop.Excel.Range r = wksSht.Cells[(int)wksSht.UsedRange.Find("*", Missing.Value, XlFindLookIn.xlFormulas, Missing.Value, XlSearchOrder.xlByRows, XlSearchDirection.xlPrevious).Row + 1, 1] as Microsoft.Office.Interop.Excel.Range;
                    //使用选择性粘贴，否则会连同源工作表的格式一起复制
                    PasteFormat4Width(r);
                    r.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone);
                    //将数据以数值的形式粘贴
                    if(chkFormulaTransformationValue.Checked)
                    {
                        r.PasteSpecial(XlPasteType.xlPasteValues, XlPasteSpecialOperation.xlPasteSpecialOperationNone);
                    }
                    //目标簿有数据
                }
                else
                {
                    //从区域行拆分出来的数据
                    avsData.Copy();

                    //复制到一个新的工作簿,直接复制以保留格式
                    //使用选择性粘贴，否则会连同源工作表的格式一起复制
                    Microsoft.Office.Interop.Excel.Range r = wksSht.Cells[1, 1] as Microsoft.Office.Interop.Excel.Range;
                    PasteFormat4Width(r);
                    r.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone);
                    //将数据以数值的形式粘贴
                    if (chkFormulaTransformationValue.Checked)
                    {
                        r.PasteSpecial(XlPasteType.xlPasteValues, XlPasteSpecialOperation.xlPasteSpecialOperationNone);
                    }
                }
                //取消剪切状态
                g_xlApp.CutCopyMode = XlCutCopyMode.xlCut;
            }

            // Clears formats across the whole used range, including the header and any rows that
            // were already on the sheet.
            if (chkIgnoreFormat.Checked)
            {
                wksSht.UsedRange.ClearFormats();
            }
        }
        #endregion

        /// <summary>
        /// Pastes only the column widths from the clipboard, so the target columns match the source
        /// before the contents arrive.
        /// </summary>
        private void PasteFormat4Width(Microsoft.Office.Interop.Excel.Range range)
        {
            range.PasteSpecial(XlPasteType.xlPasteColumnWidths, XlPasteSpecialOperation.xlPasteSpecialOperationNone, Type.Missing, Type.Missing);
        }
        #endregion

        #region 生产进度条 UpdateProgress
        /// <summary>
        /// 设置进度条
        /// </summary>
        /// <param name="sngProgress"></param>
        /// <remarks></remarks>
        private void UpdateProgress(double sngProgress)
        {
            // The designer does not set Maximum, so the bar keeps its default 0–100 range; 0.375
            // shows as 37.
            fraProgress.Value = ((int)(sngProgress * 100));
        }
        #endregion

        #region 单选事件
        /// <summary>
        /// The folder picker is enabled only when output goes to new workbooks; Load calls this to
        /// apply the starting state.
        /// </summary>
        private void optCurrenWorkbook_CheckedChanged(object sender, System.EventArgs e)
        {
            //该单选框状态改变时，修改按钮25选择目录状态
            this.txtDirectory.Enabled = !(optCurrenWorkbook.Checked);
        }

        private void optNewWorkbook_CheckedChanged(object sender, System.EventArgs e)
        {
            //该单选框选中时，按钮25选择目录可用，否则不可用
            if (optNewWorkbook.Checked == true)
            {
                this.txtDirectory.Enabled = true;
            }
            else
            {
                this.txtDirectory.Enabled = false;
            }
        }
        #endregion

        private void ExpectantSplitItemsSortEx(List<string> items)
        {
            // String.CompareTo compares using the current culture.
            items.Sort((t1, t2) => { return t1.CompareTo(t2); });
        }

        private void txtDirectory_Load(object sender, EventArgs e)
        {
            // Sets the picker's title to the localized text when the control loads, as the
            // constructor also does.
            txtDirectory.Title = LanguageHelper.GetValue("please_dir");
        }

        private void cmbHeadingRows_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Keystroke filtering for the header-row count is left to the base class's
            // NumberControl_KeyPress.
            base.NumberControl_KeyPress(sender, e);
        }
    }
}
