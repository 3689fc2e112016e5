/*
 * A Windows Forms dialog that chooses where hyperlinks are removed and passes the choice to
 * CancelLinkLogic. The three radio buttons share one container, so only one scope is checked at a
 * time. UpdateState enables the hidden-sheets box and the region box to match that scope. On OK,
 * the checkbox states and the region text are copied into CancelLinkModel before Action runs.
 */
using System;
using System.Windows.Forms;
using LANLAVAN.CustomControls;
using LANLAVAN.Model;
using SymeLia.Common.KExtensions;

namespace LANLAVAN.Dlg.CellAndRange
{
    /// <summary>
    /// 取消超链接：选择范围（当前工作表、当前工作簿、选定区域），由 CancelLinkLogic 删除超链接
    /// </summary>
    public class FrmCancelLink : FrmBase
    {
        private RadioButton optCurrentSheet;
        private RadioButton optCurrentWorkbook;
        private CheckBox chkContainHideSheets;
        private RadioButton optSelectRegion;
        private KRefEdit txtSelectRegion;
        private Button btnOK;
        private Button btnCancel;

        public FrmCancelLink()
        {
            InitializeComponent();
            // 选中的是单元格区域时默认处理选定区域
            if (KRange.SelectionIsRange())
            {
                optSelectRegion.Checked = true;
                txtSelectRegion.SelectRange = g_xlApp.Selection;
            }
            else
            {
                optCurrentSheet.Checked = true;
            }
            // Makes the dependent controls match the initial scope even if no CheckedChanged event
            // fired.
            UpdateState(this, EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            optCurrentSheet = new RadioButton { Text = "当前工作表", Location = new System.Drawing.Point(20, 15), AutoSize = true };
            optCurrentWorkbook = new RadioButton { Text = "当前工作簿", Location = new System.Drawing.Point(20, 43), AutoSize = true };
            chkContainHideSheets = new CheckBox { Text = "包含隐藏的工作表", Location = new System.Drawing.Point(40, 69), AutoSize = true };
            optSelectRegion = new RadioButton { Text = "选定区域", Location = new System.Drawing.Point(20, 97), AutoSize = true };
            txtSelectRegion = new KRefEdit { Location = new System.Drawing.Point(40, 123), Width = 220 };
            btnOK = new Button { Text = "确定", Location = new System.Drawing.Point(104, 160) };
            btnCancel = new Button { Text = "取消", Location = new System.Drawing.Point(185, 160) };
            optCurrentSheet.CheckedChanged += UpdateState;
            optCurrentWorkbook.CheckedChanged += UpdateState;
            optSelectRegion.CheckedChanged += UpdateState;
            btnOK.Click += btnOK_Click;
            btnCancel.Click += (sender, e) => Close();
            Controls.AddRange(new Control[] { optCurrentSheet, optCurrentWorkbook, chkContainHideSheets, optSelectRegion, txtSelectRegion, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(280, 198);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Text = "取消超链接";
        }

        private void UpdateState(object sender, EventArgs e)
        {
            chkContainHideSheets.Enabled = optCurrentWorkbook.Checked;
            txtSelectRegion.Enabled = optSelectRegion.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            CancelLinkLogic logic = new CancelLinkLogic();
            logic.CancelLinkModel.IsCurrentSheet = optCurrentSheet.Checked;
            logic.CancelLinkModel.IsCurrentWorkbook = optCurrentWorkbook.Checked;
            logic.CancelLinkModel.IsContainHideSheets = chkContainHideSheets.Checked;
            logic.CancelLinkModel.IsSelectRegion = optSelectRegion.Checked;
            // The region is passed as address text, not as a Range, and it is passed even when
            // another scope is selected.
            logic.CancelLinkModel.SelectRegion = txtSelectRegion.Text;
            logic.Action();
            Close();
        }
    }
}
