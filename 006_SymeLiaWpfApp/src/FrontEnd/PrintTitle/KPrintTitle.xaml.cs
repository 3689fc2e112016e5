/*
 * Collects the row settings for repeating top and bottom title rows in Excel printing and sends
 * the active sheet to print or preview. When the window loads, it attaches the button and tooltip
 * handlers and pre-fills the first-page split row and bottom title rows from the active worksheet.
 * Both buttons read every text box into a PrintTitleModel, pass it to PrintTitleImpl.Invoke and
 * call PrintOut or PrintPreview on the worksheet it returns. The static IsValid checks the active
 * workbook and sheet before the window is used. OnClosed detaches the handlers that
 * InitControlEvents attached.
 */
using SymeLia.Common;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.Common.PrintTitle;
using Microsoft.Office.Interop.Excel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;

namespace SymeLia.WpfApp.FrontEnd.PrintTitle
{
    /// <summary>
    ///  print continue title page to let it titled on all page
    /// </summary>
    public partial class KPrintTitle : System.Windows.Window, Common.IKWindowBase
    {
        public KPrintTitle()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The finalizer runs on the GC thread, not the UI thread, so it touches no controls.
        /// Handlers added in InitControlEvents are removed when the window closes.
        /// </summary>
        ~KPrintTitle()
        {
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Detaching with a new delegate works because delegates compare equal on target and
            // method, so this undoes the matching += in InitControlEvents.
            print_preview.Click -= new RoutedEventHandler(Print_preview_Click);
            now_print.Click -= new RoutedEventHandler(Now_print_Click);
            tool_tip_1.MouseLeftButtonDown -= new MouseButtonEventHandler(Tool_tip_MouseLeftButtonDown);
        }

        #region InitAll

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on Loaded rather than in the constructor, so the worksheet is read only once
            // the window is shown.
            InitAll();
        }

        public void InitAll()
        {
            SetToolTip();

            InitControlEvents();

            InitControlsValue();
        }

        public void SetToolTip()
        {
            KWindowBase.SetToolTip(tool_tip_1);
        }

        public void InitSelectDir4ExcelType()
        {
        }

        public void InitSelectRange()
        {
        }

        public void InitControlEvents()
        {
            print_preview.Click += new RoutedEventHandler(Print_preview_Click);
            now_print.Click += new RoutedEventHandler(Now_print_Click);
            tool_tip_1.MouseLeftButtonDown += new MouseButtonEventHandler(Tool_tip_MouseLeftButtonDown);
        }

        private void Tool_tip_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ShowPopup(sender);
        }

        private void ShowPopup(object sender)
        {
            // The cast requires the sender to be an Image, which holds because this handler is
            // attached only to tool_tip_1.
            var img = (Image)sender;

            // The position is relative to this window, so the popup opens where the click
            // happened.
            var point = Mouse.GetPosition(this);
            MyPopup.HorizontalOffset = point.X;
            MyPopup.VerticalOffset = point.Y;
            tooltip_content.Text = img.ToolTip.ToString();
            MyPopup.IsOpen = true;
        }
        #endregion InitAll

        private void Now_print_Click(object sender, RoutedEventArgs e)
        {
            // A null result means a field failed to parse and the user has already seen the
            // message.
            var result = CreateResult();
            if (result != null)
            {
                result.PrintOut();
            }
        }

        private void Print_preview_Click(object sender, RoutedEventArgs e)
        {
            var result = CreateResult();
            if (result != null)
            {
                result.PrintPreview();
            }
        }

        private Worksheet CreateResult()
        {
            PrintTitleModel printTitleModel;
            try
            {
                printTitleModel = GetPrintTitleModel();
            }
            catch (FormatException)
            {
                // Any single non-integer field cancels the whole print or preview; Convert.ToInt32
                // also throws FormatException for an empty box.
                MessageBoxExt.Show("行号必须为整数");
                return null;
            }
            return new PrintTitleImpl().Invoke(printTitleModel);
        }

        private PrintTitleModel GetPrintTitleModel()
        {
            // The paging height is parsed even when its checkbox is unchecked, so that box must
            // still hold an integer.
            var printTitleModel = new PrintTitleModel()
            {
                TopStartLineNumber = Convert.ToInt32(top_title_start_linenumber.Text),
                TopEndLineNumber = Convert.ToInt32(top_title_end_linenumber.Text),

                BottomStartLineNumber = Convert.ToInt32(buttom_title_start_linenumber.Text),
                BottomEndLineNumber = Convert.ToInt32(buttom_title_end_linenumber.Text),

                FirstPageEndLineNumber = Convert.ToInt32(split_linenumber.Text),

                IsJudgePagingHeight = is_sharp_tuning.IsChecked.Value,
                JudgePagingHeight = Convert.ToInt32(sharp_tuning_value.Text)
            };
            return printTitleModel;
        }

        public void InitControlsValue()
        {
            var worksheet = Connect.ActiveWorkBook.ActiveSheet as Worksheet;
            // With no page breaks the fields keep their initial values from the markup.
            if (worksheet.HPageBreaks.Count > 0)
            {
                // HPageBreaks is 1-based and Location.Row is the first row of the next page; a
                // break at row 41 makes the first page end at row 40.
                split_linenumber.Text = (worksheet.HPageBreaks[1].Location.Row - 1).ToString();
                // Both bottom title fields get the used range's row count, so the default is one
                // row, e.g. 120 for A1:F120.
                buttom_title_start_linenumber.Text = worksheet.UsedRange.Rows.Count.ToString();
                buttom_title_end_linenumber.Text = worksheet.UsedRange.Rows.Count.ToString();
            }
        }

        #region 是否可以执行该功能

        public static bool IsValid()
        {
            if (Connect.ActiveWorkBook == null)
            {
                MessageBoxExt.Show("当前工作簿为空");
                return false;
            }

            var worksheet = Connect.ActiveWorkBook.ActiveSheet as Worksheet;
            if (worksheet == null)
            {
                MessageBoxExt.Show("当前工作表为空");
                return false;
            }

            // A used range of a single cell is taken to mean the sheet has no data.
            if (worksheet.UsedRange.Cells.Count == 1)
            {
                MessageBoxExt.Show("当前工作表区域为空");
                return false;
            }
            return true;
        }

        #endregion
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            KWindowBase.NaviagteHowToUse();
            // Marking the event handled stops the hyperlink's own navigation, so only the help
            // action runs.
            e.Handled = true;
        }
    }
}
