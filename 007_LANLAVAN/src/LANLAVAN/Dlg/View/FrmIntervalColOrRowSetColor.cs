/*
 * Colors every Nth row or column of the selection, either by direct fill or by a formula-based
 * conditional format, or clears the fill. The dialog's controls are built in code. The option
 * model loads them on Load and saves them when OK is pressed. btnOK_Click then applies the chosen
 * method to the current selection inside a RunExcelApiActionsStart/End bracket and closes the
 * dialog. ColorSelectButton keeps the chosen color as its own back color.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LANLAVAN.Model;
using SymeLia.Common.KExtensions;
using Excel = Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Dlg.View
{
    /// <summary>
    /// 隔行（列）着色：选区中每隔 N 行（列）给一行（列）填充颜色，可用条件格式或直接填充，也可清除已有底色；
    /// 选项由 IntervalColOrRowSetColorModel 保存在用户配置中
    /// </summary>
    public class FrmIntervalColOrRowSetColor : FrmBase
    {
        internal ColorSelectButton m_btnCurrentColor;
        internal RadioButton m_radRows;
        internal RadioButton m_radColumns;
        internal RadioButton m_radConditionalFormatting;
        internal RadioButton m_radStandardFormatting;
        internal RadioButton m_radRemoveExistShading;
        internal NumericUpDown m_numericUpDown;
        internal CheckBox m_chkNoColorKeep;
        private Button m_btnOK;
        private Button m_btnCancel;
        private readonly IntervalColOrRowSetColorModel m_model = new IntervalColOrRowSetColorModel();

        public FrmIntervalColOrRowSetColor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Defaults are rows, plain fill, LightSteelBlue and an interval of 1; the Load handler
        /// lets m_model replace them with saved values.
        /// </summary>
        private void InitializeComponent()
        {
            GroupBox grpType = new GroupBox { Text = "着色方向", Location = new Point(12, 10), Size = new Size(280, 50) };
            m_radRows = new RadioButton { Name = "m_radRows", Text = "行", Location = new Point(15, 20), AutoSize = true, Checked = true };
            m_radColumns = new RadioButton { Name = "m_radColumns", Text = "列", Location = new Point(120, 20), AutoSize = true };
            grpType.Controls.AddRange(new Control[] { m_radRows, m_radColumns });
            GroupBox grpMethod = new GroupBox { Text = "着色方式", Location = new Point(12, 66), Size = new Size(280, 100) };
            m_radConditionalFormatting = new RadioButton { Name = "m_radConditionalFormatting", Text = "条件格式", Location = new Point(15, 20), AutoSize = true };
            m_radStandardFormatting = new RadioButton { Name = "m_radStandardFormatting", Text = "普通格式（填充颜色）", Location = new Point(15, 45), AutoSize = true, Checked = true };
            m_radRemoveExistShading = new RadioButton { Name = "m_radRemoveExistShading", Text = "清除已有的底色", Location = new Point(15, 70), AutoSize = true };
            grpMethod.Controls.AddRange(new Control[] { m_radConditionalFormatting, m_radStandardFormatting, m_radRemoveExistShading });
            Label lblColor = new Label { Text = "颜色", Location = new Point(15, 180), AutoSize = true };
            m_btnCurrentColor = new ColorSelectButton { Location = new Point(110, 175), Size = new Size(80, 23), SelectedColor = Color.LightSteelBlue };
            Label lblInterval = new Label { Text = "间隔行（列）数", Location = new Point(15, 211), AutoSize = true };
            m_numericUpDown = new NumericUpDown { Location = new Point(110, 207), Width = 80, Minimum = 1, Maximum = 10000, Value = 1 };
            m_chkNoColorKeep = new CheckBox { Name = "m_chkNoColorKeep", Text = "不着色的行（列）保留原有底色", Location = new Point(15, 238), AutoSize = true };
            m_btnOK = new Button { Text = "确定", Location = new Point(136, 268) };
            m_btnCancel = new Button { Text = "取消", Location = new Point(217, 268) };
            m_btnOK.Click += btnOK_Click;
            m_btnCancel.Click += (sender, e) => Close();
            Controls.AddRange(new Control[] { grpType, grpMethod, lblColor, m_btnCurrentColor, lblInterval, m_numericUpDown, m_chkNoColorKeep, m_btnOK, m_btnCancel });
            AcceptButton = m_btnOK;
            CancelButton = m_btnCancel;
            ClientSize = new Size(304, 304);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Text = "隔行（列）着色";
            Load += (sender, e) => m_model.Load(this);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With a non-range selection the dialog stays open and no options are saved.
            if (!KRange.SelectionIsRange())
            {
                return;
            }
            // Options are saved before Excel is touched, so they persist even if applying them
            // fails.
            m_model.Save(this);
            Excel.Range range = (Excel.Range)g_xlApp.Selection;
            try
            {
                KApplication.RunExcelApiActionsStart();
                if (m_radRemoveExistShading.Checked)
                {
                    range.Interior.ColorIndex = -4142; // xlNone
                }
                else if (m_radConditionalFormatting.Checked)
                {
                    SetConditionalFormatting(range);
                }
                else
                {
                    SetColor(range);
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
            // Closes also after a logged failure.
            Close();
        }

        /// <summary>
        /// 每隔 N 行（列）填充一行（列）；其余行（列）不保留原底色时清除填充
        /// </summary>
        private void SetColor(Excel.Range range)
        {
            int step = (int)m_numericUpDown.Value + 1;
            Excel.Range lines = m_radRows.Checked ? range.Rows : range.Columns;
            for (int i = 1; i <= lines.Count; i++)
            {
                Excel.Range line = lines[i];
                // i counts from 1 within the selection, not from the sheet's first row.
                if (i % step == 0)
                {
                    // Excel's Color property expects an OLE color, hence the translation.
                    line.Interior.Color = ColorTranslator.ToOle(m_btnCurrentColor.SelectedColor);
                }
                else if (!m_chkNoColorKeep.Checked)
                {
                    line.Interior.ColorIndex = -4142; // xlNone
                }
            }
        }

        /// <summary>
        /// 用条件格式（公式）给每隔 N 行（列）的一行（列）着色，行列增删后仍保持间隔
        /// </summary>
        private void SetConditionalFormatting(Excel.Range range)
        {
            int step = (int)m_numericUpDown.Value + 1;
            // Offsetting by the selection's first row matches SetColor: a selection starting at
            // row 5 with interval 1 gives =MOD(ROW()-4,2)=0, true on rows 6, 8 and so on, which
            // are the selection's 2nd and 4th lines.
            string formula = m_radRows.Checked
                ? string.Format("=MOD(ROW()-{0},{1})=0", range.Row - 1, step)
                : string.Format("=MOD(COLUMN()-{0},{1})=0", range.Column - 1, step);
            // Clears the direct fill of the whole selection; the conditional format then colors
            // the matching lines on top.
            if (!m_chkNoColorKeep.Checked)
            {
                range.Interior.ColorIndex = -4142; // xlNone
            }
            // Each run adds one more rule to the range's existing conditions.
            dynamic condition = ((dynamic)range).FormatConditions.Add(2, Type.Missing, formula); // xlExpression
            condition.Interior.Color = ColorTranslator.ToOle(m_btnCurrentColor.SelectedColor);
        }
    }

    /// <summary>
    /// 颜色按钮：按钮底色为所选颜色，单击时用颜色对话框选色
    /// </summary>
    public class ColorSelectButton : Button
    {
        /// <summary>
        /// There is no separate field: the color lives in BackColor.
        /// </summary>
        public Color SelectedColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // The dialog opens on the current color; cancelling keeps that color.
            using (ColorDialog dialog = new ColorDialog { Color = SelectedColor })
            {
                if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    SelectedColor = dialog.Color;
                }
            }
        }
    }
}
