/*
 * Imports pictures named by the text of a source cell range, optionally placing them from a chosen
 * start cell. On load it creates the source and target range selectors and fills the size,
 * extension and placement combos. It then attaches input handlers, hides the custom-size and
 * target controls, syncs the enabled state of the folder and extension inputs, and sets tooltips.
 * Combo and checkbox events afterwards show, hide, enable or tick dependent controls. The OK
 * button validates the ranges, gathers folder, extension and picture options into an
 * ImportPicture4FileNameInfo and passes it to ImportPicture4FileNameCoreLogic.Invoke.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using SymeLia.Common;
using SymeLia.Common.Units;
using SymeLia.Common.WPF;
using SymeLia.WpfApp.Common;
using SymeLia.Common.KImage;
using SymeLia.WpfApp.Common.KValidationRule;
using SymeLia.WpfApp.Common.ImportPicture;

namespace SymeLia.WpfApp.FrontEnd
{
	/// <summary>
	/// WindowsImportPicture4FileName.xaml 的交互逻辑
	/// </summary>
	public partial class WindowsImportPicture4FileName
	{
		private SymeLia.Common.WPF.CustomSelectRegion m_selectSourceRegion;
		private SymeLia.Common.WPF.CustomSelectRegion m_selectTargetRegion;
		/// <summary>
		/// Maps each display name in cbxExtFormat to its file extension. The keys must match those
		/// items exactly, because btnOK_Click looks up the selected item's text; for example JPG
		/// gives .jpg.
		/// </summary>
		private Dictionary<string, string> s_extDict = new Dictionary<string, string>()
		{
			{ "GIF", ".gif" },
			{ "JPG", ".jpg" },
			{ "JPEG", ".jpeg" },
			{ "TIF", ".tif" },
			{ "PNG", ".png" },
			{ "BMP", ".bmp" },
		};
		public WindowsImportPicture4FileName()
		{
			InitializeComponent();
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			// Detaches the handlers that AddEvents attached in Window_Loaded.
			txt_custom_width.TextChanged -= txt_custom_width_TextChanged;
			txt_custom_height.TextChanged -= txt_custom_height_TextChanged;
			txt_distance_border.TextChanged -= txt_distance_border_TextChanged;
			btnDir.Click -= this.BtnDir_Click;
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			AddRangeSelectControl();
			AddComboxItems();
			AddEvents();
			// Runs after AddComboxItems, so the custom-size and target controls start hidden
			// whatever the initial selections triggered.
			InitControlVisible();
			// Applies the checkboxes' starting states, since their Checked and Unchecked handlers
			// react only to later changes.
			InitCheckboxStatus();
			SetTipImage();
		}

		private void InitCheckboxStatus()
		{
			SetSelectDir(cbxDir.IsChecked.Value);
			SetPicExtName(cbx_pic_extname.IsChecked.Value);
		}

		private void SetPicExtName(bool value)
		{
			cbxExtFormat.IsEnabled = value;
		}

		private void SetSelectDir(bool value)
		{
			this.txtDir.IsEnabled = value;
			this.btnDir.IsEnabled = value;
		}

		private void SetTipImage()
		{
			KWindowBase.SetToolTip(image_tip_1);
			KWindowBase.SetToolTip(image_tip_2);
		}

		private void BtnDir_Click(object sender, RoutedEventArgs e)
		{
			System.Windows.Forms.FolderBrowserDialog folder = new System.Windows.Forms.FolderBrowserDialog();

			folder.Description = "请选择要指定的图片目录";
			if (folder.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
			{
				// Activate is called on both paths to bring this window back to the front once the
				// folder dialog closes.
				Activate();
				return;
			}
			txtDir.Text = folder.SelectedPath.Trim();
			Activate();
		}

		/// <summary>
		/// 添加范围选择控件
		/// </summary>
		private void AddRangeSelectControl()
		{
			m_selectSourceRegion = new CustomSelectRegion(this.txt_sourceRange, this.imgSource, this.btnSource,this);
			m_selectTargetRegion = new CustomSelectRegion(this.txt_Target, this.imgTarget, this.btnTarget, this, null, false);
		}

		private void InitControlVisible()
		{
			// These stay hidden until cbxPicSize picks custom size (index 4) or cbxImport picks a
			// specified area (index 1).
			SetCustomSizeControls(System.Windows.Visibility.Hidden);
			SetTargetRegion(System.Windows.Visibility.Hidden);
		}

		/// <summary>
		/// 添加下拉框选项
		/// </summary>
		private void AddComboxItems()
		{
			cbxPicSize.Items.Add("原图大小");
			cbxPicSize.Items.Add("单元格大小");
			cbxPicSize.Items.Add("按单元格高度缩放");
			cbxPicSize.Items.Add("按单元格宽度缩放");
			cbxPicSize.Items.Add("自定义大小");
			// Index 1 (cell size) is the default size mode; GetPictureOption casts this index
			// straight to PictureSizeType, so the list order carries meaning.
			cbxPicSize.SelectedIndex = 1;

			cbxExtFormat.Items.Add("GIF");
			cbxExtFormat.Items.Add("JPG");
			cbxExtFormat.Items.Add("JPEG");
			cbxExtFormat.Items.Add("TIF");
			cbxExtFormat.Items.Add("PNG");
			cbxExtFormat.Items.Add("BMP");
			cbxExtFormat.SelectedIndex = 0;

			// Original area sits at index 0 and specified area at index 1; GetOuputRange casts
			// this index to OutputType, so the order must match that enum.
			cbxImport.Items.Add("原区域");
			cbxImport.Items.Add("指定区域");
			cbxImport.SelectedIndex = 0;
		}

		/// <summary>
		/// 添加事件
		/// </summary>
		private void AddEvents()
		{
			txt_custom_width.TextChanged += txt_custom_width_TextChanged;
			txt_custom_height.TextChanged += txt_custom_height_TextChanged;
			txt_distance_border.TextChanged += txt_distance_border_TextChanged;
			btnDir.Click += this.BtnDir_Click;
		}

		private void SetCustomSizeControls(System.Windows.Visibility visibility)
		{
			lbl_custom_height.Visibility = visibility;
			lbl_custom_width.Visibility = visibility;
			txt_custom_width.Visibility = visibility;
			txt_custom_height.Visibility = visibility;
			cbx_cusotm_lock_len_width_radio.Visibility = visibility;
		}

		private void SetTargetRegion(System.Windows.Visibility visibility)
		{
			this.txt_Target.Visibility = visibility;
			this.btnTarget.Visibility = visibility;
			this.imgTarget.Visibility = visibility;
			this.image_tip_2.Visibility = visibility;
			this.lbl_tip.Visibility = visibility;
		}

		/// <summary>
		/// 输入框验证，只允许输入整数
		/// </summary>
		private void txt_distance_border_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Passes the box with a lower and an upper bound, here 0 to 100; the width and height
			// handlers below use 10 up to the cell maxima from KImage.
			KTextBox.ValidationRule(sender, 0, 100);
		}

		/// <summary>
		/// 输入框输入验证
		/// </summary>
		private void txt_custom_width_TextChanged(object sender, TextChangedEventArgs e)
		{
			KTextBox.ValidationRule(sender, 10, KImage.CELL_MAX_WIDTH);
		}

		/// <summary>
		/// 输入框输入验证
		/// </summary>
		private void txt_custom_height_TextChanged(object sender, TextChangedEventArgs e)
		{
			KTextBox.ValidationRule(sender, 10, KImage.CELL_MAX_HEIGHT);
		}

		private void cbxPicSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			int index = cbxPicSize.SelectedIndex;
			// Scale by height (2), scale by width (3) and custom size (4) enable and tick the
			// option to adjust row height and column width. Original size (0) and cell size (1)
			// disable and clear it. For example, choosing 3 ticks the option but keeps the custom
			// boxes hidden.
			if (index == 2 || index == 3 || index == 4)
			{
				cbx_ChangeRowHightColWidth.IsEnabled = true;
				cbx_ChangeRowHightColWidth.IsChecked = true;
			}
			else
			{
				cbx_ChangeRowHightColWidth.IsEnabled = false;
				cbx_ChangeRowHightColWidth.IsChecked = false;
			}
			// 自定义大小
			if (cbxPicSize.SelectedIndex == 4)
			{
				SetCustomSizeControls(System.Windows.Visibility.Visible);
			}
			else
			{
				SetCustomSizeControls(System.Windows.Visibility.Hidden);
			}
		}

		private void cbxImport_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (cbxImport.SelectedIndex == 0)
			{
				SetTargetRegion(System.Windows.Visibility.Hidden);
			}
			else
			{
				SetTargetRegion(System.Windows.Visibility.Visible);
			}
		}

		#region UI操作
		private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
		{
			// Opens the help address from CommonDialogTitle through the shell and marks the
			// navigation handled, so the hyperlink does nothing further.
			System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(MainTab.Dlg.CommonDialogTitle.GetHelpUrl()));
			e.Handled = true;
		}

		private void cbxDir_Checked(object sender, RoutedEventArgs e)
		{
			SetSelectDir(cbxDir.IsChecked.Value);
		}

		private void cbx_pic_extname_Checked(object sender, RoutedEventArgs e)
		{
			SetPicExtName(cbx_pic_extname.IsChecked.Value);
		}

		private void cbx_pic_extname_Unchecked(object sender, RoutedEventArgs e)
		{
			SetPicExtName(cbx_pic_extname.IsChecked.Value);
		}

		private void cbxDir_Unchecked(object sender, RoutedEventArgs e)
		{
			SetSelectDir(cbxDir.IsChecked.Value);
		}
		#endregion
		#region 核心逻辑
		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			ImportPicture4FileNameInfo newValue = new ImportPicture4FileNameInfo()
			{
				SourceRange = m_selectSourceRegion.GetSelectRange(),
			};
			if (newValue.SourceRange == null)
			{
				MessageBoxExt.Show("来自区域 不能为空！", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}
			// A target range is read only in specified-area mode; in original-area mode
			// OutputRange is left unset.
			if (cbxImport.SelectedIndex == 1)
			{
				newValue.OutputRange = m_selectTargetRegion.GetSelectRange();
				if (newValue.OutputRange == null)
				{
					MessageBoxExt.Show("当指定区域时，指定区域 不能为空！", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					return;
				}
				// Only the start cell is wanted, so a multi-cell selection such as A1:B2 (Count 4)
				// is rejected.
				if (newValue.OutputRange.Count > 1)
				{
					MessageBoxExt.Show("当指定区域时，只需要选择单元格区域起始位置！", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					return;
				}
			}

			newValue.IsAddDir = cbxDir.IsChecked.Value;
			newValue.RootDirPath = txtDir.Text;
			newValue.IsAddExtName = cbx_pic_extname.IsChecked.Value;

			// The extension is looked up from the selected combo text whatever the state of the
			// extension checkbox; the combo is set to index 0 on load, so an item is selected.
			newValue.ExtName = s_extDict[cbxExtFormat.SelectedItem.ToString()];

			newValue.PictureOption = this.GetPictureOption();
			newValue.OutputType = this.GetOuputRange();

			ImportPicture4FileNameCoreLogic.Invoke(newValue);
		}

		private OutputType GetOuputRange()
		{
			return (OutputType)cbxImport.SelectedIndex;
		}

		/// <summary>
		/// Custom width, height and border distance are parsed from their boxes on every OK, even
		/// when the size mode is not custom.
		/// </summary>
		private PictureOption GetPictureOption()
		{
			PictureOption option = new PictureOption()
			{
				PictureSize = (PictureSizeType)cbxPicSize.SelectedIndex,
				LockAspectRatio = cbx_cusotm_lock_len_width_radio.IsChecked.Value,
				CustomHeight = Convert.ToInt32(this.txt_custom_height.Text),
				CustomWidth = Convert.ToInt32(this.txt_custom_width.Text),
				IsAdjustRowHightColWidth = cbx_ChangeRowHightColWidth.IsChecked.Value,
				DistanceBroder = Convert.ToInt32(this.txt_distance_border.Text)
			};
			return option;
		}
		#endregion


		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		private void cbx_cusotm_lock_len_width_radio_Checked(object sender, RoutedEventArgs e)
		{
			// With the aspect ratio locked, only the width input stays visible; unchecking shows
			// the height inputs again.
			lbl_custom_height.Visibility = System.Windows.Visibility.Hidden;
			txt_custom_height.Visibility = System.Windows.Visibility.Hidden;
		}

		private void cbx_cusotm_lock_len_width_radio_Unchecked(object sender, RoutedEventArgs e)
		{
			lbl_custom_height.Visibility = System.Windows.Visibility.Visible;
			txt_custom_height.Visibility = System.Windows.Visibility.Visible;
		}
	}
}
