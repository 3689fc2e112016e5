/*
 * A Windows Forms dialog that deletes rows and columns with no content from Excel ranges and
 * reports how many it removed. Clicking OK resets two counters and asks GetRanges for the ranges
 * to clean, according to the scope chosen in kRegion1. It then passes the rows and the columns of
 * each range to DeleteBlank, inside an Excel API start/end bracket. Finally PromptMessage turns
 * the shared counters into text on the dialog's label.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SymeLia.Common;
using log4net;
using System.Reflection;
using LANLAVAN.CustomControls;
using LANLAVAN.Language;
using SymeLia.Common.KExtensions;
using Excel = Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Dlg.CellAndRange
{

    public partial class FrmDeleteBlankRowOrColumn : FrmBase
    {

        #region ========== 变量 ==========

        private IContainer components;

        /// <summary>
        /// 是否行为空
        /// </summary>
        private CheckBox cbRows;

        /// <summary>
        /// 是否列为空
        /// </summary>
        private CheckBox cbCols;

        /// <summary>
        /// 确定按钮
        /// </summary>
        private Button okBut;

        /// <summary>
        /// 取消按钮
        /// </summary>
        private Button cancelBut;

        private KLabel kLabel1;

        private KLabel kLabel2;

        /// <summary>
        /// Kregion
        /// </summary>
        private KRegion kRegion1;

        private Label promtLab;

        #endregion

        #region ========== 构造函数 ==========

        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmDeleteBlankRowOrColumn()
        {
            // Both checkboxes start checked, so by default rows and columns are both cleaned.
            InitializeComponent();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitializeComponent()
        {
            this.cbRows = new System.Windows.Forms.CheckBox();
            this.cbCols = new System.Windows.Forms.CheckBox();
            this.okBut = new System.Windows.Forms.Button();
            this.cancelBut = new System.Windows.Forms.Button();
            this.kLabel1 = new CustomControls.KLabel();
            this.kLabel2 = new CustomControls.KLabel();
            this.kRegion1 = new CustomControls.KRegion();
            this.promtLab = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cbRows
            // 
            this.cbRows.AutoSize = true;
            this.cbRows.Checked = true;
            this.cbRows.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRows.Location = new System.Drawing.Point(41, 40);
            this.cbRows.Name = DecodingTool.Decode(36720);
            this.cbRows.Size = new System.Drawing.Size(222, 16);
            this.cbRows.TabIndex = 1;
            this.cbRows.Text = DecodingTool.Decode(36746);
            this.cbRows.UseVisualStyleBackColor = true;
            // 
            // cbCols
            // 
            this.cbCols.AutoSize = true;
            this.cbCols.Checked = true;
            this.cbCols.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbCols.Location = new System.Drawing.Point(41, 68);
            this.cbCols.Name = DecodingTool.Decode(36788);
            this.cbCols.Size = new System.Drawing.Size(222, 16);
            this.cbCols.TabIndex = 2;
            this.cbCols.Text = DecodingTool.Decode(36820);
            this.cbCols.UseVisualStyleBackColor = true;
            // 
            // okBut
            // 
            this.okBut.Location = new System.Drawing.Point(142, 267);
            this.okBut.Name = DecodingTool.Decode(3060);
            this.okBut.Size = new System.Drawing.Size(75, 23);
            this.okBut.TabIndex = 100;
            this.okBut.Text = DecodingTool.Decode(1786);
            this.okBut.UseVisualStyleBackColor = true;
            this.okBut.Click += new System.EventHandler(this.okBut_Click);
            // 
            // cancelBut
            // 
            this.cancelBut.Location = new System.Drawing.Point(223, 267);
            this.cancelBut.Name = DecodingTool.Decode(3082);
            this.cancelBut.Size = new System.Drawing.Size(75, 23);
            this.cancelBut.TabIndex = 101;
            this.cancelBut.Text = DecodingTool.Decode(1764);
            this.cancelBut.UseVisualStyleBackColor = true;
            this.cancelBut.Click += new System.EventHandler(this.cancelBut_Click);
            // 
            // kLabel1
            // 
            this.kLabel1.Caption = DecodingTool.Decode(36032);
            this.kLabel1.Location = new System.Drawing.Point(26, 19);
            this.kLabel1.Name = DecodingTool.Decode(36862);
            this.kLabel1.Size = new System.Drawing.Size(272, 16);
            this.kLabel1.TabIndex = 5;
            this.kLabel1.TabStop = false;
            // 
            // kLabel2
            // 
            this.kLabel2.Caption = DecodingTool.Decode(3436);
            this.kLabel2.Location = new System.Drawing.Point(25, 99);
            this.kLabel2.Name = DecodingTool.Decode(36058);
            this.kLabel2.Size = new System.Drawing.Size(273, 16);
            this.kLabel2.TabIndex = 5;
            this.kLabel2.TabStop = false;
            // 
            // kRegion1
            // 
            this.kRegion1.Location = new System.Drawing.Point(26, 111);
            this.kRegion1.Name = DecodingTool.Decode(3468);
            this.kRegion1.Size = new System.Drawing.Size(272, 147);
            this.kRegion1.TabIndex = 3;
            // 
            // promtLab
            // 
            this.promtLab.AutoSize = true;
            this.promtLab.Location = new System.Drawing.Point(24, 272);
            this.promtLab.Name = DecodingTool.Decode(36884);
            this.promtLab.Size = new System.Drawing.Size(0, 12);
            this.promtLab.TabIndex = 102;
            // 
            // FrmDeleteBlankRowOrColumn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(322, 302);
            this.Controls.Add(this.promtLab);
            this.Controls.Add(this.kRegion1);
            this.Controls.Add(this.kLabel2);
            this.Controls.Add(this.kLabel1);
            this.Controls.Add(this.cancelBut);
            this.Controls.Add(this.okBut);
            this.Controls.Add(this.cbCols);
            this.Controls.Add(this.cbRows);
            this.Name = DecodingTool.Decode(36920);
            this.Text = DecodingTool.Decode(36974);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cancelBut_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 确定：删除范围内的空行、空列（行列内没有任何内容），并提示删除的行数、列数
        /// </summary>
        private void okBut_Click(object sender, EventArgs e)
        {
            // The counters are reset on every click so the prompt reports only this run.
            deleteRowNum = 0;
            deleteColNum = 0;
            try
            {
                // The matching end call sits in finally, so it runs even when a deletion throws.
                KApplication.RunExcelApiActionsStart();
                foreach (Excel.Range range in GetRanges())
                {
                    if (cbRows.Checked)
                    {
                        deleteRowNum += DeleteBlank(range.Rows, -4162); // xlShiftUp
                    }
                    if (cbCols.Checked)
                    {
                        deleteColNum += DeleteBlank(range.Columns, -4159); // xlShiftToLeft
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged. Counts from DeleteBlank calls that returned before the
                // failure are still reported.
                log.Error(ex);
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd();
            }
            // The prompt is built after the finally block, so it appears whether or not an
            // exception occurred.
            PromptMessage();
        }

        /// <summary>
        /// 要处理的区域：选定区域的各块，或当前工作表、所有（可见或全部）工作表的已用区域（没有内容的表不处理）
        /// </summary>
        private System.Collections.Generic.List<Excel.Range> GetRanges()
        {
            var ranges = new System.Collections.Generic.List<Excel.Range>();
            // In selection mode only the selection's areas are used. If the selection is not a
            // range, the list stays empty and the zero-deletion message is shown.
            if (kRegion1.IsSelectRange)
            {
                if (KRange.SelectionIsRange())
                {
                    foreach (Excel.Range area in ((Excel.Range)g_xlApp.Selection).Areas)
                    {
                        ranges.Add(area);
                    }
                }
                return ranges;
            }
            var sheets = new System.Collections.Generic.List<Excel._Worksheet>();
            if (kRegion1.IsActiveSheet)
            {
                sheets.Add(g_xlApp.GetActiveSheet());
            }
            else
            {
                // Items that do not cast to a worksheet are skipped, and hidden sheets are
                // included only when IsContainHideSheets is set.
                foreach (object sheet in g_xlApp.ActiveWorkbook.Worksheets)
                {
                    Excel._Worksheet worksheet = sheet as Excel._Worksheet;
                    if (worksheet != null && (kRegion1.IsContainHideSheets || worksheet.Visible == Excel.XlSheetVisibility.xlSheetVisible))
                    {
                        sheets.Add(worksheet);
                    }
                }
            }
            foreach (Excel._Worksheet sheet in sheets)
            {
                // Sheets whose used range has no non-empty cells are skipped entirely.
                if (sheet != null && g_xlApp.WorksheetFunction.CountA(sheet.UsedRange) > 0)
                {
                    ranges.Add(sheet.UsedRange);
                }
            }
            return ranges;
        }

        /// <summary>
        /// 从后向前删除没有内容的行（列），返回删除的个数
        /// </summary>
        private int DeleteBlank(Excel.Range lines, int shift)
        {
            int count = 0;
            for (int i = lines.Count; i >= 1; i--)
            {
                Excel.Range line = lines[i];
                // A line counts as blank only when CountA finds zero non-empty cells in it.
                if (g_xlApp.WorksheetFunction.CountA(line) == 0)
                {
                    line.Delete(shift);
                    count++;
                }
            }
            return count;
        }

        #region 变量

        /// <summary>
        /// "new" hides a log member inherited from the base form, so this class logs under its own
        /// type name.
        /// </summary>
        private static new readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// These are written by okBut_Click and read by PromptMessage.
        /// </summary>
        private int deleteRowNum = 0;
        private int deleteColNum = 0;

        #endregion

        public void PromptMessage()
        {
            string promptMessage = string.Empty;
            // A zero total gives a single message. Otherwise a header is followed by one part for
            // each nonzero count; for example, 3 rows and 0 columns appends only the row part.
            if (deleteRowNum + deleteColNum == 0)
            {
                promptMessage = CommonHelper.GetValue(DecodingTool.Decode(36992));
            }
            else
            {
                promptMessage = WinFormHelper.GetValue(DecodingTool.Decode(37036));
                if (deleteRowNum > 0)
                {
                    promptMessage += string.Format(DecodingTool.Decode(37076), deleteRowNum, WinFormHelper.GetValue(DecodingTool.Decode(18664)));
                }
                if (deleteColNum > 0)
                {
                    promptMessage += string.Format(DecodingTool.Decode(37076), deleteColNum, WinFormHelper.GetValue(DecodingTool.Decode(18674)));
                }
            }
            // The result is shown in the label near the buttons, and the dialog stays open.
            promtLab.Text = promptMessage;
        }
    }
}
