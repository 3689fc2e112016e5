namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    using System.Drawing;
    using System.Windows.Forms;
    using LANLAVAN.CustomControls;

    public partial class FrmSplitSheets
    {
        private KRefEdit txtSelectedRange;
        private CheckBox chkTitle, chkFormulaTransformationValue, chkIgnoreFormat;
        private ComboBox cmbHeadingRows, cmbMainSplitFields, cmbSecondarySplitFields;
        private ListBox lstChoiceSplitItems, lstExpectantSplitItems;
        private Button cmdAdd, cmdAddAll, cmdRemove, cmdRemoveAll, cmdOk, cmkCancel;
        private TextBox txtConditionAdd;
        private RadioButton optCurrenWorkbook, optNewWorkbook, optMainSplitFieldsNewWorkbook;
        private KSelectDir txtDirectory;
        private ProgressBar fraProgress;
        private Label lblSummary;

        // 合并对话框留下的“指定字符”选项：处理方法在，拆分界面上不显示
        private CheckBox chkSpecificCharacter = new CheckBox();
        private TextBox txtSpecificCharacter = new TextBox();

        private static Label Lbl(string text, int x, int y)
        {
            return new Label { Text = text, Location = new Point(x, y), AutoSize = true };
        }

        private static Button Btn(string text, int x, int y, System.EventHandler handler)
        {
            var btn = new Button { Text = text, Location = new Point(x, y), Size = new Size(75, 23) };
            btn.Click += handler;
            return btn;
        }

        private void InitializeComponent()
        {
            this.txtSelectedRange = new KRefEdit { Location = new Point(106, 10), Size = new Size(180, 23), IsShowValue = false };
            this.txtSelectedRange.RegionChange += this.txtSelectedRange_RegionChange;
            this.chkTitle = new CheckBox { Text = "包含表格标题，位于前", Location = new Point(310, 12), AutoSize = true, Checked = true };
            this.chkTitle.CheckedChanged += this.chkTitle_CheckedChanged;
            this.cmbHeadingRows = new ComboBox { Location = new Point(470, 10), Size = new Size(60, 20) };
            this.cmbHeadingRows.SelectedIndexChanged += this.cmbHeadingRows_SelectedIndexChanged;
            this.cmbHeadingRows.Click += this.cmbHeadingRows_Click;

            this.cmbMainSplitFields = new ComboBox { Location = new Point(106, 42), Size = new Size(150, 20), DropDownStyle = ComboBoxStyle.DropDownList };
            this.cmbMainSplitFields.SelectedIndexChanged += this.cmbMainSplitFields_SelectedIndexChanged;
            this.cmbSecondarySplitFields = new ComboBox { Location = new Point(380, 42), Size = new Size(150, 20), DropDownStyle = ComboBoxStyle.DropDownList, Enabled = false };
            this.cmbSecondarySplitFields.SelectedIndexChanged += this.cmbSecondarySplitFields_SelectedIndexChanged;

            this.lstChoiceSplitItems = new ListBox { Location = new Point(14, 94), Size = new Size(230, 160), SelectionMode = SelectionMode.MultiExtended };
            this.lstChoiceSplitItems.DoubleClick += this.lstChoiceWorksheets_DoubleClick;
            this.lstExpectantSplitItems = new ListBox { Location = new Point(340, 94), Size = new Size(230, 160), SelectionMode = SelectionMode.MultiExtended };
            this.lstExpectantSplitItems.DoubleClick += this.lstMergeWorksheets_DoubleClick;
            this.cmdAdd = Btn(">", 254, 100, this.cmdAdd_Click);
            this.cmdAddAll = Btn(">>", 254, 130, this.cmdAddAll_Click);
            this.cmdRemove = Btn("<", 254, 190, this.cmdRemove_Click);
            this.cmdRemoveAll = Btn("<<", 254, 220, this.cmdRemoveAll_Click);
            this.txtConditionAdd = new TextBox { Location = new Point(254, 160), Size = new Size(75, 21) };

            this.optCurrenWorkbook = new RadioButton { Text = "所有拆分项保存到当前工作簿中", Location = new Point(14, 20), AutoSize = true, Checked = true };
            this.optCurrenWorkbook.CheckedChanged += this.optCurrenWorkbook_CheckedChanged;
            this.optNewWorkbook = new RadioButton { Text = "所有拆分项保存到独立的新工作簿", Location = new Point(290, 20), AutoSize = true };
            this.optMainSplitFieldsNewWorkbook = new RadioButton { Text = "主拆分字段存为工作簿，次拆分字段存为其中的工作表", Location = new Point(14, 44), AutoSize = true, Enabled = false };
            this.chkFormulaTransformationValue = new CheckBox { Text = "公式转为值", Location = new Point(14, 68), AutoSize = true };
            this.chkIgnoreFormat = new CheckBox { Text = "忽略格式", Location = new Point(290, 68), AutoSize = true };
            var fraMergeOptions = new GroupBox { Text = "拆分选项", Location = new Point(14, 262), Size = new Size(556, 94) };
            fraMergeOptions.Controls.AddRange(new Control[] { this.optCurrenWorkbook, this.optNewWorkbook, this.optMainSplitFieldsNewWorkbook, this.chkFormulaTransformationValue, this.chkIgnoreFormat });

            this.txtDirectory = new KSelectDir { Location = new Point(140, 362), Size = new Size(430, 26) };
            this.fraProgress = new ProgressBar { Location = new Point(14, 402), Size = new Size(300, 13), Visible = false };
            this.lblSummary = new Label { Text = "数据较多，需要较长时间，请耐心等待！", Location = new Point(14, 420), AutoSize = true, Visible = false };
            this.cmdOk = Btn("分拆", 400, 400, this.cmdOk_Click);
            this.cmkCancel = Btn("退出", 495, 400, this.cmkCancel_Click);

            this.Controls.AddRange(new Control[] { Lbl("目标数据区域", 14, 14), this.txtSelectedRange, this.chkTitle, this.cmbHeadingRows, Lbl("行", 536, 14),
                Lbl("主拆分字段", 14, 46), this.cmbMainSplitFields, Lbl("次拆分字段", 300, 46), this.cmbSecondarySplitFields,
                Lbl("待选拆分项", 14, 76), Lbl("待拆分项", 340, 76), this.lstChoiceSplitItems, this.cmdAdd, this.cmdAddAll, this.txtConditionAdd, this.cmdRemove, this.cmdRemoveAll, this.lstExpectantSplitItems,
                fraMergeOptions, Lbl("拆分结果存放文件夹", 14, 368), this.txtDirectory, this.fraProgress, this.lblSummary, this.cmdOk, this.cmkCancel });
            this.ClientSize = new Size(584, 440);
            this.Text = "拆分工作簿";
            this.Load += this.FrmMergeSheets_Load;
        }
    }
}
