/*
 * A dialog for picking an Excel cell range and a separator to join cell contents along rows or
 * columns, with the planned merge summarised in the caption of groupBox3. The reference box parses
 * its address into the range field, and each later change of range or of radioButton2 or
 * radioButton3 re-runs RichRange1Changed on that field to rebuild the caption. The separator radio
 * buttons and the custom text box each write their separator into mergeStr, which stays null until
 * one of them fires. Example pictures come from resources and stay blank when the file is missing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LANLAVAN.CustomControls;
using LANLAVAN.Language;
using SymeLia.Common.KExtensions;
using SymeLia.Common.KResources;
using SymeLia.Common.Units;
using Microsoft.VisualBasic;
using Range = Microsoft.Office.Interop.Excel.Range;
using XlReferenceStyle = Microsoft.Office.Interop.Excel.XlReferenceStyle;

namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmMergeRowOrColumn : FrmBase
    { //合并单元格内容
        /// <summary>
        /// Holds designer-created components so that Dispose can release them together.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Separator written by the radio buttons and by textBox1; the last handler to run wins.
        /// </summary>
        private string mergeStr; //合并字符串

        /// <summary>
        /// Last range parsed from refEdit1. When the reference becomes invalid, it keeps its
        /// previous value, so the caption still describes the older range.
        /// </summary>
        private Range range;

        private PictureBox pictureBox1;

        private GroupBox groupBox1;

        private RadioButton radioButton1;

        private RadioButton radioButton2;

        private RadioButton radioButton3;

        private GroupBox groupBox2;

        private CheckBox checkBox1;

        private Button button1;

        private Button button2;

        private KRefEdit refEdit1;

        private Label label1;

        private TextBox textBox1;

        private RadioButton radioButton4;

        private RadioButton radioButton5;

        private RadioButton radioButton6;

        private RadioButton radioButton7;

        private ProgressBar progressBar1;

        private ImageList imageList1;

        private GroupBox groupBox3;

        private RadioButton radioButton8;

        private RadioButton radioButton9;

        private static readonly log4net.ILog s_log = log4net.LogManager.GetLogger(typeof(FrmMergeRowOrColumn));

        /// <summary>
        ///     要合并的区域（选区与已用区域的交集，或选区框中的区域）
        /// </summary>
        private Range m_UserRange;

        /// <summary>
        ///     合并时的分隔符
        /// </summary>
        private string m_Delimiter = string.Empty;

        /// <summary>
        ///     打开窗口时的选区（与已用区域的交集）
        /// </summary>
        private Range SelectRange
        {
            get { return m_UserRange; }
        }

        /// <summary>
        ///     示意图；图片文件不在时不显示
        /// </summary>
        private static Image DemoImage(ResourcePathNameDict resource)
        {
            // Only a missing file is caught and yields null, which the PictureBox shows as no
            // image; any other exception from the resource lookup reaches the caller.
            try
            {
                return Resources.GetResource(resource);
            }
            catch (System.IO.FileNotFoundException)
            {
                return null;
            }
        }

        public FrmMergeRowOrColumn()
        {
            InitializeComponent();
        }

        /// <summary>
        ///     取消
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        ///     合并为一列
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            pictureBox1.Image = DemoImage(ResourcePathNameDict.merge_to_first_col);
            RichRange1Changed(range);
        }

        /// <summary>
        ///     合并到一行
        /// </summary>
        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            pictureBox1.Image = DemoImage(ResourcePathNameDict.merge_to_first_row);
            RichRange1Changed(range);
        }

        /// <summary>
        ///     空格合并
        /// </summary>
        private void radioButton4_CheckedChanged(object sender, EventArgs e)
        {
            mergeStr = " ";
        }

        /// <summary>
        ///     用逗号合并
        /// </summary>
        private void radioButton5_CheckedChanged(object sender, EventArgs e)
        {
            mergeStr = ",";
        }

        /// <summary>
        ///     用换行合并
        /// </summary>
        private void radioButton6_CheckedChanged(object sender, EventArgs e)
        {
            // Chr(10) is a line feed, so the joined values break onto separate lines inside one
            // cell.
            mergeStr = Strings.Chr(10).ToString();
        }

        /// <summary>
        ///     自定义合并文本框
        /// </summary>
        private void textBox1_Enter(object sender, EventArgs e)
        {
            // Selecting all the existing text on entry lets the user's typing replace the custom
            // separator at once.
            textBox1.SelectionStart = 0;
            textBox1.SelectionLength = textBox1.Text.Length;
            textBox1.Focus();
            mergeStr = textBox1.Text;
        }

        /// <summary>
        ///     点击文本框 选中自定义 的radiobutton
        /// </summary>
        private void textBox1_MouseDown(object sender, MouseEventArgs e)
        {
            radioButton7.Checked = true;
            mergeStr = textBox1.Text;
        }

        /// <summary>
        ///     文本框内容改变  选中自定义的radiobutton
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Any edit checks radioButton7, so the typed text becomes the active separator without
            // a separate click.
            radioButton7.Checked = true;
            mergeStr = textBox1.Text;
        }

        /// <summary>
        ///     运行
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        ///     处理选择范围
        /// </summary>
        private void RichRange1Changed(Range rng)
        {
            // The prompt is set first so that a null or non-range input leaves the request to
            // select cells as the caption.
            groupBox3.Text = WinFormHelper.GetValue("请选择要合并的单元格区域。");
            if (rng != null && rng.IsRange())
            {
                if (radioButton9.Checked)
                {
                    // A one-column range cannot be merged across columns; the error text stays and
                    // the method returns before building the summary.
                    if (rng.Columns.Count == 1)
                    {
                        groupBox3.Text = WinFormHelper.GetValue("不能合并列。");
                        return;
                    }

                    var leftCol = ColumnName((Range)rng.Cells[1, 1]);
                    // The right column is found by offsetting from the first cell by Columns.Count
                    // − 1; for B2:D5 that is 3 − 1 = 2, giving D and the caption " B~D列 >> B,列,".
                    var rightCol = ColumnName((Range)((Range)rng.Cells[1, 1]).Offset[0, rng.Columns.Count - 1].Cells[1, 1]);
                    groupBox3.Text = " " + leftCol + "~" + rightCol + WinFormHelper.GetValue("列 >> ") + leftCol + "," + WinFormHelper.GetValue("列") + ",";
                }
                else
                {
                    if (rng.Rows.Count == 1)
                    {
                        groupBox3.Text = WinFormHelper.GetValue("不能合并行。");
                        return;
                    }

                    var topRow = ((Range)rng.Cells[1, 1]).Row;
                    // The last row is found the same way; for B2:D5 the offset is 4 − 1 = 3 rows,
                    // giving row 5 and the caption " 2~5行 >> 移到2,行,".
                    var rightRow = ((Range)((Range)rng.Cells[1, 1]).Offset[rng.Rows.Count - 1, 0].Cells[1, 1]).Row;
                    groupBox3.Text = " " + topRow + "~" + rightRow + WinFormHelper.GetValue("行 >> 移到") + topRow + "," + WinFormHelper.GetValue("行") + ",";
                }
            }
        }

        /// <summary>
        ///     获取左右的列标
        /// </summary>
        public string ColumnName(Range rngRange)
        {
            // The A1 address is absolute by default, so "$D$1" splits on '$' (Chr(36)) into "",
            // "D", "1" and index 1 is the column letters.
            return rngRange.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1)
                .Split(Strings.Chr(36))[1];
        }

        /// <summary>
        ///     选择区域改变事件
        /// </summary>
        private void refEdit1_RefChanged(object sender, EventArgs e)
        {
            // Both direction buttons are enabled only while the address is a real range, so a
            // direction can be chosen only with a range present.
            if (!string.IsNullOrEmpty(refEdit1.Address) && refEdit1.Address.IsRange())
            {
                radioButton9.Enabled = true;
                radioButton8.Enabled = true;
                range = KCommFunc.GetRangeFormStr(refEdit1.Address);
                RichRange1Changed(range);
            }
            else
            {
                radioButton9.Enabled = false;
                radioButton8.Enabled = false;
                RichRange1Changed(range);
            }
        }

        /// <summary>
        ///     清理所有正在使用的资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            // The base form releases its own resources after the designer components are disposed.
            base.Dispose(disposing);
        }
    }
}
