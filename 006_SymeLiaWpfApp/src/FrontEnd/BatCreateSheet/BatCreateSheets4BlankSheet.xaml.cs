/*
 * Dialog that collects settings for creating blank worksheets in one of two modes. In count mode
 * the user gives a number plus a name prefix and suffix; in region mode, sheet names come from a
 * range picked in Excel. Window_Loaded runs InitAll, which sets the help icon, builds the range
 * selector, wires the handlers and forces count mode. When a range is picked, the selection is
 * checked and its non-empty cells are counted into txt_count. OK turns the inputs into a
 * BatCreateSheetInfo and passes it to BatCreateSheetImpl.Invoke. The window is not closed
 * afterwards.
 */
using LANLAVAN.Language;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using SymeLia.Common.WPF;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.Common.BatCreateSheet;
using log4net;
using Microsoft.Office.Interop.Excel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Navigation;

namespace SymeLia.WpfApp.FrontEnd.BatCreateSheet
{
    /// <summary>
    /// 批量新建空白工作表
    /// </summary>
    public partial class BatCreateSheets4BlankSheet : System.Windows.Window, IKWindowBase
    {
        private SymeLia.Common.WPF.CustomSelectRegion m_targetSelectRegion;
        /// <summary>
        /// This delegate is handed to CustomSelectRegion, which calls back into
        /// txtSelectedRange_RegionChange when the picked range changes.
        /// </summary>
        RegionChange m_RegionChange;
        public BatCreateSheets4BlankSheet()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Unhooks the same handlers that InitControlEvents attached.
        /// </summary>
        ~BatCreateSheets4BlankSheet()
        {
            btn_ok.Click -= Btn_ok_Click;
            btn_cancel.Click -= Btn_cancel_Click;
            tool_tip_4.MouseLeftButtonDown -= Tool_tip_MouseLeftButtonDown;
            rad_count.Checked -= Rad_count_Checked;
            rad_region.Checked -= Rad_region_Checked;
        }

        #region 事件处理
        public void InitAll()
        {
            SetToolTip();

            InitSelectRange();

            InitControlEvents();

            // Called directly with null arguments to put the dialog in count mode at start;
            // neither mode handler reads its arguments.
            Rad_count_Checked(null, null);
        }

        public void InitControlEvents()
        {
            btn_ok.Click += Btn_ok_Click;
            btn_cancel.Click += Btn_cancel_Click;
            tool_tip_4.MouseLeftButtonDown += Tool_tip_MouseLeftButtonDown;
            rad_count.Checked += Rad_count_Checked;
            rad_region.Checked += Rad_region_Checked;
        }

        //区域批量创建
        private void Rad_region_Checked(object sender, RoutedEventArgs e)
        {
            btnImport.IsEnabled = true;
            txt_newblankcount.IsEnabled = false;
            txt_prefix.IsEnabled = false;
            txt_suffix.IsEnabled = false;


            // Each mode handler clears the other radio button, so only one mode stays checked and
            // only that mode's inputs are enabled.
            rad_count.IsChecked = false;
        }

        //数量批量创建
        private void Rad_count_Checked(object sender, RoutedEventArgs e)
        {
            btnImport.IsEnabled = false;
            txt_newblankcount.IsEnabled = true;
            txt_prefix.IsEnabled = true;
            txt_suffix.IsEnabled = true;


            rad_region.IsChecked = false;
        }

        private void Tool_tip_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ShowPopup(sender);
        }

        private void ShowPopup(object sender)
        {
            // The cast holds because this handler is wired only to the tool_tip_4 image.
            var image = (Image)sender;
            // The position is taken relative to this window, so the popup opens at the click point
            // and shows the image's tool-tip text.
            var point = Mouse.GetPosition(this);
            MyPopup.HorizontalOffset = point.X;
            MyPopup.VerticalOffset = point.Y;
            tooltip_content.Text = image.ToolTip.ToString();
            MyPopup.IsOpen = true;
        }

        private void Btn_cancel_Click(object sender, RoutedEventArgs e)
        {
            CloseWindow();
        }

        private void CloseWindow()
        {
            Close();
        }


        private void Btn_ok_Click(object sender, RoutedEventArgs e)
        {
            var batCreateSheetInfo = GetBatCreateSheetInfo();
            // A null result means validation failed or the user declined the size warning, and the
            // dialog stays open for edits.
            if (batCreateSheetInfo == null)
            {
                return;
            }

            BatCreateSheetImpl drawer = new BatCreateSheetImpl();

            drawer.Invoke(batCreateSheetInfo);
        }

        public void InitControlsValue()
        {
            // This dialog does not support this interface member; any call throws.
            throw new NotSupportedException();
        }

        public void InitSelectDir4ExcelType()
        {
            throw new NotSupportedException();
        }

        public void InitSelectRange()
        {
            m_RegionChange = new RegionChange(txtSelectedRange_RegionChange);
            m_targetSelectRegion = new CustomSelectRegion(txtTargetRegion, imgImport, this.btnImport, this, m_RegionChange, false);
        }

        /// <summary>
        /// Runs each time the picked range changes. It shows a message and stops if the selection
        /// has no data in the sheet's used range, is not one continuous block of at least two
        /// cells, or is all blank. Otherwise it writes the number of non-empty cells to txt_count.
        /// </summary>
        private void txtSelectedRange_RegionChange(object sender, EventArgs e)
        {
            //选中的range
            Range selectRange = m_targetSelectRegion.GetSelectRange() as Range;
            if (selectRange == null)
            {
                return;
            };


            //如果选中的区域里含有数据
            Range AreaRange = Connect.ExcelApp.Intersect(selectRange, selectRange.GetWorksheetFromRange().UsedRange);

            // Intersect gives null when the selection lies entirely outside the used range.
            if (AreaRange == null)
            {
                MessageBoxExt.Show("select_region_is_not_data_please_renew_select");

                return;
            }


            //如果选中的区域并不是连续的多个单元格
            if (AreaRange.Areas.Count != 1 || AreaRange.Cells.Count <= 1)
            {
                MessageBoxExt.Show("region_fill_cell_cover_select_no_continuityRegion");
                return;
            }

            if (Connect.ExcelApp.WorksheetFunction.CountA(AreaRange) <= 0)
            {
                MessageBoxExt.Show("select_regions_all_blank_cells_please_try_again");


                return;
            }

            //新建的工作表数量
            int newsheetCount = 0;
            // The cells of the whole selection are counted, not only the used-range part. For
            // example, A1:A5 with A1, A2 and A4 filled gives 3.
            foreach (Range cell in selectRange.Cells)
            {
                if (!string.IsNullOrEmpty(cell.Text))
                {
                    newsheetCount++;
                }
            }
            txt_count.Text = newsheetCount.ToString();
        }

        public void SetToolTip()
        {
            KWindowBase.SetToolTip(tool_tip_4);
        }

        #endregion

        /// <summary>
        /// Builds the request from the checked mode. Region mode needs a picked range and uses its
        /// cell count for the size check. Count mode parses txt_newblankcount as a uint, so "-3",
        /// "", and "2.5" are rejected, while "20" is accepted. In either mode, reaching
        /// Warn_Worksheet_Count asks for confirmation, and answering No returns null.
        /// </summary>
        public BatCreateSheetInfo GetBatCreateSheetInfo()
        {
            BatCreateSheetInfo ret = new BatCreateSheetInfo();

            if (rad_region.IsChecked.Value)
            {
                if (m_targetSelectRegion.GetSelectRange() == null)
                {
                    MessageBoxExt.Show("选中区域不能为空！");
                    return null;
                }

                ret.NameRegion = m_targetSelectRegion.GetSelectRange() as Range;

                ret.NewBlankCount = 0;

                if (ret.NameRegion.Cells.Count >= KConfig.ExcelLimit.Warn_Worksheet_Count)
                {
                    if (MessageBoxExt.Show("新建工作表数量较大，处理将非常耗时，是否继续？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                    {
                        return null;
                    }
                }
            }

            if (rad_count.IsChecked.Value)
            {
                uint blankCount;
                if (!uint.TryParse(txt_newblankcount.Text, out blankCount))
                {
                    MessageBoxExt.Show("指定数量不能为小于0的数！");
                    return null;
                }

                ret.NewBlankCount = blankCount;

                ret.NameRegion = null;

                if (ret.NewBlankCount >= KConfig.ExcelLimit.Warn_Worksheet_Count)
                {
                    if (MessageBoxExt.Show("新建工作表数量较大，处理将非常耗时，是否继续？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                    {
                        return null;
                    }
                }
            }

            ret.CreateType = CreateType.NewBlankSheet;

            // When neither radio button is checked, the option falls back to FromRegionSelect.
            ret.CreateOption = rad_count.IsChecked.Value ? CreateOption.Specify_the_Quantity : CreateOption.FromRegionSelect;

            ret.NewBlankSheetName_Prefix = txt_prefix.Text;
            ret.NewBlankSheetName_Suffix = txt_suffix.Text;

            // NameRegion is taken from the selector here in both modes. In count mode it therefore
            // holds the last picked range, or null, rather than the null set earlier.
            ret.NameRegion = (Range)m_targetSelectRegion.GetSelectRange();
            ret.FillWorksheetName2CellsAddress = this.txt_fill_shetname_address.Text;
            ret.TemplateWorksheet = null;


            return ret;
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            KWindowBase.NaviagteHowToUse();
            e.Handled = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Handlers are attached only from here, so the controls do nothing until the window
            // has loaded.
            InitAll();
        }
    }
}
