namespace SymeLia.WpfApp.Common.PrintTitle
{
    /// <summary>
    /// 印刷上部タイトル タイトル定義
    /// </summary>
    public class PrintTitleModel
    {
        /// <summary>
        /// 出力範囲 開始行番号 
        /// </summary>
        public int TopStartLineNumber { get; set; }

        /// <summary>
        /// 出力範囲 終了行番号
        /// </summary>
        public int TopEndLineNumber { get; set; }

        /// <summary>
        /// 出力範囲 開始行番号
        /// </summary>
        public int BottomStartLineNumber { get; set; }

        /// <summary>
        /// 出力範囲 終了行番号
        /// </summary>
        public int BottomEndLineNumber { get; set; }

        /// <summary>
        /// 先頭ページ最終行の行番号
        /// </summary>
        public int FirstPageEndLineNumber { get; set; }

        /// <summary>
        /// 印刷帳票縦幅 を超えたら改ページする ON-OFF
        /// </summary>
        public bool IsJudgePagingHeight { get; set; }

        /// <summary>
        /// 印刷帳票縦幅（mm）
        /// </summary>
        public int JudgePagingHeight { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public PrintTitleModel()
        {
        }
    }
}
