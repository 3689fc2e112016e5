using System.Windows.Forms;
using LANLAVAN.CustomControls;

namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmContentGoto
    {
        private System.ComponentModel.IContainer components;
        private Label lblEditRange;
        private KRefEdit txtEditRange;
        private Label lblSelectionType;
        private ComboBox cmbSelectionType;
        private Label lblInputTargetValue;
        private Label lblInputMatchStyle;
        private KRefEdit txtTargetValue;
        private TextBox txtTargetBetween1;
        private Label lblAnd;
        private TextBox txtTargetBetween2;
        private GroupBox grpSelect;
        private RadioButton optSelectCells;
        private RadioButton optSelectRows;
        private RadioButton optSelectColumns;
        private Label lblSummary;
        private CheckBox chkDisplaySummary;
        private Button cmdOk;
        private Button cmdCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            lblEditRange = new Label();
            txtEditRange = new KRefEdit();
            lblSelectionType = new Label();
            cmbSelectionType = new ComboBox();
            lblInputTargetValue = new Label();
            lblInputMatchStyle = new Label();
            txtTargetValue = new KRefEdit();
            txtTargetBetween1 = new TextBox();
            lblAnd = new Label();
            txtTargetBetween2 = new TextBox();
            grpSelect = new GroupBox();
            optSelectCells = new RadioButton();
            optSelectRows = new RadioButton();
            optSelectColumns = new RadioButton();
            lblSummary = new Label();
            chkDisplaySummary = new CheckBox();
            cmdOk = new Button();
            cmdCancel = new Button();
            grpSelect.SuspendLayout();
            SuspendLayout();
            // 查找区域
            lblEditRange.Text = "查找区域：";
            lblEditRange.SetBounds(12, 15, 80, 20);
            txtEditRange.SetBounds(95, 12, 250, 23);
            txtEditRange.RegionChange += txtEditRange_RegionChange;
            // 条件：序号与 cmbOptType_SelectedIndexChanged、DoGoTo、GetCellCollection 中的序号一一对应
            lblSelectionType.Text = "条件：";
            lblSelectionType.SetBounds(12, 45, 80, 20);
            cmbSelectionType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSelectionType.Items.AddRange(new object[] { "空值", "介于", "不介于", "等于", "不等于", "大于", "小于", "大于或等于", "小于或等于",
                "逻辑值 TRUE", "逻辑值 FALSE", "包含", "不包含" });
            cmbSelectionType.SetBounds(95, 42, 250, 23);
            cmbSelectionType.SelectedIndexChanged += cmbOptType_SelectedIndexChanged;
            // 目标值（单值条件）或两个界值（介于 / 不介于）
            lblInputTargetValue.Text = "目标值：";
            lblInputTargetValue.SetBounds(12, 75, 80, 20);
            lblInputMatchStyle.Text = "文本：";
            lblInputMatchStyle.SetBounds(12, 75, 80, 20);
            txtTargetValue.SetBounds(95, 72, 250, 23);
            txtTargetValue.RegionChange += txtTargetValue_RegionChange;
            txtTargetBetween1.SetBounds(95, 72, 105, 23);
            lblAnd.Text = "与";
            lblAnd.SetBounds(210, 75, 30, 20);
            txtTargetBetween2.SetBounds(240, 72, 105, 23);
            // 选中方式
            grpSelect.Text = "选中";
            grpSelect.SetBounds(12, 102, 333, 50);
            optSelectCells.Text = "单元格";
            optSelectCells.Checked = true;
            optSelectCells.SetBounds(10, 20, 100, 22);
            optSelectRows.Text = "整行";
            optSelectRows.SetBounds(115, 20, 100, 22);
            optSelectColumns.Text = "整列";
            optSelectColumns.SetBounds(220, 20, 100, 22);
            grpSelect.Controls.AddRange(new Control[] { optSelectCells, optSelectRows, optSelectColumns });
            // 结果摘要（勾选“显示摘要”时显示，按钮行随之下移）
            lblSummary.SetBounds(12, 160, 333, 20);
            chkDisplaySummary.Text = "显示摘要";
            chkDisplaySummary.Checked = true;
            chkDisplaySummary.SetBounds(12, 187, 100, 24);
            chkDisplaySummary.CheckedChanged += chkDisplaySummary_CheckedChanged;
            cmdOk.Text = "确定";
            cmdOk.SetBounds(189, 185, 75, 27);
            cmdOk.Click += cmdOk_Click;
            cmdCancel.Text = "关闭";
            cmdCancel.SetBounds(270, 185, 75, 27);
            cmdCancel.Click += btnQuit_Click;
            Controls.AddRange(new Control[] { lblEditRange, txtEditRange, lblSelectionType, cmbSelectionType, lblInputTargetValue, lblInputMatchStyle,
                txtTargetValue, txtTargetBetween1, lblAnd, txtTargetBetween2, grpSelect, lblSummary, chkDisplaySummary, cmdOk, cmdCancel });
            AcceptButton = cmdOk;
            CancelButton = cmdCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new System.Drawing.Size(357, 222);
            Text = "按内容定位";
            Load += FrmContentGoto_Load;
            grpSelect.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
