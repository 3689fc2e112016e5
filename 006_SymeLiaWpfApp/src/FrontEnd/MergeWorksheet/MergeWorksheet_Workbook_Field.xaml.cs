using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.Common.MergeWorksheet;
using log4net;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace SymeLia.WpfApp.FrontEnd.MergeWorksheet
{
    /// <summary>
    /// MergeWorksheet_Workbook_Field.xaml 的交互逻辑
    /// </summary>
    public partial class MergeWorksheet_Field_Workbook : System.Windows.Window
    {
        #region 变量

        /// <summary>
        /// The s_log.
        /// </summary>
        private static readonly ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Holds the model built by the last OK click; it is replaced on every click and never read
        /// by other members of this class.
        /// </summary>
        private MergeSheet4Workbook m_model;
        #endregion

        #region 构造

        public MergeWorksheet_Field_Workbook()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Finalizer: it runs on the finalizer thread, not the UI thread, and only after the window
        /// is no longer reachable, so these unsubscriptions cannot keep handlers from firing while
        /// the window is open.
        /// </summary>
        ~MergeWorksheet_Field_Workbook()
        {
            cmdAdd.Click -= CmdAdd_Click;
            cmdRemove.Click -= CmdRemove_Click;
            cmdAddAll.Click -= CmdAddAll_Click;
            cmdRemoveAll.Click -= CmdRemoveAll_Click;
            cmdUp.Click -= CmdUp_Click;
            cmdDown.Click -= CmdDown_Click;
            cmdOk.Click -= CmdOk_Click;
            cmdCancel.Click -= CmdCancel_Click;
            lstChoiceWorksheets.MouseDoubleClick -= LstChoiceWorksheets_MouseDoubleClick;
            lstMergeWorksheets.MouseDoubleClick -= LstMergeWorksheets_MouseDoubleClick;
            tool_tip_1.MouseLeftButtonDown -= Tool_tip_MouseLeftButtonDown;
            tool_tip_2.MouseLeftButtonDown -= Tool_tip_MouseLeftButtonDown;
        }

        #endregion

        #region 事件处理

        /// <summary>
        /// Handles the Loaded event of the window control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            KWindowBase.SetTitle(this);
            this.InitAll();
        }

        /// <summary>
        /// Inits all.
        /// </summary>
        public void InitAll()
        {
            this.InitControlsValue();
            this.InitControlEvents();
            this.SetToolTip();
        }

        #endregion

        #region 控件事件

        /// <summary>
        /// Inits the setting events.
        /// </summary>
        public void InitControlEvents()
        {
            cmdAdd.Click += CmdAdd_Click;
            cmdRemove.Click += CmdRemove_Click;
            cmdAddAll.Click += CmdAddAll_Click;
            cmdRemoveAll.Click += CmdRemoveAll_Click;
            cmdUp.Click += CmdUp_Click;
            cmdDown.Click += CmdDown_Click;
            cmdOk.Click += CmdOk_Click;
            cmdCancel.Click += CmdCancel_Click;
            lstChoiceWorksheets.MouseDoubleClick += LstChoiceWorksheets_MouseDoubleClick;
            lstMergeWorksheets.MouseDoubleClick += LstMergeWorksheets_MouseDoubleClick;
            tool_tip_1.MouseLeftButtonDown += Tool_tip_MouseLeftButtonDown;
            tool_tip_2.MouseLeftButtonDown += Tool_tip_MouseLeftButtonDown;
        }
        /// <summary>
        /// Handles the MouseLeftButtonDown event of the Tool_tip control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void Tool_tip_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ShowPopup(sender);
        }
        /// <summary>
        /// Shows the popup.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void ShowPopup(object sender)
        {
            // Only the help images are wired to this handler, so the cast to Image holds for every
            // subscribed sender.
            var image = (Image)sender;
            var position = Mouse.GetPosition(this);
            MyPopup.HorizontalOffset = position.X;
            MyPopup.VerticalOffset = position.Y;
            // The popup shows the image's ToolTip text at the mouse position, so clicking the icon
            // also shows the help text.
            tooltip_content.Text = image.ToolTip.ToString();
            MyPopup.IsOpen = true;
        }
        /// <summary>
        /// Handles the MouseDoubleClick event of the LstMergeWorksheets control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void LstMergeWorksheets_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking an item in the merge list moves the selected items back to the
            // choice list, the same as the remove button.
            CmdRemove_Click(null, null);
        }
        /// <summary>
        /// Handles the MouseDoubleClick event of the LstChoiceWorksheets control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void LstChoiceWorksheets_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking an item in the choice list moves the selected items to the merge
            // list, the same as the add button.
            CmdAdd_Click(null, null);
        }
        /// <summary>
        /// Handles the Click event of the cmd_cancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CmdCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Handles the Click event of the cmd_ok control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CmdOk_Click(object sender, RoutedEventArgs e)
        {
            // Returns null when a row count is invalid; a message has already been shown,
            // so OK does nothing more.
            m_model = GetCurrentDataModel();
            if (m_model == null)
            {
                return;
            }
            // With no sheets in the merge list there is nothing to merge, so no Excel state is
            // changed and the progress bar stays hidden.
            if (m_model.MergeWorksheetInfos.Count <= 0)
            {
                return;
            }

            try
            {
                // Every path past this point reaches the finally block, so the Excel state set
                // here is always restored, even when the merge throws.
                KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false);

                // One progress step per selected sheet; for example, 4 sheets in the merge list
                // give a maximum of 4.
                this.progressbar.Maximum = this.m_model.MergeWorksheetInfos.Count;
                this.txt_state.Visibility = Visibility.Hidden;
                this.progressbar.Visibility = Visibility.Visible;
                var merge = new MergeWorkbookImpl();
                // Sheets are merged in the order they appear in the merge list, which is why the
                // up and down buttons exist.
                merge.Invoke4Workbook(Connect.ActiveWorkBook, m_model, this.progressbar, false, merge.SetBodyContent4WorkbookField, MergeSheetType.Workbook_Field);
                progressbar.Visibility = Visibility.Collapsed;
                this.txt_state.Visibility = Visibility.Visible;
                this.txt_state.Text = "合并完成！";
            }
            catch (Exception ex)
            {
                // A failed merge is logged, the progress bar is hidden and the user is told.
                s_log.Error(ex);
                progressbar.Visibility = Visibility.Collapsed;
                this.txt_state.Visibility = Visibility.Visible;
                this.txt_state.Text = "合并失败！";
                MessageBoxExt.Show("合并失败：" + ex.Message);
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd(true, true, true);
            }
        }

        /// <summary>
        /// Builds the merge settings from the dialog; returns null when a row count is
        /// invalid.
        /// </summary>
        private MergeSheet4Workbook GetCurrentDataModel()
        {
            var model = new MergeSheet4Workbook();
            foreach (MergeWorksheetInfo item in this.lstMergeWorksheets.Items)
            {
                model.MergeWorksheetInfos.Add(item);
            }
            // Non-numeric, empty or out-of-range text is reported to the user instead of parsed.
            int ignoreHeadeLine;
            // The start-row count includes the header row, so it must be at least 1.
            if (!int.TryParse(this.txtIgnoreStartingRows.Text, out ignoreHeadeLine) || ignoreHeadeLine < 1)
            {
                MessageBoxExt.Show("忽略起始行数不能小于1");
                return null;
            }
            model.MergeWorksheetOption.IgnoreHeadeLine = ignoreHeadeLine;
            // The end-row count has no lower-bound check; a negative value is passed on as
            // entered.
            int ignoreFooterLine;
            if (!int.TryParse(this.txtIgnoreEndRows.Text, out ignoreFooterLine))
            {
                MessageBoxExt.Show("忽略结尾行数无效");
                return null;
            }
            model.MergeWorksheetOption.IgnoreFooterLine = ignoreFooterLine;
            model.MergeWorksheetOption.FormulaConvertValue = chkFormulaTransformationValue.IsChecked.Value;
            model.MergeWorksheetOption.IgnoreFormat = chkIgnoreFormat.IsChecked.Value;
            model.MergeWorksheetOption.IgnoreRowHeightColumnWidth = chkIgnoreRowHeightColumnWidth.IsChecked.Value;
            model.MergeWorksheetOption.IgnoreHandworkHideLine = chkIgnoreHiddenRow.IsChecked.Value;
            model.MergeWorksheetOption.IsAddDataSourceColumn = chkAddSource.IsChecked.Value;
            model.MergeWorksheetOption.IgnoreHideWorksheet = chkIgnoreHiddenSheet.IsChecked.Value;

            model.MergeWorksheetOption.FirstColumnHasBlankCell = chxHasBlankLine.IsChecked.Value;
            
            return model;
        }

        /// <summary>
        /// Handles the Click event of the cmd_down control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CmdDown_Click(object sender, RoutedEventArgs e)
        {
            // Moving down needs a selection that is not already the last item.
            if (lstMergeWorksheets.SelectedIndex > -1 && lstMergeWorksheets.SelectedIndex < lstMergeWorksheets.Items.Count - 1)
            {
                int idx = lstMergeWorksheets.SelectedIndex;
                object o = lstMergeWorksheets.SelectedItem;
                // Swapping the two slots in place keeps every other item's position; for example,
                // selecting index 2 of 5 swaps items 2 and 3 and leaves index 3 selected.
                lstMergeWorksheets.Items[idx] = lstMergeWorksheets.Items[idx + 1];
                lstMergeWorksheets.Items[idx + 1] = o;
                lstMergeWorksheets.SelectedIndex = idx + 1;
            }
        }
        /// <summary>
      /// Handles the Click event of the cmd_up control.
      /// </summary>
      /// <param name="sender">The source of the event.</param>
      /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CmdUp_Click(object sender, RoutedEventArgs e)
        {
            // Returns with no selection (-1) or when the first item is selected (0), since there
            // is nothing above it.
            if (lstMergeWorksheets.SelectedIndex <= 0)
                return;
            int idx = lstMergeWorksheets.SelectedIndex;
            object o = lstMergeWorksheets.SelectedItem;
            lstMergeWorksheets.Items[idx] = lstMergeWorksheets.Items[idx - 1];
            lstMergeWorksheets.Items[idx - 1] = o;
            lstMergeWorksheets.SelectedIndex = idx - 1;
        }
        /// <summary>
      /// Handles the Click event of the cmd_remove_all control.
      /// </summary>
      /// <param name="sender">The source of the event.</param>
      /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CmdRemoveAll_Click(object sender, RoutedEventArgs e)
        {
            if (lstMergeWorksheets.Items.Count <= 0)
                return;
            // Items are copied before Clear; removing them inside this loop would change the
            // collection being enumerated.
            foreach (var item in lstMergeWorksheets.Items)
            {
                lstChoiceWorksheets.Items.Add(item);
            }
            lstMergeWorksheets.Items.Clear();
        }
        /// <summary>
      /// Handles the Click event of the cmd_add_all control.
      /// </summary>
      /// <param name="sender">The source of the event.</param>
      /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CmdAddAll_Click(object sender, RoutedEventArgs e)
        {
            if (lstChoiceWorksheets.Items.Count <= 0)
            {
                return;
            }
            foreach (var item in lstChoiceWorksheets.Items)
            {
                lstMergeWorksheets.Items.Add(item);
            }
            lstChoiceWorksheets.Items.Clear();
        }
        /// <summary>
        /// Handles the Click event of the cmd_remove control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CmdRemove_Click(object sender, RoutedEventArgs e)
        {
            // SelectedItems is copied into a list first because removing items from the list box
            // changes SelectedItems during enumeration.
            var list = new List<MergeWorksheetInfo>();
            foreach (MergeWorksheetInfo item in lstMergeWorksheets.SelectedItems)
            {
                list.Add(item);
            }
            foreach (var item in list)
            {
                lstMergeWorksheets.Items.Remove(item);
            }
            // Removed sheets are appended at the end of the choice list, so their original
            // workbook order is not restored.
            foreach (var item in list)
            {
                lstChoiceWorksheets.Items.Add(item);
            }
        }
        /// <summary>
        /// Handles the Click event of the cmd_add control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CmdAdd_Click(object sender, RoutedEventArgs e)
        {
            var list = new List<MergeWorksheetInfo>();

            // Adding to the other list box here is allowed because only
            // lstChoiceWorksheets.SelectedItems is enumerated. Removal waits until after the loop,
            // because removing from this list box would change its SelectedItems.
            foreach (MergeWorksheetInfo item in lstChoiceWorksheets.SelectedItems)
            {
                list.Add(item);
                lstMergeWorksheets.Items.Add(item);
            }
            foreach (var item in list)
            {
                lstChoiceWorksheets.Items.Remove(item);
            }
        }
        #endregion

        /// <summary>
      /// Inits the controls value.
      /// </summary>
        public void InitControlsValue()
        {
            // Both lists are cleared first so that calling this again does not duplicate sheets.
            this.lstChoiceWorksheets.Items.Clear();
            this.lstMergeWorksheets.Items.Clear();
            // All worksheets are listed, including hidden ones; hidden sheets are dropped only
            // through the ignore-hidden-sheet option.
            foreach (Worksheet item in Connect.ActiveWorkBook.Worksheets)
            {
                var worksheetInfo = new MergeWorksheetInfo();
                worksheetInfo.WorksheetName = item.Name;
                this.lstChoiceWorksheets.Items.Add(worksheetInfo);
            }
        }

        /// <summary>
        /// Sets the tool tip.
        /// </summary>
        public void SetToolTip()
        {
            KWindowBase.SetToolTip(this.tool_tip_1);
            KWindowBase.SetToolTip(this.tool_tip_2);
        }
        //nav to help
        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            KWindowBase.NaviagteHowToUse();
            // Marking the event handled stops the hyperlink from navigating to its placeholder
            // URI.
            e.Handled = true;
        }
    }
}
