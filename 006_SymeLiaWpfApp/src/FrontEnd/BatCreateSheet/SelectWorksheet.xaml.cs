/*
 * Lets the user choose a worksheet from any workbook open in the running Excel instance. On load,
 * the first list is filled with the workbooks and the first is selected, and its worksheets fill
 * the second list. Changing the workbook refills the worksheets and selects the first one. OK sets
 * DialogResult, which ends a ShowDialog call, and the caller then reads the chosen sheet through
 * GetSelectWorksheet.
 */
using SymeLia.Common;
using System.Windows;
using System.Windows.Controls;

namespace SymeLia.WpfApp.FrontEnd.BatCreateSheet
{
    /// <summary>
    /// SelectWorksheet.xaml 的交互逻辑
    /// </summary>
    public partial class SelectWorksheet : Window
    {
        public SelectWorksheet()
        {
            InitializeComponent();
        }

        ~SelectWorksheet()
        {
            this.lst_workbook.SelectionChanged -= Lst_workbook_SelectionChanged;
            this.btn_OK.Click -= Btn_OK_Click;
            this.btn_Cancel.Click -= Btn_Cancel_Click;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.lst_workbook.Items.Clear();
            this.lst_worksheet.Items.Clear();

            foreach (Microsoft.Office.Interop.Excel.Workbook wb in Connect.ExcelApp.Workbooks)
            {
                this.lst_workbook.Items.Add(new WorkbookInfo() { Workbook = wb });
            }
            if (lst_workbook.Items.Count > 0)
            {
                // This selection happens before the handler is attached, so it does not fill the
                // worksheet list by itself.
                lst_workbook.SelectedIndex = 0;
            }

            this.lst_workbook.SelectionChanged += Lst_workbook_SelectionChanged;
            this.btn_OK.Click += Btn_OK_Click;
            this.btn_Cancel.Click += Btn_Cancel_Click;

            // The explicit call fills the worksheet list for the workbook already selected.
            Lst_workbook_SelectionChanged(null, null);
        }

        private void Lst_workbook_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With no open workbooks, the worksheet list stays empty and GetSelectWorksheet
            // returns null.
            if (lst_workbook.Items.Count > 0 && lst_workbook.SelectedItem != null)
            {
                // The list is cleared first so that sheets from the previously chosen workbook do
                // not remain.
                this.lst_worksheet.Items.Clear();

                var workbook = ((WorkbookInfo)lst_workbook.SelectedItem).Workbook;

                foreach (Microsoft.Office.Interop.Excel.Worksheet ws in workbook.Worksheets)
                {
                    this.lst_worksheet.Items.Add(new WorksheetInfo() { Worksheet = ws });
                }

                lst_worksheet.SelectedIndex = 0;
            }
        }


        /// <summary>
        /// Read after the window closes; OK closes with DialogResult true, Cancel without, so the
        /// caller takes this value only after OK.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Worksheet GetSelectWorksheet()
        {
            if (lst_worksheet.SelectedItem != null)
            {
                return ((WorksheetInfo)lst_worksheet.SelectedItem).Worksheet;
            }

            // Returns null when no worksheet is selected.
            return null;
        }

        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Btn_OK_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window shown with ShowDialog closes it and makes
            // ShowDialog return true.
            DialogResult = true;
        }

    }

    /// <summary>
    /// 工作表信息
    /// </summary>
    class WorksheetInfo
    {
        public Microsoft.Office.Interop.Excel.Worksheet Worksheet { get; set; }

        /// <summary>
        /// Supplies the display text for the list item, which is the sheet name, or an empty string
        /// when no sheet is set.
        /// </summary>
        public override string ToString()
        {
            if (this.Worksheet != null)
            {
                return this.Worksheet.Name;
            }
            return "";
        }
    }

    /// <summary>
    /// 工作簿信息
    /// </summary>
    class WorkbookInfo
    {
        public Microsoft.Office.Interop.Excel.Workbook Workbook { get; set; }

        /// <summary>
        /// Supplies the display text for the list item, which is the workbook name, or an empty
        /// string when none is set.
        /// </summary>
        public override string ToString()
        {
            if (Workbook != null)
            {
                return Workbook.Name;
            }
            return "";
        }
    }
}
