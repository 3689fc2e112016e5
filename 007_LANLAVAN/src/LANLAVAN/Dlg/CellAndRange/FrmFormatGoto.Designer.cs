using System.Windows.Forms;
using LANLAVAN.CustomControls;

namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmFormatGoto
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            label1 = new Label();
            label1.Name = "label1";
            refSample = new KRefEdit();
            refSample.Name = "refSample";
            label2 = new Label();
            label2.Name = "label2";
            refRange = new KRefEdit();
            refRange.Name = "refRange";
            label3 = new Label();
            label3.Name = "label3";
            chkAll = new CheckBox();
            chkAll.Name = "chkAll";
            grpNumberFormat = new GroupBox();
            grpNumberFormat.Name = "grpNumberFormat";
            chkNumberFormat = new CheckBox();
            chkNumberFormat.Name = "chkNumberFormat";
            chkStyle = new CheckBox();
            chkStyle.Name = "chkStyle";
            grpAlignment = new GroupBox();
            grpAlignment.Name = "grpAlignment";
            chkHorizontalAlignment = new CheckBox();
            chkHorizontalAlignment.Name = "chkHorizontalAlignment";
            chkVerticalAlignment = new CheckBox();
            chkVerticalAlignment.Name = "chkVerticalAlignment";
            grpFill = new GroupBox();
            grpFill.Name = "grpFill";
            chkFill = new CheckBox();
            chkFill.Name = "chkFill";
            grpFont = new GroupBox();
            grpFont.Name = "grpFont";
            chkFontName = new CheckBox();
            chkFontName.Name = "chkFontName";
            chkFontSize = new CheckBox();
            chkFontSize.Name = "chkFontSize";
            chkFontColor = new CheckBox();
            chkFontColor.Name = "chkFontColor";
            chkFontStyle = new CheckBox();
            chkFontStyle.Name = "chkFontStyle";
            grpOther = new GroupBox();
            grpOther.Name = "grpOther";
            chkOther1 = new CheckBox();
            chkOther1.Name = "chkOther1";
            chkOther2 = new CheckBox();
            chkOther2.Name = "chkOther2";
            chkOther3 = new CheckBox();
            chkOther3.Name = "chkOther3";
            lblHint = new Label();
            lblHint.Name = "lblHint";
            btnOk = new Button();
            btnOk.Name = "btnOk";
            btnCancel = new Button();
            btnCancel.Name = "btnCancel";
            SuspendLayout();
            // 样本单元格与查找区域
            label1.Text = "样本单元格：";
            label1.SetBounds(12, 15, 90, 20);
            refSample.SetBounds(105, 12, 250, 23);
            refSample.RegionChange += refSample_RegionChange;
            label2.Text = "查找区域：";
            label2.SetBounds(12, 45, 90, 20);
            refRange.SetBounds(105, 42, 250, 23);
            label3.Text = "按样本单元格的以下格式查找：";
            label3.SetBounds(12, 75, 220, 20);
            chkAll.Text = "全部";
            chkAll.SetBounds(240, 73, 115, 22);
            chkAll.CheckedChanged += chkAll_CheckedChanged;
            // 数字
            grpNumberFormat.Text = "数字";
            grpNumberFormat.SetBounds(12, 100, 170, 75);
            chkNumberFormat.Text = "数字格式";
            chkNumberFormat.SetBounds(10, 20, 155, 22);
            chkStyle.Text = "样式";
            chkStyle.SetBounds(10, 45, 155, 22);
            grpNumberFormat.Controls.AddRange(new Control[] { chkNumberFormat, chkStyle });
            // 对齐
            grpAlignment.Text = "对齐";
            grpAlignment.SetBounds(188, 100, 170, 75);
            chkHorizontalAlignment.Text = "水平对齐";
            chkHorizontalAlignment.SetBounds(10, 20, 155, 22);
            chkVerticalAlignment.Text = "垂直对齐";
            chkVerticalAlignment.SetBounds(10, 45, 155, 22);
            grpAlignment.Controls.AddRange(new Control[] { chkHorizontalAlignment, chkVerticalAlignment });
            // 字体
            grpFont.Text = "字体";
            grpFont.SetBounds(12, 180, 170, 125);
            chkFontName.Text = "字体名称";
            chkFontName.SetBounds(10, 20, 155, 22);
            chkFontSize.Text = "字号";
            chkFontSize.SetBounds(10, 45, 155, 22);
            chkFontColor.Text = "字体颜色";
            chkFontColor.SetBounds(10, 70, 155, 22);
            chkFontStyle.Text = "字形";
            chkFontStyle.SetBounds(10, 95, 155, 22);
            grpFont.Controls.AddRange(new Control[] { chkFontName, chkFontSize, chkFontColor, chkFontStyle });
            // 填充
            grpFill.Text = "填充";
            grpFill.SetBounds(188, 180, 170, 50);
            chkFill.Text = "填充颜色";
            chkFill.SetBounds(10, 20, 155, 22);
            grpFill.Controls.Add(chkFill);
            // 其他
            grpOther.Text = "其他";
            grpOther.SetBounds(188, 230, 170, 100);
            chkOther1.Text = "合并单元格";
            chkOther1.SetBounds(10, 20, 155, 22);
            chkOther1.CheckedChanged += ShowHint_CheckedChanged;
            chkOther2.Text = "下划线";
            chkOther2.SetBounds(10, 45, 155, 22);
            chkOther3.Text = "删除线";
            chkOther3.SetBounds(10, 70, 155, 22);
            grpOther.Controls.AddRange(new Control[] { chkOther1, chkOther2, chkOther3 });
            lblHint.Text = "合并区域按其左上角单元格比较";
            lblHint.SetBounds(12, 312, 170, 36);
            lblHint.Visible = false;
            btnOk.Text = "确定";
            btnOk.SetBounds(202, 340, 75, 27);
            btnOk.Click += btnOk_Click;
            btnCancel.Text = "取消";
            btnCancel.SetBounds(283, 340, 75, 27);
            btnCancel.Click += btnCancel_Click;
            Controls.AddRange(new Control[] { label1, refSample, label2, refRange, label3, chkAll, grpNumberFormat, grpAlignment, grpFont, grpFill, grpOther,
                lblHint, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new System.Drawing.Size(370, 378);
            Text = "按格式定位";
            Load += FrmFormatGoto_Load;
            ResumeLayout(false);
        }
    }
}
