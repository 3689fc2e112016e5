/*
 * Collects the settings for creating a batch of worksheets from an existing template sheet in
 * Excel and hands them to BatCreateSheetImpl. Window_Loaded calls InitAll, which sets the tooltip,
 * builds the region selector, wires the control events and applies the count mode's control
 * states. The template sheet picked through the SelectWorksheet dialog is kept in
 * txt_template.Tag. The region selector in m_targetSelectRegion must exist before
 * GetBatCreateSheetInfo or the region-change callback read it. On OK, the settings are checked and
 * gathered into a BatCreateSheetInfo, and nothing runs if that returns null.
 */
namespace SymeLia.WpfApp.FrontEnd.BatCreateSheet
{
    using SymeLia.Common;
    using SymeLia.Common.KExtensions;
    using SymeLia.Common.Units;
    using SymeLia.Common.WPF;
    using SymeLia.WpfApp.Common;
    using SymeLia.WpfApp.Common.BatCreateSheet;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Navigation;
    using Excel = Microsoft.Office.Interop.Excel;

    public partial class BatCreateSheets4Template : Window, IKWindowBase
    {
        /// <summary>
        /// Created in InitSelectRange and read by the region callback and GetBatCreateSheetInfo, so
        /// those need InitAll to have run first.
        /// </summary>
        private SymeLia.Common.WPF.CustomSelectRegion m_targetSelectRegion;
        #region Members
        /// <summary>
        /// Delegate that the region selector invokes when the chosen range changes, routed to
        /// txtSelectedRange_RegionChange.
        /// </summary>
        SymeLia.Common.Units.RegionChange m_RegionChange;
        #endregion

        #region Construct
        public BatCreateSheets4Template()
        {
            this.InitializeComponent();
        }

        ~BatCreateSheets4Template()
        {
            // Detaches the same handlers that InitControlEvents attaches.
            this.btn_ok.Click -= this.Btn_ok_Click;
            this.btn_cancel.Click -= this.Btn_cancel_Click;

            this.btn_template.Click -= this.Btn_template_Click;

            this.tool_tip_4.MouseLeftButtonDown -= this.Tool_tip_MouseLeftButtonDown;

            this.rad_count.Checked -= this.Rad_count_Checked;
            this.rad_region.Checked -= this.Rad_region_Checked;
        }
        #endregion

        #region Properties
        #endregion

        #region Interfaces
        public void InitAll()
        {
            this.SetToolTip();
            this.InitSelectRange();
            this.InitControlEvents();

            // Applies the count mode's enabled and disabled states as the starting layout without
            // setting rad_count.IsChecked itself.
            this.Rad_count_Checked(null, null);
        }


        public void InitControlEvents()
        {
            this.btn_ok.Click += this.Btn_ok_Click;
            this.btn_cancel.Click += this.Btn_cancel_Click;

            this.btn_template.Click += this.Btn_template_Click;

            this.tool_tip_4.MouseLeftButtonDown += this.Tool_tip_MouseLeftButtonDown;

            this.rad_count.Checked += this.Rad_count_Checked;
            this.rad_region.Checked += this.Rad_region_Checked;
        }

        /// <summary>
        /// Region mode names the new sheets from the selected cells, so the count, prefix and
        /// suffix boxes are disabled and the import button is enabled.
        /// </summary>
        private void Rad_region_Checked(object sender, RoutedEventArgs e)
        {
            this.btnImport.IsEnabled = true;
            this.txt_newblankcount.IsEnabled = false;
            this.txt_prefix.IsEnabled = false;
            this.txt_suffix.IsEnabled = false;

            // Unchecks the other option so only one mode stays checked.
            this.rad_count.IsChecked = false;
        }
        /// <summary>
        /// Count mode creates a given number of sheets named with a prefix and suffix, so region
        /// import is disabled.
        /// </summary>
        private void Rad_count_Checked(object sender, RoutedEventArgs e)
        {
            this.btnImport.IsEnabled = false;
            this.txt_newblankcount.IsEnabled = true;
            this.txt_prefix.IsEnabled = true;
            this.txt_suffix.IsEnabled = true;

            this.rad_region.IsChecked = false;
        }

        private void Tool_tip_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.ShowPopup(sender);
        }
        private void ShowPopup(object sender)
        {
            // The cast assumes the handler is attached only to Image controls, as tool_tip_4 is.
            Image eu = (Image)sender;

            // The popup is placed at the mouse position relative to this window and shows the
            // image's tooltip text.
            System.Windows.Point point = Mouse.GetPosition(this);
            this.MyPopup.HorizontalOffset = point.X;
            this.MyPopup.VerticalOffset = point.Y;

            this.tooltip_content.Text = eu.ToolTip.ToString();
            this.MyPopup.IsOpen = true;
        }

        private void Btn_cancel_Click(object sender, RoutedEventArgs e)
        {
            this.CloseWindow();
        }
        private void CloseWindow()
        {
            this.Close();
        }

        private void Btn_template_Click(object sender, RoutedEventArgs e)
        {
            SelectWorksheet psstd = new SelectWorksheet();
            // The sheet is kept only when the dialog returns true and actually yields a worksheet,
            // so cancelling leaves any earlier choice in place.
            if (psstd.ShowDialog() == true && psstd.GetSelectWorksheet() != null)
            {
                Excel.Worksheet ws = psstd.GetSelectWorksheet();

                this.txt_template.Text = ws.Name;
                // Tag holds the worksheet object itself, which GetBatCreateSheetInfo reads back as
                // the template.
                this.txt_template.Tag = ws;
            }
        }

        private void Btn_ok_Click(object sender, RoutedEventArgs e)
        {
            BatCreateSheetInfo inf = this.GetBatCreateSheetInfo();
            // Null means a check failed or the user declined the large-count prompt, and that
            // message has already been shown.
            if (inf == null)
            {
                return;
            }

            BatCreateSheetImpl op = new BatCreateSheetImpl();
            op.Invoke(inf);
        }

        public void InitControlsValue()
        {
        }

        public void InitSelectDir4ExcelType()
        {
        }

        public void InitSelectRange()
        {
            this.m_RegionChange = new SymeLia.Common.Units.RegionChange(this.txtSelectedRange_RegionChange);
            this.m_targetSelectRegion = new CustomSelectRegion(this.txtTargetRegion, this.imgImport, this.btnImport, this, this.m_RegionChange);
        }
        void txtSelectedRange_RegionChange(object sender, EventArgs e)
        {
            Excel.Range range = this.m_targetSelectRegion.GetSelectRange();
            if (range == null) { return; }

            // Trims the selection to the worksheet's used range so whole-column selections only
            // cover cells that hold data.
            Excel.Range range1 = Connect.ExcelApp.Intersect(range, range.GetWorksheetFromRange().UsedRange);
            if (range1 == null)
            {
                MessageBoxExt.Show("select_region_is_not_data_please_renew_select");
                return;
            }

            // Needs one contiguous block of more than one cell; a single cell or a multi-area
            // selection is rejected.
            if (range1.Areas.Count != 1 || range1.Cells.Count <= 1)
            {
                MessageBoxExt.Show("region_fill_cell_cover_select_no_continuityRegion");
                return;
            }
            if (Connect.ExcelApp.WorksheetFunction.CountA(range1) <= 0)
            {
                MessageBoxExt.Show("select_regions_all_blank_cells_please_try_again");
                return;
            }

            // Counts the cells whose displayed text is non-empty, e.g. A1:A5 with three filled
            // cells shows 3 in txt_count.
            int count = 0;
            foreach (Excel.Range item in range.Cells)
            {
                if (!string.IsNullOrEmpty(item.Text))
                {
                    count++;
                }
            }

            this.txt_count.Text = count.ToString();
        }

        public void SetToolTip()
        {
            KWindowBase.SetToolTip(this.tool_tip_4);
        }

        /// <summary>
        /// Returns null after showing a message when a check fails or the user answers No, so
        /// callers must test for null.
        /// </summary>
        public BatCreateSheetInfo GetBatCreateSheetInfo()
        {
            BatCreateSheetInfo inf = new BatCreateSheetInfo();
            if (this.rad_region.IsChecked.Value)
            {
                if (this.m_targetSelectRegion.GetSelectRange() == null)
                {
                    MessageBoxExt.Show("选中区域不能为空！");
                    return null;
                }

                inf.NameRegion = this.m_targetSelectRegion.GetSelectRange();
                inf.NewBlankCount = 0;

                // Asks for confirmation when the number of cells, one sheet per cell, reaches the
                // configured warning limit.
                if (inf.NameRegion.Cells.Count >= KConfig.ExcelLimit.Warn_Worksheet_Count)
                {
                    System.Windows.Forms.DialogResult dr = MessageBoxExt.Show("新建工作表数量较大，处理将非常耗时，是否继续？", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                    if (dr == System.Windows.Forms.DialogResult.No)
                    {
                        return null;
                    }
                }
            }

            if (this.rad_count.IsChecked.Value)
            {
                uint newCount;
                // uint.TryParse rejects empty text, non-numbers and negative values such as "-3";
                // "12" gives 12.
                if (!uint.TryParse(this.txt_newblankcount.Text, out newCount))
                {
                    MessageBoxExt.Show("指定数量不能为小于0的数！");
                    return null;
                }

                inf.NewBlankCount = newCount;
                inf.NameRegion = null;


                // The same Yes/No warning as region mode, compared against the typed count.
                if (inf.NewBlankCount >= KConfig.ExcelLimit.Warn_Worksheet_Count)
                {
                    System.Windows.Forms.DialogResult dr = MessageBoxExt.Show("新建工作表数量较大，处理将非常耗时，是否继续？", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                    if (dr == System.Windows.Forms.DialogResult.No)
                    {
                        return null;
                    }
                }
            }

            inf.CreateType = CreateType.FromExistSheet;
            // Any state other than count mode is stored as FromRegionSelect.
            inf.CreateOption = rad_count.IsChecked.Value ? CreateOption.Specify_the_Quantity : CreateOption.FromRegionSelect;
            inf.NewBlankSheetName_Prefix = this.txt_prefix.Text;
            inf.NewBlankSheetName_Suffix = this.txt_suffix.Text;
            inf.NameRegion = this.m_targetSelectRegion.GetSelectRange();
            inf.FillWorksheetName2CellsAddress = this.txt_fill_shetname_address.Text;
            // Null when no template was picked.
            inf.TemplateWorksheet = txt_template.Tag == null ? null : (Excel.Worksheet)txt_template.Tag;

            return inf;
        }
        #endregion

        #region Events
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Handled is set so the hyperlink does not also navigate by itself.
            KWindowBase.NaviagteHowToUse();

            e.Handled = true;
        }
        #endregion

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs all setup after the window has loaded, when its named controls are available.
            this.InitAll();
        }
    }
}
