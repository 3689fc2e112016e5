using System.Windows.Forms;

namespace LANLAVAN.Dlg.CellAndRange
{
	public partial class FrmMaxMinGoto
	{
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            grpRange = new GroupBox();
            lblRange = new Label();
            refRange = new LANLAVAN.CustomControls.KRefEdit();
            grpOptions = new GroupBox();
            lblType = new Label();
            cboType = new ComboBox();
            lblMode = new Label();
            radOption1 = new RadioButton();
            radOption2 = new RadioButton();
            useDefRange = new RadioButton();
            useFirstCell = new RadioButton();
            bUseFormulaCells = new CheckBox();
            bGetRange = new CheckBox();
            lblTip = new Label();
            del_Lbl = new Label();
            btnOK = new Button();
            btnCancel = new Button();
            grpRange.SuspendLayout();
            grpOptions.SuspendLayout();
            SuspendLayout();
            // 查找区域
            grpRange.Text = "区域";
            grpRange.SetBounds(12, 8, 330, 55);
            lblRange.Text = "查找区域：";
            lblRange.SetBounds(10, 24, 75, 20);
            refRange.SetBounds(88, 21, 230, 23);
            grpRange.Controls.AddRange(new Control[] { lblRange, refRange });
            // 查找选项
            grpOptions.Text = "选项";
            grpOptions.SetBounds(12, 70, 330, 175);
            lblType.Text = "查找：";
            lblType.SetBounds(10, 24, 75, 20);
            cboType.DropDownStyle = ComboBoxStyle.DropDownList;
            cboType.Items.AddRange(new object[] { "最大值", "最小值" });
            cboType.SelectedIndex = 0;
            cboType.SetBounds(88, 21, 230, 23);
            lblMode.Text = "单元格：";
            lblMode.SetBounds(10, 54, 75, 20);
            radOption1.Text = "数值常量";
            radOption1.Checked = true;
            radOption1.SetBounds(0, 0, 110, 22);
            radOption1.CheckedChanged += radForConstValueFirstCell_CheckedChanged;
            radOption2.Text = "常量和公式";
            radOption2.SetBounds(112, 0, 120, 22);
            radOption2.CheckedChanged += radForConstValueLastCells_CheckedChanged;
            // 单元格类型的两个选项自成一组，不与下面的匹配选项互斥
            var pnlMode = new Panel();
            pnlMode.SetBounds(88, 52, 232, 22);
            pnlMode.Controls.AddRange(new Control[] { radOption1, radOption2 });
            useDefRange.Text = "所有匹配单元格";
            useDefRange.Checked = true;
            useDefRange.SetBounds(88, 80, 110, 22);
            useDefRange.Click += useDefRange_Click;
            useDefRange.CheckedChanged += radusedDefCells_CheckedChanged;
            useFirstCell.Text = "仅第一个";
            useFirstCell.SetBounds(200, 80, 120, 22);
            useFirstCell.Click += useFirstCell_Click;
            useFirstCell.CheckedChanged += radFirstAllCells_CheckedChanged;
            bUseFormulaCells.Text = "显示单元格个数";
            bUseFormulaCells.Checked = true;
            bUseFormulaCells.SetBounds(88, 108, 230, 22);
            bUseFormulaCells.Click += useFormulaCells_Click;
            bGetRange.Text = "选中结果单元格";
            bGetRange.Checked = true;
            bGetRange.SetBounds(88, 136, 230, 22);
            grpOptions.Controls.AddRange(new Control[] { lblType, cboType, lblMode, pnlMode, useDefRange, useFirstCell, bUseFormulaCells, bGetRange });
            lblTip.Text = "在区域的数值单元格中查找最大值或最小值";
            lblTip.SetBounds(12, 252, 330, 18);
            del_Lbl.SetBounds(12, 275, 160, 20);
            del_Lbl.Visible = false;
            btnOK.Text = "确定";
            btnOK.SetBounds(186, 272, 75, 27);
            btnOK.Click += btnOK_Click;
            btnCancel.Text = "取消";
            btnCancel.SetBounds(267, 272, 75, 27);
            btnCancel.Click += defaultCan_Click;
            Controls.AddRange(new Control[] { grpRange, grpOptions, lblTip, del_Lbl, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new System.Drawing.Size(354, 310);
            Text = "定位最大最小值";
            Load += FrmMaxMinGoto_Load;
            grpRange.ResumeLayout(false);
            grpOptions.ResumeLayout(false);
            ResumeLayout(false);
        }
	}
}
