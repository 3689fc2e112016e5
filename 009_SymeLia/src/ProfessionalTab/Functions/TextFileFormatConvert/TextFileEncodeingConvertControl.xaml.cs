/*
 * Converts the encoding of text files selected from a source folder through
 * TextFileEncodeConvertManager, then lists each file's result in a new Excel workbook. Folder
 * choices come from the host Excel application's folder dialog. Choosing a source folder, pressing
 * Enter in its box, or changing the suffix refills the file list through AddFiles2Ui. Only the
 * files still in the list box are converted, so items deleted from it are skipped. OK and Cancel
 * close the parent through m_KWPFCommonBase, which only the commonBase constructor sets.
 */
using SymeLia.Common;
using SymeLia.Common.Units;
using SymeLia.Common.WPF;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;

namespace SymeLia.ProfessionalTab.Functions.TextFileFormatConvert
{
    /// <summary>
    /// TextFileEncodeingConvertControl.xaml 的交互逻辑
    /// </summary>
    public partial class TextFileEncodeingConvert : UserControl
    {
        private KWPFCommonBase m_KWPFCommonBase;
        /// <summary>
        /// Keys are combo box positions filled in mainForm_Loaded: 0 is UTF8 and 1 (ANSI) is
        /// Encoding.Default.
        /// </summary>
        private Dictionary<int,Encoding> dstEncodingDirt = new Dictionary<int, Encoding>() { { 0,Encoding.UTF8 },{1,Encoding.Default} };
        /// <summary>
        /// Position 0 is the auto-detect entry and maps to Unicode, 1 (ANSI) maps to
        /// Encoding.Default, and 2 maps to UTF8; both combo boxes must keep this item order.
        /// </summary>
        private Dictionary<int, Encoding> scrEncodingDirt = new Dictionary<int, Encoding>() { { 0, Encoding.Unicode }, { 1, Encoding.Default }, { 2, Encoding.UTF8 } };

        public TextFileEncodeingConvert()
        {
            InitializeComponent();
        }

        public TextFileEncodeingConvert(KWPFCommonBase commonBase)
        {
            InitializeComponent();
            m_KWPFCommonBase = commonBase;
        }

        private void mainForm_Loaded(object sender, RoutedEventArgs e)
        {
            cbxFileSuffix.Items.Clear();
            cbxFileSuffix.Items.Add(".txt");
            cbxFileSuffix.Items.Add(".csv");
            cbxFileSuffix.Items.Add(".log");
            cbxFileSuffix.SelectedIndex = 1;

            cbxScrEncoding.Items.Clear();
            cbxScrEncoding.Items.Add("自动识别");
            cbxScrEncoding.Items.Add("ANSI");
            cbxScrEncoding.Items.Add("UTF8");
            cbxScrEncoding.SelectedIndex = 0;

            cbxDstEncoding.Items.Clear();
            cbxDstEncoding.Items.Add("UTF8");
            cbxDstEncoding.Items.Add("ANSI");
            cbxDstEncoding.SelectedIndex = 0;

            txtScrDir.Focus();

        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            TextFileEncodeConvertManager manager=new TextFileEncodeConvertManager();            
                      
            var isOverWriteDstFile=this.chxDstFileExsts.IsChecked.Value;
            var filePaths=GetFiles();
            var dstEncoding = dstEncodingDirt[cbxDstEncoding.SelectedIndex];
            var scrEncoding = scrEncodingDirt[cbxScrEncoding.SelectedIndex];
            // When the first entry is chosen, the manager is told the source encoding is unknown,
            // while the Unicode entry from position 0 is still passed in.
            var isScrEncodingUnknow = cbxScrEncoding.SelectedIndex == 0 ? true : false;

            var result=manager.Converter(txtScrDir.Text,filePaths,txtDstDir.Text,dstEncoding,scrEncoding,isScrEncodingUnknow,isOverWriteDstFile);

            CreateResult(result);

            // The parent closes only after the report workbook has been written.
            this.m_KWPFCommonBase.ParentFormClose();
        }

        private void CreateResult(List<TextFileEncodeConvertResult> result)
        {
            // The report opens in a new workbook of the host Excel, with headers in row 1 and one
            // row per file from row 2.
            Workbook wb = Connect.ExcelApp.Workbooks.Add();
            Worksheet sheet=wb.ActiveSheet;

            sheet.Cells[1, 1].Value2 = "源文件路径";
            sheet.Cells[1, 2].Value2 = "目标件路径";
            sheet.Cells[1, 3].Value2 = "源文件编码";
            sheet.Cells[1, 4].Value2 = "目标文件编码";
            sheet.Cells[1, 5].Value2 = "转化结果";
            sheet.Cells[1, 6].Value2 = "备注";

            int i=2;           

            foreach (var r in result)
            {
                // j restarts at 1 for each row, and the post-increments fill columns 1 to 6 in
                // header order.
                var j = 1;
                sheet.Cells[i, j++].Value2 = r.ScrFilePath;
                sheet.Cells[i, j++].Value2 = r.DstFilePath;
                // An encoding that is null leaves the cell empty instead of throwing.
                sheet.Cells[i, j++].Value2 = r.ScrEncoding?.ToString();
                sheet.Cells[i, j++].Value2 = r.DstEncoding?.ToString();
                sheet.Cells[i, j++].Value2 = r.Result;               
                sheet.Cells[i, j++].Value2 = r.Note;

                i++;
            }

            sheet.UsedRange.EntireColumn.AutoFit();

        }

        private void scrDirBrowe_Click(object sender, RoutedEventArgs e)
        {
            InvokeMethod m = this.AddFiles2Ui;

            this.InvokeSelectDirEvent("选中要转化的文件夹", "确定", false, this.txtScrDir, m);
        }

        delegate void InvokeMethod();
        private void InvokeSelectDirEvent(string titleName, string btnName, bool isMultiSelect, System.Windows.Controls.TextBox txtDir, InvokeMethod invokeMethod = null)
        {
            FileDialog f = Connect.ExcelApp.FileDialog[MsoFileDialogType.msoFileDialogFolderPicker];
            f.AllowMultiSelect = isMultiSelect;

            // The button label is replaced only when the dialog already has a non-empty one.
            if (!string.IsNullOrEmpty(f.ButtonName))
            {
                f.ButtonName = btnName;
            }

            // If building the start path throws, the dialog falls back to Excel's default file
            // path.
            try
            {
                if (string.IsNullOrEmpty(txtDir.Text))
                {
                    f.InitialFileName = Connect.ExcelApp.DefaultFilePath + System.IO.Path.DirectorySeparatorChar;
                }
                else
                {
                    // A trailing separator makes the dialog open inside the folder: "C:\data"
                    // becomes "C:\data\".
                    if (txtDir.Text.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                    {
                        f.InitialFileName = txtDir.Text;
                    }
                    else
                    {
                        f.InitialFileName = txtDir.Text + System.IO.Path.DirectorySeparatorChar;
                    }
                    
                }

            }
            catch
            {
                f.InitialFileName = Connect.ExcelApp.DefaultFilePath + System.IO.Path.DirectorySeparatorChar;
            }

            f.Title = titleName;

            int result = f.Show();
            // An Office FileDialog's Show returns -1 when the user confirms and 0 on cancel; on
            // cancel the text box and the list stay unchanged.
            if (result == -1)
            {
                // Multi-select is off, so the single chosen folder is item 1.
                txtDir.Text =f.SelectedItems.Item(1);

                if(invokeMethod!=null)
                {
                    invokeMethod();
                }

            }
        }

        private void AddFiles2Ui()
        {
            // With no source folder the list is left as it is, not cleared.
            if (string.IsNullOrEmpty(this.txtScrDir.Text))
            {
                return;
            }

            var suffix = this.cbxFileSuffix.SelectedItem.ToString();

            // chxContain decides whether subfolders are searched as well as the top folder.
            var files = KIO.GetFiles(this.txtScrDir.Text, new string[] { suffix }, this.chxContain.IsChecked.Value ? System.IO.SearchOption.AllDirectories : System.IO.SearchOption.TopDirectoryOnly);

            // Clearing first means any files removed by hand come back on every refill.
            this.lstFiles.Items.Clear();

            foreach (var filename in files)
            {
                this.lstFiles.Items.Add(filename);
            }

        }

        private List<string> GetFiles()
        {
            List<string> result = new List<string>();

            foreach (var item in this.lstFiles.Items)
            {
                result.Add(item.ToString());
            }

            return result;
        }

        private void lstFiles_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (this.lstFiles.SelectedItem != null)
                {
                    // The removal runs Items.Count + 1 times, each time taking whichever item is
                    // currently SelectedItem.
                    for (int i = this.lstFiles.Items.Count; i >= 0; i--)
                    {
                        this.lstFiles.Items.Remove(this.lstFiles.SelectedItem);
                    }
                }
            }
        }

        private void dstDirBrower_Click(object sender, RoutedEventArgs e)
        {
            // The destination picker has no callback, because choosing it needs no list refresh.
            this.InvokeSelectDirEvent("选择存放的文件夹", "确定", false, this.txtDstDir, null);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.m_KWPFCommonBase.ParentFormClose();
        }

        private void cbxFileSuffix_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Changing the suffix rebuilds the list so that it matches the new extension.
            this.AddFiles2Ui();
        }

        private void txtScrDir_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter lets a typed folder path load its files without using the picker.
                this.AddFiles2Ui();
            }
        }



    }
}
