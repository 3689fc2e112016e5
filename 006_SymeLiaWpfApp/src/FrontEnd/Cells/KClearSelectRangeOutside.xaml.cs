/*
 * Dialog that clears worksheet content outside a range the user picks, then selects that range's
 * first cell. On Loaded it sets the title and builds a CustomSelectRegion around the source text
 * box and import controls. It then wires the OK and Cancel buttons and, when an Excel application
 * is connected, fills the selector with the current selection. OK reads the range back from the
 * selector, and a null range leaves the window open.
 */
using SymeLia.Common;
using SymeLia.Common.Units;
using SymeLia.Common.WPF;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.Common.KWorksheetRange;
using System.Windows;

namespace SymeLia.WpfApp.FrontEnd.Cells
{
    /// <summary>
    /// KClearSelectRangeOutside.xaml 的交互逻辑
    /// </summary>
    public partial class KClearSelectRangeOutside : Window, IKWindowBase
    {
        /// <summary>
        /// Created in InitSelectRange; Ok_Click dereferences it, so InitAll must have run before OK
        /// is clicked.
        /// </summary>
        private SymeLia.Common.WPF.CustomSelectRegion m_sourceSelectRegion;
        public KClearSelectRangeOutside()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            KWindowBase.SetTitle(this);
            InitAll();
        }

        ~KClearSelectRangeOutside()
        {
            ok.Click -= Ok_Click;
            cancel.Click -= Cancel_Click;
        }

        #region IKWindowBase 成员

        public void InitAll()
        {
            InitSelectRange();
            // Wired after the selector is built, so a click can never reach Ok_Click while the
            // selector field is still null.
            InitControlEvents();//注册事件
            if (Connect.ExcelApp != null)
            {
                m_sourceSelectRegion.InitCurrentSelection();
            }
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

        /// <summary>
        /// 点击确定
        /// </summary>
        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            var range = m_sourceSelectRegion.GetSelectRange();//选中的区域
            // Nothing usable was selected: return without clearing and keep the dialog open so the
            // user can pick again.
            if (range == null)
            {
                return;
            }

            //清除选中区域以外的内容
            KWorksheetRange.ClearSelectRangeOutside(range);
            // Cells[1, 1] is relative to the range, so for C3:E5 this selects C3.
            range.Cells[1, 1].Select();//选中区域首个单元格
            Close();
        }

        public void InitControlsValue()
        {
        }

        public void InitSelectDir4ExcelType()
        {
        }

        public void InitSelectRange()
        {
            m_sourceSelectRegion = new CustomSelectRegion(txtSoureRegion, imgImport, btnImport, this);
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
            e.Handled = true;
        }
        #endregion




    }
}
