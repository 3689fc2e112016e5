using System.Windows.Forms;
using LANLAVAN.CustomControls;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public partial class FrmCreateSheetsLink
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            label1 = new Label();
            ComboboxAllExcelSheet = new ComboBox();
            label3 = new Label();
            comboBox1 = new ComboBox();
            LblLableCol0008 = new Label();
            textBoxSpecialSuffix = new TextBox();
            LblLableCol0007 = new Label();
            checkBoxTitleRow = new CheckBox();
            label2 = new Label();
            kRefEditTitleRows = new KRefEdit();
            LblLableCol0019 = new Label();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            // 目录放在哪张工作表
            label1.Text = "目录工作表：";
            label1.SetBounds(12, 15, 100, 20);
            ComboboxAllExcelSheet.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboboxAllExcelSheet.SetBounds(115, 12, 220, 23);
            // 列出哪些工作表
            label3.Text = "列出：";
            label3.SetBounds(12, 45, 100, 20);
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.Items.AddRange(new object[] { "全部工作表", "可见工作表" });
            comboBox1.SetBounds(115, 42, 220, 23);
            // 链接文字 = 工作表名 + 后缀
            LblLableCol0008.Text = "链接文字后缀：";
            LblLableCol0008.SetBounds(12, 75, 100, 20);
            textBoxSpecialSuffix.SetBounds(115, 72, 220, 23);
            LblLableCol0007.Text = "链接文字为工作表名加后缀";
            LblLableCol0007.SetBounds(115, 98, 220, 18);
            // 标题行：目录写在标题区域下方
            checkBoxTitleRow.Text = "目录工作表有标题行";
            checkBoxTitleRow.SetBounds(12, 122, 200, 22);
            checkBoxTitleRow.CheckedChanged += checkBoxTitleRow_CheckedChanged;
            label2.Text = "标题区域：";
            label2.SetBounds(12, 152, 100, 20);
            label2.Visible = false;
            kRefEditTitleRows.SetBounds(115, 149, 220, 23);
            kRefEditTitleRows.Visible = false;
            LblLableCol0019.Text = "目录写在 A 列，从标题区域下一行（无标题时从第 1 行）开始";
            LblLableCol0019.SetBounds(12, 182, 330, 18);
            btnOK.Text = "确定";
            btnOK.SetBounds(179, 210, 75, 27);
            btnOK.Click += btnOK_Click;
            btnCancel.Text = "取消";
            btnCancel.SetBounds(260, 210, 75, 27);
            btnCancel.Click += btnCancel_Click;
            Controls.AddRange(new Control[] { label1, ComboboxAllExcelSheet, label3, comboBox1, LblLableCol0008, textBoxSpecialSuffix, LblLableCol0007,
                checkBoxTitleRow, label2, kRefEditTitleRows, LblLableCol0019, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new System.Drawing.Size(350, 250);
            Text = "创建工作表目录";
            Load += FrmCreateSheetsLink_Load;
            ResumeLayout(false);
        }
    }
}
