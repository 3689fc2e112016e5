/*
 * Lets the user pick two worksheet ranges and swap their contents, either text only or together
 * with formatting. Ok_Click builds a Swap2RegionModel through GetModel, which validates the input
 * and returns null after showing a message. The swap itself runs through Swap2RegionImpl, and the
 * window closes only when that call reports success.
 */
using SymeLia.Common;
using SymeLia.Common.WPF;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.Common.Cell;
using System;
using System.Windows;
using System.Windows.Navigation;

namespace SymeLia.WpfApp.FrontEnd.Cells
{
    public partial class SwapRange : Window, IKWindowBase
    {
        private SymeLia.Common.WPF.CustomSelectRegion m_sourceSelectRegion;
        private SymeLia.Common.WPF.CustomSelectRegion m_targetSelectRegion;
        public SwapRange()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Finalizer that detaches the button handlers attached in InitControlEvents.
        /// </summary>
        ~SwapRange()
        {
            ok.Click -= Ok_Click;
            cancel.Click -= Cancel_Click;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            KWindowBase.SetTitle(this);
            InitAll();

        }

        public void InitAll()
        {
            InitSelectRange();
            InitControlEvents();
        }
        public void InitControlEvents()
        {
            ok.Click += Ok_Click;
            cancel.Click += Cancel_Click;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {

            Swap2RegionModel swap2Range = GetModel();
            // GetModel has already shown the reason for the failure, so nothing more is reported
            // here.
            if (swap2Range == null)
            {
                return;
            }
            var impl = new Swap2RegionImpl();
            // If Invoke returns false, the window stays open so the user can adjust the ranges.
            if (impl.Invoke(swap2Range))
            {
                MessageBoxExt.Show("交换完成");
                Close();
            }
        }

        /// <summary>
        /// Returns null when either range is missing or the two cell counts differ. Only the totals
        /// are compared, so a 2x3 range and a 3x2 range (6 cells each) pass.
        /// </summary>
        private Swap2RegionModel GetModel()
        {
            Swap2RegionModel swap2RegionModel = new Swap2RegionModel();
            swap2RegionModel.FirstRange = m_sourceSelectRegion.GetSelectRange();
            swap2RegionModel.SecondRange = m_targetSelectRegion.GetSelectRange();
            if (swap2RegionModel.FirstRange == null)
            {
                MessageBoxExt.Show("交换区域1不能为空");
                return null;
            }
            if (swap2RegionModel.SecondRange == null)
            {
                MessageBoxExt.Show("交换区域2不能为空");
                return null;
            }
            if (swap2RegionModel.FirstRange.Cells.Count != swap2RegionModel.SecondRange.Cells.Count) {

                MessageBoxExt.Show("2个需要交换区域的单元格数量不一致！");
                return null;
            }

            // Any state other than the text-only button being checked selects ContainFormat.
            swap2RegionModel.SwapType = rad_onlytext.IsChecked.Value ? SwapType.OnlyText : SwapType.ContainFormat;

            //格式
            swap2RegionModel.SwapOption = new SwapOption();
            // Text-only swaps keep a default SwapOption. Only ContainFormat turns on the All,
            // column-width and row-height flags.
            if (swap2RegionModel.SwapType == SwapType.ContainFormat) {
                swap2RegionModel.SwapOption.All = true;
                swap2RegionModel.SwapOption.ColumnWidth = true;
                swap2RegionModel.SwapOption.RowHeight = true;

            }

                return swap2RegionModel;
        }


        public void InitControlsValue()
        {
        }

        public void InitSelectDir4ExcelType()
        {
        }

        public void InitSelectRange()
        {
            // Both selectors use the same null and false constructor arguments.
            m_sourceSelectRegion = new CustomSelectRegion(txtSoureRegion, imgImport, btnImport, this, null, false);
            m_targetSelectRegion = new CustomSelectRegion(txtTargetRegion, imgImport2, btnImport2, this, null, false);
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            KWindowBase.NaviagteHowToUse();
            e.Handled = true;
        }

        public void SetToolTip()
        {
        }
    }
}
