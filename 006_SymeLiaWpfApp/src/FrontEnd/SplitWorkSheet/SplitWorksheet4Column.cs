/*
 * Shows a window that collects settings for splitting a selected worksheet region by columns,
 * checks them, and passes them with two progress callbacks to SplitWorksheetImpl. On load, InitAll
 * sets up the region picker, tooltips, default values and visibility, and attaches the event
 * handlers. OnClosed removes those same handlers. The split button builds a SplitWorksheetInfo
 * step by step and stops at the first invalid input with a message. The progress counter
 * currentVal is shared by SetProgressBarMaxValue, which resets it, and UpdateProgressBar, which
 * advances it.
 */
using kProgressBar = SymeLia.WpfApp.Common.kProgressBar;
using SymeLia.Common;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Forms;
using System.IO;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.Common.SplitWorksheet;
using SymeLia.Common.WPF;

namespace SymeLia.WpfApp.FrontEnd.SplitWorkSheet
{
    /// <summary>
    /// 按垂直方向拆分工作表界面
    /// </summary>
    public partial class SplitWorksheet4Column : Window, IKWindowBase
    {       
        /// <summary>
        /// Region picker bound to txtTargetRegion, imgImport and btnImport; it is created in
        /// InitSelectRange and read by Btn_split_Click to get the range to split.
        /// </summary>
        private SymeLia.Common.WPF.CustomSelectRegion m_targetSelectRegion;
        #region 初始化所有变量

        /// <summary>
        /// Next value shown on the progress bar: reset to 0 when the maximum is set, then
        /// post-incremented on each update.
        /// </summary>
        private int currentVal = 0;

        public SplitWorksheet4Column()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Detaching runs when the window closes, on the UI thread that owns these
        /// controls.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Each -= builds a new delegate for the same method on this instance; such delegates
            // compare equal, so the matching handler added in InitControlEvents is removed.
            this.cbx_saveas_sheet_to_workbook.Checked -= new RoutedEventHandler(Cbx_saveas_sheet_to_workbook_Checked);
            this.cbx_saveas_sheet_to_workbook.Unchecked -= new RoutedEventHandler(Cbx_saveas_sheet_to_workbook_Unchecked);
            this.btnDir.Click -= new RoutedEventHandler(BtnDir_Click);

            this.btn_split.Click -= new RoutedEventHandler(Btn_split_Click);
            this.btn_cancel.Click -= new RoutedEventHandler(Btn_cancel_Click);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            KWindowBase.SetTitle(this);
            InitAll();            
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            KWindowBase.NaviagteHowToUse();

            e.Handled = true;
        }
            
        public void InitAll()
        {
            // InitControlsValue runs before InitControlEvents, so the defaults it assigns to the
            // check boxes do not reach the Checked/Unchecked handlers.
            InitSelectRange();
            SetToolTip();
            InitControlsValue();
            InitControlEvents();
            InitControlsVisible();
        }

        private void InitControlsVisible()
        {
        }

        public void InitSelectDir4ExcelType()
        {
                   
        }

        public void InitSelectDir()
        {
            var dialog = new System.Windows.Forms.FolderBrowserDialog
            {
                Description = "请选择要保存到的工作簿目录"
            };

            // Only Cancel leaves txtDir untouched; any other result copies the trimmed chosen path
            // into it.
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            this.txtDir.Text = dialog.SelectedPath.Trim();
        }

        public void InitSelectRange()
        {
            this.m_targetSelectRegion = new CustomSelectRegion(this.txtTargetRegion, this.imgImport, this.btnImport);
            // Pre-fills the target region from the current selection, so the user may split
            // without picking a range first.
            m_targetSelectRegion.InitCurrentSelection4UsedRange();
        }

        public void SetToolTip()
        {
            KWindowBase.SetToolTip(this.tool_tip_1);
            KWindowBase.SetToolTip(this.tool_tip_2);
        }

        public void InitControlEvents()
        {
            this.cbx_saveas_sheet_to_workbook.Checked += new RoutedEventHandler(Cbx_saveas_sheet_to_workbook_Checked);
            this.cbx_saveas_sheet_to_workbook.Unchecked += new RoutedEventHandler(Cbx_saveas_sheet_to_workbook_Unchecked);
            this.btnDir.Click += new RoutedEventHandler(BtnDir_Click);

            this.btn_split.Click += new RoutedEventHandler(Btn_split_Click);
            this.btn_cancel.Click += new RoutedEventHandler(Btn_cancel_Click);
        }

        private void Btn_cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Btn_split_Click(object sender, RoutedEventArgs e)
        {
            var info = new SymeLia.WpfApp.Common.SplitWorksheet.SplitWorksheetInfo();
            info.TargetRange = m_targetSelectRegion.GetSelectRange();
            // A null range means no region was chosen, and nothing is split.
            if (info.TargetRange == null)
            {
                MessageBoxExt.Show("必须先选中要拆分的区域！");
                return;
            }

            uint head = 0;
            // uint.TryParse rejects empty text, letters and negatives such as "-1"; "0" is
            // accepted.
            if (!uint.TryParse(this.txt_table_header.Text, out head))
            {
                MessageBoxExt.Show("表头必须是大于等于0！");
                return;
            }
            info.TableHeader = head;

            uint foot = 0;
            if (!uint.TryParse(this.txt_table_foot.Text, out foot))
            {
                MessageBoxExt.Show("表尾必须是大于等于0！");
                return;
            }
            info.TableFooter = foot;

            // GetSplitOption shows its own message before returning null, so this just stops.
            var splitOp = GetSplitOption();
            if (splitOp == null)
            {
                return;
            }
            // The orientation is fixed to Column here because GetSplitOption does not set it.
            splitOp.SplitOrientation = SplitOrientation.Column;
            info.SplitOption = splitOp;

            var saveAsOp = GetSaveAsOption();
            if (saveAsOp == null)
            {
                return;
            }
            info.SaveAsOption = saveAsOp;

            // These delegates let SplitWorksheetImpl set the bar's maximum and advance it while it
            // runs.
            var invokeProgressBarMaxValue = new kProgressBar.InvokeSetProgressBarMaxValue(this.SetProgressBarMaxValue);
            var invokeUpdateProgressBar = new kProgressBar.InvokeUpdateProgressBar(this.UpdateProgressBar);
            var sws = new SplitWorksheetImpl();
            sws.Invoke(info, invokeProgressBarMaxValue, invokeUpdateProgressBar);
            // After Invoke returns, the bar is forced to full whether or not every update was
            // reported.
            this.progressBar.Value = this.progressBar.Maximum;
        }

        private void SetProgressBarMaxValue(uint maxVal)
        {
            this.currentVal = 0;
            progressBar.Minimum = 0;
            progressBar.Maximum = maxVal;
        }

        private void UpdateProgressBar()
        {
            // Because of the post-increment, with a maximum of 3 the updates show 0, 1 and 2, and
            // the bar only reaches 3 through the assignment after Invoke.
            this.progressBar.Value = this.currentVal++;
        }
             
        private SaveAsOption GetSaveAsOption()
        {
            var op = new SaveAsOption();
            op.Prefix = this.txt_prefix.Text.Trim();
            op.Suffix = this.txt_suffix.Text.Trim();
            // Both check boxes get non-null values in InitControlsValue, which .Value here depends
            // on.
            op.IsResult2NewWorkbook = this.cbx_saveas_sheet_to_workbook.IsChecked.Value;
            op.IsPersistWorksheet = this.cbx_keep_theother_worksheets.IsChecked.Value;
            op.Dir = this.txtDir.Text.Trim();
            // Index 0 gives ".xlsx" and every other index gives ".xls", matching the order the
            // items are added in InitControlsValue.
            op.WorkbookFormat = this.cbxExtNames.SelectedIndex == 0 ? ".xlsx" : ".xls";            

            // The directory is checked only when results go to new workbooks; otherwise an empty
            // or missing directory is allowed.
            if (op.IsResult2NewWorkbook)
            {
                if (string.IsNullOrEmpty(op.Dir))
                {
                    MessageBoxExt.Show("当选择“所有拆分结果保存到独立的新工作簿”时，路径不能为空！");
                    return null;
                }

                // A non-empty path is also rejected if that folder is not found on disk.
                if (!Directory.Exists(op.Dir))
                {
                    MessageBoxExt.Show(string.Format("{0}文件夹不存在！", op.Dir));
                    return null;
                }
            }
          
            return op;
        }

        private SplitOption GetSplitOption()
        {
            var op = new SplitOption();           
            
            uint linePer = 0;
            // Text such as "abc" fails here, while "0" parses and is rejected by the next check.
            if (!uint.TryParse(this.txt_lines_count.Text, out linePer))
            {
                MessageBoxExt.Show("列数必须是数字！");
                return null;
            }
            if (linePer == 0)
            {
                MessageBoxExt.Show("列数必须 大于等于 1！");
                return null;
            }
            // The value is at least 1 from here on; for example, "5" sets five columns per part.
            op.LineOrColumnPerPage = linePer;

            op.IsIgnoreFormat = this.cbx_ignore_format.IsChecked.Value;
            op.IsFormulaConvertValue = this.cbx_formula_convert_value.IsChecked.Value;
            op.IsIgnoreComment = this.cbx_ignore_comment.IsChecked.Value;

            return op;
        }

        private void BtnDir_Click(object sender, RoutedEventArgs e)
        {
            InitSelectDir();
        }

        /// <summary>
        /// 取消保存到新工作簿事件
        /// </summary>
        private void Cbx_saveas_sheet_to_workbook_Unchecked(object sender, RoutedEventArgs e)
        {
            // Hides the folder, extension and keep-other-sheets controls, which apply only when
            // saving to new workbooks.
            this.txtDir.Visibility = Visibility.Hidden;
            this.btnDir.Visibility = Visibility.Hidden;
            this.cbxExtNames.Visibility = Visibility.Hidden;
            this.cbx_keep_theother_worksheets.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// 选中保存到新工作簿事件
        /// </summary>
        private void Cbx_saveas_sheet_to_workbook_Checked(object sender, RoutedEventArgs e)
        {
            // Shows the controls that GetSaveAsOption reads when saving to new workbooks.
            this.txtDir.Visibility = Visibility.Visible;
            this.btnDir.Visibility = Visibility.Visible;
            this.cbxExtNames.Visibility = Visibility.Visible;
            this.cbx_keep_theother_worksheets.Visibility = Visibility.Visible;
        }
      
        private void Cbx_add_formula_Checked(object sender, RoutedEventArgs e)
        {
            
        }

        private void Cbx_add_formula_Unchecked(object sender, RoutedEventArgs e)
        {
            
        }

        public void InitControlsValue()
        {          
            // worksheet
            this.cbxExtNames.Items.Clear();
            this.cbxExtNames.Items.Add(".xlsx");
            this.cbxExtNames.Items.Add(".xls");
            // Makes ".xlsx" the default format.
            this.cbxExtNames.SelectedIndex = 0;
         
            // 表头表尾
            this.txt_table_header.Text = 0.ToString();
            // Zero header and footer rows are the defaults; both fields must still parse as
            // unsigned numbers when splitting.
            this.txt_table_foot.Text = 0.ToString();          

            // 附加选项
            this.cbx_ignore_format.IsChecked = false;
            this.cbx_formula_convert_value.IsChecked = true;
            this.cbx_ignore_comment.IsChecked = true;
           
            // 另存到工作簿
            this.cbx_saveas_sheet_to_workbook.IsChecked = false;
            this.cbx_keep_theother_worksheets.IsChecked = false;
            // Called directly because the Unchecked handler is not attached yet, so the
            // save-to-workbook controls start hidden to match the unchecked box.
            this.Cbx_saveas_sheet_to_workbook_Unchecked(null, null);
            this.Cbx_add_formula_Unchecked(null, null);
        }
        #endregion
    }
}
