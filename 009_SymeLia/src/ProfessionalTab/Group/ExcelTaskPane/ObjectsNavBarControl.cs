/*
 * Lists the active workbook's sheets, tables (list objects), pivot tables or charts in a grid, and
 * moves Excel's selection to whatever row the user picks. The checked radio button chooses the
 * kind, WorkbookShowInfo supplies the data, and the UpdateUI overloads turn it into one grid row
 * per object. Excel's sheet-activate and workbook open/new/activate events rebuild the rows. Every
 * handler that changes the grid or Excel wraps its work in UnLinkEvent/LinkEvent, so its own
 * changes do not call back into it. Column widths are kept in a static dictionary so they survive
 * each rebuild of the columns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.ExcelTaskPane;
using static SymeLia.Common.Connect;
using System.Diagnostics;

namespace SymeLia.ProfessionalTab.Group.ExcelTaskPane
{
    public partial class ObjectsNavBarControl : BaseUserControl
    {
        /// <summary>
        /// The logger is named after the declaring type. It records an unknown radio state and COM
        /// failures from sheet selection.
        /// </summary>
        static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Maps a column index to the last width the user gave it. Because it is static, all
        /// instances and all four modes share it. If column 1 is widened to 180 in worksheet mode,
        /// the column created at index 1 in chart mode also opens at 180.
        /// </summary>
        private static Dictionary<int, int> s_columnDict = new Dictionary<int, int>();
        public ObjectsNavBarControl()
        {
            // The designer wires the radio, grid, search and Load handlers here. Load then
            // detaches them and attaches them again, so each stays attached exactly once.
            InitializeComponent();
        }

        private void ObjectsNavBarControl_Load(object sender, EventArgs e)
        {
            // Builds both columns and rows for the default worksheet mode. Handlers are detached
            // while it runs, so preselecting a row does not call back into Excel.
            UnLinkEvent();
            // UpdateUiData clears the designer-made grid columns and builds the columns for the
            // checked mode.
            UpdateUiData();
            LinkEvent();
            dgvShowInfos.MultiSelect = false;

            // Excel events are hooked only after the first fill. LinkEvent has already hooked them
            // once, so this call finds the flag set and returns.
            SetHelpButtonVisible(false);
            LoadingOfficeMonitor();
            // Unhooking on Disposed stops Excel from raising events into a control that is gone.
            Disposed += (s, args) => UnLoadingOfficeMointor();
        }


        /// <summary>
        /// 是否已挂接宿主事件（挂接一次，解除一次）
        /// </summary>
        private bool m_officeMonitoring;

        /// <summary>
        /// Does nothing when nothing is hooked or there is no ExcelApp. This lets UnLinkEvent call
        /// it freely before the control has ever hooked Excel.
        /// </summary>
        public void UnLoadingOfficeMointor()
        {
            if (!m_officeMonitoring || ExcelApp == null)
            {
                return;
            }
            // The events are reached through the AppEvents_Event interface, because the
            // Application interface also has members with these names.
            Excel.AppEvents_Event appEvents = ExcelApp;
            appEvents.SheetActivate -= ActiveWorkBook_SheetActivate;
            appEvents.WorkbookActivate -= Application_WorkbookChanged;
            appEvents.WorkbookOpen -= Application_WorkbookChanged;
            appEvents.NewWorkbook -= Application_WorkbookChanged;
            m_officeMonitoring = false;
        }

        /// <summary>
        /// 宿主切换工作表、激活/打开/新建工作簿时重建列表
        /// </summary>
        public void LoadingOfficeMonitor()
        {
            // The flag guards against a second subscription. C# event += adds duplicates, and each
            // duplicate would rebuild the grid once more per Excel event.
            if (m_officeMonitoring || ExcelApp == null)
            {
                return;
            }
            Excel.AppEvents_Event appEvents = ExcelApp;
            appEvents.SheetActivate += ActiveWorkBook_SheetActivate;
            appEvents.WorkbookActivate += Application_WorkbookChanged;
            appEvents.WorkbookOpen += Application_WorkbookChanged;
            appEvents.NewWorkbook += Application_WorkbookChanged;
            m_officeMonitoring = true;
        }

        private void Application_WorkbookChanged(Excel.Workbook wb)
        {
            // All three workbook events route here and rebuild the rows for the workbook that is
            // now active.
            ActiveWorkBook_Open();
        }



        private void ActiveWorkBook_SheetPivotTableUpdate(object Sh, Excel.PivotTable Target)
        {
            UpdateUI();
        }


        /// <summary>
        /// 依据office的变化更新UI的全部数据（主线程调用）
        /// </summary>
        private void UpdateUI()
        {
            // Only forwards to UpdateUI4Thread. It runs on whichever thread raised the event and
            // does no marshalling of its own.
            UpdateUI4Thread();
        }


        /// <summary>
        /// 依据office的变化更新UI的全部数据（主线程调用）
        /// </summary>
        private void UpdateUI4Thread()
        {
            // The rebuild clears the rows and reselects one, which raises SelectionChanged. With
            // the handlers detached, that reselection does not activate a sheet in Excel.
            // Activating a sheet would raise SheetActivate and start a nested rebuild.
            UnLinkEvent();
            OfficeChange2Ui();
            LinkEvent();
        }

        /// <summary>
        /// office文件打开
        /// </summary>
        private void ActiveWorkBook_Open()
        {
            UpdateUI();
        }

        /// <summary>
        /// 新建图表回调
        /// </summary>
        private void ActiveWorkBook_NewChart(Excel.Chart Ch)
        {
            UpdateUI();
        }

        /// <summary>
        /// 工作簿停用
        /// </summary>
        private void ActiveWorkBook_SheetDeactivate(object Sh)
        {
            UpdateUI();
        }

        /// <summary>
        /// 工作簿发生表格数据修改--需要频繁触发回调
        /// </summary>
        private void ActiveWorkBook_SheetTableUpdate(object Sh, Excel.TableObject Target)
        {
            UpdateUI();
        }

        /// <summary>
        /// 工作簿删除表
        /// </summary>
        private void ActiveWorkBook_SheetBeforeDelete(object Sh)
        {
            UpdateUI();
        }

        /// <summary>
        /// 工作簿激活新的sheet页
        /// </summary>
        private void ActiveWorkBook_SheetActivate(object Sh)
        {
            // Fires when the user switches sheets in Excel. In worksheet mode, the row for the new
            // active sheet ends up selected.
            UpdateUI();
        }

        /// <summary>
        /// 工作簿新建workSheet
        /// </summary>
        private void ActiveWorkBook_NewSheet(object Sh)
        {
            UpdateUI();
        }

        private void radWorksheet_CheckedChanged(object sender, EventArgs e)
        {
            UnLinkEvent();
            // CheckedChanged fires both for the button being cleared and for the one being
            // checked. Only the checked one rebuilds. For example, moving from Worksheet to Chart
            // rebuilds once, for Chart.
            if ((sender as RadioButton).Checked)
            {
                // A full rebuild is needed here, not just new rows, because each mode has a
                // different column set.
                UpdateUiData();
            }

            LinkEvent();
        }

        private void radListObject_CheckedChanged(object sender, EventArgs e)
        {
            UnLinkEvent();
            if ((sender as RadioButton).Checked)
            {
                UpdateUiData();
            }

            LinkEvent();
        }

        private void radPivotTable_CheckedChanged(object sender, EventArgs e)
        {
            UnLinkEvent();
            if ((sender as RadioButton).Checked)
            {
                UpdateUiData();
            }

            LinkEvent();
        }

        private void radChart_CheckedChanged(object sender, EventArgs e)
        {
            UnLinkEvent();
            if ((sender as RadioButton).Checked)
            {
                UpdateUiData();
            }

            LinkEvent();
        }

        private void dgvShowInfos_SelectionChanged(object sender, EventArgs e)
        {
            // Excel events are detached while selecting, because sht.Select() raises
            // SheetActivate. That would clear and rebuild the grid while this row is still being
            // handled.
            UnLinkEvent();
            // MultiSelect is off and selection is by full row, so at most one row is handled.
            if (dgvShowInfos.SelectedRows.Count > 0)
            {
                var selectedRow = dgvShowInfos.SelectedRows[0];
                ClickRowData2Worksheet(selectedRow);
            }

            LinkEvent();
        }



        public string GetCallingMethodName()
        {
            // Frame 0 is this method and frame 1 is its caller. So the name returned is that of
            // the caller's caller.
            var st = new StackTrace();
            var sf = st.GetFrames()[2];

            return sf.GetMethod().Name;
        }
        /// <summary>
        /// Always pair with LinkEvent. Removing a handler that is not attached does nothing, but
        /// adding one twice makes it run twice.
        /// </summary>
        private void UnLinkEvent()
        {
            UnLoadingOfficeMointor();

            radWorksheet.CheckedChanged -= radWorksheet_CheckedChanged;
            radListObject.CheckedChanged -= radListObject_CheckedChanged;
            radPivotTable.CheckedChanged -= radPivotTable_CheckedChanged;
            radChart.CheckedChanged -= radChart_CheckedChanged;

            dgvShowInfos.SelectionChanged -= dgvShowInfos_SelectionChanged;
        }

        private void LinkEvent()
        {
            LoadingOfficeMonitor();

            radWorksheet.CheckedChanged += radWorksheet_CheckedChanged;
            radListObject.CheckedChanged += radListObject_CheckedChanged;
            radPivotTable.CheckedChanged += radPivotTable_CheckedChanged;
            radChart.CheckedChanged += radChart_CheckedChanged;

            dgvShowInfos.SelectionChanged += dgvShowInfos_SelectionChanged;
        }


        /// <summary>
        /// 获取当前导航条信息的类型
        /// </summary>
        private NavBarType GetCurrentSelectNavBarType()
        {
            // The buttons are tested in this order, and the first checked one wins. If none is
            // checked, the error is logged and worksheet mode is used.
            if (radChart.Checked)
            {
                return NavBarType.ChartObject;
            }
            else if (radListObject.Checked)
            {
                return NavBarType.ListObject;
            }
            else if (radPivotTable.Checked)
            {
                return NavBarType.PivotTable;
            }
            else if (radWorksheet.Checked)
            {
                return NavBarType.Worksheet;
            }
            else
            {
                log.Error("当前选中的导航条类型未知，暂时默认设为worksheet");
                return NavBarType.Worksheet;
            }

        }

        #region UI与excel文件的交互


        /// <summary>
        /// 将Office文件的数据同步到UI界面的dataGridView中
        /// </summary>
        private void OfficeChange2Ui()
        {
            // Only rows are cleared. The columns and their widths stay, since the mode has not
            // changed and UpdateUI is called with isUpdateHead false.
            dgvShowInfos.Rows.Clear();

            NavBarType navBarType = GetCurrentSelectNavBarType();
            WorkbookShowInfo showInfo = new WorkbookShowInfo();
            switch (navBarType)
            {
                case NavBarType.ChartObject:
                    UpdateUI(showInfo.GetChartObjectShowInfos(), false);
                    break;
                case NavBarType.ListObject:
                    UpdateUI(showInfo.GetListObjectsInfo(), false);
                    break;
                case NavBarType.Worksheet:
                    UpdateUI(showInfo.GetSheetsInfo(), false);
                    break;
                case NavBarType.PivotTable:
                    UpdateUI(showInfo.GetPivotTablesInfo(), false);
                    break;
            }

            // After the rows are refilled, the row of the active sheet is selected again.
            FromSelectSheet2FlashUiData();
        }





        /// <summary>
        /// 将UI界面选中的数据同步到到Office文件中
        /// </summary>
        private void Ui2Office()
        {
            string selectName = string.Empty;
            // Takes the first selected row whose Tag is a WorksheetShowInfo, which is the kind of
            // Tag that worksheet mode stores. Other rows are skipped.
            foreach (DataGridViewRow row in dgvShowInfos.Rows)
            {
                if (row.Tag is WorksheetShowInfo sheetShowInfo && row.Selected)
                {
                    selectName = sheetShowInfo.Name;
                    break;
                }
            }

            // When no row qualifies, or its name is empty, Excel is left untouched.
            if (string.IsNullOrEmpty(selectName))
            {
                return;
            }

            SelectSheet(selectName);
        }





        #endregion

        /// <summary>
        /// 为DataGridView更新显示列（在UI界面更新当前工作表中指定类型的数据）
        /// </summary>
        private void UpdateUiData()
        {
            dgvShowInfos.Rows.Clear();
            // Clearing the columns here replaces the designer's two columns with the set that
            // FlashUiTitle builds for the checked mode.
            dgvShowInfos.Columns.Clear();

            NavBarType navBarType = GetCurrentSelectNavBarType();
            WorkbookShowInfo showInfo = new WorkbookShowInfo();
            switch (navBarType)
            {
                case NavBarType.ChartObject:
                    UpdateUI(showInfo.GetChartObjectShowInfos(), true);
                    break;
                case NavBarType.ListObject:
                    UpdateUI(showInfo.GetListObjectsInfo(), true);
                    break;
                case NavBarType.Worksheet:
                    UpdateUI(showInfo.GetSheetsInfo(), true);
                    break;
                case NavBarType.PivotTable:
                    UpdateUI(showInfo.GetPivotTablesInfo(), true);
                    break;
            }

            FromSelectSheet2FlashUiData();
        }

        private void FromSelectSheet2FlashUiData()
        {
            // Uses the active sheet's name, read through ActiveWorkBook.ActiveSheet.
            var select = ActiveWorkBook.ActiveSheet.Name;
            foreach (DataGridViewRow row in dgvShowInfos.Rows)
            {
                // Matches only rows whose Tag is a WorksheetShowInfo, which is what the
                // worksheet-mode UpdateUI stores. Setting Selected raises SelectionChanged, so
                // callers detach that handler first.
                if (row.Tag is WorksheetShowInfo sheetShowInfo && sheetShowInfo.Name == select)
                {
                    row.Selected = true;
                    return;
                }
            }

        }

        /// <summary>
        /// 为DataGridView更新显示列
        /// </summary>
        /// <param name="navBarType">导航条类型</param>
        private void FlashUiTitle(NavBarType navBarType)
        {
            // Every mode starts with the sheet-name column at index 0. Worksheet mode adds one
            // column, for visibility. The other modes add two: object name at index 1 and range at
            // index 2. AddDataGridViewRow fills cells at exactly these indices.
            AddColumnAndTile("工作表名称");

            if (navBarType == NavBarType.Worksheet)
            {
                AddColumnAndTile("隐藏状态");
            }
            else if (navBarType == NavBarType.ChartObject)
            {
                AddColumnAndTile("图表名称");
                AddColumnAndTile("数据区域");
            }
            else if (navBarType == NavBarType.ListObject)
            {
                AddColumnAndTile("超级表名称");
                AddColumnAndTile("数据区域");
            }
            else if (navBarType == NavBarType.PivotTable)
            {
                AddColumnAndTile("数据透视表名称");
                AddColumnAndTile("数据区域");
            }
        }

        /// <summary>
        /// 添加dataGridView显示列（注意：需要判断添加的列是否存在）
        /// </summary>
        /// <param name="title">新的标题名称</param>
        private void AddColumnAndTile(string title)
        {
            // Columns are matched by Name, which is set to the title, so a title already present
            // is not added twice.
            foreach (DataGridViewTextBoxColumn column in dgvShowInfos.Columns)
            {
                if (column.Name == title)
                {
                    return;
                }
            }

            DataGridViewTextBoxColumn textBoxColumn = new DataGridViewTextBoxColumn
            {
                HeaderText = title,
                Name = title
            };
            // Add returns the index of the new column, and the width saved for that index is
            // applied. A new index with no saved width keeps the grid default.
            var colIndex = this.dgvShowInfos.Columns.Add(textBoxColumn);
            if (s_columnDict.ContainsKey(colIndex))
            {
                dgvShowInfos.Columns[colIndex].Width = s_columnDict[colIndex];
            }
        }

        /// <summary>
        /// 添加一行dataGridView显示列
        /// </summary>
        /// <param name="sheetName">工作表名称</param>
        /// <param name="detailData">cell列详细数据</param>
        /// <param name="fullData">一行的整体数据（主要为了后续操作方便，加载UserData中方便后续excel回调操作）</param>
        private void AddDataGridViewRow(string sheetName, object detailData, object fullData)
        {
            DataGridViewRow dataGridViewRow = new DataGridViewRow
            {
                Tag = fullData
            };
            // CreateCells makes one cell per current column. So the columns must exist before rows
            // are added: two cells in worksheet mode, three in the others.
            dataGridViewRow.CreateCells(dgvShowInfos);
            // The cells made by CreateCells are filled in place (replacing them through the Cells
            // indexer adds cells under Mono's WinForms).
            // Cell 0's Tag carries the individual object. The row's Tag carries the sheet-level
            // container. ClickRowData2Worksheet reads both.
            dataGridViewRow.Cells[0].Value = sheetName;
            dataGridViewRow.Cells[0].Tag = detailData;

            if (detailData is WorksheetShowInfo worksheetShowInfo)
            {
                // A worksheet row shows its visibility in cell 1. An object row instead puts its
                // name in cell 1 and its range in cell 2.
                dataGridViewRow.Cells[1].Value = worksheetShowInfo.Visible ? "显示" : "隐藏";
            }
            else if (detailData is MiniShowInfo miniShowInfo)
            {
                dataGridViewRow.Cells[1].Value = miniShowInfo.Name; //对象名称
                dataGridViewRow.Cells[2].Value = miniShowInfo.Address;//数据区域
            }

            dgvShowInfos.Rows.Add(dataGridViewRow);
        }

        /// <summary>
        /// 点击一行dataGridView显示列数据，回调工作表的事件
        /// </summary>
        /// <param name="selectedRow">被选中的行信息</param>
        private void ClickRowData2Worksheet(DataGridViewRow selectedRow)
        {
            // A worksheet row activates its sheet only when the sheet is visible. A hidden sheet's
            // row does nothing. Either way, the object lookup below is skipped.
            if (selectedRow.Tag is WorksheetShowInfo worksheetShowInfo)
            {
                if (worksheetShowInfo.Visible)
                {
                    SelectSheet(worksheetShowInfo.Name);
                }

                return;
            }

            // Object rows need the individual MiniShowInfo in cell 0's Tag. Its Name is compared
            // below with the live Excel objects.
            if (!(selectedRow.Cells[0].Tag is MiniShowInfo miniShowInfo))
            {
                return;
            }

            // For each object kind: find the sheet named in the row's container, activate it, then
            // select the first object of that kind whose name matches. If no name matches, the
            // sheet stays active with nothing selected.
            if (selectedRow.Tag is PivotTableShowInfo pivotTable)
            {
                Excel.Worksheet sht = ActiveWorkBook.Sheets[pivotTable.SheetName];
                if (!SelectSheet(sht))
                {
                    return;
                }

                foreach (Excel.PivotTable ele in sht.PivotTables())
                {
                    if (ele.Name == miniShowInfo.Name)
                    {
                        // TableRange2 covers the whole pivot table, page fields included.
                        ele.TableRange2.Select();
                        return;
                    }
                }
            }

            if (selectedRow.Tag is ListObjectShowInfo listObject)
            {
                Excel.Worksheet sht = ActiveWorkBook.Sheets[listObject.SheetName];
                if (!SelectSheet(sht))
                {
                    return;
                }

                foreach (Excel.ListObject ele in sht.ListObjects)
                {
                    if (ele.Name == miniShowInfo.Name)
                    {
                        // ListObject.Range covers the table including its header row.
                        ele.Range.Select();
                        return;
                    }
                }
            }

            if (selectedRow.Tag is ChartObjectShowInfo chartObjectShowInfo)
            {
                Excel.Worksheet sht = ActiveWorkBook.Sheets[chartObjectShowInfo.SheetName];
                if (!SelectSheet(sht))
                {
                    return;
                }

                foreach (Excel.ChartObject ele in sht.ChartObjects())
                {
                    if (ele.Name == miniShowInfo.Name)
                    {
                        // A chart object is selected as a shape through ShapeRange.
                        ele.ShapeRange.Select();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Returns false for a sheet that is hidden or very hidden, and for any exception, which is
        /// logged. Callers then stop before selecting inside the sheet.
        /// </summary>
        private bool SelectSheet(Excel.Worksheet sht)
        {
            try
            {
                if (sht.Visible == Excel.XlSheetVisibility.xlSheetVisible)
                {
                    sht.Select();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }

        }

        private bool SelectSheet(string shtName)
        {
            try
            {
                // The sheet is looked up by name in the active workbook. A name that no longer
                // exists throws, and the exception is caught below, so the method returns false.
                var sht = ActiveWorkBook.Sheets[shtName];
                if (sht.Visible == -1)
                {
                    sht.Select();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Worksheet rows pass the same object as both the cell Tag and the row Tag.
        /// ClickRowData2Worksheet recognises them by the row Tag.
        /// </summary>
        private void UpdateUI(List<WorksheetShowInfo> showInfos, bool isUpdateHead)
        {
            if (isUpdateHead)
            {
                FlashUiTitle(NavBarType.Worksheet);
            }

            foreach (var ele in showInfos)
            {
                AddDataGridViewRow(ele.Name, ele, ele);
            }
        }

        /// <summary>
        /// Flattens each sheet's container into one row per object, all tagged with that container.
        /// For example, sheet A with two charts and sheet B with one give three rows, with A, A, B
        /// in the first column.
        /// </summary>
        private void UpdateUI(List<ChartObjectShowInfo> showInfos, bool isUpdateHead)
        {
            if (isUpdateHead)
            {
                FlashUiTitle(NavBarType.ChartObject);
            }

            foreach (var ele in showInfos)
            {
                foreach (var ele2 in ele.ShowInfos)
                {
                    AddDataGridViewRow(ele.SheetName, ele2, ele);
                }
            }
        }

        private void UpdateUI(List<ListObjectShowInfo> showInfos, bool isUpdateHead)
        {
            if (isUpdateHead)
            {
                FlashUiTitle(NavBarType.ListObject);
            }

            foreach (var ele in showInfos)
            {
                foreach (var ele2 in ele.ShowInfos)
                {
                    AddDataGridViewRow(ele.SheetName, ele2, ele);
                }
            }
        }

        private void UpdateUI(List<PivotTableShowInfo> showInfos, bool isUpdateHead)
        {
            if (isUpdateHead)
            {
                FlashUiTitle(NavBarType.PivotTable);
            }

            foreach (var ele in showInfos)
            {
                foreach (var ele2 in ele.ShowInfos)
                {
                    AddDataGridViewRow(ele.SheetName, ele2, ele);
                }
            }
        }

        private void dgvShowInfos_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Records every width change by column index, whether the user dragged it or
            // AddColumnAndTile restored it.
            if (!s_columnDict.ContainsKey(e.Column.Index))
            {
                s_columnDict.Add(e.Column.Index, e.Column.Width);
            }
            else
            {
                s_columnDict[e.Column.Index] = e.Column.Width;
            }
        }

        private void dgvShowInfos_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            int index = e.ColumnIndex;
            var column = dgvShowInfos.Columns[index];
            List<DataGridViewRow> dataGridViewRows = new List<DataGridViewRow>();
            // The rows are copied out first, because Rows.Clear below empties the collection.
            // Re-adding the same row objects keeps their Tags, so selection still reaches Excel.
            foreach (DataGridViewRow row in dgvShowInfos.Rows)
            {
                dataGridViewRows.Add(row);
            }

            // Only columns whose SortMode is not Programmatic are sorted by this code.
            if (column.SortMode != DataGridViewColumnSortMode.Programmatic)
            {
                // The toggled glyph is applied again after the rows are re-added.
                var sortMode = column.HeaderCell.SortGlyphDirection;
                // The glyph alternates, and anything other than Ascending becomes Ascending. So
                // the first click on a column sorts ascending and the second sorts descending.
                column.HeaderCell.SortGlyphDirection = column.HeaderCell.SortGlyphDirection == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;

                dataGridViewRows.Sort(delegate (DataGridViewRow t1, DataGridViewRow t2)
                {
                    // Cell values are compared as strings with string.Compare, which is
                    // culture-sensitive. List.Sort is not stable, so rows with equal keys may
                    // change order.
                    return string.Compare(t1.Cells[e.ColumnIndex].Value.ToString(), t2.Cells[e.ColumnIndex].Value.ToString());
                });

                // Descending order is made by reversing the ascending result.
                if (column.HeaderCell.SortGlyphDirection == SortOrder.Descending)
                {
                    dataGridViewRows.Reverse();
                }

                dgvShowInfos.Rows.Clear();
                foreach (var ele in dataGridViewRows)
                {
                    dgvShowInfos.Rows.Add(ele);
                }

                dgvShowInfos.Columns[index].HeaderCell.SortGlyphDirection = sortMode == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }
        }

        private void txtSearchItem_KeyDown(object sender, KeyEventArgs e)
        {
            // Handled and SuppressKeyPress keep the Enter key from reaching the TextBox as a
            // KeyPress.
            if (e.KeyCode == Keys.Return)
            {
                DoSearch();

                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        private void DoSearch()
        {
            // Empty search text rebuilds the rows from the workbook, which brings back rows
            // removed by earlier searches.
            if (string.IsNullOrEmpty(txtSearchItem.Text))
            {
                UpdateUI();
            }
            else
            {
                List<DataGridViewRow> dataGridViewRows = new List<DataGridViewRow>();
                foreach (DataGridViewRow row in dgvShowInfos.Rows)
                {
                    // Filters the rows already shown, matching only the first column (the sheet
                    // name) by case-sensitive substring. Searches stack: after "Sheet", searching
                    // "1" keeps only rows from the "Sheet" result that contain "1".
                    if (row.Cells[0].Value.ToString().Contains(txtSearchItem.Text))
                    {
                        dataGridViewRows.Add(row);
                    }
                }

                dgvShowInfos.Rows.Clear();
                foreach (var ele in dataGridViewRows)
                {
                    dgvShowInfos.Rows.Add(ele);
                }
            }
        }

        /// <summary>
        /// The button runs the same search as pressing Enter in the text box.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            DoSearch();
        }
    }
}
