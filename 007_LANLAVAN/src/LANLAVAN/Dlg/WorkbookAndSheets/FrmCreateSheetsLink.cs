/*
 * Builds a table of contents of hyperlinks in an Excel workbook. On load, the dialog lists the
 * active workbook's worksheets and preselects the active sheet. On OK, CreateSheetsLink writes one
 * link per other worksheet down column A of the chosen sheet, and each link jumps to that sheet's
 * A1. A checked title range moves the first link to the row just below it. The _operationWorking
 * flag blocks a second run while links are being written, and the form closes only when writing
 * succeeds.
 */
using LANLAVAN.CustomControls;
using LANLAVAN.Language;
using LANLAVAN.Melretro.KLocalhost;
using SymeLia.Common;
using log4net;
using Microsoft.Office.Interop.Excel;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public partial class FrmCreateSheetsLink : FrmBase
    {
        private IContainer components;

        private System.Windows.Forms.Label LblLableCol0008;

        private System.Windows.Forms.Label LblLableCol0007;

        private System.Windows.Forms.Label LblLableCol0019;

        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.CheckBox checkBoxTitleRow;

        private System.Windows.Forms.Button btnCancel;

        private System.Windows.Forms.Button btnOK;

        private System.Windows.Forms.TextBox textBoxSpecialSuffix;

        private System.Windows.Forms.ComboBox ComboboxAllExcelSheet;

        private System.Windows.Forms.ComboBox comboBox1;

        private System.Windows.Forms.Label label2;

        private System.Windows.Forms.Label label3;

        private KRefEdit kRefEditTitleRows;

        /// <summary>
        /// Set once by the static constructor, so it is ready before any handler logs.
        /// </summary>
        private static ILog _log;

        /// <summary>
        /// Null when the active sheet is not a Worksheet, such as a chart sheet, because of the
        /// "as" cast on load.
        /// </summary>
        private Worksheet _currentSheet;

        private bool _operationWorking;

        /// <summary>
        /// Captured in the constructor and used for every later workbook and sheet lookup.
        /// </summary>
        private _Application _globalApplication;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FrmCreateSheetsLink()
        {
            _globalApplication = Connect.ExcelApp;
            InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnCancel_Click(object i, EventArgs m)
        {
            Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Range GetSheetRange(dynamic worksheet, string address)
        {
            // Resolved through dynamic dispatch, so address takes any Excel reference text, such
            // as "A5".
            return worksheet.Range[address];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetTitleUpperLeftCellValue()
        {
            if (!checkBoxTitleRow.Checked)
            {
                return "";
            }
            if (kRefEditTitleRows.SelectRange == null)
            {
                return "";
            }
            // Reads the displayed text of the range's first cell, so number formatting is kept.
            // Both earlier checks return "" instead.
            return ((dynamic)((Range)kRefEditTitleRows.SelectRange).Cells[1]).Text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Style GetNormalStyle()
        {
            try
            {
                // The style name comes from WinFormHelper.GetValue. Any failure is logged and
                // gives null, and CreateSheetsLink then leaves the cell styles unchanged.
                return _globalApplication.ActiveWorkbook.Styles[WinFormHelper.GetValue("Normal")];
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void checkBoxTitleRow_CheckedChanged(object i, EventArgs m)
        {
            if (checkBoxTitleRow.Checked)
            {
                label2.Visible = true;
                kRefEditTitleRows.Visible = true;
            }
            else
            {
                label2.Visible = false;
                kRefEditTitleRows.Visible = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FrmCreateSheetsLink_Load(object i, EventArgs m)
        {
            // 目录工作表在活动工作簿的工作表中选，默认为活动工作表
            _currentSheet = _globalApplication.ActiveSheet as Worksheet;
            // Walks the Worksheets collection, which holds no chart sheets, so chart sheets are
            // never offered or linked.
            foreach (Worksheet sheet in _globalApplication.ActiveWorkbook.Worksheets)
            {
                ComboboxAllExcelSheet.Items.Add(sheet.Name);
            }
            if (_currentSheet != null)
            {
                // If this step is skipped, nothing is selected, and OK asks the user to pick a
                // sheet.
                ComboboxAllExcelSheet.SelectedItem = _currentSheet.Name;
            }
            // Index 0 links every other sheet. Index 1 is read later as "visible sheets only".
            comboBox1.SelectedIndex = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnOK_Click(object i, EventArgs m)
        {
            // 正在生成时再次点击不重复执行
            if (_operationWorking)
            {
                return;
            }
            if (ComboboxAllExcelSheet.SelectedItem == null)
            {
                MessageBoxExt.Show("请选择目录工作表！", this);
                return;
            }
            // Without a title range, links start in A1.
            int row = 1;
            if (checkBoxTitleRow.Checked)
            {
                Range titleRange = kRefEditTitleRows.SelectRange;
                if (titleRange == null)
                {
                    MessageBoxExt.Show("请选择标题区域！", this);
                    return;
                }
                // Links start on the first row below the title. For example, a title in A2:C3
                // gives 2 + 2 = 4, so the first link goes in A4.
                row = titleRange.Row + titleRange.Rows.Count;
            }

            // The flag is cleared in finally, so a failed run does not lock the button. On error,
            // the message is shown and the form stays open.
            _operationWorking = true;
            try
            {
                // The Worksheets collection is indexed by the selected sheet name.
                Worksheet target = (Worksheet)_globalApplication.ActiveWorkbook.Worksheets[ComboboxAllExcelSheet.SelectedItem];
                CreateSheetsLink(target, row);
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                MessageBoxExt.Show(ex.Message, this);
                return;
            }
            finally
            {
                _operationWorking = false;
            }
            Close();
        }

        /// <summary>
        /// 在目录工作表的 A 列从 row 行起逐行写入其余工作表的超链接（链接到该表 A1，文字为表名 + 后缀）；
        /// comboBox1 选“可见工作表”时跳过隐藏的表。返回写入的链接个数。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int CreateSheetsLink(Worksheet target, int row)
        {
            Style normalStyle = GetNormalStyle();
            // Comparing against xlSheetVisible excludes both hidden and very hidden sheets.
            bool visibleOnly = comboBox1.SelectedIndex == 1;
            int count = 0;
            foreach (Worksheet sheet in _globalApplication.ActiveWorkbook.Worksheets)
            {
                // The target sheet is matched by name and never links to itself.
                if (sheet.Name == target.Name || (visibleOnly && sheet.Visible != XlSheetVisibility.xlSheetVisible))
                {
                    continue;
                }
                // Every written link takes the current row, then row moves down one.
                Range cell = GetSheetRange(target, "A" + row);
                if (normalStyle != null)
                {
                    cell.Style = normalStyle;
                }
                // 表名中的单引号在引用里写成两个
                target.Hyperlinks.Add(cell, "", "'" + sheet.Name.Replace("'", "''") + "'!A1", Type.Missing, sheet.Name + textBoxSpecialSuffix.Text);
                row++;
                count++;
            }
            return count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static FrmCreateSheetsLink()
        {
            // The logger is named after the declaring type, this form.
            _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        }
    }
}
