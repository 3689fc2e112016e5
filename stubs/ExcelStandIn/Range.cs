// Stands in for Excel (not rebuilt here): Excel's Range object over the in-memory cell store, with Areas, Font,
// Interior and Characters. The class is CellRange because a C# class cannot hold a member named like itself (Range.Range).
// Members are public (not explicit) so the add-in's `dynamic` calls reach them.
// Not done: borders, conditional formats.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using X = Microsoft.Office.Interop.Excel;

namespace ExcelStandIn
{
    internal static class Arg
    {
        public static bool Given(object o) => o != null && !(o is Missing) && !(o is DBNull);
        public static int Int(object o, int def) => Given(o) ? Convert.ToInt32(o, CultureInfo.InvariantCulture) : def;
        public static bool Bool(object o, bool def) => Given(o) ? Convert.ToBoolean(o, CultureInfo.InvariantCulture) : def;
        public static string Str(object o) => Given(o) ? Convert.ToString(o, CultureInfo.InvariantCulture) : null;
        public static COMException Fail(string what) => new COMException(what, unchecked((int)0x800A03EC));
    }

    public sealed class CellRange : X.Range
    {
        internal readonly XSheet S;
        readonly List<Rect> areas;
        int seen; // how many of the sheet's row/column shifts the areas follow
        readonly int kind; // 0 cells, 1 rows (Rows), 2 columns (Columns), 3 the Range[...] accessor

        internal CellRange(XSheet s, IEnumerable<Rect> areas, int kind = 0) { S = s; this.areas = areas.ToList(); seen = s.Shifts.Count; this.kind = kind; }

        /// <summary>The blocks, moved with the rows/columns inserted or deleted since (as an Excel Range keeps pointing at its cells).</summary>
        internal List<Rect> A
        {
            get
            {
                while (seen < S.Shifts.Count) { var m = S.Shifts[seen++]; for (int i = 0; i < areas.Count; i++) areas[i] = XSheet.Follow(areas[i], m); }
                return areas;
            }
        }
        internal CellRange(XSheet s, Rect r, int kind = 0) : this(s, new[] { r }, kind) { }
        internal Rect R => A[0];
        internal Application App => Workbook.Of(S.Book).App;
        IEnumerable<(int r, int c)> Each(Rect r) { for (int i = r.R1; i <= r.R2; i++) for (int j = r.C1; j <= r.C2; j++) yield return (i, j); }
        /// <summary>Whole rows/columns are cut to the used part of the sheet, so a loop over them stays finite.</summary>
        internal Rect Cap(Rect r)
        {
            var u = S.Used();
            return new Rect(r.R1, r.C1, r.FullCols ? Math.Max(r.R1, Math.Min(r.R2, u.R2)) : r.R2, r.FullRows ? Math.Max(r.C1, Math.Min(r.C2, u.C2)) : r.C2);
        }
        IEnumerable<(int r, int c)> Cells_() => A.SelectMany(a => Each(Cap(a)));
        internal void Touch() { S.Book.Dirty = true; S.Book.Saved = false; }
        void Writable(int r, int c)
        {
            if (S.Protected && (S.Get(r, c)?.Style.Locked ?? true)) throw Arg.Fail("The cell or chart you're trying to change is on a protected sheet.");
        }

        // ---------- indexing ----------

        [System.Runtime.CompilerServices.IndexerName("Item")]
        public dynamic this[object RowIndex, [Optional] object ColumnIndex]
        {
            get => At(RowIndex, ColumnIndex);
            set => At(RowIndex, ColumnIndex).Value = value;
        }

        public dynamic get__Default([Optional] object RowIndex, [Optional] object ColumnIndex) =>
            Arg.Given(RowIndex) ? (object)At(RowIndex, ColumnIndex) : Value;

        CellRange At(object i, object j)
        {
            switch (kind)
            {
                case 3: return Resolve(i, j);
                case 1:
                    if (i is string rs) return Sub(rs, 1);
                    int ri = Arg.Int(i, 1);
                    return new CellRange(S, new Rect(R.R1 + ri - 1, R.C1, R.R1 + ri - 1, R.C2), 1);
                case 2:
                    if (i is string cs) return cs.Contains(":") || !Regex.IsMatch(cs, "^[A-Za-z]{1,3}$") ? Sub(cs, 2) : Sub(cs + ":" + cs, 2);
                    int ci = Arg.Int(i, 1);
                    return new CellRange(S, new Rect(R.R1, R.C1 + ci - 1, R.R2, R.C1 + ci - 1), 2);
            }
            if (Arg.Given(j))
            {
                int r = R.R1 + Arg.Int(i, 1) - 1, c = R.C1 + (j is string col ? Addr.ColIndex(col) : Arg.Int(j, 1)) - 1;
                return new CellRange(S, new Rect(r, c, r, c));
            }
            int n = Arg.Int(i, 1) - 1, w = R.Cols;
            return new CellRange(S, new Rect(R.R1 + n / w, R.C1 + n % w, R.R1 + n / w, R.C1 + n % w));
        }

        CellRange Sub(string address, int k)
        {
            var r = Resolve(address, null);
            return new CellRange(r.S, r.A.Select(a => new Rect(k == 2 ? R.R1 : a.R1, k == 1 ? R.C1 : a.C1, k == 2 ? R.R2 : a.R2, k == 1 ? R.C2 : a.C2)), k);
        }

        /// <summary>Range[Cell1, Cell2]: an address (relative to this range, as rng.Range["A1"]), a defined name, or the block spanning two cells.</summary>
        internal CellRange Resolve(object cell1, object cell2)
        {
            CellRange one = cell1 as CellRange;
            if (one == null)
            {
                var text = Arg.Str(cell1) ?? throw Arg.Fail("Method 'Range' failed");
                if (Addr.TryParse(text, out var sheet, out var rects))
                {
                    var s = sheet == null ? S : S.Book.Find(sheet) ?? throw Arg.Fail("Method 'Range' failed");
                    int dr = R.R1 - 1, dc = R.C1 - 1;
                    one = new CellRange(s, rects.Select(x => new Rect(x.FullRows ? x.R1 : x.R1 + dr, x.FullCols ? x.C1 : x.C1 + dc, x.FullRows ? x.R2 : x.R2 + dr, x.FullCols ? x.C2 : x.C2 + dc)));
                }
                else
                {
                    var nm = S.Book.Names.FirstOrDefault(n => string.Equals(n.Name, text, StringComparison.OrdinalIgnoreCase));
                    if (nm == null || !Addr.TryParse(nm.RefersTo, out var ns, out var nr)) throw Arg.Fail("Method 'Range' failed");
                    one = new CellRange(ns == null ? S : S.Book.Find(ns), nr);
                }
            }
            if (!Arg.Given(cell2)) return one;
            var two = cell2 as CellRange ?? Resolve(cell2, null);
            int r1 = Math.Min(one.R.R1, two.R.R1), c1 = Math.Min(one.R.C1, two.R.C1), r2 = Math.Max(one.R.R2, two.R.R2), c2 = Math.Max(one.R.C2, two.R.C2);
            return new CellRange(one.S, new Rect(r1, c1, r2, c2));
        }

        public X.Range Range => new CellRange(S, A, 3);
        public X.Range Cells => new CellRange(S, A, 0);
        public X.Range Rows => new CellRange(S, A, 1);
        public X.Range Columns => new CellRange(S, A, 2);
        /// <summary>Whole rows / whole columns, counted and hidden as rows / columns (also those of a whole-sheet range).</summary>
        public X.Range EntireRow => new CellRange(S, A.Select(a => new Rect(a.R1, 1, a.R2, Addr.MaxCol)), 1);
        public X.Range EntireColumn => new CellRange(S, A.Select(a => new Rect(1, a.C1, Addr.MaxRow, a.C2)), 2);
        public X.RangeAccessor Offset => new Accessor((a, b) => get_Offset(a, b));
        public dynamic Resize => new Accessor((a, b) => get_Resize(a, b));
        X.RangeAccessor X.Range.End => End;
        /// <summary>End[Direction]; typed dynamic so the late-bound call form End(Direction) works too.</summary>
        public dynamic End => new Accessor((a, b) => EndAt(Arg.Int(a, -4121)));
        public X.CharactersAccessor Characters => new CharsAccessor(this);
        /// <summary>End[Direction] in its method form (called late-bound by the add-in).</summary>
        public X.Range get_End(X.XlDirection Direction) => EndAt((int)Direction);

        public X.Range get_Offset([Optional] object RowOffset, [Optional] object ColumnOffset)
        {
            int dr = Arg.Int(RowOffset, 0), dc = Arg.Int(ColumnOffset, 0);
            return new CellRange(S, A.Select(a => new Rect(a.R1 + dr, a.C1 + dc, a.R2 + dr, a.C2 + dc)), kind == 3 ? 0 : kind);
        }

        public X.Range get_Resize([Optional] object RowSize, [Optional] object ColumnSize) =>
            new CellRange(S, new Rect(R.R1, R.C1, R.R1 + Arg.Int(RowSize, R.Rows) - 1, R.C1 + Arg.Int(ColumnSize, R.Cols) - 1));

        /// <summary>
        /// Very large cell counts are clamped to int.MaxValue here. Excel's Count instead raises an
        /// overflow error for ranges beyond that size, such as a whole sheet, and leaves those
        /// ranges to CountLarge.
        /// </summary>
        public int Count => kind == 1 ? A.Sum(a => a.Rows) : kind == 2 ? A.Sum(a => a.Cols) : (int)Math.Min(int.MaxValue, A.Sum(a => (long)a.Rows * a.Cols));
        public int Row => R.R1;
        public int Column => R.C1;
        public X.Areas Areas => new Areas(this);
        public X.Application Application => App;
        public X.Worksheet Worksheet => ExcelStandIn.Worksheet.Of(S);
        public dynamic Parent => ExcelStandIn.Worksheet.Of(S);

        public IEnumerator GetEnumerator()
        {
            foreach (var a in A.Select(Cap))
            {
                if (kind == 1) for (int r = a.R1; r <= a.R2; r++) yield return new CellRange(S, new Rect(r, a.C1, r, a.C2), 1);
                else if (kind == 2) for (int c = a.C1; c <= a.C2; c++) yield return new CellRange(S, new Rect(a.R1, c, a.R2, c), 2);
                else foreach (var (r, c) in Each(a)) yield return new CellRange(S, new Rect(r, c, r, c));
            }
        }

        // ---------- values ----------

        static object Out(XCell c, bool v2) =>
            c?.Value == null ? null : c.Value is XError e ? e.ComCode
            : !v2 && c.Value is double d && XBook.IsDateFormat(c.Style.NumberFormat) ? DateTime.FromOADate(d) : c.Value;

        object Read(Func<int, int, object> f)
        {
            S.Book.Recalc();
            // Whole rows or columns are read only as far as the used area here. The array returned
            // is therefore smaller than the full-length one Excel returns for such a range.
            var r = Cap(R);
            if (r.Rows == 1 && r.Cols == 1) return f(r.R1, r.C1);
            var arr = Array.CreateInstance(typeof(object), new[] { r.Rows, r.Cols }, new[] { 1, 1 });
            foreach (var (i, j) in Each(r)) arr.SetValue(f(i, j), i - r.R1 + 1, j - r.C1 + 1);
            return arr;
        }

        void Write(object v, Action<XCell, object> put)
        {
            foreach (var a in A.Select(Cap))
                foreach (var (i, j) in Each(a))
                {
                    Writable(i, j);
                    object x = v;
                    if (v is Array arr && !(v is byte[]))
                    {
                        int di = i - a.R1, dj = j - a.C1;
                        if (arr.Rank == 2) x = di < arr.GetLength(0) && dj < arr.GetLength(1) ? arr.GetValue(arr.GetLowerBound(0) + di, arr.GetLowerBound(1) + dj) : new XError("#N/A");
                        else x = dj < arr.Length && (di == 0 || arr.Length == 1) ? arr.GetValue(arr.GetLowerBound(0) + dj) : new XError("#N/A");
                    }
                    put(S.At(i, j), x);
                }
            Touch();
        }

        public dynamic Value { get => Read((r, c) => Out(S.Get(r, c), false)); set => Write((object)value, XBook.Enter); }
        public dynamic Value2 { get => Read((r, c) => Out(S.Get(r, c), true)); set => Write((object)value, XBook.Enter); }
        public dynamic get_Value([Optional] object RangeValueDataType) => Value;
        public void set_Value([Optional] object RangeValueDataType, [Optional] object value) => Value = value;

        public dynamic Formula
        {
            get => Read((r, c) => { var x = S.Get(r, c); return x?.Formula ?? (x?.Value is double d ? d.ToString("R", CultureInfo.InvariantCulture) : x?.Value is bool b ? (b ? "TRUE" : "FALSE") : x?.Value?.ToString() ?? ""); });
            set => Write((object)value, XBook.Enter);
        }

        /// <summary>True when every cell holds a formula, false when none does, null when mixed (as Excel). Read-only in Excel.</summary>
        public dynamic HasFormula
        {
            get { var f = Cells_().Select(p => S.Get(p.r, p.c)?.Formula != null).Distinct().ToList(); return f.Count == 1 ? f[0] : (object)null; }
            set => throw Arg.Fail("Unable to set the HasFormula property of the Range class");
        }

        public dynamic Text
        {
            get
            {
                S.Book.Recalc();
                var t = Cells_().Select(p => XBook.Display(S.Get(p.r, p.c))).Distinct().Take(2).ToList();
                return t.Count == 1 ? t[0] : (object)null;
            }
        }

        public dynamic Address => new AddressText(this);
        public dynamic AddressLocal => new AddressText(this);

        public string get_Address([Optional] object RowAbsolute, [Optional] object ColumnAbsolute, [Optional] X.XlReferenceStyle ReferenceStyle, [Optional] object External, [Optional] object RelativeTo)
        {
            // RelativeTo is never read here, whereas Excel uses it as the base cell for relative
            // R1C1 addresses.
            bool ra = Arg.Bool(RowAbsolute, true), ca = Arg.Bool(ColumnAbsolute, true), r1c1 = (int)ReferenceStyle == -4150;
            var s = string.Join(",", A.Select(a => Addr.Format(a, ra, ca, r1c1)));
            return Arg.Bool(External, false) ? "[" + S.Book.Name + "]" + Addr.SheetPrefix(S.Name) + s : s;
        }

        public string get_AddressLocal([Optional] object RowAbsolute, [Optional] object ColumnAbsolute, [Optional] X.XlReferenceStyle ReferenceStyle, [Optional] object External, [Optional] object RelativeTo) =>
            get_Address(RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo);

        // ---------- formats ----------

        /// <summary>The formats of the cells (and of the characters of rich-text cells); `create` makes missing cells to format.</summary>
        internal IEnumerable<XStyle> Styles(bool create)
        {
            foreach (var (i, j) in Cells_().ToList())
            {
                var c = create ? S.At(i, j) : S.Get(i, j) ?? new XCell();
                yield return c.Style;
                foreach (var ch in c.Chars ?? new XStyle[0]) yield return ch;
            }
        }

        /// <summary>One value when all cells agree, else null (Excel's "mixed").</summary>
        internal object Common(Func<XStyle, object> f) => ExcelStandIn.Font.Agree(Styles(false), f);

        internal void Restyle(Action<XStyle> f)
        {
            foreach (var s in Styles(true)) f(s);
            Touch();
        }

        public dynamic NumberFormat { get => Common(s => s.NumberFormat); set => Restyle(s => s.NumberFormat = (string)value); }
        public dynamic NumberFormatLocal { get => NumberFormat; set => NumberFormat = value; }
        public dynamic HorizontalAlignment { get => Common(s => s.HAlign); set => Restyle(s => s.HAlign = Convert.ToInt32(value)); }
        public dynamic VerticalAlignment { get => Common(s => s.VAlign); set => Restyle(s => s.VAlign = Convert.ToInt32(value)); }
        /// <summary>The stand-in knows only Excel's Normal style: setting it clears the formats, any other name fails.</summary>
        public dynamic Style
        {
            // Reading always gives a Normal style object here, whatever the cells are formatted
            // with. Excel returns the style actually applied to the cells.
            get => new StyleObj("Normal");
            set { string n = value is StyleObj so ? so.NameLocal : value?.ToString(); if (n == "Normal" || n == "常规") ClearFormats(); else throw Arg.Fail("Style '" + n + "' is not known to the stand-in"); }
        }
        public X.Font Font => new Font(Styles, Touch);
        public X.Interior Interior => new Interior(this);

        public dynamic ColumnWidth
        {
            get { var w = Enumerable.Range(R.C1, R.Cols).Select(S.ColWidth).Distinct().Take(2).ToList(); return w.Count == 1 ? w[0] : (object)null; }
            set { for (int c = R.C1; c <= R.C2; c++) S.Size(true, c, (double)value); Touch(); }
        }

        public dynamic RowHeight
        {
            get { var h = Enumerable.Range(R.R1, Math.Min(R.Rows, 100000)).Select(S.RowHeight).Distinct().Take(2).ToList(); return h.Count == 1 ? h[0] : (object)null; }
            set { for (int r = R.R1; r <= R.R2; r++) S.Size(false, r, (double)value); Touch(); }
        }

        bool ByRows => kind == 1 || kind != 2 && R.FullRows;
        bool ByCols => kind == 2 || kind != 1 && R.FullCols;

        /// <summary>Hidden rows (for rows) or columns (for columns); Excel refuses it on a block that is neither.</summary>
        public dynamic Hidden
        {
            get
            {
                if (!ByRows && !ByCols) throw Arg.Fail("Unable to get the Hidden property of the Range class");
                var set = ByRows ? S.HiddenRows : S.HiddenCols;
                var cap = Cap(R);
                return ByRows ? Enumerable.Range(cap.R1, cap.Rows).All(set.Contains) : Enumerable.Range(cap.C1, cap.Cols).All(set.Contains);
            }
            set
            {
                if (!ByRows && !ByCols) throw Arg.Fail("Unable to set the Hidden property of the Range class");
                bool h = Convert.ToBoolean(value);
                foreach (var a in A)
                    for (int i = ByRows ? a.R1 : a.C1; i <= (ByRows ? a.R2 : a.C2); i++)
                        if (h) (ByRows ? S.HiddenRows : S.HiddenCols).Add(i); else (ByRows ? S.HiddenRows : S.HiddenCols).Remove(i);
                Touch();
            }
        }

        public dynamic Left => S.Left(R.C1);
        public dynamic Top => S.Top(R.R1);
        public dynamic Width => Enumerable.Range(R.C1, R.Cols).Sum(c => S.HiddenCols.Contains(c) ? 0 : XSheet.ColPoints(S.ColWidth(c)));
        /// <summary>
        /// At most the first 100000 rows are summed here, as in RowHeight. Excel's Height counts
        /// every row of a whole column.
        /// </summary>
        public dynamic Height => Enumerable.Range(R.R1, Math.Min(R.Rows, 100000)).Sum(S.RowHeight);

        public X.Range MergeArea => new CellRange(S, S.MergeAt(R.R1, R.C1) ?? new Rect(R.R1, R.C1, R.R1, R.C1));

        /// <summary>Setting true merges the block (keeping the top-left value, as Excel); false unmerges what it touches.</summary>
        public dynamic MergeCells
        {
            get { var m = Cells_().Select(p => S.MergeAt(p.r, p.c) != null).Distinct().ToList(); return m.Count == 1 ? m[0] : (object)null; }
            set
            {
                foreach (var a in A)
                {
                    S.Merged.RemoveAll(m => m.Intersect(a) != null);
                    if (!Convert.ToBoolean(value)) continue;
                    foreach (var (i, j) in Each(a)) if (i != a.R1 || j != a.C1) { var c = S.Get(i, j); if (c != null) { c.Value = null; c.Formula = null; } }
                    S.Merged.Add(a);
                }
                Touch();
            }
        }

        public dynamic Name
        {
            get
            {
                var me = "=" + Addr.SheetPrefix(S.Name) + get_Address();
                var n = S.Book.Names.FirstOrDefault(x => string.Equals(x.RefersTo.Replace("'", ""), me.Replace("'", ""), StringComparison.OrdinalIgnoreCase));
                return n == null ? null : new DefinedName(S.Book, n);
            }
            set => new Names(S.Book).Add(value, "=" + Addr.SheetPrefix(S.Name) + get_Address());
        }

        public int PageBreak
        {
            // Only horizontal breaks above the range's first row are read and set here. Excel also
            // sets a vertical break when PageBreak is used on a column.
            get => S.RowBreaks.Contains(R.R1) ? -4135 : -4142;
            set { if (value == -4142) S.RowBreaks.Remove(R.R1); else S.RowBreaks.Add(R.R1); }
        }

        public X.Hyperlinks Hyperlinks => new Hyperlinks(S, A);

        // ---------- navigation ----------

        bool Filled(int r, int c) => !(S.Get(r, c)?.IsEmpty ?? true);

        public X.Range CurrentRegion
        {
            get
            {
                var r = R;
                for (bool grew = true; grew;)
                {
                    grew = false;
                    int r1 = Math.Max(1, r.R1 - 1), r2 = Math.Min(Addr.MaxRow, r.R2 + 1), c1 = Math.Max(1, r.C1 - 1), c2 = Math.Min(Addr.MaxCol, r.C2 + 1);
                    bool Any(int ra, int ca, int rb, int cb) { for (int i = ra; i <= rb; i++) for (int j = ca; j <= cb; j++) if (Filled(i, j)) return true; return false; }
                    if (r.R1 > 1 && Any(r1, c1, r1, c2)) { r.R1--; grew = true; }
                    if (r.R2 < Addr.MaxRow && Any(r2, c1, r2, c2)) { r.R2++; grew = true; }
                    if (r.C1 > 1 && Any(r1, c1, r2, c1)) { r.C1--; grew = true; }
                    if (r.C2 < Addr.MaxCol && Any(r1, c2, r2, c2)) { r.C2++; grew = true; }
                }
                return new CellRange(S, r);
            }
        }

        /// <summary>Ctrl+Arrow from the top-left cell: to the edge of the filled block, or to the next filled cell, or to the sheet's edge.</summary>
        internal CellRange EndAt(int dir)
        {
            int dr = dir == -4121 ? 1 : dir == -4162 ? -1 : 0, dc = dir == -4161 ? 1 : dir == -4159 ? -1 : 0;
            int r = R.R1, c = R.C1;
            bool In(int i, int j) => i >= 1 && j >= 1 && i <= Addr.MaxRow && j <= Addr.MaxCol;
            var u = S.Used();
            if (Filled(r, c) && In(r + dr, c + dc) && Filled(r + dr, c + dc))
                while (In(r + dr, c + dc) && Filled(r + dr, c + dc)) { r += dr; c += dc; }
            else
            {
                if (dr < 0 && r > u.R2 + 1) r = u.R2 + 1;   // nothing lies beyond the used block: start at its edge
                if (dc < 0 && c > u.C2 + 1) c = u.C2 + 1;
                do { r += dr; c += dc; } while (In(r, c) && !Filled(r, c) && (dr <= 0 || r <= u.R2) && (dc <= 0 || c <= u.C2));
                if (!In(r, c) || !Filled(r, c)) { r = dr > 0 ? Addr.MaxRow : dr < 0 ? 1 : R.R1; c = dc > 0 ? Addr.MaxCol : dc < 0 ? 1 : R.C1; }
            }
            return new CellRange(S, new Rect(r, c, r, c));
        }

        /// <summary>SpecialCells: constants/formulas (by value kind), blanks, visible cells, last cell; "No cells were found." as Excel when empty.</summary>
        public X.Range SpecialCells(X.XlCellType Type, [Optional] object Value)
        {
            S.Book.Recalc();
            var used = S.Used();
            if ((int)Type == 11) return new CellRange(S, new Rect(used.R2, used.C2, used.R2, used.C2));
            var area = Count == 1 ? new List<Rect> { used } : A.Select(a => a.Intersect(used)).Where(a => a != null).Select(a => a.Value).ToList();
            int mask = Arg.Int(Value, 23);
            bool Kind(object v) => ((v is double ? 1 : v is string ? 2 : v is bool ? 4 : v is XError ? 16 : 0) & mask) != 0;
            Func<int, int, bool> test;
            switch ((int)Type)
            {
                case 2: test = (r, c) => { var x = S.Get(r, c); return x != null && x.Formula == null && x.Value != null && Kind(x.Value); }; break;
                case -4123: test = (r, c) => { var x = S.Get(r, c); return x?.Formula != null && Kind(x.Value ?? 0d); }; break;
                case 4: test = (r, c) => !Filled(r, c); break;
                case 12: test = (r, c) => !S.HiddenRows.Contains(r) && !S.HiddenCols.Contains(c); if (Count > 1) area = A.Select(Cap).ToList(); break;
                // Other XlCellType values fail here, such as comments, validation or conditional
                // formats. Excel serves these as well.
                default: throw Arg.Fail("SpecialCells method of Range class failed");
            }
            var hits = area.SelectMany(a => Each(a)).Where(p => test(p.r, p.c)).Distinct().ToList();
            if (hits.Count == 0) throw Arg.Fail("No cells were found.");
            return new CellRange(S, Blocks(hits));
        }

        /// <summary>Cells gathered into blocks: runs along each row, then equal runs of adjacent rows joined.</summary>
        internal static List<Rect> Blocks(IEnumerable<(int r, int c)> cells)
        {
            var runs = new List<Rect>();
            foreach (var row in cells.OrderBy(p => p.r).ThenBy(p => p.c).GroupBy(p => p.r))
            {
                Rect? cur = null;
                foreach (var (r, c) in row)
                    if (cur is Rect k && k.C2 == c - 1) cur = new Rect(r, k.C1, r, c);
                    else { if (cur != null) runs.Add(cur.Value); cur = new Rect(r, c, r, c); }
                if (cur != null) runs.Add(cur.Value);
            }
            var blocks = new List<Rect>();
            foreach (var run in runs)
            {
                int i = blocks.FindIndex(b => b.R2 == run.R1 - 1 && b.C1 == run.C1 && b.C2 == run.C2);
                if (i >= 0) blocks[i] = new Rect(blocks[i].R1, run.C1, run.R2, run.C2); else blocks.Add(run);
            }
            return blocks;
        }

        // ---------- find / replace ----------

        internal Regex Pattern(object what, object lookAt, object matchCase) =>
            new Regex((Arg.Int(lookAt, 2) == 1 ? "^" : "") + Regex.Escape(Arg.Str(what) ?? "").Replace(@"~\*", "\u0001").Replace(@"~\?", "\u0002").Replace(@"\*", ".*").Replace(@"\?", ".").Replace("\u0001", @"\*").Replace("\u0002", @"\?") + (Arg.Int(lookAt, 2) == 1 ? "$" : ""),
                Arg.Bool(matchCase, false) ? RegexOptions.Singleline : RegexOptions.Singleline | RegexOptions.IgnoreCase);

        public X.Range Find(object What, [Optional] object After, [Optional] object LookIn, [Optional] object LookAt, [Optional] object SearchOrder, [Optional] X.XlSearchDirection SearchDirection, [Optional] object MatchCase, [Optional] object MatchByte, [Optional] object SearchFormat)
        {
            // MatchByte and SearchFormat are ignored in this stub, so Excel's search by cell
            // format does not happen.
            App.LastFind = (Pattern(What, LookAt, MatchCase), Arg.Int(LookIn, -4123) == -4123, Arg.Int(SearchOrder, 1) == 2, (int)SearchDirection == 2);
            return Search(After as CellRange);
        }

        public X.Range FindNext([Optional] object After) => Search(After as CellRange);

        CellRange Search(CellRange after)
        {
            var (re, formulas, byCols, back) = App.LastFind;
            if (re == null) return null;
            S.Book.Recalc();
            var order = A.Select(Cap).SelectMany(a => byCols ? Each(new Rect(a.C1, a.R1, a.C2, a.R2)).Select(p => (p.c, p.r)) : Each(a)).ToList();
            if (back) order.Reverse();
            int start = after == null ? (back ? order.Count - 1 : 0) : order.IndexOf((after.R.R1, after.R.C1));
            for (int k = 1; k <= order.Count; k++)
            {
                var (r, c) = order[(Math.Max(start, back ? -1 : 0) + k) % order.Count];
                var x = S.Get(r, c);
                if (x == null || x.IsEmpty) continue;
                if (re.IsMatch(formulas && x.Formula != null ? x.Formula : XBook.Display(x))) return new CellRange(S, new Rect(r, c, r, c));
            }
            return null;
        }

        public bool Replace(object What, object Replacement, [Optional] object LookAt, [Optional] object SearchOrder, [Optional] object MatchCase, [Optional] object MatchByte, [Optional] object SearchFormat, [Optional] object ReplaceFormat)
        {
            var re = Pattern(What, LookAt, MatchCase);
            var by = Arg.Str(Replacement) ?? "";
            foreach (var (r, c) in Cells_().ToList())
            {
                var x = S.Get(r, c);
                if (x == null || x.IsEmpty) continue;
                var text = x.Formula ?? (x.Value is double d ? d.ToString(CultureInfo.CurrentCulture) : XBook.Display(x));
                if (!re.IsMatch(text)) continue;
                Writable(r, c);
                XBook.Enter(x, re.Replace(text, by.Replace("$", "$$")));
            }
            Touch();
            return true;
        }

        // ---------- edit ----------

        public dynamic Select()
        {
            var book = Workbook.Of(S.Book);
            if (S.Book.Active != S || App.ActiveWorkbook != book) throw Arg.Fail("Select method of Range class failed");
            S.Selection = A.ToList();
            if (!S.Selection.Any(a => a.Contains(S.ActiveRow, S.ActiveCol))) { S.ActiveRow = R.R1; S.ActiveCol = R.C1; }
            App.SelectedObject = null;
            App.RaiseSelectionChange(S, this);
            return true;
        }

        public dynamic Clear()
        {
            foreach (var a in A.Select(Cap))
            {
                foreach (var (i, j) in Each(a)) { Writable(i, j); var k = XSheet.Key(i, j); S.Cells.Remove(k); S.Links.Remove(k); S.Comments.Remove(k); }
                S.Merged.RemoveAll(m => m.Intersect(a) != null);
            }
            Touch();
            return true;
        }

        public dynamic ClearFormats()
        {
            foreach (var (i, j) in Cells_()) if (S.Get(i, j) is XCell c) c.Style = new XStyle { Locked = c.Style.Locked };
            foreach (var a in A) S.Merged.RemoveAll(m => m.Intersect(a) != null);
            Touch();
            return true;
        }

        /// <summary>Clears values and formulas, keeping formats (called late-bound by the add-in).</summary>
        public dynamic ClearContents()
        {
            foreach (var (i, j) in Cells_().ToList()) { Writable(i, j); if (S.Get(i, j) is XCell c) { c.Value = null; c.Formula = null; } }
            Touch();
            return true;
        }

        /// <summary>Merge()/UnMerge() as MergeCells = true/false (called late-bound by the add-in).</summary>
        public dynamic Merge([Optional] object Across) { MergeCells = true; return true; }
        public dynamic UnMerge() { MergeCells = false; return true; }

        /// <summary>Removes the comments of the block (called late-bound by the add-in).</summary>
        public dynamic ClearComments()
        {
            foreach (var (i, j) in Cells_().ToList()) S.Comments.Remove(XSheet.Key(i, j));
            return true;
        }

        /// <summary>Copy with a Destination copies there; without, it puts the block on the stand-in's clipboard for PasteSpecial.</summary>
        public dynamic Copy([Optional] object Destination)
        {
            if (Destination is CellRange to) { PasteFrom(this, to, -4104, false, false); return true; }
            App.Clipboard = this;
            App.CutCopyMode = X.XlCutCopyMode.xlCopy;
            return true;
        }

        public dynamic PasteSpecial([Optional] X.XlPasteType Paste, [Optional] X.XlPasteSpecialOperation Operation, [Optional] object SkipBlanks, [Optional] object Transpose)
        {
            var from = App.Clipboard ?? throw Arg.Fail("PasteSpecial method of Range class failed");
            // The Operation argument is not used, so the add, subtract, multiply and divide pastes
            // of Excel do nothing different from a plain paste here.
            PasteFrom(from, this, Paste == 0 ? -4104 : (int)Paste, Arg.Bool(SkipBlanks, false), Arg.Bool(Transpose, false));
            return true;
        }

        /// <summary>
        /// Pastes `from` at the top-left of `to` as the XlPasteType says: everything (also all except borders: the stand-in has none),
        /// formulas, values, formats, comments, formulas or values with number formats, column widths; validation: the stand-in holds none.
        /// </summary>
        internal static void PasteFrom(CellRange from, CellRange to, int what, bool skipBlanks, bool transpose)
        {
            from.S.Book.Recalc();
            var src = from.Cap(from.R);
            var copies = new List<(int r, int c, XCell x, int i, int j)>();
            foreach (var (i, j) in from.Each(src))
            {
                int di = i - src.R1, dj = j - src.C1;
                if (transpose) { var t = di; di = dj; dj = t; }
                copies.Add((to.R.R1 + di, to.R.C1 + dj, from.S.Get(i, j)?.Clone(), i, j));
            }
            bool all = what == -4104 || what == 7 || what == 13 || what == 14, formulas = all || what == -4123 || what == 11;
            bool values = formulas || what == -4163 || what == 12, formats = all || what == -4122, numberFormats = what == 11 || what == 12;
            foreach (var (r, c, x, i, j) in copies)
            {
                if (skipBlanks && (x == null || x.IsEmpty)) continue;
                to.Writable(r, c);
                if (all || what == -4144)
                    if (from.S.Comments.TryGetValue(XSheet.Key(i, j), out var note)) to.S.Comments[XSheet.Key(r, c)] = note; else if (all) to.S.Comments.Remove(XSheet.Key(r, c));
                if (!values && !formats) continue;
                var d = to.S.At(r, c);
                if (values) { d.Value = x?.Value; d.Formula = formulas && x?.Formula != null ? XBook.MoveFormula(x.Formula, r - i, c - j) : null; }
                if (formats) d.Style = x?.Style.Clone() ?? new XStyle();
                else if (numberFormats && x != null) d.Style.NumberFormat = x.Style.NumberFormat;
            }
            if (what == 8 || all && from.R.FullCols)
                for (int j = src.C1; j <= src.C2; j++) to.S.ColWidths[to.R.C1 + j - src.C1] = from.S.ColWidth(j);
            if (formats)
                foreach (var m in from.S.Merged.Where(m => src.Contains(m.R1, m.C1) && src.Contains(m.R2, m.C2)).ToList())
                    to.S.Merged.Add(new Rect(to.R.R1 + m.R1 - src.R1, to.R.C1 + m.C1 - src.C1, to.R.R1 + m.R2 - src.R1, to.R.C1 + m.C2 - src.C1));
            to.Touch();
        }

        /// <summary>Inserts cells: whole rows/columns, or the block's cells shifted down (default) or right (xlShiftToRight).</summary>
        public dynamic Insert([Optional] object Shift, [Optional] object CopyOrigin)
        {
            // With a copy pending, Excel inserts the copied rows ("Insert Copied Cells") and leaves copy mode;
            // the range then refers to its own cells, moved down.
            var copied = App.CutCopyMode == X.XlCutCopyMode.xlCopy ? App.Clipboard : null;
            if (copied != null && R.FullRows && copied.R.FullRows)
            {
                int n = copied.R.Rows, at = R.R1;
                S.Shift(false, at, n, 1, Addr.MaxCol); // the copied block and this range follow their cells
                PasteFrom(copied, new CellRange(S, new Rect(at, 1, at + n - 1, Addr.MaxCol)), -4104, false, false);
                App.CutCopyMode = 0;
                return true;
            }
            if (R.FullRows) S.Shift(false, R.R1, R.Rows, 1, Addr.MaxCol);
            else if (R.FullCols) S.Shift(true, R.C1, R.Cols, 1, Addr.MaxRow);
            else if (Arg.Int(Shift, kind == 2 ? -4161 : -4121) == -4161) S.Shift(true, R.C1, R.Cols, R.R1, R.R2);
            else S.Shift(false, R.R1, R.Rows, R.C1, R.C2);
            return true;
        }

        /// <summary>Deletes cells: whole rows/columns, or the block with the cells below moved up (default) or those right moved left (xlShiftToLeft).</summary>
        public dynamic Delete([Optional] object Shift)
        {
            foreach (var a in A.OrderByDescending(a => a.R1).ThenByDescending(a => a.C1).ToList())
            {
                if (a.FullRows) S.Shift(false, a.R1, -a.Rows, 1, Addr.MaxCol);
                else if (a.FullCols) S.Shift(true, a.C1, -a.Cols, 1, Addr.MaxRow);
                else if (Arg.Int(Shift, kind == 2 ? -4159 : -4162) == -4159) S.Shift(true, a.C1, -a.Cols, a.R1, a.R2);
                else S.Shift(false, a.R1, -a.Rows, a.C1, a.C2);
            }
            return true;
        }

        /// <summary>Columns: width to fit the longest shown text; rows: back to the standard height.</summary>
        public dynamic AutoFit()
        {
            S.Book.Recalc();
            if (ByRows || kind != 2 && !ByCols) { for (int r = R.R1; r <= Cap(R).R2; r++) S.Size(false, r, null); return true; }
            var u = S.Used();
            for (int c = R.C1; c <= R.C2; c++)
            {
                int len = 0;
                for (int r = Math.Max(R.R1, u.R1); r <= Math.Min(R.R2, u.R2); r++)
                    len = Math.Max(len, XBook.Display(S.Get(r, c)).Sum(ch => ch > 255 ? 2 : 1));
                S.Size(true, c, len > 0 ? Math.Min(255, len + 0.71) : (double?)null);
            }
            Touch();
            return true;
        }

        public override string ToString() => Addr.SheetPrefix(S.Name) + get_Address();
    }

    /// <summary>
    /// Range.Address as the PIA gives it: read plainly it is the absolute A1 address (a string through `dynamic`);
    /// indexed (Address[false, false], Address[ReferenceStyle: ...]) it is get_Address with those arguments.
    /// </summary>
    public sealed class AddressText
    {
        readonly CellRange r;
        internal AddressText(CellRange r) { this.r = r; }
        public string this[[Optional] object RowAbsolute, [Optional] object ColumnAbsolute, [Optional] object ReferenceStyle, [Optional] object External, [Optional] object RelativeTo] =>
            r.get_Address(RowAbsolute, ColumnAbsolute, (X.XlReferenceStyle)Arg.Int(ReferenceStyle, 1), External, RelativeTo);
        public override string ToString() => r.get_Address();
        public static implicit operator string(AddressText a) => a?.ToString();
        public string[] Split(params char[] separator) => ToString().Split(separator);
        public bool Contains(string value) => ToString().Contains(value);
        public string Replace(string a, string b) => ToString().Replace(a, b);
        public override bool Equals(object o) => o != null && ToString() == o.ToString();
        public override int GetHashCode() => ToString().GetHashCode();
        public static bool operator ==(AddressText a, string b) => (string)a == b;
        public static bool operator !=(AddressText a, string b) => (string)a != b;
    }

    /// <summary>Offset[...], Resize[...], End[...]; reached late-bound it answers both indexing and a call (range.Resize(2, 3)).</summary>
    public sealed class Accessor : System.Dynamic.DynamicObject, X.RangeAccessor
    {
        readonly Func<object, object, X.Range> f;
        internal Accessor(Func<object, object, X.Range> f) { this.f = f; }
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public X.Range this[[Optional] object Arg1, [Optional] object Arg2] => f(Arg1, Arg2);
        public override bool TryGetIndex(System.Dynamic.GetIndexBinder b, object[] a, out object r) { r = f(a.Length > 0 ? a[0] : null, a.Length > 1 ? a[1] : null); return true; }
        public override bool TryInvoke(System.Dynamic.InvokeBinder b, object[] a, out object r) => TryGetIndex(null, a, out r);
    }

    public sealed class CharsAccessor : X.CharactersAccessor
    {
        readonly CellRange r;
        internal CharsAccessor(CellRange r) { this.r = r; }
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public X.Characters this[[Optional] object Start, [Optional] object Length] => new Characters(r, Arg.Int(Start, 1), Arg.Int(Length, -1));
    }

    public sealed class Areas : X.Areas
    {
        readonly CellRange r;
        internal Areas(CellRange r) { this.r = r; }
        public int Count => r.A.Count;
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public X.Range this[int Index] => new CellRange(r.S, r.A[Index - 1]);
        public IEnumerator GetEnumerator() => r.A.Select(a => new CellRange(r.S, a)).GetEnumerator();
    }

    /// <summary>The font of a range's cells or of some characters of a cell; a property reads null when they differ (as Excel).</summary>
    public sealed class Font : X.Font
    {
        readonly Fonts r;
        internal Font(Func<bool, IEnumerable<XStyle>> styles, Action touch) { r = new Fonts { Styles = styles, Touch = touch }; }
        internal static object Agree(IEnumerable<XStyle> styles, Func<XStyle, object> f) { var seen = styles.Select(f).Distinct().Take(2).ToList(); return seen.Count == 1 ? seen[0] : null; }
        sealed class Fonts
        {
            public Func<bool, IEnumerable<XStyle>> Styles; public Action Touch;
            public object Common(Func<XStyle, object> f) => Agree(Styles(false), f);
            public void Restyle(Action<XStyle> f) { foreach (var s in Styles(true).ToList()) f(s); Touch(); }
        }
        public dynamic Bold { get => r.Common(s => s.Bold); set => r.Restyle(s => s.Bold = Convert.ToBoolean(value)); }
        public dynamic Italic { get => r.Common(s => s.Italic); set => r.Restyle(s => s.Italic = Convert.ToBoolean(value)); }
        public dynamic Strikethrough { get => r.Common(s => s.Strike); set => r.Restyle(s => s.Strike = Convert.ToBoolean(value)); }
        public dynamic Subscript { get => r.Common(s => s.Subscript); set => r.Restyle(s => s.Subscript = Convert.ToBoolean(value)); }
        public dynamic Superscript { get => r.Common(s => s.Superscript); set => r.Restyle(s => s.Superscript = Convert.ToBoolean(value)); }
        public dynamic Underline { get => r.Common(s => s.Underline); set => r.Restyle(s => s.Underline = value is bool b ? (b ? 2 : -4142) : Convert.ToInt32(value)); }
        public dynamic Name { get => r.Common(s => s.FontName); set => r.Restyle(s => s.FontName = (string)value); }
        public dynamic Size { get => r.Common(s => s.FontSize); set => r.Restyle(s => s.FontSize = Convert.ToDouble(value)); }
        public dynamic Color { get => r.Common(s => (double)s.FontColor); set => r.Restyle(s => s.FontColor = Convert.ToInt32(value)); }
        /// <summary>Excel's style words: Regular, Bold, Italic, Bold Italic.</summary>
        public dynamic FontStyle
        {
            get => r.Common(s => s.Bold && s.Italic ? "Bold Italic" : s.Bold ? "Bold" : s.Italic ? "Italic" : "Regular");
            set { string v = value; r.Restyle(s => { s.Bold = v.Contains("Bold") || v.Contains("粗"); s.Italic = v.Contains("Italic") || v.Contains("倾"); }); }
        }
    }

    /// <summary>Fill colour (BGR int as Excel); ColorIndex -4142 (xlNone) when unfilled.</summary>
    public sealed class Interior : X.Interior
    {
        /// <summary>
        /// Only Excel's first eight default palette entries are known here. ColorIndex values 9 to
        /// 56, which Excel accepts, clear the fill. A fill colour not among these eight reads as 0,
        /// where Excel gives the nearest palette index.
        /// </summary>
        static readonly int[] Palette = { 0x000000, 0xFFFFFF, 0x0000FF, 0x00FF00, 0xFF0000, 0x00FFFF, 0xFF00FF, 0xFFFF00 };
        readonly CellRange r;
        internal Interior(CellRange r) { this.r = r; }
        public object Color { get => r.Common(s => (double)(s.Fill ?? 0xFFFFFF)); set => r.Restyle(s => s.Fill = Convert.ToInt32(value)); }
        public object ColorIndex
        {
            get => r.Common(s => s.Fill == null ? -4142 : Array.IndexOf(Palette, s.Fill.Value) + 1 is int i && i > 0 ? i : 0);
            set { int i = Convert.ToInt32(value); r.Restyle(s => s.Fill = i > 0 && i <= Palette.Length ? Palette[i - 1] : (int?)null); }
        }
    }

    /// <summary>Part of a cell's text: its text and its own font (rich text, kept per character and saved as rich text runs).</summary>
    public sealed class Characters : X.Characters
    {
        readonly CellRange r; readonly int start, length;
        internal Characters(CellRange r, int start, int length) { this.r = r; this.start = start; this.length = length; }
        string Whole => r.S.Get(r.R.R1, r.R.C1) is XCell c && c.Value != null ? XBook.Display(c) : "";
        int Len(string w) => Math.Max(0, Math.Min(length < 0 ? w.Length : length, w.Length - start + 1));
        public int Count => Len(Whole);

        /// <summary>The characters' own formats; the first change gives each character of the cell its own copy (rich text).</summary>
        IEnumerable<XStyle> Styles(bool create)
        {
            var w = Whole; int s = Math.Min(start - 1, w.Length), n = Len(w);
            var c = create ? r.S.At(r.R.R1, r.R.C1) : r.S.Get(r.R.R1, r.R.C1) ?? new XCell();
            if (c.Chars == null || c.Chars.Length != w.Length)
            {
                if (!create) return new[] { c.Style };
                c.Chars = w.Select(_ => c.Style.Clone()).ToArray();
            }
            return c.Chars.Skip(s).Take(n);
        }

        public X.Font Font => new Font(Styles, r.Touch);

        /// <summary>Replacing part of the text keeps the other characters' formats; the new text takes the format of the first replaced character.</summary>
        public string Text
        {
            get { var w = Whole; return start > w.Length ? "" : w.Substring(start - 1, Len(w)); }
            set
            {
                var w = Whole; int s = Math.Min(start - 1, w.Length), n = Len(w);
                var c = r.S.At(r.R.R1, r.R.C1); var old = c.Chars;
                r.Cells[1, 1].Value = w.Substring(0, s) + value + w.Substring(s + n);
                if (old == null || old.Length != w.Length || !(c.Value is string)) return;
                var like = s < old.Length ? old[s] : c.Style;
                c.Chars = old.Take(s).Concat((value ?? "").Select(_ => like.Clone())).Concat(old.Skip(s + n)).ToArray();
            }
        }
    }

    public sealed class StyleObj : X.Style
    {
        internal StyleObj(string name) { NameLocal = name; }
        public string NameLocal { get; }
    }
}
