// Stands in for Excel (not rebuilt here): the cell store of the in-memory Excel stand-in (workbooks, sheets, cells, formats).
using System;
using System.Collections.Generic;
using System.Linq;

namespace ExcelStandIn
{
    /// <summary>An Excel error value (#DIV/0! ...); through the interfaces it reads as the Int32 COM error code, as in Excel.</summary>
    internal sealed class XError
    {
        public static readonly string[] Texts = { "#NULL!", "#DIV/0!", "#VALUE!", "#REF!", "#NAME?", "#NUM!", "#N/A" };
        static readonly int[] Codes = { 2000, 2007, 2015, 2023, 2029, 2036, 2042 };
        public readonly string Text;
        public XError(string text) { Text = Array.IndexOf(Texts, text) >= 0 ? text : "#VALUE!"; }
        public int ComCode => unchecked((int)0x800A0000) + Codes[Array.IndexOf(Texts, Text)];
        public override string ToString() => Text;
    }

    /// <summary>Cell format: number format, font, fill, alignment (Excel's colour ints are BGR: R + G*256 + B*65536).</summary>
    internal sealed class XStyle
    {
        public string NumberFormat = "General", FontName = "Calibri";
        public double FontSize = 11;
        public bool Bold, Italic, Strike, Subscript, Superscript, Wrap, Locked = true;
        public int Underline = -4142, FontColor, HAlign = 1, VAlign = -4107; // xlUnderlineStyleNone, xlGeneral, xlBottom
        public int? Fill;
        public XStyle Clone() => (XStyle)MemberwiseClone();
        public string FontKey => string.Join("|", FontName, FontSize, Bold, Italic, Strike, Subscript, Superscript, Underline, FontColor);
        public string Key => string.Join("|", NumberFormat, FontKey, Wrap, Locked, HAlign, VAlign, Fill);
    }

    internal sealed class XCell
    {
        public object Value;      // null, double, string, bool or XError; for a formula cell its last result
        public string Formula;    // "=..." or null
        public bool IsArray;      // an array formula ({=...})
        public XStyle Style = new XStyle();
        public XStyle[] Chars;    // per-character fonts of a text (rich text), null when the whole cell has Style's font
        public XCell Clone() => new XCell { Value = Value, Formula = Formula, Style = Style.Clone(), Chars = Chars?.Select(s => s.Clone()).ToArray() };
        public bool IsEmpty => Value == null && Formula == null;
    }

    internal sealed class XLink { public string Address, SubAddress, ScreenTip, Text; }

    internal sealed class XShape
    {
        public string Name; public int Type = 13; // msoPicture
        public float Left, Top, Width, Height; public byte[] Image;
        public System.Drawing.SizeF Natural; // the picture's own size in points
        public int Placement = 2; // xlMove
    }

    internal sealed class XSheet
    {
        public XBook Book;
        public string Name;
        public int Visible = -1;  // XlSheetVisibility: -1 visible, 0 hidden, 2 very hidden
        public bool Protected; public string Password;
        public object FileProtection; // a loaded .xlsx sheet's protection record (its password hash), saved again while no Protect changed it
        public Func<string, bool> PasswordOk = x => true; // Unprotect's check: the password given to Protect, or a file's stored hash
        public readonly Dictionary<long, XCell> Cells = new Dictionary<long, XCell>();
        public readonly HashSet<int> HiddenRows = new HashSet<int>(), HiddenCols = new HashSet<int>();
        public readonly Dictionary<int, double> RowHeights = new Dictionary<int, double>(), ColWidths = new Dictionary<int, double>();
        public readonly List<Rect> Merged = new List<Rect>();
        public readonly Dictionary<long, XLink> Links = new Dictionary<long, XLink>();
        public readonly Dictionary<long, string> Comments = new Dictionary<long, string>();
        public readonly List<XShape> Shapes = new List<XShape>();
        public readonly Dictionary<string, object> Page = new Dictionary<string, object>(); // PageSetup values by member name
        public object Wrapper;    // the one Worksheet object that stands for this sheet
        public List<Rect> Selection = new List<Rect> { new Rect(1, 1, 1, 1) }; public int ActiveRow = 1, ActiveCol = 1;
        public readonly SortedSet<int> RowBreaks = new SortedSet<int>(); // manual page breaks above these rows
        public readonly List<(bool byCols, int at, int n, int lo, int hi)> Shifts = new List<(bool, int, int, int, int)>(); // every Shift, for the ranges to follow

        public const double DefaultRowHeight = 15, DefaultColWidth = 8.43;
        public static long Key(int r, int c) => ((long)r << 16) | (uint)c;
        public static int RowOf(long k) => (int)(k >> 16);
        public static int ColOf(long k) => (int)(k & 0xFFFF);

        public XCell Get(int r, int c) => Cells.TryGetValue(Key(r, c), out var x) ? x : null;
        public XCell At(int r, int c)
        {
            var k = Key(r, c);
            if (!Cells.TryGetValue(k, out var x)) Cells[k] = x = new XCell();
            return x;
        }

        /// <summary>The block from the first to the last non-empty (or formatted) cell, as Excel's UsedRange; A1 for an empty sheet.</summary>
        public Rect Used()
        {
            if (Cells.Count == 0) return new Rect(1, 1, 1, 1);
            int r1 = int.MaxValue, c1 = int.MaxValue, r2 = 0, c2 = 0;
            foreach (var k in Cells.Keys)
            {
                int r = RowOf(k), c = ColOf(k);
                r1 = Math.Min(r1, r); r2 = Math.Max(r2, r); c1 = Math.Min(c1, c); c2 = Math.Max(c2, c);
            }
            return new Rect(r1, c1, r2, c2);
        }

        public Rect? MergeAt(int r, int c) { foreach (var m in Merged) if (m.Contains(r, c)) return m; return null; }

        public double RowHeight(int r) => HiddenRows.Contains(r) ? 0 : RowHeights.TryGetValue(r, out var h) ? h : DefaultRowHeight;
        public double ColWidth(int c) => HiddenCols.Contains(c) ? 0 : ColWidths.TryGetValue(c, out var w) ? w : DefaultColWidth;
        public static double ColPoints(double chars) => Math.Round(chars * 7 + 5) * 0.75; // width in characters → points (Calibri 11)
        public double Left(int c) { double x = 0; for (int i = 1; i < c; i++) x += HiddenCols.Contains(i) ? 0 : ColPoints(ColWidth(i)); return x; }
        public double Top(int r) { double y = 0; for (int i = 1; i < r; i++) y += RowHeight(i); return y; }

        /// <summary>Sets a column's width or a row's height (null: the standard one); as in Excel, pictures right of / below it move with their cells.</summary>
        public void Size(bool col, int i, double? v)
        {
            var sizes = col ? ColWidths : RowHeights;
            double edge = Shapes.Count == 0 ? 0 : col ? Left(i + 1) : Top(i + 1);
            if (v.HasValue) sizes[i] = v.Value; else sizes.Remove(i);
            float d = Shapes.Count == 0 ? 0 : (float)((col ? Left(i + 1) : Top(i + 1)) - edge);
            if (d == 0) return;
            foreach (var p in Shapes.Where(p => p.Placement != 3 && (col ? p.Left : p.Top) >= edge - 0.01)) if (col) p.Left += d; else p.Top += d;
        }

        /// <summary>
        /// Moves what lies in columns c1..c2 at or below row `at` by n rows (n &lt; 0 deletes rows at..at-n-1);
        /// with byCols the same across columns. Whole rows/columns also carry their heights/widths and hidden flags.
        /// Same-sheet references in the book's formulas follow the moved cells.
        /// </summary>
        public void Shift(bool byCols, int at, int n, int lo, int hi)
        {
            Func<int, int, (int, int)> f = (r, c) =>
            {
                int along = byCols ? c : r, across = byCols ? r : c;
                if (across < lo || across > hi || along < at) return (r, c);
                if (n < 0 && along < at - n) return (-1, -1);
                return byCols ? (r, c + n) : (r + n, c);
            };
            ShiftKeys(Cells, f); ShiftKeys(Links, f); ShiftKeys(Comments, f);
            for (int i = Merged.Count - 1; i >= 0; i--)
            {
                var m = Merged[i]; var (r1, c1) = f(m.R1, m.C1); var (r2, c2) = f(m.R2, m.C2);
                if (r1 < 0 || r2 < 0) Merged.RemoveAt(i); else Merged[i] = new Rect(r1, c1, r2, c2);
            }
            bool whole = lo == 1 && hi == (byCols ? Addr.MaxRow : Addr.MaxCol);
            if (whole)
            {
                var hidden = byCols ? HiddenCols : HiddenRows; var sizes = byCols ? ColWidths : RowHeights;
                var hs = hidden.Select(i => i < at ? i : n < 0 && i < at - n ? -1 : i + n).Where(i => i > 0).ToList();
                hidden.Clear(); hs.ForEach(i => hidden.Add(i));
                var ss = sizes.Select(kv => new KeyValuePair<int, double>(kv.Key < at ? kv.Key : n < 0 && kv.Key < at - n ? -1 : kv.Key + n, kv.Value)).Where(kv => kv.Key > 0).ToList();
                sizes.Clear(); ss.ForEach(kv => sizes[kv.Key] = kv.Value);
            }
            Book.ShiftRefs(this, byCols, at, n, lo, hi);
            Shifts.Add((byCols, at, n, lo, hi));
            Book.Dirty = true;
        }

        /// <summary>Where a block is after a Shift: moved when it lies at or past the moved cells, grown or shrunk when they go through it.</summary>
        public static Rect Follow(Rect r, (bool byCols, int at, int n, int lo, int hi) m)
        {
            int p1 = m.byCols ? r.C1 : r.R1, p2 = m.byCols ? r.C2 : r.R2, q1 = m.byCols ? r.R1 : r.C1, q2 = m.byCols ? r.R2 : r.C2, end = m.at - m.n - 1;
            if (q1 < m.lo || q2 > m.hi || p2 < m.at || m.n < 0 && p1 >= m.at && p2 <= end) return r; // beside or before them, or deleted with them
            if (m.n > 0) { if (p1 >= m.at) p1 += m.n; p2 += m.n; }
            else { p1 = p1 < m.at ? p1 : p1 > end ? p1 + m.n : m.at; p2 = p2 > end ? p2 + m.n : m.at - 1; }
            int max = m.byCols ? Addr.MaxCol : Addr.MaxRow;
            p1 = Math.Min(p1, max); p2 = Math.Min(p2, max);
            return m.byCols ? new Rect(q1, p1, q2, p2) : new Rect(p1, q1, p2, q2);
        }

        static void ShiftKeys<T>(Dictionary<long, T> d, Func<int, int, (int, int)> f)
        {
            var moved = new List<KeyValuePair<long, T>>();
            foreach (var kv in d.ToList())
            {
                var (r, c) = f(RowOf(kv.Key), ColOf(kv.Key));
                if (r == RowOf(kv.Key) && c == ColOf(kv.Key)) continue;
                d.Remove(kv.Key); if (r > 0) moved.Add(new KeyValuePair<long, T>(Key(r, c), kv.Value));
            }
            foreach (var kv in moved) d[kv.Key] = kv.Value;
        }
    }

    internal sealed class XName { public string Name, RefersTo, Comment; }

    internal sealed partial class XBook
    {
        public string FullName, Name;
        public int FileFormat = 51;   // xlOpenXMLWorkbook
        public readonly List<XSheet> Sheets = new List<XSheet>();
        public readonly List<XName> Names = new List<XName>();
        public bool ProtectStructure, Saved = true, Dirty;
        public bool HasVBProject;     // the file holds a VBA project (read on load; the project itself is not kept)
        public XSheet Active;
        public readonly List<XSheet> Group = new List<XSheet>(); // the window's selected sheets when grouped (Select(false)); empty: the active one
        public object Wrapper;        // the one Workbook object that stands for this book

        public XSheet AddSheet(string name, int index)
        {
            var s = new XSheet { Book = this, Name = name ?? NextSheetName() };
            Sheets.Insert(Math.Max(0, Math.Min(index, Sheets.Count)), s);
            return s;
        }

        public string NextSheetName()
        {
            for (int i = 1; ; i++) if (Find("Sheet" + i) == null) return "Sheet" + i;
        }

        public XSheet Find(string name) => Sheets.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
    }
}
