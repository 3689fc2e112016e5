/*
 * User control that drives two folder operations through KDirReName: importing a folder list and
 * renaming folders from a target worksheet range. When loaded with a connected Excel application,
 * it wires its three buttons and creates the target range selector, prefilled with A1:B2. Browse
 * fills the path box from a folder dialog. Import packs the path and two checkbox choices into an
 * OutputDirListInfo for InvokeImportDirList, and rename passes the selected range to Invoke.
 * Without a connected Excel application nothing is wired, so the buttons do nothing.
 */
using SymeLia.Common;
using SymeLia.Common.Units;
using SymeLia.Common.WPF;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.Common.FileReName;
using SymeLia.WpfApp.Common.KWorksheetRange;
using Microsoft.Office.Interop.Excel;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;
using HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign;
using Point = System.Windows.Point;
using TextBox = System.Windows.Controls.TextBox;
using UserControl = System.Windows.Controls.UserControl;
using VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign;
using Window = System.Windows.Window;

namespace SymeLia.WpfApp.FrontEnd.DirOrFile
{
    /// <summary>
    ///     DirReName.xaml 的交互逻辑
    /// </summary>
    public partial class DirReName : UserControl, IKWindowBase
    {
        private SymeLia.Common.WPF.CustomSelectRegion m_targetSelectRegion;
        private KWPFCommonBase m_commonBase;

        public DirReName()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so InitializeComponent runs before the common
        /// base is stored.
        /// </summary>
        public DirReName(KWPFCommonBase commonBase) : this()
        {
            m_commonBase = commonBase;
        }

        ~DirReName()
        {
            btnBrower.Click -= BtnBrower_Click;
            btnImportDir.Click -= btnImportDir_Click;
            btnRenameOK.Click -= BtnRenameOK_Click;
        }



        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (Connect.ExcelApp != null)
            {
                InitAll();
                return;
            }
        }

        #region IKWindowBase 成员

        public void InitAll()
        {
            InitControlEvents();
            InitSelectRange();
        }

        public void InitControlEvents()
        {
            btnBrower.Click += BtnBrower_Click;
            btnImportDir.Click += btnImportDir_Click;
            btnRenameOK.Click += BtnRenameOK_Click;
        }

        public void InitSelectRange()
        {
            // Built around txtTargetRegion, so the text set on the next line is the range the
            // selector starts with.
            m_targetSelectRegion = new CustomSelectRegion(txtTargetRegion, imgImport, btnImport, null, null, true);//目标excel区域A
            txtTargetRegion.Text = "A1:B2";
        }

        private void BtnRenameOK_Click(object sender, RoutedEventArgs e)
        {
            Range targetRegion = m_targetSelectRegion.GetSelectRange();
            // A null range stops here without calling KDirReName.Invoke.
            if (targetRegion == null)
            {
                return;
            }

            KDirReName.Invoke(targetRegion);
        }

        private void btnImportDir_Click(object sender, RoutedEventArgs e)
        {
            OutputDirListInfo outputInfo = new OutputDirListInfo();
            outputInfo.Path = txtSelectDir.Text.Trim();
            // IsChecked is bool?, and .Value requires each checkbox to be in a checked or
            // unchecked state rather than null.
            outputInfo.IsContainSubDir = chk_contian_child_dir.IsChecked.Value;
            outputInfo.IsContainHideDir = this.chk_isContainHiddenDir.IsChecked.Value;

            // The path was trimmed above, so input of only spaces counts as empty and shows the
            // message instead of importing.
            if (string.IsNullOrEmpty(outputInfo.Path))
            {
                MessageBoxExt.Show("导入文件夹列表 不能为空！", null);
                return;
            }
            
            KDirReName.InvokeImportDirList(outputInfo);
        }

        private void BtnBrower_Click(object sender, RoutedEventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog() { Description = "请选择要导入的文件夹目录" };
            // Cancel leaves the existing path untouched; any other result replaces it with the
            // chosen folder.
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            txtSelectDir.Text = dialog.SelectedPath.Trim();

        }

        public void InitControlsValue()
        {
        }

        public void InitSelectDir4ExcelType()
        {
        }

        public void SetToolTip()
        {
        }

        /// <summary>
        /// 使用指示
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            KWindowBase.NaviagteHowToUse();
            // Marking the event handled keeps the hyperlink from performing its own navigation
            // after NaviagteHowToUse runs.
            e.Handled = true;
        }
        #endregion
    }
}
