/*
 * A user control that reads folder names from the first column of the active Excel sheet and
 * passes them to KBatCreateDir.CreateDirs. Clicking ok reads column A from A1 downward, skips A1
 * as a heading and collects each later cell's displayed text. It then writes a heading and each
 * returned result and note into the two columns to the right.
 */
using System.Windows;
using System.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using SymeLia.Common;
using SymeLia.Common.WPF;
using SymeLia.WpfApp.Common;

namespace SymeLia.WpfApp.FrontEnd.DirOrFile
{
    /// <summary>
    /// 文件名/文件夹命名
    /// </summary>
    public partial class CreateDirName : UserControl, IKWindowBase
    {
        /// <summary>
        /// Set only by the constructor that takes it; the parameterless constructor leaves it null.
        /// </summary>
        private KWPFCommonBase m_commonBase;

        public CreateDirName()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Detaches the click handler that InitAll attaches when the control loads.
        /// </summary>
        ~CreateDirName()
        {
            this.ok.Click -= this.Ok_Click;
        }
        public CreateDirName(KWPFCommonBase commonBase)
        {
            this.InitializeComponent();
            m_commonBase = commonBase;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            InitAll();
            InitSelectRange();
        }
        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Office.Interop.Excel.Worksheet sheet = Connect.ExcelApp.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;//获取activesheet
                                                                                                                                       //检查选区
            if (sheet == null)
            {
                return;
            }
            // The range runs from A1 down to the last filled cell before the first blank, so names
            // after a gap are not read. If A2 is empty, the range is A1 alone.
            dynamic lastCell = sheet.Range["a2"].Value2 == null ? sheet.Range["a1"] : sheet.Range["a1"].End[Microsoft.Office.Interop.Excel.XlDirection.xlDown];
            dynamic range = sheet.Range[sheet.Cells[1, 1], lastCell];
            if (range == null)
            {
                MessageBoxExt.Show("必须要选择一列数据！");
                return;
            }
            else if (range.Columns.Count != 1)
            {
                MessageBoxExt.Show("仅能选择一列的数据！");
                return;
            }
            // Set for the first cell only, so A1 is taken as the heading and left out of names.
            bool header = true;
            List<string> names = new List<string>();
            foreach (dynamic cell in range.Cells)  //sheet中的区域range的Cells属性
            {
                Microsoft.Office.Interop.Excel.Range existRange = (Microsoft.Office.Interop.Excel.Range)cell;
                if (header)//第一行过滤，默认为第一行是表头
                {
                    header = false;
                    continue;
                }
                if (existRange == null)
                {
                    // An empty entry stands in for a null cell so later entries stay in step with
                    // their rows.
                    names.Add("");
                }
                else
                {
                    // Text is the cell's displayed, formatted value, not its raw Value2.
                    names.Add(existRange.Text.ToString());
                }
            }

            List<KBatCreatDirResult> results = KBatCreateDir.CreateDirs(names);

            // Offset keeps the range's size and shifts it right. For names in A1:A5, result covers
            // B1:B5 and note covers C1:C5.
            dynamic result = range.Offset[0, 1];
            dynamic note = range.Offset[0, 2];
            result.Cells[1].Value = "结果";
            note.Cells[1].Value = "细节";
            // Starts at 2 because cell 1 of each column holds the heading, so the nth result lands
            // beside the nth name.
            int index = 2;
            foreach (KBatCreatDirResult res in results)
            {
                result.Cells[index].Value = res.Result;
                note.Cells[index].Value = res.Note;
                index++;
            }

        }

        /// <summary>
        /// Called from Window_Loaded so the click handler is attached once the control has loaded.
        /// </summary>
        public void InitAll()
        {
            this.ok.Click += this.Ok_Click;
        }

        public void InitControlEvents()
        {
        }

        public void InitControlsValue()
        {
        }

        public void InitSelectDir4ExcelType()
        {
        }

        public void SetToolTip()
        {
        }

        /// <summary>
        /// Has no body; Window_Loaded calls it after InitAll.
        /// </summary>
        public void InitSelectRange()
        {
        }
    }
}
