/*
 * Dialog that collects options for generating salary bills, validates them and passes them to
 * KSalaryBillPrinter. When the window loads, InitAll attaches the check box and button handlers
 * and hides the two optional option groups. Toggling either check box shows or hides its group. OK
 * builds a KSalaryBillPrinterModel from the inputs, stops at the first invalid value, then runs
 * the printer while the progress bar replaces the status text.
 */
using System;
using System.CodeDom;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using SymeLia.Common;
using SymeLia.Common.Units;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.Common.KSalaryBill;

namespace SymeLia.WpfApp.FrontEnd.KSalaryBill
{
    /// <summary>
    /// KSalaryBill.xaml 的交互逻辑
    /// </summary>
    public partial class KSalaryBill : Window, IKWindowBase
    {
        public KSalaryBill()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Detaches the same six handlers that InitControlEvents attaches, pairing each removal
        /// with its addition.
        /// </summary>
        ~KSalaryBill()
        {  
            chk_fold_line.Checked -= new System.Windows.RoutedEventHandler(Chk_fold_line_Checked);
            chk_fold_line.Unchecked -= new System.Windows.RoutedEventHandler(Chk_fold_line_Unchecked);
            chk_insert_break_page.Checked -= new System.Windows.RoutedEventHandler(Chk_insert_break_page_Checked);
            chk_insert_break_page.Unchecked -= new System.Windows.RoutedEventHandler(Chk_insert_break_page_Unchecked);
            btnOk.Click -= new System.Windows.RoutedEventHandler(BtnOk_Click);
            btnCancel.Click -= new System.Windows.RoutedEventHandler(BtnCancel_Click);
        }

        /// <summary>
        /// Handlers are attached and initial visibility is set here, once the window has loaded and
        /// its named controls exist.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            InitAll();
        }
        public void InitAll()
        {
            InitControlEvents();
            InitControlsValue();
        }
        /// <summary>
        /// Must run only once per window, since each call adds another copy of every handler and
        /// each toggle or click would then run repeatedly.
        /// </summary>
        public void InitControlEvents()
        {
            chk_fold_line.Checked += new System.Windows.RoutedEventHandler(Chk_fold_line_Checked);
            chk_fold_line.Unchecked += new System.Windows.RoutedEventHandler(Chk_fold_line_Unchecked);
            chk_insert_break_page.Checked += new System.Windows.RoutedEventHandler(Chk_insert_break_page_Checked);
            chk_insert_break_page.Unchecked += new System.Windows.RoutedEventHandler(Chk_insert_break_page_Unchecked);
            btnOk.Click += new System.Windows.RoutedEventHandler(BtnOk_Click);
            btnCancel.Click += new System.Windows.RoutedEventHandler(BtnCancel_Click);
        }
        private void Chk_insert_break_page_Unchecked(object sender, RoutedEventArgs e)
        {
            ShowHideTypo();
        }
        /// <summary>
        /// The page-count panel follows the check box. Hidden, unlike Collapsed, keeps the panel's
        /// layout space, so the dialog does not resize when it toggles.
        /// </summary>
        private void ShowHideTypo()
        {
            if (chk_insert_break_page.IsChecked.Value)
            {
                stp_inert_break_page.Visibility = Visibility.Visible;
            }
            else
            {
                stp_inert_break_page.Visibility = Visibility.Hidden;
            }
        }
        private void Chk_insert_break_page_Checked(object sender, RoutedEventArgs e)
        {
            ShowHideTypo();
        }
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// A null model means validation failed. The user has already seen a message, except when
        /// the column name is rejected, so nothing is generated.
        /// </summary>
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            KSalaryBillPrinterModel oKSalaryBillPrinter = GetKSalaryBillPrinterModel();
            if (oKSalaryBillPrinter == null)
                return;

            try
            {
                txt_state.Visibility = Visibility.Collapsed;
                progressbar.Visibility = Visibility.Visible;
                // Whether generation completes or throws, the finally block makes the status text
                // visible again and collapses the progress bar, so the dialog never stays in its
                // busy state.
                KSalaryBillPrinter.Invoke(oKSalaryBillPrinter);
                txt_state.Text = "生成完成！";
            }
            catch (Exception ex)
            {
                txt_state.Text = "生成失败！";
                MessageBoxExt.Show(ex.Message);
            }
            finally
            {
                txt_state.Visibility = Visibility.Visible;
                progressbar.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Reads the inputs in a fixed order and returns null at the first invalid one, so only
        /// that one is reported. For example, a title-row count of -1 shows one message, and no
        /// later field is read.
        /// </summary>
        private KSalaryBillPrinterModel GetKSalaryBillPrinterModel()
        {
            KSalaryBillPrinterModel oKSalaryBillPrinterModel = new KSalaryBillPrinterModel();
            oKSalaryBillPrinterModel.HeadlineNum = Convert.ToInt32(txt_headline_num.Number);
            if (oKSalaryBillPrinterModel.HeadlineNum < 0)
            {
                MessageBoxExt.Show("标题行数不能小于0");
                return null;
            }
            oKSalaryBillPrinterModel.SpaceNum = Convert.ToInt32(txt_spacing_num.Number);
            if (oKSalaryBillPrinterModel.SpaceNum < 0)
            {
                MessageBoxExt.Show("间距不能小于0");
                return null;
            }
            // Fold-line settings are read and checked only when folding is enabled. Otherwise the
            // model keeps whatever defaults it was constructed with.
            if (chk_fold_line.IsChecked.Value)
            {
                oKSalaryBillPrinterModel.FoldLineStartPos = Convert.ToInt32(txt_fold_line_num.Number);
                if (oKSalaryBillPrinterModel.FoldLineStartPos < 1)
                {
                    MessageBoxExt.Show("自动换行不能小于等于1");
                    return null;
                }
                // A result of -1 means the column text was not accepted. This returns null without
                // showing a message of its own.
                oKSalaryBillPrinterModel.FromColumnFoldLine = KCommFuncBase.ColumnNameToNumber(columnName.Text);
                if (oKSalaryBillPrinterModel.FromColumnFoldLine == -1)
                {
                    return null;
                }
            }
            oKSalaryBillPrinterModel.ShowHideColumn = chk_show_hide_column.IsChecked.Value;
            oKSalaryBillPrinterModel.EndLineIndex = Convert.ToInt32(txt_endline_index.Number); ;
            if (oKSalaryBillPrinterModel.EndLineIndex < 0)
            {
                MessageBoxExt.Show("底部标题行号仅能是大于等于0！");
                return null;
            }
            oKSalaryBillPrinterModel.AddCutLine = chk_add_line.IsChecked.Value;
            // Unchecked gives 0 bills per page, so the check below can only reject a negative
            // count entered while page breaks are enabled.
            if (chk_insert_break_page.IsChecked.Value)
            {
                oKSalaryBillPrinterModel.SalaryBillCountPerPage = Convert.ToInt32(txt_page_count.Number);
            }
            else
            {
                oKSalaryBillPrinterModel.SalaryBillCountPerPage = 0;
            }
            if (oKSalaryBillPrinterModel.SalaryBillCountPerPage < 0)
            {
                MessageBoxExt.Show("每页至少打页0条工资条！");
                return null;
            }
            
            // The printer receives the window's own progress bar, the same one BtnOk_Click shows
            // before invoking it.
            oKSalaryBillPrinterModel.ProgressBar = progressbar;
            return oKSalaryBillPrinterModel;
        }
        private void Chk_fold_line_Checked(object sender, RoutedEventArgs e)
        {
            ShowHidePageWidth();
        }

        /// <summary>
        /// Follows the same pattern as ShowHideTypo, but for the fold-line group, which is driven
        /// by the fold-line check box.
        /// </summary>
        private void ShowHidePageWidth()
        {
            if (chk_fold_line.IsChecked.Value)
            {
                group_fold_line.Visibility = Visibility.Visible;
            }
            else
            {
                group_fold_line.Visibility = Visibility.Hidden;
            }
        }

        private void Chk_fold_line_Unchecked(object sender, RoutedEventArgs e)
        {
            ShowHidePageWidth();
        }

        /// <summary>
        /// Hides both optional groups at start. They appear only when a Checked event from their
        /// check box reaches the handlers attached just before this call.
        /// </summary>
        public void InitControlsValue()
        {
            group_fold_line.Visibility = Visibility.Hidden;
            stp_inert_break_page.Visibility = Visibility.Hidden;
        }
        public void InitSelectDir4ExcelType()
        {
        }


        public void InitSelectRange()
        {
        }

        public void SetToolTip()
        {
        }

        /// <summary>
        /// Opens the usage help and marks the event handled so it stops routing further up the
        /// element tree.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            KWindowBase.NaviagteHowToUse();
            e.Handled = true;
        }
    }
}
