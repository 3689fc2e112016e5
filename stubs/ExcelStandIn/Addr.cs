// Stands in for Excel (not rebuilt here): A1 / R1C1 cell addresses of the in-memory Excel stand-in.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ExcelStandIn
{
    /// <summary>A block of cells, 1-based and inclusive.</summary>
    internal struct Rect
    {
        public int R1, C1, R2, C2;
        public Rect(int r1, int c1, int r2, int c2)
        {
            R1 = Math.Min(r1, r2); R2 = Math.Max(r1, r2); C1 = Math.Min(c1, c2); C2 = Math.Max(c1, c2);
        }
        public int Rows => R2 - R1 + 1;
        public int Cols => C2 - C1 + 1;
        public bool Contains(int r, int c) => r >= R1 && r <= R2 && c >= C1 && c <= C2;
        public bool FullCols => R1 == 1 && R2 == Addr.MaxRow;
        public bool FullRows => C1 == 1 && C2 == Addr.MaxCol;
        public Rect? Intersect(Rect o)
        {
            int r1 = Math.Max(R1, o.R1), r2 = Math.Min(R2, o.R2), c1 = Math.Max(C1, o.C1), c2 = Math.Min(C2, o.C2);
            return r1 <= r2 && c1 <= c2 ? new Rect(r1, c1, r2, c2) : (Rect?)null;
        }
    }

    internal static class Addr
    {
        public const int MaxRow = 1048576, MaxCol = 16384;
        static readonly Regex Part = new Regex(@"^(?:\$?([A-Za-z]{1,3})\$?(\d+)|\$?([A-Za-z]{1,3})|\$?(\d+))$");

        public static string ColName(int c)
        {
            var s = "";
            for (; c > 0; c = (c - 1) / 26) s = (char)('A' + (c - 1) % 26) + s;
            return s;
        }

        public static int ColIndex(string name)
        {
            int c = 0;
            foreach (var ch in name.ToUpperInvariant()) c = c * 26 + ch - 'A' + 1;
            return c;
        }

        /// <summary>Splits "'Sheet 1'!A1:B2,C3" into the sheet name (null if none) and its blocks; false if it is no address (e.g. a defined name).</summary>
        public static bool TryParse(string text, out string sheet, out List<Rect> rects)
        {
            sheet = null; rects = new List<Rect>();
            foreach (var raw in SplitTop(text.Trim().TrimStart('=')))
            {
                var s = raw.Trim();
                int bang = s.LastIndexOf('!');
                if (bang >= 0)
                {
                    var sh = s.Substring(0, bang);
                    // A "[Book]" prefix is dropped, so a reference into another workbook resolves
                    // on this book's sheets here; Excel resolves it against the other book.
                    int rb = sh.LastIndexOf(']');
                    if (rb >= 0) sh = sh.Substring(rb + 1);
                    sheet = sh.Trim('\'').Replace("''", "'");
                    s = s.Substring(bang + 1);
                }
                var ends = s.Split(':');
                if (ends.Length > 2) return false;
                if (!TryEnd(ends[0], out var a, out var ka)) return false;
                var b = a; var kb = ka;
                if (ends.Length == 2 && !TryEnd(ends[1], out b, out kb)) return false;
                if (ka != kb || (ka != 0 && ends.Length == 1)) return false;
                if (ka == 1) rects.Add(new Rect(1, a.C1, MaxRow, b.C1));
                else if (ka == 2) rects.Add(new Rect(a.R1, 1, b.R1, MaxCol));
                else rects.Add(new Rect(a.R1, a.C1, b.R1, b.C1));
            }
            return rects.Count > 0;
        }

        // kind 0 = cell, 1 = whole column, 2 = whole row
        static bool TryEnd(string s, out Rect r, out int kind)
        {
            r = default; kind = 0;
            var m = Part.Match(s.Trim());
            if (!m.Success) return false;
            if (m.Groups[1].Success)
            {
                int row = int.Parse(m.Groups[2].Value), col = ColIndex(m.Groups[1].Value);
                r = new Rect(row, col, row, col);
            }
            else if (m.Groups[3].Success) { kind = 1; r.C1 = ColIndex(m.Groups[3].Value); }
            else { kind = 2; r.R1 = int.Parse(m.Groups[4].Value); }
            return r.R1 <= MaxRow && r.C1 <= MaxCol && (kind == 1 || r.R1 > 0) && (kind == 2 || r.C1 > 0);
        }

        static IEnumerable<string> SplitTop(string s)
        {
            int start = 0; bool q = false;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\'') q = !q;
                else if (s[i] == ',' && !q) { yield return s.Substring(start, i - start); start = i + 1; }
            }
            yield return s.Substring(start);
        }

        /// <summary>Excel's Address text of one block: "$A$1:$B$2", "$A:$A", "$1:$1", or R1C1 "R1C1:R2C2", "C1", "R1".</summary>
        public static string Format(Rect r, bool rowAbs = true, bool colAbs = true, bool r1c1 = false)
        {
            string rr = rowAbs ? "$" : "", cc = colAbs ? "$" : "";
            // In R1C1 form rowAbs and colAbs are ignored and the text is always absolute, as
            // "R2C3"; Excel writes relative parts as bracketed offsets, as "R[1]C[2]".
            if (r1c1)
            {
                if (r.FullCols) return "C" + r.C1 + (r.Cols > 1 ? ":C" + r.C2 : "");
                if (r.FullRows) return "R" + r.R1 + (r.Rows > 1 ? ":R" + r.R2 : "");
                var a = "R" + r.R1 + "C" + r.C1;
                return r.Rows == 1 && r.Cols == 1 ? a : a + ":R" + r.R2 + "C" + r.C2;
            }
            if (r.FullCols) return cc + ColName(r.C1) + ":" + cc + ColName(r.C2);
            if (r.FullRows) return rr + r.R1 + ":" + rr + r.R2;
            var s = cc + ColName(r.C1) + rr + r.R1;
            return r.Rows == 1 && r.Cols == 1 ? s : s + ":" + cc + ColName(r.C2) + rr + r.R2;
        }

        /// <summary>A sheet name as a formula prefix: quoted when it holds anything but letters, digits and '_'.</summary>
        public static string SheetPrefix(string name) =>
            Regex.IsMatch(name, @"^[\p{L}_][\p{L}\d_.]*$") ? name + "!" : "'" + name.Replace("'", "''") + "'!";
    }
}
