/*
 * Hosts two file tasks in one panel: listing the files of a chosen folder, and renaming files
 * listed in a selected cell range. Window_Loaded runs InitAll, which builds the range selector,
 * wires the browse button and fills the list-style combo before selecting its first entry. The
 * rename button packs the selected range and the delete-old-file option into a ReNameRule. The
 * list button packs the folder, extension and checkbox options into an OutputFileListInfo, and
 * each object is handed to FileReNameImpl.Invoke.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using SymeLia.Common.WPF;
using SymeLia.Common;
using System.Windows.Navigation;
using SymeLia.WpfApp.Common.FileReName;
using SymeLia.WpfApp.Common;

namespace SymeLia.WpfApp.FrontEnd
{
	/// <summary>
	/// FileReName.xaml 的交互逻辑
	/// </summary>
	public partial class FileReName : UserControl, IKWindowBase
	{
		private SymeLia.Common.WPF.CustomSelectRegion m_targetSelectRegion;
		#region KWPFCommonBase
		private KWPFCommonBase m_commonBase = null;
		#endregion
		public FileReName()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Detaches the browse handler that InitControlEvents attaches on load.
		/// </summary>
		~FileReName()
		{
			btnBrower.Click -= BtnBrower_Click;
		}

		// calll by parent
		public FileReName(KWPFCommonBase commonBase)
		{
			InitializeComponent();
			// Keeps the shared base passed in by the parent; the parameterless constructor leaves
			// it null.
			m_commonBase = commonBase;
		}

		private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
		{
			KWindowBase.NaviagteHowToUse();
			e.Handled = true;
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			InitAll();
		}

		#region IInitWindow 成员
		public void InitAll()
		{
			InitSelectRange();
			SetToolTip();
			InitControlEvents();
			InitControlsValue();
			// Runs after InitControlsValue, so the combo already holds its two entries when the
			// first one is chosen.
			cbxFileLisStyle.SelectedIndex = 0;
		}

		public void InitControlsValue()
		{
			cbxFileLisStyle.Items.Clear();
			cbxFileLisStyle.Items.Add("目录+文件名+后缀名");
			cbxFileLisStyle.Items.Add("文件完整信息");
		}

		public void InitSelectDir4ExcelType()
		{
		}
		private void InitSelectDir()
		{
		}

		public void InitSelectRange()
		{
			m_targetSelectRegion = new CustomSelectRegion(this.txtTargetRegion, imgImport, btnImport);
		}

		public void SetToolTip()
		{
		}
		#endregion

		private void btnRenameOK_Click(object sender, RoutedEventArgs e)
		{
			// The selector exists only after Window_Loaded has run InitSelectRange, so a click
			// before that gets the same empty-list message as an empty selection.
			if (m_targetSelectRegion == null)
			{
				MessageBoxExt.Show("重命名文件列表 不能为空！", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}
			ReNameRule newNameRule = new ReNameRule()
			{
				DeleteOldTargetFile = chk_delete_oldfile.IsChecked.Value,
				SelectRange = m_targetSelectRegion.GetSelectRange(),
			};
			if (newNameRule.SelectRange == null)
			{
				MessageBoxExt.Show("重命名文件列表 不能为空！", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}
			// Renames cannot be undone, so nothing is invoked unless the user answers Yes.
			if (MessageBoxExt.Show("文件改名后无法恢复，请仔细检查后再继续。是否继续？", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				FileReNameImpl.Invoke(newNameRule);
			}
		}

		#region IInitWindowControlEvents 成员

		public void InitControlEvents()
		{
			btnBrower.Click += BtnBrower_Click;
		}

		private void BtnBrower_Click(object sender, RoutedEventArgs e)
		{
			System.Windows.Forms.FolderBrowserDialog folder = new System.Windows.Forms.FolderBrowserDialog();

			folder.Description = "请选择要导入的图片目录";
			// Only Cancel is filtered; any other result writes the trimmed folder path into the
			// directory box.
			if (folder.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
			{
				return;
			}
			txtSelectDir.Text = folder.SelectedPath.Trim();
		}
		#endregion

		private void btn_CreateFileList_Click(object sender, RoutedEventArgs e)
		{
			// Index 0 (directory, name and extension as separate parts) maps to SplitField; index
			// 1, or no selection, maps to FullPath.
			FileReNameImpl.Invoke(new OutputFileListInfo()
			{
				Path = txtSelectDir.Text,
				ExtName = txtFileExtName.Text,
				IsContainSubDir = chk_contian_child_dir.IsChecked.Value,
				IsContainHideFile = chk_isContainHiddenFile.IsChecked.Value,
				OutputType = cbxFileLisStyle.SelectedIndex == 0 ? OutputType.SplitField : OutputType.FullPath,
			});
		}
	}
}
