/*
 * Collects split settings, groups the rows of the chosen range by key and hands the groups to
 * SplitWorksheet4KeyImpl. On load, the region picker is filled with the selection clipped to the
 * used range, and the save options are listed in a fixed order. On OK, the form fields are parsed
 * into a SplitSheetDataModel. GetSplitDict then builds the key-to-rows map from the range's Value2
 * array, and the keys are copied into WaitSplitItems. Finally the selected index picks one of
 * three impl methods, and the window closes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.WPF;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.Common.SplitWorksheet;
using Window = System.Windows.Window;

namespace SymeLia.WpfApp.FrontEnd.SplitWorkSheet
{
    /// <summary>
    /// 按主关键字（可加次关键字）拆分工作表，结果存到当前工作簿或新工作簿（SplitWorksheet4KeyImpl）
    /// </summary>
    public partial class SplitWorksheet4Key : Window
    {
        /// <summary>
        /// Created in Window_Loaded, so it stays null until the window has loaded.
        /// </summary>
        private CustomSelectRegion m_targetRegion;

        public SplitWorksheet4Key()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            KWindowBase.SetTitle(this);
            m_targetRegion = new CustomSelectRegion(txtTargetRegion, imgTargetRegion, btnTargetRegion, this);
            // The constructor has already filled in the plain selection; this call overwrites it
            // with the selection clipped to the used range.
            m_targetRegion.InitCurrentSelection4UsedRange();

            // 顺序与 btnOK_Click 中的 SplitOptionEnum 对应
            cbxSaveOption.Items.Add("拆分到当前工作簿的多个工作表");
            cbxSaveOption.Items.Add("每个关键字另存为一个工作簿");
            cbxSaveOption.Items.Add("主关键字存为工作簿，次关键字存为工作表");
            cbxSaveOption.SelectedIndex = 0;
        }

        private void btnDir_Click(object sender, RoutedEventArgs e)
        {
            using (var folder = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (folder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    txtDir.Text = folder.SelectedPath.Trim();
                }
            }
            // Brings this window back to the front after the folder dialog.
            Activate();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Null here covers both an empty box and an address the host cannot resolve.
            Range source = m_targetRegion.GetSelectRange();
            if (source == null)
            {
                MessageBoxExt.Show("拆分区域 不能为空！", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            // The number boxes are parsed with Convert.ToInt32, so they must hold integer text.
            var model = new SplitSheetDataModel()
            {
                TargetDataSource = source,
                HeaderLineCount = Convert.ToInt32(txtHeaderLines.Text),
                SelectDirPath = txtDir.Text,
                NewTableName = txtNewTableName.Text,
                SuffixName = ".xlsx",
                IgnoreFormat = cbxIgnoreFormat.IsChecked.Value,
                FormulaConvertValue = cbxFormulaConvertValue.IsChecked.Value,
                IsAddIndexColumn = cbxAddIndexColumn.IsChecked.Value,
                IsPersistWorksheet = cbxPersistWorksheet.IsChecked.Value,
                Columns = new List<string>(),
                DeleteColumns = new List<string>(),
                WaitSplitItems = new List<SplitKeyInfo>()
            };
            // Column indexes are 1-based positions inside the selected range, not sheet columns:
            // with range C1:F50, field 1 is column C.
            model.CurrentWorkbookInfo.FirstFieldColumnIndex = Convert.ToInt32(txtFirstField.Text);
            // A secondary index of 0 or less means no secondary key, and GetSplitDict then groups
            // on the primary field alone.
            model.CurrentWorkbookInfo.SecondFieldColumnIndex = Convert.ToInt32(txtSecondField.Text);
            model.CurrentWorkbookInfo.TableHeadLineCount = model.HeaderLineCount;
            if (model.CurrentWorkbookInfo.FirstFieldColumnIndex < 1)
            {
                MessageBoxExt.Show("主关键字列 须从 1 开始！", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            var splitDict = GetSplitDict(model);
            // WaitSplitItems receives exactly the keys of splitDict, so both describe the same set
            // of groups.
            model.WaitSplitItems.AddRange(splitDict.Keys);

            var progressBars = new List<ProgressBar>() { progressBar };
            Workbook workbook = Connect.ExcelApp.ActiveWorkbook;
            Worksheet worksheet = source.Worksheet;
            var impl = new SplitWorksheet4KeyImpl();
            // Index 0 splits into sheets of the current workbook, and index 1 saves each key as
            // its own workbook. Any other index makes primary keys into workbooks, with secondary
            // keys as their sheets.
            switch (cbxSaveOption.SelectedIndex)
            {
                case 0:
                    model.SplitOption = SplitOptionEnum.AllSplitItemSaveasCurrentWorkbook;
                    impl.SplitAllItemSaveAsCurrentWorkbook(model, progressBars, splitDict, workbook, worksheet);
                    break;
                case 1:
                    model.SplitOption = SplitOptionEnum.AllSplitItemSaveasNewWorkbook;
                    impl.SplitAllItemSaveasNewWorkbook(model, progressBars, splitDict, workbook, worksheet);
                    break;
                default:
                    model.SplitOption = SplitOptionEnum.ParimaryField2NewWorkbook_MinorField2Worksheet;
                    impl.SplitParimaryField2NewWorkbook_MinorField2Worksheet(model, progressBars, splitDict, workbook, worksheet);
                    break;
            }
            // Closes only after the chosen split method has returned.
            Close();
        }

        /// <summary>
        /// 关键字 → 数据行（区域值数组中的行号，表头之后、关键字不为空的行），按首次出现的顺序
        /// </summary>
        private static Dictionary<SplitKeyInfo, List<int>> GetSplitDict(SplitSheetDataModel model)
        {
            var dict = new Dictionary<SplitKeyInfo, List<int>>();
            // Value2 of a multi-cell range is a 1-based object[,]; a single cell yields a scalar,
            // so the cast gives null and the map stays empty.
            object[,] data = model.TargetDataSource.Value2 as object[,];
            if (data == null)
            {
                return dict;
            }
            int first = model.CurrentWorkbookInfo.FirstFieldColumnIndex;
            int second = model.CurrentWorkbookInfo.SecondFieldColumnIndex;
            // Data starts right after the header: with 2 header lines the first data row is array
            // row 3, and the loop runs through the last array row.
            for (int row = model.HeaderLineCount + 1; row <= data.GetUpperBound(0); row++)
            {
                // A row whose primary cell is empty, or whose secondary cell is empty when a
                // secondary key is used, joins no group.
                if (data[row, first] == null || (second > 0 && data[row, second] == null))
                {
                    continue;
                }
                var key = second > 0
                    ? new SplitKeyInfo(SplitWorksheet4KeyImpl.GetShowData(data, first, row), SplitWorksheet4KeyImpl.GetShowData(data, second, row))
                    : new SplitKeyInfo(SplitWorksheet4KeyImpl.GetShowData(data, first, row));
                // Rows whose keys compare equal share one list, and each list holds its rows in
                // ascending order; for example, key A found on rows 3 and 5 gives [3, 5].
                if (!dict.ContainsKey(key))
                {
                    dict.Add(key, new List<int>());
                }
                dict[key].Add(row);
            }
            return dict;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
