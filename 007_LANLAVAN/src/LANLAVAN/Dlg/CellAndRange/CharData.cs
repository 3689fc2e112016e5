/*
 * Holds one character's text, position and font styling: bold, italic, size, strikeout and
 * underline.
 */
namespace LANLAVAN.Dlg.CellAndRange
{
    /// <summary>
    /// 单个字符的格式信息
    /// </summary>
    public class CharData
    {
        public string Char;
        public int Pos;
        public bool Bold;
        public bool Italic;
        public int FontSize;
        public bool Strikeout;
        public int Underline;
    }
}
