/*
 * Base dialog that asks for an existing folder and whether to include subfolders. It then passes
 * the folder, the xlsx/xlsm/xls extension list and the matching SearchOption to the abstract
 * DoRefresh. The two subclasses only supply a title and route DoRefresh to a fresh
 * RefreshPQQueryLogic or RefreshPivotTableLogic object on each run. The dialog closes once
 * DoRefresh returns; Cancel closes it without refreshing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using LANLAVAN.Dlg;
using LANLAVAN.Melretro.KLocalhost;
using SymeLia.MainTab.Logic;

namespace SymeLia.MainTab.Dlg.WorkbookAndSheets
{
    /// <summary>
    /// 选择文件夹（可含子文件夹），刷新其中所有 Excel 工作簿；刷新本身由子类交给对应的 Logic 类。
    /// </summary>
    public abstract class FrmRefreshDir : FrmBase
    {
        /// <summary>
        /// 参与刷新的工作簿扩展名
        /// </summary>
        private static readonly string[] s_suffixNames = { "xlsx", "xlsm", "xls" };

        private readonly Label lblDir = new Label();
        private readonly TextBox txtDir = new TextBox();
        private readonly Button btnBrowse = new Button();
        private readonly CheckBox chkSubDir = new CheckBox();
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();

        protected FrmRefreshDir(string title)
        {
            InitializeComponent(title);
        }

        private void InitializeComponent(string title)
        {
            lblDir.Text = "文件夹：";
            lblDir.SetBounds(12, 15, 60, 20);
            txtDir.SetBounds(75, 12, 300, 23);
            btnBrowse.Text = "...";
            btnBrowse.SetBounds(380, 11, 32, 25);
            btnBrowse.Click += btnBrowse_Click;
            chkSubDir.Text = "包含子文件夹";
            chkSubDir.SetBounds(75, 42, 200, 22);
            btnOK.Text = "确定";
            btnOK.SetBounds(256, 75, 75, 27);
            btnOK.Click += btnOK_Click;
            btnCancel.Text = "取消";
            btnCancel.SetBounds(337, 75, 75, 27);
            btnCancel.Click += (sender, e) => Close();
            Controls.AddRange(new Control[] { lblDir, txtDir, btnBrowse, chkSubDir, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new System.Drawing.Size(424, 114);
            Text = title;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // Browsing starts from whatever path is typed in the box.
                dialog.SelectedPath = txtDir.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtDir.Text = dialog.SelectedPath;
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Empty or invalid text also fails this check, so nothing runs and the dialog stays
            // open.
            if (!Directory.Exists(txtDir.Text))
            {
                MessageBoxExt.Show("请选择一个存在的文件夹！", this);
                return;
            }
            // The extensions carry no leading dot; the subfolder checkbox alone decides between
            // the top folder and the whole tree.
            DoRefresh(txtDir.Text, s_suffixNames, chkSubDir.Checked ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
            Close();
        }

        protected abstract void DoRefresh(string dir, string[] suffixNames, SearchOption searchOption);
    }

    /// <summary>
    /// 刷新文件夹中所有工作簿的 PQ 查询
    /// </summary>
    public class FrmRefreshPQQuery4Dir : FrmRefreshDir
    {
        public FrmRefreshPQQuery4Dir() : base("刷新文件夹中工作簿的 PQ 查询")
        {
        }

        protected override void DoRefresh(string dir, string[] suffixNames, SearchOption searchOption)
        {
            // A new logic object per refresh, so no state carries over between runs.
            new RefreshPQQueryLogic().DofreshDirFiles(dir, suffixNames, searchOption);
        }
    }

    /// <summary>
    /// 刷新文件夹中所有工作簿的数据透视表
    /// </summary>
    public class FrmRefreshPivotTable : FrmRefreshDir
    {
        public FrmRefreshPivotTable() : base("刷新文件夹中工作簿的数据透视表")
        {
        }

        protected override void DoRefresh(string dir, string[] suffixNames, SearchOption searchOption)
        {
            // Same pattern as the PQ form, routed to the pivot table refresh.
            new RefreshPivotTableLogic().DofreshDirFiles(dir, suffixNames, searchOption);
        }
    }
}
