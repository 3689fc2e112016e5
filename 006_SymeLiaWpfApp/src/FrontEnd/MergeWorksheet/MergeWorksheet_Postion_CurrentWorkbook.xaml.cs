/*
 * A WPF dialog that lets the user pick worksheets of the active Excel workbook, order them, set
 * merge options and run a merge into that workbook. InitControlsValue fills the left list with one
 * MergeWorksheetInfo per worksheet. The add, remove and move buttons shift those same objects
 * between the two lists. OK turns the right list, in its shown order, plus the option controls
 * into a MergeSheet4Workbook and hands it to MergeWorkbookImpl with the progress bar. Handlers are
 * attached once the window has loaded and detached again in the finalizer.
 */
namespace SymeLia.WpfApp.FrontEnd.MergeWorksheet
{
    using SymeLia.Common;
    using SymeLia.Common.KExtensions;
    using SymeLia.WpfApp.Common;
    using SymeLia.WpfApp.Common.MergeWorksheet;
    using log4net;
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Navigation;

    public partial class MergeWorksheet_Postion_CurrentWorkbook : Window, IKWindowBase
    {
        /// <summary>
        /// Rebuilt on every OK press; it stays null after a press whose row-count boxes did not
        /// parse.
        /// </summary>
        private MergeSheet4Workbook m_model = null;
        private static readonly ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public MergeWorksheet_Postion_CurrentWorkbook()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Detaches exactly the handlers InitControlEvents attached; a new delegate with the same
        /// target and method matches the one added earlier.
        /// </summary>
        ~MergeWorksheet_Postion_CurrentWorkbook()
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
        }

        /// <summary>
        /// The lists are filled only here, so Connect.ActiveWorkBook must already be set when the
        /// window loads.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            KWindowBase.SetTitle(this);
            this.InitAll();
        }

        /// <summary>
        /// Lists are filled before handlers are attached, so the clearing and adding here cannot
        /// trigger any of them.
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
        }

        private void Tool_tip_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.ShowPopup(sender);
        }

        /// <summary>
        /// The cast assumes the sender is an Image; the popup opens at the mouse position relative
        /// to this window and shows that image's tooltip text.
        /// </summary>
        private void ShowPopup(object sender)
        {
            Image image = (Image) sender;
            Point point = Mouse.GetPosition(this);
            this.MyPopup.HorizontalOffset = point.X;
            this.MyPopup.VerticalOffset = point.Y;
            this.tooltip_content.Text = image.ToolTip.ToString();
            this.MyPopup.IsOpen = true;
        }

        /// <summary>
        /// Reuses the button handlers; they read neither sender nor e, so passing nulls is
        /// harmless.
        /// </summary>
        private void LstMergeWorksheets_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.CmdRemove_Click(null, null);
        }

        private void LstChoiceWorksheets_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.CmdAdd_Click(null, null);
        }

        private void CmdCancel_Click(object sender, RoutedEventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Nothing happens, and no Excel work starts, when the model is null (the row-count message
        /// was already shown) or when no sheet was moved to the merge list.
        /// </summary>
        private void CmdOk_Click(object sender, RoutedEventArgs e)
        {
            this.m_model = this.GetCurrentDataModel();
            if (this.m_model == null)
            {
                return;
            }
            if (this.m_model.MergeWorksheetInfos.Count <= 0)
            {
                return;
            }
            try
            {
                // Start and End are paired through the finally block, so End runs whether the
                // merge succeeds or throws.
                KApplication.RunExcelApiActionsStart();
                // With three chosen sheets, for example, the bar's maximum becomes 3.
                this.progressbar.Maximum = this.m_model.MergeWorksheetInfos.Count;
                this.txt_state.Visibility = Visibility.Collapsed;
                this.progressbar.Visibility = Visibility.Visible;
                MergeWorkbookImpl impl = new MergeWorkbookImpl();
                // The delegate binds the position-based body-copy method of this same impl
                // instance, matched by the Workbook_Position type.
                impl.Invoke4Workbook(Connect.ActiveWorkBook, this.m_model, this.progressbar, false, new SetBodyContent4Workbook(impl.SetBodyContent4WorkbookPosition), MergeSheetType.Workbook_Position);
                this.progressbar.Visibility = Visibility.Hidden;
                this.txt_state.Visibility = Visibility.Visible;
                this.txt_state.Text = "合并完成！";
            }
            catch (Exception exception)
            {
                s_log.Error(exception);
                this.progressbar.Visibility = Visibility.Hidden;
                this.txt_state.Visibility = Visibility.Visible;
                this.txt_state.Text = "合并失败！";
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd(true, true, true, null);
            }
        }

        /// <summary>
        /// Items are copied in the merge list's current order, so the Up and Down buttons decide
        /// the order in which sheets are merged.
        /// </summary>
        private MergeSheet4Workbook GetCurrentDataModel()
        {
            MergeSheet4Workbook workbook = new MergeSheet4Workbook();
            foreach (MergeWorksheetInfo info in this.lstMergeWorksheets.Items)
            {
                workbook.MergeWorksheetInfos.Add(info);
            }
            // Non-numeric text in either row box returns null here, before the try block, so no
            // Excel work has started yet.
            int ignoreHeadeLine;
            int ignoreFooterLine;
            // Because || short-circuits, the footer box is not parsed when the header box fails;
            // negative integers such as "-1" still pass.
            if (!int.TryParse(this.txtIgnoreStartingRows.Text, out ignoreHeadeLine) || !int.TryParse(this.txtIgnoreEndRows.Text, out ignoreFooterLine))
            {
                MessageBox.Show(this, "请输入有效的行数。");
                return null;
            }
            workbook.MergeWorksheetOption.IgnoreHeadeLine = ignoreHeadeLine;
            workbook.MergeWorksheetOption.IgnoreFooterLine = ignoreFooterLine;
            workbook.MergeWorksheetOption.FormulaConvertValue = this.chkFormulaTransformationValue.IsChecked.Value;
            workbook.MergeWorksheetOption.IgnoreFormat = this.chkIgnoreFormat.IsChecked.Value;
            workbook.MergeWorksheetOption.IgnoreRowHeightColumnWidth = this.chkIgnoreRowHeightColumnWidth.IsChecked.Value;
            workbook.MergeWorksheetOption.IgnoreHandworkHideLine = this.chkIgnoreHiddenRow.IsChecked.Value;
            workbook.MergeWorksheetOption.IsAddDataSourceColumn = this.chkAddSource.IsChecked.Value;
            workbook.MergeWorksheetOption.IgnoreHideWorksheet = this.chkIgnoreHiddenSheet.IsChecked.Value;
            workbook.MergeWorksheetOption.FirstColumnHasBlankCell = this.chxHasBlankLine.IsChecked.Value;
            return workbook;
        }

        /// <summary>
        /// The guard needs a selection with an item below it: with 3 items and index 1 selected,
        /// items 1 and 2 swap and the selection moves to 2; with index 2 selected nothing happens.
        /// </summary>
        private void CmdDown_Click(object sender, RoutedEventArgs e)
        {
            if ((this.lstMergeWorksheets.SelectedIndex > -1) && (this.lstMergeWorksheets.SelectedIndex < (this.lstMergeWorksheets.Items.Count - 1)))
            {
                int selectedIndex = this.lstMergeWorksheets.SelectedIndex;
                // The selected object is saved first because its slot is overwritten on the next
                // line.
                object selectedItem = this.lstMergeWorksheets.SelectedItem;
                this.lstMergeWorksheets.Items[selectedIndex] = this.lstMergeWorksheets.Items[selectedIndex + 1];
                this.lstMergeWorksheets.Items[selectedIndex + 1] = selectedItem;
                this.lstMergeWorksheets.SelectedIndex = selectedIndex + 1;
            }
        }

        /// <summary>
        /// Index above 0 rules out both no selection (-1) and the top item, so index-1 always
        /// exists.
        /// </summary>
        private void CmdUp_Click(object sender, RoutedEventArgs e)
        {
            if (this.lstMergeWorksheets.SelectedIndex > 0)
            {
                int selectedIndex = this.lstMergeWorksheets.SelectedIndex;
                object selectedItem = this.lstMergeWorksheets.SelectedItem;
                this.lstMergeWorksheets.Items[selectedIndex] = this.lstMergeWorksheets.Items[selectedIndex - 1];
                this.lstMergeWorksheets.Items[selectedIndex - 1] = selectedItem;
                this.lstMergeWorksheets.SelectedIndex = selectedIndex - 1;
            }
        }

        /// <summary>
        /// All merge items are appended to the end of the choice list in merge order, so the choice
        /// list's original sheet order is not restored.
        /// </summary>
        private void CmdRemoveAll_Click(object sender, RoutedEventArgs e)
        {
            if (this.lstMergeWorksheets.Items.Count > 0)
            {
                foreach (object obj2 in this.lstMergeWorksheets.Items)
                {
                    this.lstChoiceWorksheets.Items.Add(obj2);
                }
                // Clearing comes after the loop because clearing during the foreach would alter
                // the collection being enumerated.
                this.lstMergeWorksheets.Items.Clear();
            }
        }

        /// <summary>
        /// Mirror of remove-all: every remaining choice is appended after whatever is already in
        /// the merge list.
        /// </summary>
        private void CmdAddAll_Click(object sender, RoutedEventArgs e)
        {
            if (this.lstChoiceWorksheets.Items.Count > 0)
            {
                foreach (object obj2 in this.lstChoiceWorksheets.Items)
                {
                    this.lstMergeWorksheets.Items.Add(obj2);
                }
                this.lstChoiceWorksheets.Items.Clear();
            }
        }

        /// <summary>
        /// Selected items are copied out first because removing them from Items also changes
        /// SelectedItems, which could not then be enumerated.
        /// </summary>
        private void CmdRemove_Click(object sender, RoutedEventArgs e)
        {
            List<MergeWorksheetInfo> list = new List<MergeWorksheetInfo>();
            foreach (MergeWorksheetInfo info in this.lstMergeWorksheets.SelectedItems)
            {
                list.Add(info);
            }
            foreach (MergeWorksheetInfo info2 in list)
            {
                this.lstMergeWorksheets.Items.Remove(info2);
            }
            foreach (MergeWorksheetInfo info3 in list)
            {
                // Removed sheets go to the end of the choice list, not back to their earlier
                // position.
                this.lstChoiceWorksheets.Items.Add(info3);
            }
        }

        /// <summary>
        /// Adding to the other list inside the loop is allowed since it leaves this list's
        /// SelectedItems unchanged; removal waits until enumeration ends.
        /// </summary>
        private void CmdAdd_Click(object sender, RoutedEventArgs e)
        {
            List<MergeWorksheetInfo> list = new List<MergeWorksheetInfo>();
            foreach (MergeWorksheetInfo info in this.lstChoiceWorksheets.SelectedItems)
            {
                list.Add(info);
                this.lstMergeWorksheets.Items.Add(info);
            }
            foreach (MergeWorksheetInfo info2 in list)
            {
                this.lstChoiceWorksheets.Items.Remove(info2);
            }
        }

        /// <summary>
        /// Both lists are cleared first, so a repeat call starts fresh; each worksheet, hidden or
        /// not, gets an info carrying only its name, in workbook order.
        /// </summary>
        public void InitControlsValue()
        {
            this.lstChoiceWorksheets.Items.Clear();
            this.lstMergeWorksheets.Items.Clear();
            foreach (Microsoft.Office.Interop.Excel.Worksheet worksheet in Connect.ActiveWorkBook.Worksheets)
            {
                MergeWorksheetInfo info = new MergeWorksheetInfo
                {
                    WorksheetName = worksheet.Name
                };
                this.lstChoiceWorksheets.Items.Add(info);
            }
        }

        public void InitSelectDir4ExcelType()
        {
        }

        public void InitSelectRange()
        {
        }

        /// <summary>
        /// Only tool_tip_2 is configured here, matching the only image wired to ShowPopup.
        /// </summary>
        public void SetToolTip()
        {
            KWindowBase.SetToolTip(this.tool_tip_2);
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            KWindowBase.NaviagteHowToUse();
            // Marking the event handled keeps the hyperlink's own navigation from running after
            // the help action.
            e.Handled = true;
        }
    }
}
