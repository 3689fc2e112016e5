/*
 * Collects the options for splitting a selected worksheet range into row-based pieces, checks
 * them, and hands them to SplitWorksheetImpl together with progress-bar callbacks. When the window
 * loads, InitAll sets up the range selector, tooltips and default control values. It then wires
 * the control events and hides the merge-rows option. Btn_split_Click builds a SplitWorksheetInfo
 * from the range, the header and footer counts, the split options and the save options, and stops
 * with a message at the first invalid input. The two progress callbacks share the currentVal
 * counter, so the max-value callback must run before any update callback.
 */
using kProgressBar = SymeLia.WpfApp.Common.kProgressBar;
using SymeLia.Common;
using SymeLia.Common.Units;
using SymeLia.Common.WPF;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.Common.SplitWorksheet;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SymeLia.WpfApp.FrontEnd.SplitWorkSheet
{
    public class SplitWorkSheetKeyConfig
    {
        public static string LastDir = "SplitWorkSheetKeyConfig_LastDir";
        public SplitWorkSheetKeyConfig()
        {

        }
    }
    /// <summary>
    /// SplitWorksheet4Line.xaml 的交互逻辑
    /// </summary>
    public partial class SplitWorksheet4Line : Window, IKWindowBase
    {
        /// <summary>
        /// Range selector bound to txtTargetRegion, imgImport and btnImport; it is created in
        /// InitSelectRange and read in Btn_split_Click.
        /// </summary>
        private SymeLia.Common.WPF.CustomSelectRegion m_targetSelectRegion;
        /// <summary>
        /// Step counter shared by the progress callbacks: SetProgressBarMaxValue resets it to 0 and
        /// UpdateProgressBar post-increments it.
        /// </summary>
        private int currentVal = 0;
        public SplitWorksheet4Line()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Detaches the same eleven handlers that InitControlEvents attaches.
        /// </summary>
        ~SplitWorksheet4Line()
        {
            //事件解绑
            
            cbx_add_formula.Unchecked -= Cbx_add_formula_Unchecked;
            cbx_add_formula.Checked -= Cbx_add_formula_Checked;
            cbx_split_delete_colnames.Checked -= Cbx_split_delete_colnames_Checked;
            cbx_split_delete_colnames.Unchecked -= Cbx_split_delete_colnames_Unchecked;
            cbx_saveas_sheet_to_workbook.Checked -= Cbx_saveas_sheet_to_workbook_Checked;
            cbx_saveas_sheet_to_workbook.Unchecked -= Cbx_saveas_sheet_to_workbook_Unchecked;
            btnDir.Click -= BtnDir_Click;
            btn_split.Click -= Btn_split_Click;
            btn_cancel.Click -= Btn_cancel_Click;
            txt_add_formula_column.PreviewTextInput -= Txt_add_formula_column_PreviewTextInput;
            txt_delete_colnames.PreviewTextInput -= Txt_delete_colnames_PreviewTextInput;
        }
        /// <summary>
        /// Sets the title first, then loads all control state and wiring through InitAll.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //设置标题
            KWindowBase.SetTitle(this);

            //初始化数据
            InitAll();
        }

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            KWindowBase.NaviagteHowToUse();
            // Marking the event handled keeps the hyperlink from also running its own navigation
            // after the help page is opened.
            e.Handled = true;
        }
       
        #region 初始化
        //初始化全部数据
        public void InitAll()
        {

            // Defaults are written in InitControlsValue before InitControlEvents attaches the
            // Checked/Unchecked handlers, so setting IsChecked there fires none of them;
            // InitControlsValue syncs visibility itself instead.
            InitSelectRange();
            SetToolTip();
            InitControlsValue();

            InitControlEvents();
            InitControlsVisible();
        }

        //初始化窗体控件显示状态
        private void InitControlsVisible()
        {
            //合并为相同的行
            cbx_merge_one_row.Visibility = Visibility.Collapsed;
        }

        public void InitSelectDir4ExcelType()
        {
             
        }
        public void InitSelectDir()
        {
            System.Windows.Forms.FolderBrowserDialog folder = new System.Windows.Forms.FolderBrowserDialog() { Description = "请选择要保存到的工作簿目录" };
            // On cancel, txtDir keeps its previous text.
            if (folder.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            txtDir.Text = folder.SelectedPath.Trim();
        }
        public void InitSelectRange()
        {
            // Must run before any split, because Btn_split_Click reads the selected range through
            // this object.
            m_targetSelectRegion = new CustomSelectRegion(txtTargetRegion, imgImport, btnImport);
            m_targetSelectRegion.InitCurrentSelection4UsedRange();
        }

        public void SetToolTip()
        {
            KWindowBase.SetToolTip(tool_tip_1);
            KWindowBase.SetToolTip(tool_tip_2);
            KWindowBase.SetToolTip(tool_tip_3);
            KWindowBase.SetToolTip(tool_tip_4);
        }
        #endregion

        public void InitControlEvents()
        {
            cbx_add_formula.Unchecked += Cbx_add_formula_Unchecked;
            cbx_add_formula.Checked += Cbx_add_formula_Checked;
            cbx_split_delete_colnames.Checked += Cbx_split_delete_colnames_Checked;
            cbx_split_delete_colnames.Unchecked += Cbx_split_delete_colnames_Unchecked;
            cbx_saveas_sheet_to_workbook.Checked += Cbx_saveas_sheet_to_workbook_Checked;
            cbx_saveas_sheet_to_workbook.Unchecked += Cbx_saveas_sheet_to_workbook_Unchecked;
            btnDir.Click += BtnDir_Click;
            btn_split.Click += Btn_split_Click;
            btn_cancel.Click += Btn_cancel_Click;
            txt_add_formula_column.PreviewTextInput += Txt_add_formula_column_PreviewTextInput;
            txt_delete_colnames.PreviewTextInput += Txt_delete_colnames_PreviewTextInput;
        }

        private void Txt_delete_colnames_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Lets through only letters, ':' and ',' for column lists such as "A:C,E"; typing a
            // digit like "1" is swallowed.
            e.Handled = !IsTextAllowed(e.Text);
        }

        private void Txt_add_formula_column_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !IsTextAllowed(e.Text);
        }

        private bool IsTextAllowed(string text)
        {
            // All returns true for an empty string, so empty input is never blocked.
            return text.All(c => char.IsLetter(c) || c == ':' || c == ',');
        }
        private void Btn_cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void Btn_split_Click(object sender, RoutedEventArgs e)
        {
            //拆分工作簿
            var item = new SymeLia.WpfApp.Common.SplitWorksheet.SplitWorksheetInfo();
            item.TargetRange = m_targetSelectRegion.GetSelectRange();
            // A null range means nothing is selected, so the split stops here.
            if (item.TargetRange == null)
            {
                MessageBoxExt.Show("必须先选中要拆分的区域！");
                return;
            }
            // uint.TryParse rejects negatives and non-numbers, so "-1" or "abc" fail while "0" (no
            // header rows) passes.
            if (!uint.TryParse(txt_table_header.Text, out uint table_header))
            {
                MessageBoxExt.Show("表头必须是大于等于0！");
                return;
            }
            item.TableHeader = table_header;
            if (!uint.TryParse(txt_table_foot.Text, out uint table_foot))
            {
                MessageBoxExt.Show("表尾必须是大于等于0！");
                return;
            }
            item.TableFooter = table_foot;
            //拆分选项
            SplitOption options = GetSplitOption();
            // GetSplitOption has already shown its own message when it returns null.
            if (options == null)
            {
                return;
            }
            // This window always splits by rows, whatever the option builder left.
            options.SplitOrientation = SplitOrientation.Line;
            item.SplitOption = options;
            //拆分结果保存为选项
            SaveAsOption save = GetSaveAsOption();
            if (save == null)
            {
                return;
            }
            item.SaveAsOption = save;

            // The callbacks let the split code first set the bar's maximum and then advance it
            // once per step.
            kProgressBar.InvokeSetProgressBarMaxValue setProgressBarMaxValue = SetProgressBarMaxValue;
            kProgressBar.InvokeUpdateProgressBar updateProgressBar = UpdateProgressBar;
            new SplitWorksheetImpl().Invoke(item, setProgressBarMaxValue, updateProgressBar);
            // Once Invoke returns, the bar is filled even if fewer update calls arrived than the
            // maximum.
            progressBar.Value = progressBar.Maximum;
        }

        private void SetProgressBarMaxValue(uint maxVal)
        {
            // Resetting here makes a second split in the same window start counting from 0 again.
            currentVal = 0;
            progressBar.Minimum = 0;
            progressBar.Maximum = maxVal;
        }

        private void UpdateProgressBar()
        {
            // Post-increment: the first call shows 0, and after N calls Value is N-1, which is why
            // Btn_split_Click sets Maximum at the end.
            progressBar.Value = currentVal++;
        }
        private SaveAsOption GetSaveAsOption()
        {
            SaveAsOption save = new SaveAsOption();

            save.Prefix = txt_prefix.Text.Trim();
            save.Suffix = txt_suffix.Text.Trim();
            // IsChecked is a nullable bool; .Value reads the state that InitControlsValue sets
            // explicitly on each of these boxes.
            save.IsResult2NewWorkbook = cbx_saveas_sheet_to_workbook.IsChecked.Value;
            save.IsPersistWorksheet = cbx_keep_theother_worksheets.IsChecked.Value;
            save.Dir = txtDir.Text.Trim();
            // Index 0 is ".xlsx" because InitControlsValue adds it first; any other index yields
            // ".xls".
            save.WorkbookFormat = cbxExtNames.SelectedIndex == 0 ? ".xlsx" : ".xls";
            // The folder is checked only when results go to new workbooks; otherwise an empty or
            // missing Dir is accepted as is.
            if (save.IsResult2NewWorkbook)
            {
                if (string.IsNullOrEmpty(save.Dir))
                {
                    MessageBoxExt.Show("当选择“所有拆分结果保存到独立的新工作簿”时，路径不能为空！");
                    return null;
                }
                if (!System.IO.Directory.Exists(save.Dir))
                {
                    MessageBoxExt.Show($"{save.Dir}文件夹不存在！");
                    return null;
                }
            }
            return save;
        }

        private SplitOption GetSplitOption()
        {
            SplitOption options = new SplitOption();
            //行数或列数
            if (!uint.TryParse(txt_lines_count.Text, out uint lineCount))
            {
                MessageBoxExt.Show("行数必须是数字！");
                return null;
            }
            // TryParse accepts "0", so zero needs its own check: each piece must hold at least one
            // line.
            if (lineCount == 0)
            {
                MessageBoxExt.Show("行数必须 大于等于 1！");
                return null;
            }
            options.LineOrColumnPerPage = lineCount;
            options.IsIgnoreFormat = cbx_ignore_format.IsChecked.Value;
            options.IsFormulaConvertValue = cbx_formula_convert_value.IsChecked.Value;
            options.IsAddIndexColumn = cbx_add_index_col.IsChecked.Value;
            options.IsMergeOneLine = cbx_merge_one_row.IsChecked.Value;
            options.IsAddFormula2Buttom = cbx_add_formula.IsChecked.Value;
            if (options.IsAddFormula2Buttom)
            {
                // The column list is parsed only when the formula box is checked; otherwise
                // FormulaColumnNames keeps its default.
                options.FormulaColumnNames = KColumns.ParseColumnsNames(txt_add_formula_column.Text.Trim());
            }
            // The formula template is set whether or not the formula box is checked; its {0} slot
            // is left for the split code. Index 0 ("合计") gives Sum and index 1 ("平均数") gives
            // Average, matching the item order in InitControlsValue.
            options.Formula = cbx_Formula.SelectedIndex == 0 ? "=Sum({0})" : "=Average({0})";

            options.IsDeleteColumn = cbx_split_delete_colnames.IsChecked.Value;
            if (options.IsDeleteColumn)
            {
                // As with the formula columns, the delete list is parsed only when its box is
                // checked.
                options.DeleteColumns = KColumns.ParseColumnsNames(txt_delete_colnames.Text.Trim());
            }
            options.IsIgnoreComment = cbx_ignore_comment.IsChecked.Value;
            return options;
        }
        private void BtnDir_Click(object sender, RoutedEventArgs e)
        {
            InitSelectDir();
        }

        private void Cbx_saveas_sheet_to_workbook_Unchecked(object sender, RoutedEventArgs e)
        {
            // Hides the directory, extension and keep-other-sheets controls together, since they
            // apply only to saving into new workbooks.
            txtDir.Visibility = Visibility.Collapsed;
            btnDir.Visibility = Visibility.Collapsed;
            cbxExtNames.Visibility = Visibility.Collapsed;
            cbx_keep_theother_worksheets.Visibility = Visibility.Collapsed;
        }

        private void Cbx_saveas_sheet_to_workbook_Checked(object sender, RoutedEventArgs e)
        {
            // Shows the same four controls that the Unchecked handler hides.
            txtDir.Visibility = Visibility.Visible;
            btnDir.Visibility = Visibility.Visible;
            cbxExtNames.Visibility = Visibility.Visible;
            cbx_keep_theother_worksheets.Visibility = Visibility.Visible;
        }

        private void Cbx_split_delete_colnames_Unchecked(object sender, RoutedEventArgs e)
        {
            txt_delete_colnames.Visibility = Visibility.Collapsed;
        }

        private void Cbx_split_delete_colnames_Checked(object sender, RoutedEventArgs e)
        {
            txt_delete_colnames.Visibility = Visibility.Visible;
        }

        private void Cbx_add_formula_Checked(object sender, RoutedEventArgs e)
        {
            cbx_Formula.Visibility = Visibility.Visible;
        }

        private void Cbx_add_formula_Unchecked(object sender, RoutedEventArgs e)
        {
            cbx_Formula.Visibility = Visibility.Collapsed;
        }

        #region 摄住控件数据
        //绑定控件数据
        public void InitControlsValue()
        {
            //选择的文件扩展名有效
            cbxExtNames.Items.Clear();
            // The add order fixes the index mapping used in GetSaveAsOption.
            cbxExtNames.Items.Add(".xlsx");
            cbxExtNames.Items.Add(".xls");
            cbxExtNames.SelectedIndex = 0;

            //表头
            txt_table_header.Text = 0.ToString();
            //表尾
            txt_table_foot.Text = 0.ToString();
            //公式方法
            cbx_Formula.Items.Clear();
            // The add order fixes the index mapping used in GetSplitOption.
            cbx_Formula.Items.Add("合计");// Sum 函数
            cbx_Formula.Items.Add("平均数");// Average函数
            cbx_Formula.SelectedIndex = 0;
            //忽略文本自动换行，合并单元格和对齐
            cbx_ignore_format.IsChecked = false;
            //将公式装换为值
            cbx_formula_convert_value.IsChecked = true;
            //忽略批注
            cbx_ignore_comment.IsChecked = true;
            //增加自动序号列
            cbx_add_index_col.IsChecked = false;
            //合并为相同的行
            cbx_merge_one_row.IsChecked = false;
            //向下方添加公式
            cbx_add_formula.IsChecked = false;
            //去除指定列
            cbx_split_delete_colnames.IsChecked = false;
            //所有拆分结果保存到独立的新工作簿
            cbx_saveas_sheet_to_workbook.IsChecked = false;
            //工作簿中的其他工作表
            cbx_keep_theother_worksheets.IsChecked = false;
            //更新ui界面
            Cbx_saveas_sheet_to_workbook_Unchecked(null, null);
            // These handlers ignore sender and e, so calling them directly with nulls applies the
            // collapsed layout that matches the unchecked defaults above.
            Cbx_add_formula_Unchecked(null, null);
            Cbx_split_delete_colnames_Unchecked(null, null);
        }
        #endregion

    }
}
