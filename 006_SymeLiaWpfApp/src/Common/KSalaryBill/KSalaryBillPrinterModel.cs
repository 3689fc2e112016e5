namespace SymeLia.WpfApp.Common.KSalaryBill
{
    /// <summary>
    /// 工资条打印的选项（由 KSalaryBill 窗口填写，KSalaryBillPrinter 使用）
    /// </summary>
    public class KSalaryBillPrinterModel
    {
        /// <summary>标题行数</summary>
        public int HeadlineNum { get; set; }

        /// <summary>工资条之间空行的行高</summary>
        public int SpaceNum { get; set; }

        /// <summary>折行开始的列（0 表示不折行）</summary>
        public int FoldLineStartPos { get; set; }

        /// <summary>从第几列开始折到下一行</summary>
        public int FromColumnFoldLine { get; set; }

        /// <summary>是否保留隐藏列</summary>
        public bool ShowHideColumn { get; set; }

        /// <summary>数据的最后一行（0 表示到已用区域末尾）</summary>
        public int EndLineIndex { get; set; }

        /// <summary>是否在工资条之间加裁剪线</summary>
        public bool AddCutLine { get; set; }

        /// <summary>每页工资条数（0 表示不分页）</summary>
        public int SalaryBillCountPerPage { get; set; }

        /// <summary>进度条</summary>
        public System.Windows.Controls.ProgressBar ProgressBar { get; set; }
    }
}
