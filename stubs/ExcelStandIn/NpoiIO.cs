// Stands in for Excel (not rebuilt here): file reading/writing (.xlsx/.xlsm/.xls/.csv) and formula evaluation of the
// in-memory Excel stand-in, handed to NPOI. Formulas are evaluated by NPOI's evaluator; there is no formula engine here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace ExcelStandIn
{
    internal sealed partial class XBook
    {
        static readonly DataFormatter Formatter = new DataFormatter(CultureInfo.CurrentCulture);

        public static bool IsDateFormat(string fmt) =>
            fmt != null && fmt != "General" && DateUtil.IsADateFormat(BuiltinFormats.GetBuiltinFormat(fmt), fmt);

        /// <summary>What the cell shows (Excel's Range.Text), through NPOI's number-format rendering.</summary>
        public static string Display(XCell c)
        {
            // Number text comes only from the format code and ignores column width, so a number
            // too wide for its column never shows as "###" here, unlike Excel's Range.Text.
            if (c == null || c.Value == null) return "";
            switch (c.Value)
            {
                case double d: return Formatter.FormatRawCellContents(d, BuiltinFormats.GetBuiltinFormat(c.Style.NumberFormat), c.Style.NumberFormat);
                case bool b: return b ? "TRUE" : "FALSE";
                default: return c.Value.ToString();
            }
        }

        /// <summary>Excel's typed entry: "=..." is a formula, numbers/TRUE/FALSE become values unless the cell is formatted as text.</summary>
        public static void Enter(XCell c, object v)
        {
            c.Formula = null; c.Chars = null;
            switch (v)
            {
                case null: case DBNull _: c.Value = null; return;
                case string s when s.StartsWith("'"): c.Value = s.Length > 1 ? s.Substring(1) : null; return;
                case string s when s.StartsWith("=") && s.Length > 1: c.Formula = s; c.Value = null; return;
                case string s when s.Length == 0: c.Value = null; return;
                case string s when c.Style.NumberFormat != "@":
                    // Only plain numbers, optionally with thousand separators, are parsed; Excel
                    // also turns entries such as "50%" or currency text into numbers, while here
                    // they stay strings.
                    if (double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out var d)) { c.Value = d; return; }
                    // Dates are recognised only in the six year-first forms of DateForms, read
                    // with the invariant culture; Excel also accepts the system locale's date
                    // forms, such as month-first dates.
                    if (DateTime.TryParseExact(s, DateForms, CultureInfo.InvariantCulture, DateTimeStyles.None, out var t0)) { Enter(c, t0); return; }
                    if (s.Equals("TRUE", StringComparison.OrdinalIgnoreCase) || s.Equals("FALSE", StringComparison.OrdinalIgnoreCase)) { c.Value = s.Length == 4; return; }
                    c.Value = s; return;
                case string s: c.Value = s; return;
                case bool b: c.Value = b; return;
                case DateTime t:
                    c.Value = t.ToOADate();
                    // A date entered into a General cell gets a fixed year/month/day pattern here,
                    // plus hours and minutes when the time is not midnight; Excel applies the
                    // system's short date format instead.
                    if (c.Style.NumberFormat == "General") c.Style.NumberFormat = t.TimeOfDay.Ticks == 0 ? "yyyy/m/d" : "yyyy/m/d h:mm";
                    return;
                case XError e: c.Value = e; return;
                case int i when i < -2146826200 && i > -2146826300: c.Value = ErrorFromCode(i); return;
                case IConvertible n when !(v is char): c.Value = Convert.ToDouble(n, CultureInfo.InvariantCulture); return;
                default: c.Value = v.ToString(); return;
            }
        }

        static readonly string[] DateForms = { "yyyy-M-d", "yyyy/M/d", "yyyy-M-d H:mm", "yyyy/M/d H:mm", "yyyy-M-d H:mm:ss", "yyyy/M/d H:mm:ss" };

        static XError ErrorFromCode(int com) =>
            new XError(FormulaError.ForInt((byte)(com - unchecked((int)0x800A0000) - 2000)).String);

        // ---------- load ----------

        public static XBook Load(string path)
        {
            var book = new XBook { FullName = Path.GetFullPath(path), Name = Path.GetFileName(path) };
            var ext = Path.GetExtension(path).ToLowerInvariant();
            if (ext == ".csv" || ext == ".txt") { book.LoadCsv(path, ext == ".txt" ? '\t' : ','); book.Active = book.Sheets[0]; return book; }
            byte[] bytes = File.ReadAllBytes(path);
            IWorkbook wb;
            using (var ms = new MemoryStream(bytes)) wb = WorkbookFactory.Create(ms);
            book.FileFormat = wb is HSSFWorkbook ? 56 : ext == ".xlsm" ? 52 : 51;
            book.HasVBProject = wb is HSSFWorkbook hw ? hw.Directory.HasEntry("_VBA_PROJECT_CUR") : ((XSSFWorkbook)wb).IsMacroEnabled();
            var styles = new Dictionary<short, XStyle>();
            for (int i = 0; i < wb.NumberOfSheets; i++)
            {
                var ns = wb.GetSheetAt(i);
                var s = book.AddSheet(ns.SheetName, i);
                s.Visible = wb.IsSheetVeryHidden(i) ? 2 : wb.IsSheetHidden(i) ? 0 : -1;
                s.Protected = ns.Protect;
                if (ns is XSSFSheet xs) { s.PasswordOk = pw => xs.ValidateSheetPassword(pw) || string.IsNullOrEmpty(pw) && xs.ValidateSheetPassword(null); s.FileProtection = xs.GetCTWorksheet().sheetProtection; }
                else if (ns is HSSFSheet hs && hs.Password is short h) s.PasswordOk = pw => h == 0 ? string.IsNullOrEmpty(pw) : (short)NPOI.POIFS.Crypt.CryptoFunctions.CreateXorVerifier1(pw ?? "") == h;
                for (int r = ns.FirstRowNum; r <= ns.LastRowNum; r++)
                {
                    var row = ns.GetRow(r);
                    if (row == null) continue;
                    if (row.ZeroHeight) s.HiddenRows.Add(r + 1);
                    else if (Math.Abs(row.HeightInPoints - ns.DefaultRowHeightInPoints) > 0.01) s.RowHeights[r + 1] = row.HeightInPoints;
                    foreach (var nc in row.Cells) s.Cells[XSheet.Key(r + 1, nc.ColumnIndex + 1)] = ReadCell(wb, nc, styles, s, r + 1);
                }
                int lastCol = s.Cells.Count == 0 ? 0 : s.Cells.Keys.Max(k => XSheet.ColOf(k));
                // Widths and hidden flags are read only for the first max(last used column, 64)
                // columns, e.g. data ending in column 10 checks columns 1 to 64; Excel keeps the
                // settings of every column.
                for (int c = 0; c < Math.Max(lastCol, 64); c++)
                {
                    if (ns.IsColumnHidden(c)) s.HiddenCols.Add(c + 1);
                    double w = ns.GetColumnWidth(c);
                    if (Math.Abs(w - ns.DefaultColumnWidth * 256) > 1) s.ColWidths[c + 1] = Math.Round(w / 256.0, 2);
                }
                LoadPictures(ns, s);
                foreach (var rb in ns.RowBreaks) s.RowBreaks.Add(rb + 2);
                for (int h = 0; h < HF.Length; h++) if (Part(ns, h, null) is string ht && ht.Length > 0) s.Page[HF[h]] = ht;
                for (int m = 0; m < ns.NumMergedRegions; m++)
                {
                    var a = ns.GetMergedRegion(m);
                    s.Merged.Add(new Rect(a.FirstRow + 1, a.FirstColumn + 1, a.LastRow + 1, a.LastColumn + 1));
                }
            }
            for (int i = 0; i < wb.NumberOfNames; i++)
            {
                var n = wb.GetNameAt(i);
                // Sheet-scoped names and built-in _xlnm names are dropped, so only workbook-level
                // names survive loading; Excel keeps sheet-level and built-in names as well.
                if (n.IsFunctionName || n.NameName.StartsWith("_xlnm") || n.SheetIndex >= 0) continue;
                book.Names.Add(new XName { Name = n.NameName, RefersTo = "=" + n.RefersToFormula, Comment = n.Comment });
            }
            var x = wb as XSSFWorkbook;
            if (x != null) book.ProtectStructure = x.IsStructureLocked();
            book.Active = book.Sheets[Math.Min(wb.ActiveSheetIndex, book.Sheets.Count - 1)];
            book.Dirty = true;
            return book;
        }

        /// <summary>Pictures of the sheet, kept as PNG at their anchor cells (a picture System.Drawing cannot read is left out).</summary>
        static void LoadPictures(ISheet ns, XSheet s)
        {
            var d = ns.DrawingPatriarch;
            IEnumerable<object> shapes = d is XSSFDrawing xd ? xd.GetShapes().Cast<object>() : d is HSSFPatriarch hp ? hp.Children.Cast<object>() : Enumerable.Empty<object>();
            // Only picture shapes are kept, and a picture that fails to decode is skipped
            // silently; charts, text boxes and other drawing objects are dropped, whereas Excel
            // keeps all of them.
            foreach (var p in shapes.OfType<IPicture>())
                try
                {
                    var a = p.ClientAnchor;
                    using (var img = System.Drawing.Image.FromStream(new MemoryStream(p.PictureData.Data)))
                    using (var ms = new MemoryStream())
                    {
                        img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                        bool xls = d is HSSFPatriarch;
                        float l = (float)(s.Left(a.Col1 + 1) + Pts(s, xls, true, a.Col1 + 1, a.Dx1)), t = (float)(s.Top(a.Row1 + 1) + Pts(s, xls, false, a.Row1 + 1, a.Dy1));
                        // a picture anchored to one cell (oneCellAnchor) has its size, not a second cell
                        var one = (d as XSSFDrawing)?.GetCTDrawing().CellAnchors.OfType<NPOI.OpenXmlFormats.Dml.Spreadsheet.CT_OneCellAnchor>().FirstOrDefault(o => o.picture == ((XSSFPicture)p).GetCTPicture());
                        float r = one != null ? l + one.ext.cx / 12700f : (float)(s.Left(a.Col2 + 1) + Pts(s, xls, true, a.Col2 + 1, a.Dx2));
                        float b = one != null ? t + one.ext.cy / 12700f : (float)(s.Top(a.Row2 + 1) + Pts(s, xls, false, a.Row2 + 1, a.Dy2));
                        s.Shapes.Add(new XShape
                        {
                            Name = (p as XSSFPicture)?.Name ?? "Picture " + (s.Shapes.Count + 1), Image = ms.ToArray(), Left = l, Top = t,
                            Width = Math.Max(1, r - l), Height = Math.Max(1, b - t), // xlMove for one cell, else as the anchor says (xlMoveAndSize by default)
                            Placement = one != null || a.AnchorType == AnchorType.MoveDontResize ? 2 : a.AnchorType == AnchorType.DontMoveAndResize ? 3 : 1,
                            Natural = new System.Drawing.SizeF(img.Width * 72f / Math.Max(1, img.HorizontalResolution), img.Height * 72f / Math.Max(1, img.VerticalResolution)),
                        });
                    }
                }
                catch (Exception) { }
        }

        static XCell ReadCell(IWorkbook wb, ICell nc, Dictionary<short, XStyle> styles, XSheet s, int r)
        {
            var c = new XCell();
            var type = nc.CellType;
            if (type == CellType.Formula) { c.Formula = "=" + nc.CellFormula; type = nc.CachedFormulaResultType; }
            switch (type)
            {
                case CellType.Numeric: c.Value = nc.NumericCellValue; break;
                case CellType.String: c.Value = nc.StringCellValue; break;
                case CellType.Boolean: c.Value = nc.BooleanCellValue; break;
                case CellType.Error: c.Value = new XError(FormulaError.ForInt(nc.ErrorCellValue).String); break;
            }
            if (c.Value is string str && str.Length == 0 && c.Formula == null) c.Value = null;
            if (!styles.TryGetValue(nc.CellStyle.Index, out var st)) styles[nc.CellStyle.Index] = st = ReadStyle(wb, nc.CellStyle);
            c.Style = st.Clone();
            if (type == CellType.String && c.Formula == null && c.Value is string sv && nc.RichStringCellValue is IRichTextString rt && rt.NumFormattingRuns > 0)
            {
                c.Chars = sv.Select(_ => c.Style.Clone()).ToArray();
                for (int k = 0; k < rt.NumFormattingRuns; k++)
                {
                    var f = rt is XSSFRichTextString xr ? xr.GetFontOfFormattingRun(k) : wb.GetFontAt(((HSSFRichTextString)rt).GetFontOfFormattingRun(k));
                    int to = k + 1 < rt.NumFormattingRuns ? rt.GetIndexOfFormattingRun(k + 1) : sv.Length;
                    if (f != null) for (int i = rt.GetIndexOfFormattingRun(k); i < to && i < sv.Length; i++) ReadFont(c.Chars[i], f, wb);
                }
            }
            var key = XSheet.Key(r, nc.ColumnIndex + 1);
            if (nc.Hyperlink != null)
            {
                var h = nc.Hyperlink;
                var link = new XLink { Text = h.Label, ScreenTip = (h as XSSFHyperlink)?.Tooltip };
                if (h.Type == HyperlinkType.Document) link.SubAddress = h.Address; else link.Address = h.Address;
                s.Links[key] = link;
            }
            if (nc.CellComment?.String != null) s.Comments[key] = nc.CellComment.String.String;
            return c;
        }

        static XStyle ReadStyle(IWorkbook wb, ICellStyle ns)
        {
            var st = new XStyle
            {
                NumberFormat = ns.GetDataFormatString() ?? "General",
                Wrap = ns.WrapText, Locked = ns.IsLocked,
                HAlign = HAligns[(int)ns.Alignment < HAligns.Length ? (int)ns.Alignment : 0],
                VAlign = VAligns[(int)ns.VerticalAlignment < VAligns.Length ? (int)ns.VerticalAlignment : 2],
            };
            ReadFont(st, ns.GetFont(wb), wb);
            FillPattern fill;
            try { fill = ns.FillPattern; } catch (InvalidOperationException) { fill = FillPattern.NoFill; } // <patternFill/> without a patternType (as openpyxl writes it) is no fill
            if (fill == FillPattern.SolidForeground)
            {
                var rgb = ns.FillForegroundColorColor is ExtendedColor ec ? ec.RGB : (ns.FillForegroundColorColor as NPOI.HSSF.Util.HSSFColor)?.RGB;
                if (rgb != null) st.Fill = rgb[0] | rgb[1] << 8 | rgb[2] << 16;
            }
            return st;
        }

        static readonly string[] HF = { "LeftHeader", "CenterHeader", "RightHeader", "LeftFooter", "CenterFooter", "RightFooter" };

        /// <summary>Reads (text null) or writes header/footer part h of HF.</summary>
        static string Part(ISheet ns, int h, string text)
        {
            IHeaderFooter hf = h < 3 ? (IHeaderFooter)ns.Header : ns.Footer;
            if (text != null) { if (h % 3 == 0) hf.Left = text; else if (h % 3 == 1) hf.Center = text; else hf.Right = text; }
            return h % 3 == 0 ? hf.Left : h % 3 == 1 ? hf.Center : hf.Right;
        }

        static void ReadFont(XStyle st, IFont f, IWorkbook wb)
        {
            st.FontName = f.FontName; st.FontSize = f.FontHeightInPoints; st.Bold = f.IsBold; st.Italic = f.IsItalic; st.Strike = f.IsStrikeout;
            st.Subscript = f.TypeOffset == FontSuperScript.Sub; st.Superscript = f.TypeOffset == FontSuperScript.Super;
            st.Underline = f.Underline == FontUnderlineType.None ? -4142 : f.Underline == FontUnderlineType.Double ? -4119 : 2;
            var fc = (f as XSSFFont)?.GetXSSFColor()?.RGB ?? (f as HSSFFont)?.GetHSSFColor((HSSFWorkbook)wb)?.RGB;
            if (fc != null) st.FontColor = fc[0] | fc[1] << 8 | fc[2] << 16;
        }

        // NPOI HorizontalAlignment/VerticalAlignment order → Excel's XlHAlign/XlVAlign values
        static readonly int[] HAligns = { 1, -4131, -4108, -4152, 5, -4130, 7, -4117 };
        static readonly int[] VAligns = { -4160, -4108, -4107, -4130, -4117 };

        void LoadCsv(string path, char sep)
        {
            FileFormat = sep == ',' ? 6 : 42;
            var s = AddSheet(Path.GetFileNameWithoutExtension(path), 0);
            string text;
            using (var rd = new StreamReader(path, Encoding.UTF8, true)) text = rd.ReadToEnd();
            int r = 1, c = 1; var f = new StringBuilder(); bool q = false;
            for (int i = 0; i <= text.Length; i++)
            {
                char ch = i < text.Length ? text[i] : '\n';
                if (q) { if (ch == '"') { if (i + 1 < text.Length && text[i + 1] == '"') { f.Append('"'); i++; } else q = false; } else f.Append(ch); continue; }
                if (ch == '"') { q = true; continue; }
                if (ch == sep || ch == '\n' || ch == '\r')
                {
                    if (ch == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    if (f.Length > 0 || ch == sep || c > 1) { if (f.Length > 0) Enter(s.At(r, c), f.ToString()); c++; }
                    f.Clear();
                    if (ch != sep) { if (c > 1) r++; c = 1; }
                    continue;
                }
                f.Append(ch);
            }
        }

        // ---------- save ----------

        public void Save(string path, int format)
        {
            Recalc();
            var ext = Path.GetExtension(path).ToLowerInvariant();
            if (format == 0) format = ext == ".xls" ? 56 : ext == ".xlsm" ? 52 : ext == ".csv" ? 6 : ext == ".txt" ? 42 : 51;
            if (format == 6 || format == 23 || format == 42 || format == 62 || format == 20 || format == 21)
                SaveText(path, format == 42 || format == 20 || format == 21 ? '\t' : ',');
            else
            {
                var wb = ToNpoi(format == 56 || format == -4143 || format == 17 || format == 39, true);
                if (wb is XSSFWorkbook xw && (format == 52 || format == 53)) xw.WorkbookType = XSSFWorkbookType.XLSM;
                using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write)) wb.Write(fs);
            }
            FullName = Path.GetFullPath(path); Name = Path.GetFileName(path); FileFormat = format; Saved = true;
        }

        void SaveText(string path, char sep)
        {
            var s = Active ?? Sheets[0];
            var u = s.Used(); var sb = new StringBuilder();
            for (int r = 1; r <= u.R2; r++)
            {
                for (int c = 1; c <= u.C2; c++)
                {
                    if (c > 1) sb.Append(sep);
                    var t = Display(s.Get(r, c));
                    sb.Append(t.IndexOfAny(new[] { sep, '"', '\n', '\r' }) >= 0 ? "\"" + t.Replace("\"", "\"\"") + "\"" : t);
                }
                sb.Append("\r\n");
            }
            // Every text format is written as UTF-8 without a byte-order mark, whatever the format
            // number; Excel writes its plain CSV and text formats in the system code page and its
            // UTF-8 CSV with a byte-order mark.
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
        }

        /// <summary>The book as an NPOI workbook: values and formulas, with formats, names, links, comments and pictures when `full`.</summary>
        IWorkbook ToNpoi(bool xls, bool full)
        {
            IWorkbook wb = xls ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
            var help = wb.GetCreationHelper();
            var styles = new Dictionary<string, ICellStyle>();
            var fonts = new Dictionary<string, IFont>();
            int maxR = xls ? 65536 : Addr.MaxRow, maxC = xls ? 256 : Addr.MaxCol;
            foreach (var s in Sheets) wb.CreateSheet(s.Name);
            foreach (var n in Names)
            {
                var nn = wb.CreateName(); nn.NameName = n.Name;
                try { nn.RefersToFormula = n.RefersTo.TrimStart('='); if (n.Comment != null) nn.Comment = n.Comment; } catch (Exception) { wb.RemoveName(nn); }
            }
            for (int i = 0; i < Sheets.Count; i++)
            {
                var s = Sheets[i]; var ns = wb.GetSheetAt(i);
                IDrawing draw = null;
                foreach (var kv in s.Cells.OrderBy(k => k.Key))
                {
                    int r = XSheet.RowOf(kv.Key), c = XSheet.ColOf(kv.Key);
                    if (r > maxR || c > maxC) continue;
                    var row = ns.GetRow(r - 1) ?? ns.CreateRow(r - 1);
                    var nc = row.CreateCell(c - 1); var x = kv.Value;
                    if (x.Formula != null)
                    {
                        try
                        {
                            if (x.IsArray) ns.SetArrayFormula(x.Formula.Substring(1), new CellRangeAddress(r - 1, r - 1, c - 1, c - 1)); else nc.SetCellFormula(x.Formula.Substring(1));
                            if (full) SetValue(nc, x.Value);
                        }
                        catch (Exception) { if (!full) nc.SetCellErrorValue(FormulaError.NAME.Code); else SetValue(nc, x.Value); }
                    }
                    else if (full && x.Chars != null && x.Value is string text && x.Chars.Length == text.Length)
                    {
                        var rich = help.CreateRichTextString(text);
                        for (int k = 0, e; k < text.Length; k = e)
                        {
                            for (e = k + 1; e < text.Length && x.Chars[e].FontKey == x.Chars[k].FontKey;) e++;
                            rich.ApplyFont(k, e, MakeFont(wb, x.Chars[k], fonts));
                        }
                        nc.SetCellValue(rich);
                    }
                    else SetValue(nc, x.Value);
                    if (!full) continue;
                    var key = x.Style.Key;
                    if (!styles.TryGetValue(key, out var st)) styles[key] = st = MakeStyle(wb, x.Style, fonts);
                    nc.CellStyle = st;
                    if (s.Links.TryGetValue(kv.Key, out var l))
                    {
                        var h = help.CreateHyperlink(l.Address == null ? HyperlinkType.Document : l.Address.Contains("@") && !l.Address.Contains("/") ? HyperlinkType.Email : HyperlinkType.Url);
                        h.Address = l.Address ?? l.SubAddress; h.Label = l.Text;
                        if (h is XSSFHyperlink xh && l.ScreenTip != null) xh.Tooltip = l.ScreenTip;
                        nc.Hyperlink = h;
                    }
                }
                if (!full) continue;
                foreach (var kv in s.Comments.OrderBy(k => k.Key))
                {
                    int r = XSheet.RowOf(kv.Key), c = XSheet.ColOf(kv.Key);
                    if (r > maxR || c > maxC) continue;
                    var row = ns.GetRow(r - 1) ?? ns.CreateRow(r - 1);
                    draw = draw ?? ns.CreateDrawingPatriarch();
                    var a = help.CreateClientAnchor(); a.Col1 = c; a.Row1 = r - 1; a.Col2 = c + 2; a.Row2 = r + 3;
                    var com = draw.CreateCellComment(a); com.String = help.CreateRichTextString(kv.Value);
                    (row.GetCell(c - 1) ?? row.CreateCell(c - 1)).CellComment = com;
                }
                foreach (var m in s.Merged) if (m.R2 <= maxR && m.C2 <= maxC && (m.Rows > 1 || m.Cols > 1)) ns.AddMergedRegion(new CellRangeAddress(m.R1 - 1, m.R2 - 1, m.C1 - 1, m.C2 - 1));
                foreach (var kv in s.ColWidths) if (kv.Key <= maxC) ns.SetColumnWidth(kv.Key - 1, (int)Math.Min(255 * 256, kv.Value * 256));
                foreach (var c in s.HiddenCols) if (c <= maxC) ns.SetColumnHidden(c - 1, true);
                foreach (var kv in s.RowHeights) if (kv.Key <= maxR) (ns.GetRow(kv.Key - 1) ?? ns.CreateRow(kv.Key - 1)).HeightInPoints = (float)kv.Value;
                foreach (var r in s.HiddenRows) if (r <= maxR) (ns.GetRow(r - 1) ?? ns.CreateRow(r - 1)).ZeroHeight = true;
                foreach (var p in s.Shapes.Where(p => p.Image != null))
                {
                    draw = draw ?? ns.CreateDrawingPatriarch();
                    int pi = wb.AddPicture(p.Image, PictureType.PNG);
                    var a = help.CreateClientAnchor();
                    int c1 = ColAt(s, p.Left), r1 = RowAt(s, p.Top), c2 = ColAt(s, p.Left + p.Width), r2 = RowAt(s, p.Top + p.Height);
                    a.Col1 = c1 - 1; a.Row1 = r1 - 1; a.Col2 = c2 - 1; a.Row2 = r2 - 1;
                    a.Dx1 = Units(s, xls, true, c1, p.Left - s.Left(c1)); a.Dy1 = Units(s, xls, false, r1, p.Top - s.Top(r1));
                    a.Dx2 = Units(s, xls, true, c2, p.Left + p.Width - s.Left(c2)); a.Dy2 = Units(s, xls, false, r2, p.Top + p.Height - s.Top(r2));
                    draw.CreatePicture(a, pi);
                }
                foreach (var rb in s.RowBreaks) if (rb >= 2 && rb <= maxR) ns.SetRowBreak(rb - 2);
                for (int h = 0; h < HF.Length; h++) if (s.Page.TryGetValue(HF[h], out var hv) && hv is string ht && ht.Length > 0) Part(ns, h, ht);
                if (s.Page.TryGetValue("PrintTitleRows", out var tr) && tr is string rows && rows.Length > 0)
                    try { ns.RepeatingRows = CellRangeAddress.ValueOf(rows.Replace("$", "")); } catch (Exception) { }
                if (s.Page.TryGetValue("PrintArea", out var pa) && pa is string area && area.Length > 0)
                    try { wb.SetPrintArea(i, area.Replace("$", "")); } catch (Exception) { }
                if (s.Protected) ns.ProtectSheet(s.Password ?? "");
                if (s.Protected && s.Password == null && s.FileProtection is NPOI.OpenXmlFormats.Spreadsheet.CT_SheetProtection sp && ns is XSSFSheet xn) xn.GetCTWorksheet().sheetProtection = sp;
                if (s.Visible != -1) wb.SetSheetHidden(i, s.Visible == 2 ? SheetState.VeryHidden : SheetState.Hidden);
            }
            if (full && ProtectStructure && wb is XSSFWorkbook xw) xw.LockStructure();
            return wb;
        }

        // anchor offsets inside a cell: EMU (12700 a point) in .xlsx, 1/1024 of the column / 1/256 of the row in .xls
        static double CellPts(XSheet s, bool col, int i) => Math.Max(0.01, col ? XSheet.ColPoints(s.ColWidth(i)) : s.RowHeight(i));
        static double Pts(XSheet s, bool xls, bool col, int i, int units) => xls ? units / (col ? 1024.0 : 256.0) * CellPts(s, col, i) : units / 12700.0;
        static int Units(XSheet s, bool xls, bool col, int i, double pts) => (int)Math.Round(xls ? Math.Min(col ? 1023 : 255, pts / CellPts(s, col, i) * (col ? 1024 : 256)) : pts * 12700);

        internal static int ColAt(XSheet s, double x) { int c = 1; for (double l = 0; c < Addr.MaxCol && l + XSheet.ColPoints(s.ColWidth(c)) <= x; c++) l += XSheet.ColPoints(s.ColWidth(c)); return c; }
        internal static int RowAt(XSheet s, double y) { int r = 1; for (double t = 0; r < Addr.MaxRow && t + s.RowHeight(r) <= y; r++) t += s.RowHeight(r); return r; }

        static void SetValue(ICell nc, object v)
        {
            switch (v)
            {
                case double d: nc.SetCellValue(d); break;
                case bool b: nc.SetCellValue(b); break;
                case string s: nc.SetCellValue(s); break;
                case XError e: nc.SetCellErrorValue(FormulaError.ForString(e.Text).Code); break;
            }
        }

        static byte[] Rgb(int bgr) => new[] { (byte)(bgr & 255), (byte)(bgr >> 8 & 255), (byte)(bgr >> 16 & 255) };

        static IFont MakeFont(IWorkbook wb, XStyle x, Dictionary<string, IFont> fonts)
        {
            if (fonts.TryGetValue(x.FontKey, out var have)) return have;
            var f = fonts[x.FontKey] = wb.CreateFont();
            f.FontName = x.FontName; f.FontHeightInPoints = x.FontSize; f.IsBold = x.Bold; f.IsItalic = x.Italic; f.IsStrikeout = x.Strike;
            f.TypeOffset = x.Subscript ? FontSuperScript.Sub : x.Superscript ? FontSuperScript.Super : FontSuperScript.None;
            f.Underline = x.Underline == -4142 ? FontUnderlineType.None : x.Underline == -4119 ? FontUnderlineType.Double : FontUnderlineType.Single;
            if (x.FontColor != 0)
            {
                if (f is XSSFFont xf) xf.SetColor(new XSSFColor(Rgb(x.FontColor)));
                else { var c = Rgb(x.FontColor); f.Color = ((HSSFWorkbook)wb).GetCustomPalette().FindSimilarColor(c[0], c[1], c[2]).Indexed; }
            }
            return f;
        }

        static ICellStyle MakeStyle(IWorkbook wb, XStyle x, Dictionary<string, IFont> fonts)
        {
            var st = wb.CreateCellStyle();
            if (x.NumberFormat != "General") st.DataFormat = wb.CreateDataFormat().GetFormat(x.NumberFormat);
            st.SetFont(MakeFont(wb, x, fonts));
            if (x.Fill is int fill)
            {
                var c = Rgb(fill);
                if (st is XSSFCellStyle xs) xs.SetFillForegroundColor(new XSSFColor(c));
                else st.FillForegroundColor = ((HSSFWorkbook)wb).GetCustomPalette().FindSimilarColor(c[0], c[1], c[2]).Indexed;
                st.FillPattern = FillPattern.SolidForeground;
            }
            int h = Array.IndexOf(HAligns, x.HAlign), v = Array.IndexOf(VAligns, x.VAlign);
            st.Alignment = (HorizontalAlignment)Math.Max(0, h); st.VerticalAlignment = (VerticalAlignment)(v < 0 ? 2 : v);
            st.WrapText = x.Wrap; st.IsLocked = x.Locked;
            return st;
        }

        // ---------- formulas ----------

        /// <summary>Evaluates every formula cell with NPOI's evaluator (after a change) and keeps the results in the cells.</summary>
        public void Recalc()
        {
            if (!Dirty) return;
            Dirty = false;
            if (!Sheets.Any(s => s.Cells.Values.Any(c => c.Formula != null))) return;
            var wb = ToNpoi(false, false);
            var ev = wb.GetCreationHelper().CreateFormulaEvaluator();
            for (int i = 0; i < Sheets.Count; i++)
                foreach (var kv in Sheets[i].Cells.Where(k => k.Value.Formula != null))
                {
                    var nc = wb.GetSheetAt(i).GetRow(XSheet.RowOf(kv.Key) - 1).GetCell(XSheet.ColOf(kv.Key) - 1);
                    object val;
                    // Formulas are evaluated by NPOI, so a function NPOI does not implement yields
                    // #NAME? and any other evaluator failure yields #VALUE!, where Excel would
                    // compute a result; a blank result becomes 0.
                    try
                    {
                        var cv = nc.CellType == CellType.Formula ? ev.Evaluate(nc) : null;
                        val = cv == null ? new XError("#NAME?")
                            : cv.CellType == CellType.Numeric ? cv.NumberValue
                            : cv.CellType == CellType.String ? cv.StringValue
                            : cv.CellType == CellType.Boolean ? cv.BooleanValue
                            : cv.CellType == CellType.Error ? new XError(FormulaError.ForInt(cv.ErrorValue).String)
                            : (object)0d;
                    }
                    catch (Exception e) { val = new XError(e.GetType().Name.Contains("NotImplemented") ? "#NAME?" : "#VALUE!"); }
                    kv.Value.Value = val;
                }
        }

        /// <summary>Evaluates a formula on its own, as Application.Evaluate: array-evaluated in a scratch cell (the sheet's last cell) of the given sheet.</summary>
        public object Evaluate(XSheet on, string formula)
        {
            // Excel's Application.Evaluate writes to no cell. Here the formula is placed in the
            // sheet's last cell, the whole book is recalculated, and then that cell is restored
            // and the book is marked dirty again.
            var key = XSheet.Key(Addr.MaxRow, Addr.MaxCol);
            var keep = on.Get(Addr.MaxRow, Addr.MaxCol);
            var c = on.Cells[key] = new XCell { Formula = formula.StartsWith("=") ? formula : "=" + formula, IsArray = true };
            try { Dirty = true; Recalc(); return c.Value; }
            finally { if (keep != null) on.Cells[key] = keep; else on.Cells.Remove(key); Dirty = true; }
        }

        /// <summary>
        /// MoveFormula clamps a shifted reference at row or column 1, e.g. A1 moved one row up
        /// stays A1, where Excel's paste gives #REF!. The pattern matches only single A1-style cell
        /// references, so whole-column or whole-row references such as A:A are left unmoved.
        /// </summary>
        static readonly Regex CellRef = new Regex(@"(?<![\w.$'!])((?:'(?:[^']|'')+'|[\p{L}_][\w.]*)!)?(\$?)([A-Za-z]{1,3})(\$?)(\d+)(?![\w(])");

        /// <summary>A formula copied dr rows and dc columns away: its relative references move with it (as Excel's copy/paste).</summary>
        public static string MoveFormula(string f, int dr, int dc) =>
            CellRef.Replace(f, m => m.Groups[1].Value + m.Groups[2].Value
                + (m.Groups[2].Value == "$" ? m.Groups[3].Value : Addr.ColName(Math.Max(1, Addr.ColIndex(m.Groups[3].Value) + dc)))
                + m.Groups[4].Value + (m.Groups[4].Value == "$" ? m.Groups[5].Value : Math.Max(1, int.Parse(m.Groups[5].Value) + dr).ToString()));

        /// <summary>After rows/columns moved on `sheet`, rewrites references to the moved cells in every formula of the book.</summary>
        public void ShiftRefs(XSheet sheet, bool byCols, int at, int n, int lo, int hi)
        {
            foreach (var s in Sheets)
                foreach (var c in s.Cells.Values.Where(c => c.Formula != null))
                    c.Formula = CellRef.Replace(c.Formula, m =>
                    {
                        var target = m.Groups[1].Success ? Find(m.Groups[1].Value.TrimEnd('!').Trim('\'').Replace("''", "'")) : s;
                        if (target != sheet) return m.Value;
                        int col = Addr.ColIndex(m.Groups[3].Value), row = int.Parse(m.Groups[5].Value);
                        int along = byCols ? col : row, across = byCols ? row : col;
                        if (across < lo || across > hi || along < at) return m.Value;
                        // Each end of a range is handled on its own. With rows 3 to 4 deleted (at
                        // 3, n -2), A3:A6 becomes #REF!:A4, whereas Excel shrinks the range to
                        // A3:A4.
                        if (n < 0 && along < at - n) return "#REF!";
                        if (byCols) col += n; else row += n;
                        return m.Groups[1].Value + m.Groups[2].Value + Addr.ColName(col) + m.Groups[4].Value + row;
                    });
        }
    }
}
