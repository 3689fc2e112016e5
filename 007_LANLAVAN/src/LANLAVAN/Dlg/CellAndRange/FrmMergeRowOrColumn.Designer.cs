namespace LANLAVAN.Dlg.CellAndRange
{
    using System.Drawing;
    using System.Windows.Forms;
    using LANLAVAN.CustomControls;

    public partial class FrmMergeRowOrColumn
    {
        private Label lblSelectArea;
        private KRefEdit txtSelectArea;
        private GroupBox fraTarget;
        private RadioButton optColumn;
        private RadioButton optRow;
        private PictureBox picDemo;
        private GroupBox fraDelimiter;
        private RadioButton optNothing;
        private RadioButton optSpace;
        private RadioButton optNewLine;
        private RadioButton optInsertChar;
        private TextBox txtDelimiter;
        private GroupBox fraOthers;
        private RadioButton optKeep;
        private RadioButton optDelete;
        private RadioButton optMerge;
        private CheckBox chkFormattedValues;
        private ProgressBar fraProgress;
        private Button btnOK;
        private Button btnClose;

        private void InitializeComponent()
        {
            this.lblSelectArea = new Label { Text = "合并区域", Location = new Point(12, 16), AutoSize = true };
            this.txtSelectArea = new KRefEdit { Location = new Point(80, 12), Size = new Size(250, 22) };
            this.fraTarget = new GroupBox { Location = new Point(12, 44), Size = new Size(318, 100) };
            this.optColumn = new RadioButton { Text = "每行的各列合并到第一列", Location = new Point(12, 22), Size = new Size(180, 22), Checked = true };
            this.optRow = new RadioButton { Text = "每列的各行合并到第一行", Location = new Point(12, 48), Size = new Size(180, 22) };
            this.picDemo = new PictureBox { Location = new Point(200, 16), Size = new Size(108, 76), SizeMode = PictureBoxSizeMode.Zoom };
            this.fraTarget.Controls.AddRange(new Control[] { this.optColumn, this.optRow, this.picDemo });
            this.fraDelimiter = new GroupBox { Text = "分隔符", Location = new Point(12, 150), Size = new Size(318, 76) };
            this.optNothing = new RadioButton { Text = "无", Location = new Point(12, 20), Size = new Size(60, 22) };
            this.optSpace = new RadioButton { Text = "空格", Location = new Point(80, 20), Size = new Size(70, 22) };
            this.optNewLine = new RadioButton { Text = "换行", Location = new Point(160, 20), Size = new Size(70, 22) };
            this.optInsertChar = new RadioButton { Text = "其他", Location = new Point(12, 46), Size = new Size(60, 22) };
            this.txtDelimiter = new TextBox { Location = new Point(80, 46), Size = new Size(120, 21) };
            this.fraDelimiter.Controls.AddRange(new Control[] { this.optNothing, this.optSpace, this.optNewLine, this.optInsertChar, this.txtDelimiter });
            this.fraOthers = new GroupBox { Text = "其他单元格", Location = new Point(12, 232), Size = new Size(318, 50) };
            this.optKeep = new RadioButton { Text = "保留内容", Location = new Point(12, 20), Size = new Size(95, 22), Checked = true };
            this.optDelete = new RadioButton { Text = "删除内容", Location = new Point(110, 20), Size = new Size(95, 22) };
            this.optMerge = new RadioButton { Text = "合并单元格", Location = new Point(210, 20), Size = new Size(100, 22) };
            this.fraOthers.Controls.AddRange(new Control[] { this.optKeep, this.optDelete, this.optMerge });
            this.chkFormattedValues = new CheckBox { Text = "使用单元格显示的文字", Location = new Point(12, 290), AutoSize = true };
            this.fraProgress = new ProgressBar { Location = new Point(12, 318), Size = new Size(318, 12), Visible = false };
            this.btnOK = new Button { Text = "确定", Location = new Point(174, 338) };
            this.btnClose = new Button { Text = "关闭", Location = new Point(255, 338) };

            this.txtSelectArea.RegionChange += new System.EventHandler(this.txtSelectArea_regionChangeHandle);
            this.optColumn.CheckedChanged += new System.EventHandler(this.optColumn_CheckedChanged);
            this.optRow.CheckedChanged += new System.EventHandler(this.optRow_CheckedChanged);
            this.optNothing.CheckedChanged += new System.EventHandler(this.optNothing_CheckedChanged);
            this.optSpace.CheckedChanged += new System.EventHandler(this.optSpace_CheckedChanged);
            this.optNewLine.CheckedChanged += new System.EventHandler(this.optNewLine_CheckedChanged);
            this.optInsertChar.CheckedChanged += new System.EventHandler(this.optInsertChar_CheckedChanged);
            this.txtDelimiter.MouseDown += new MouseEventHandler(this.txtDelimiter_MouseDown);
            this.txtDelimiter.TextChanged += new System.EventHandler(this.txtDelimiter_TextChanged);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.Load += new System.EventHandler(this.FrmMergeRowOrColumn_Load);

            this.Controls.AddRange(new Control[] { this.lblSelectArea, this.txtSelectArea, this.fraTarget, this.fraDelimiter, this.fraOthers,
                this.chkFormattedValues, this.fraProgress, this.btnOK, this.btnClose });
            this.ClientSize = new Size(342, 372);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Text = "合并行或列";
            this.optSpace.Checked = true;
        }
    }
}
