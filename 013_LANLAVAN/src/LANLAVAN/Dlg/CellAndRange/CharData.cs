/*
 * Holds one character string with its position and its bold, italic, font size, strikeout and
 * underline settings.
 */
using System;

using LANLAVAN.Units;

namespace LANLAVAN.Dlg.CellAndRange
{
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
