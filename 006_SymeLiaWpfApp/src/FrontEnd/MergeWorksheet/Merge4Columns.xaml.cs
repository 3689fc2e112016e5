/*
 * Lets the user pick worksheets of the active Excel workbook, order them and set options, then
 * merges them through MergeWorkbookImpl using its column-position body callback. Window_Loaded
 * sets the title and calls InitAll, which fills the choice list with one MergeWorksheetInfo per
 * sheet and only then wires the button, list and tooltip handlers. The two list boxes are the
 * shared state: the add, remove and move-all handlers move the same MergeWorksheetInfo objects
 * between them, so an item is in one list at a time. The merge list's order, changed by up/down or
 * the sort buttons, is the order the data model receives.
 */
using SymeLia.Common.KExtensions;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;

using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.Common.MergeWorksheet;

using Connect = SymeLia.Common.Connect;

namespace SymeLia.WpfApp.FrontEnd.MergeWorksheet
{
    /// <summary>
    /// Merge4Columns.xaml 的交互逻辑
    /// </summary>
    public partial class Merge4Columns : Window, IKWindowBase
    {
        /// <summary>
        /// One logger for the class, named after the declaring type found by reflection.
        /// </summary>
        private static readonly log4net.ILog s_log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public Merge4Columns() => this.InitializeComponent();
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SymeLia.WpfApp.Common.KWindowBase.SetTitle(this);
            this.InitAll();
        }

        /// <summary>
        /// Detaches each handler that InitControlEvents attaches, naming the same controls and
        /// methods.
        /// </summary>
        ~Merge4Columns()
        {
            this.cmdAdd.Click -= new RoutedEventHandler(this.CmdAdd_Click);
            this.cmdRemove.Click -= new RoutedEventHandler(this.CmdRemove_Click);
            this.cmdAddAll.Click -= new RoutedEventHandler(this.CmdAddAll_Click);
            this.cmdRemoveAll.Click -= new RoutedEventHandler(this.CmdRemoveAll_Click);
            this.cmdUp.Click -= new RoutedEventHandler(this.CmdUp_Click);
            this.cmdDown.Click -= new RoutedEventHandler(this.CmdDown_Click);
            this.cmdOk.Click -= new RoutedEventHandler(this.CmdOk_Click);
            this.cmdCancel.Click -= new RoutedEventHandler(this.CmdCancel_Click);
            this.lstChoiceWorksheets.MouseDoubleClick -= new MouseButtonEventHandler(this.LstChoiceWorksheets_MouseDoubleClick);
            this.lstMergeWorksheets.MouseDoubleClick -= new MouseButtonEventHandler(this.LstMergeWorksheets_MouseDoubleClick);
            this.tool_tip_2.MouseLeftButtonDown -= new MouseButtonEventHandler(this.Tool_tip_MouseLeftButtonDown);
            this.tool_tip_3.MouseLeftButtonDown -= new MouseButtonEventHandler(this.Tool_tip_MouseLeftButtonDown);
            this.ascending_order.Click -= new RoutedEventHandler(this.Ascending_order_Click);
            this.descending_order.Click -= new RoutedEventHandler(this.Descending_order_Click);
        }

        /// <summary>
        /// Fills the lists before wiring events, so no handler fires while InitControlsValue clears
        /// and loads the choice list.
        /// </summary>
        public void InitAll()
        {
            this.InitControlsValue();
            this.InitControlEvents();
            this.SetToolTip();
        }


        public void InitControlEvents()
        {
            this.cmdAdd.Click += new RoutedEventHandler(this.CmdAdd_Click);
            this.cmdRemove.Click += new RoutedEventHandler(this.CmdRemove_Click);
            this.cmdAddAll.Click += new RoutedEventHandler(this.CmdAddAll_Click);
            this.cmdRemoveAll.Click += new RoutedEventHandler(this.CmdRemoveAll_Click);
            this.cmdUp.Click += new RoutedEventHandler(this.CmdUp_Click);
            this.cmdDown.Click += new RoutedEventHandler(this.CmdDown_Click);
            this.cmdOk.Click += new RoutedEventHandler(this.CmdOk_Click);
            this.cmdCancel.Click += new RoutedEventHandler(this.CmdCancel_Click);
            this.lstChoiceWorksheets.MouseDoubleClick += new MouseButtonEventHandler(this.LstChoiceWorksheets_MouseDoubleClick);
            this.lstMergeWorksheets.MouseDoubleClick += new MouseButtonEventHandler(this.LstMergeWorksheets_MouseDoubleClick);
            this.tool_tip_2.MouseLeftButtonDown += new MouseButtonEventHandler(this.Tool_tip_MouseLeftButtonDown);
            this.tool_tip_3.MouseLeftButtonDown += new MouseButtonEventHandler(this.Tool_tip_MouseLeftButtonDown);
            this.ascending_order.Click += new RoutedEventHandler(this.Ascending_order_Click);
            this.descending_order.Click += new RoutedEventHandler(this.Descending_order_Click);
        }

        private void Descending_order_Click(object sender, RoutedEventArgs e) => this.SortListBoxItems(this.lstMergeWorksheets, false);

        private void Ascending_order_Click(object sender, RoutedEventArgs e) => this.SortListBoxItems(this.lstMergeWorksheets, true);

        /// <summary>
        /// Rebuilds the list box from a sorted copy, because ListBox.Items has no sort method that
        /// reorders the items in place. Descending sort swaps the compare operands: with "B", "A"
        /// and "C", ascending gives A, B, C and descending gives C, B, A. CompareTo is
        /// culture-aware, and List.Sort is unstable, so sheets with equal names may change places.
        /// </summary>
        private void SortListBoxItems(ListBox listBox, bool ascending)
        {
            List<MergeWorksheetInfo> list = Enumerable.ToList<MergeWorksheetInfo>((IEnumerable<MergeWorksheetInfo>)listBox.Items.Cast<MergeWorksheetInfo>());
            if (ascending)
                list.Sort((Comparison<MergeWorksheetInfo>)((x, y) => x.WorksheetName.CompareTo(y.WorksheetName)));
            else
                list.Sort((Comparison<MergeWorksheetInfo>)((x, y) => y.WorksheetName.CompareTo(x.WorksheetName)));
            // Clearing drops the current selection along with the items.
            listBox.Items.Clear();
            foreach (MergeWorksheetInfo mergeWorksheetInfo in list)
                listBox.Items.Add((object)mergeWorksheetInfo);
        }

        private void Tool_tip_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => this.ShowPopup(sender);

        /// <summary>
        /// The sender must be an Image, since only tool_tip_2 and tool_tip_3 raise this handler.
        /// The popup opens at the mouse position measured against this window and shows that
        /// image's tooltip text.
        /// </summary>
        private void ShowPopup(object sender)
        {
            Image image = (Image)sender;
            Point position = Mouse.GetPosition((IInputElement)this);
            this.MyPopup.HorizontalOffset = position.X;
            this.MyPopup.VerticalOffset = position.Y;
            this.tooltip_content.Text = image.ToolTip.ToString();
            this.MyPopup.IsOpen = true;
        }

        /// <summary>
        /// Double-click reuses the remove and add button logic; those handlers never read their
        /// sender or event args, so passing null is harmless.
        /// </summary>
        private void LstMergeWorksheets_MouseDoubleClick(object sender, MouseButtonEventArgs e) => this.CmdRemove_Click((object)null, (RoutedEventArgs)null);

        private void LstChoiceWorksheets_MouseDoubleClick(object sender, MouseButtonEventArgs e) => this.CmdAdd_Click((object)null, (RoutedEventArgs)null);

        private void CmdCancel_Click(object sender, RoutedEventArgs e) => this.Close();

        /// <summary>
        /// A non-numeric or empty option box ends the click after logging the error and showing its
        /// message. An empty merge list returns before any Excel setup, so the start/end pair below
        /// runs only when there is work to do.
        /// </summary>
        private void CmdOk_Click(object sender, RoutedEventArgs e)
        {
            MergeSheet4Workbook mergeSheet4Workbook;
            try
            {
                mergeSheet4Workbook = this.GetCurrentDataModel();
            }
            catch (FormatException ex)
            {
                Merge4Columns.s_log.Error((object)ex);
                MessageBoxExt.Show(ex.Message);
                return;
            }
            if (mergeSheet4Workbook == null)
                return;
            if (mergeSheet4Workbook.MergeWorksheetInfos.Count <= 0)
                return;
            try
            {
                // Paired with RunExcelApiActionsEnd in the finally block, so the end call runs
                // whether the merge finishes or throws.
                KApplication.RunExcelApiActionsStart(Microsoft.Office.Interop.Excel.XlEnableCancelKey.xlErrorHandler, false, false, false, (Microsoft.Office.Interop.Excel.Application)null);
                // The bar's maximum is the number of sheets to merge; with 4 sheets, a value of 4
                // fills it.
                this.progressbar.Maximum = (double)mergeSheet4Workbook.MergeWorksheetInfos.Count;
                this.txt_state.Visibility = Visibility.Hidden;
                this.progressbar.Visibility = Visibility.Visible;
                MergeWorkbookImpl mergeWorkbookImpl = new MergeWorkbookImpl();
                // The column layout comes from the delegate
                // SetBodyContent4WorkbookPosition4Columns together with
                // MergeSheetType.Workbook_Position. The new-workbook flag is passed again as its
                // own argument, although the model already holds it.
                mergeWorkbookImpl.Invoke4Workbook(Connect.ActiveWorkBook, mergeSheet4Workbook, this.progressbar, mergeSheet4Workbook.MergeWorksheetOption.Merge2NewWorkbook, new SetBodyContent4Workbook(mergeWorkbookImpl.SetBodyContent4WorkbookPosition4Columns), MergeSheetType.Workbook_Position);
                this.progressbar.Visibility = Visibility.Collapsed;
                this.txt_state.Visibility = Visibility.Visible;
                // This status text is set just before the window closes, so the user sees it only
                // briefly, if at all.
                this.txt_state.Text = "合并完成！";
                this.Close();
            }
            catch (Exception ex)
            {
                // Exceptions from the merge are only logged; no message box is shown, and the
                // window stays open because Close is skipped.
                Merge4Columns.s_log.Error((object)ex);
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd(true, true, true, (Microsoft.Office.Interop.Excel.Application)null);
            }
        }

        /// <summary>
        /// The option text boxes go through Convert.ToInt32, so non-numeric text throws
        /// FormatException. Empty text also throws, since an empty string is not null. CmdOk_Click
        /// catches, logs and shows that exception, and no merge starts. Items are
        /// taken in their displayed order, which sets the left-to-right merge order.
        /// </summary>
        private MergeSheet4Workbook GetCurrentDataModel()
        {
            MergeSheet4Workbook mergeSheet4Workbook = new MergeSheet4Workbook()
            {
                MergeSheet4WorkbookType = MergeSheet4WorkbookType.Columns
            };
            foreach (object obj in (IEnumerable)this.lstMergeWorksheets.Items)
                mergeSheet4Workbook.MergeWorksheetInfos.Add((MergeWorksheetInfo)obj);
            MergeWorksheetOption mergeWorksheetOption = mergeSheet4Workbook.MergeWorksheetOption;
            // The "ignore starting rows" box fills StartHeadeLine, and the "ignore end rows" box
            // fills EndFooterLine.
            mergeWorksheetOption.StartHeadeLine = Convert.ToInt32(this.txtIgnoreStartingRows.Text);
            mergeWorksheetOption.StartColumnIndex = Convert.ToInt32(this.txtIgnoreStartingColumns.Text);
            mergeWorksheetOption.EndFooterLine = Convert.ToInt32(this.txtIgnoreEndRows.Text);
            mergeWorksheetOption.FormulaConvertValue = this.chkFormulaTransformationValue.IsChecked.Value;
            mergeWorksheetOption.KeepLinker = this.chkKeepLink.IsChecked.Value;
            mergeWorksheetOption.IgnoreFormat = this.chkIgnoreFormat.IsChecked.Value;
            mergeWorksheetOption.IgnoreRowHeightColumnWidth = this.chkIgnoreRowHeightColumnWidth.IsChecked.Value;
            mergeWorksheetOption.IgnoreHideColumn = this.chkIgnoreHiddenColumn.IsChecked.Value;
            mergeWorksheetOption.IgnoreHideWorksheet = this.chkIgnoreHiddenSheet.IsChecked.Value;
            mergeWorksheetOption.IsAddDataSourceColumn = this.chkAddSource.IsChecked.Value;
            mergeWorksheetOption.Merge2NewWorkbook = this.chxMergeData2NewWorkbok.IsChecked.Value;
            return mergeSheet4Workbook;
        }

        private void CmdDown_Click(object sender, RoutedEventArgs e)
        {
            // Returns when nothing is selected (-1) or the last item is selected, since that item
            // has no successor to swap with.
            if (this.lstMergeWorksheets.SelectedIndex <= -1 || this.lstMergeWorksheets.SelectedIndex >= this.lstMergeWorksheets.Items.Count - 1)
                return;
            // Index and item are saved before the swap, because replacing the slot at the selected
            // index changes what SelectedItem returns. With 3 items and index 1 selected, items 1
            // and 2 trade places and the selection moves to index 2.
            int selectedIndex = this.lstMergeWorksheets.SelectedIndex;
            object selectedItem = this.lstMergeWorksheets.SelectedItem;
            this.lstMergeWorksheets.Items[selectedIndex] = this.lstMergeWorksheets.Items[selectedIndex + 1];
            this.lstMergeWorksheets.Items[selectedIndex + 1] = selectedItem;
            this.lstMergeWorksheets.SelectedIndex = selectedIndex + 1;
        }

        private void CmdUp_Click(object sender, RoutedEventArgs e)
        {
            // Index 0 has no item above it, and -1 means no selection, so both return here.
            if (this.lstMergeWorksheets.SelectedIndex <= 0)
                return;
            int selectedIndex = this.lstMergeWorksheets.SelectedIndex;
            object selectedItem = this.lstMergeWorksheets.SelectedItem;
            this.lstMergeWorksheets.Items[selectedIndex] = this.lstMergeWorksheets.Items[selectedIndex - 1];
            this.lstMergeWorksheets.Items[selectedIndex - 1] = selectedItem;
            this.lstMergeWorksheets.SelectedIndex = selectedIndex - 1;
        }

        private void CmdRemoveAll_Click(object sender, RoutedEventArgs e)
        {
            if (this.lstMergeWorksheets.Items.Count <= 0)
                return;
            // Items are appended after anything already in the choice list, keeping their merge
            // order. The merge list is cleared only after the loop, so its collection is not
            // changed while it is being enumerated.
            foreach (object obj in (IEnumerable)this.lstMergeWorksheets.Items)
                this.lstChoiceWorksheets.Items.Add(obj);
            this.lstMergeWorksheets.Items.Clear();
        }

        private void CmdAddAll_Click(object sender, RoutedEventArgs e)
        {
            if (this.lstChoiceWorksheets.Items.Count <= 0)
                return;
            // Every choice item is appended to the end of the merge list in its current order, and
            // the choice list is emptied only after the copy.
            foreach (object obj in (IEnumerable)this.lstChoiceWorksheets.Items)
                this.lstMergeWorksheets.Items.Add(obj);
            this.lstChoiceWorksheets.Items.Clear();
        }

        private void CmdRemove_Click(object sender, RoutedEventArgs e)
        {
            // The selected items are copied into a list first, because removing from Items also
            // changes SelectedItems, and changing it while enumerating it would throw.
            List<MergeWorksheetInfo> list = new List<MergeWorksheetInfo>();
            foreach (MergeWorksheetInfo mergeWorksheetInfo in this.lstMergeWorksheets.SelectedItems)
                list.Add(mergeWorksheetInfo);
            foreach (MergeWorksheetInfo mergeWorksheetInfo in list)
                this.lstMergeWorksheets.Items.Remove((object)mergeWorksheetInfo);
            foreach (MergeWorksheetInfo mergeWorksheetInfo in list)
                this.lstChoiceWorksheets.Items.Add((object)mergeWorksheetInfo);
        }

        /// <summary>
        /// Adding to the merge list during the loop is allowed because the enumerated collection is
        /// the choice list's SelectedItems. Removal from the choice list waits until the loop ends,
        /// since removing items would change the selection being enumerated.
        /// </summary>
        private void CmdAdd_Click(object sender, RoutedEventArgs e)
        {
            List<MergeWorksheetInfo> list = new List<MergeWorksheetInfo>();
            foreach (MergeWorksheetInfo mergeWorksheetInfo in this.lstChoiceWorksheets.SelectedItems)
            {
                list.Add(mergeWorksheetInfo);
                this.lstMergeWorksheets.Items.Add((object)mergeWorksheetInfo);
            }
            foreach (MergeWorksheetInfo mergeWorksheetInfo in list)
                this.lstChoiceWorksheets.Items.Remove((object)mergeWorksheetInfo);
        }

        public void InitControlsValue()
        {
            // Both lists are cleared, so calling this again resets the window to every sheet in
            // the choice list and none in the merge list.
            this.lstChoiceWorksheets.Items.Clear();
            this.lstMergeWorksheets.Items.Clear();
            // Each worksheet of the active workbook is listed in workbook order, with only its
            // name set, including hidden sheets; the hidden-sheet checkbox goes into the options
            // as IgnoreHideWorksheet.
            foreach (Microsoft.Office.Interop.Excel.Worksheet worksheet in Connect.ActiveWorkBook.Worksheets)
            {
                MergeWorksheetInfo mergeWorksheetInfo = new MergeWorksheetInfo();
                mergeWorksheetInfo.WorksheetName = worksheet.Name;
                this.lstChoiceWorksheets.Items.Add((object)mergeWorksheetInfo);
            }
        }

        public void InitSelectDir4ExcelType()
        {
        }

        public void InitSelectRange()
        {
        }

        public void SetToolTip()
        {
            SymeLia.WpfApp.Common.KWindowBase.SetToolTip(this.tool_tip_2);
            SymeLia.WpfApp.Common.KWindowBase.SetToolTip(this.tool_tip_3);
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            SymeLia.WpfApp.Common.KWindowBase.NaviagteHowToUse();
            // Marking the event handled keeps it from being handled further once NaviagteHowToUse
            // has run.
            e.Handled = true;
        }

    }
}
