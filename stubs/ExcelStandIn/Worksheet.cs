// Stands in for Excel (not rebuilt here): Excel's Worksheet of the in-memory Excel stand-in, with its PageSetup,
// page breaks, hyperlinks, comments, shapes (pictures) and the object collections the add-in reads.
// Charts, tables (ListObjects) and pivot tables of a file are not loaded: those collections are empty here.
// PrintOut/PrintPreview record what would print in Application.Printed; CopyPicture copies a picture's image.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Microsoft.Office.Core;
using X = Microsoft.Office.Interop.Excel;

namespace ExcelStandIn
{
    public sealed class Worksheet : X.Worksheet
    {
        internal readonly XSheet S;
        Worksheet(XSheet s) { S = s; s.Wrapper = this; }
        internal static Worksheet Of(XSheet s) => s == null ? null : (Worksheet)s.Wrapper ?? new Worksheet(s);
        Workbook Book => Workbook.Of(S.Book);
        static readonly Rect All = new Rect(1, 1, Addr.MaxRow, Addr.MaxCol);

        public X.Application Application => Book.App;
        public dynamic Parent => Book;
        public X.Range Cells => new CellRange(S, All, 0);
        public X.Range Rows => new CellRange(S, All, 1);
        public X.Range Columns => new CellRange(S, All, 2);
        public X.Range Range => new CellRange(S, All, 3);
        /// <summary>sheet["A1"] as sheet.Range["A1"].</summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public X.Range this[object Cell1, [Optional] object Cell2] => new CellRange(S, All, 3).Resolve(Cell1, Cell2);
        public X.Range UsedRange => new CellRange(S, S.Used());
        public int Index => S.Book.Sheets.IndexOf(S) + 1;
        public bool ProtectContents => S.Protected;
        /// <summary>The stand-in has no AutoFilter, so no rows are ever hidden by a filter.</summary>
        public bool FilterMode => false;
        public X.PageSetup PageSetup => new PageSetup(S);
        public X.HPageBreaks HPageBreaks => new HPageBreaks(S);
        public X.Hyperlinks Hyperlinks => new Hyperlinks(S, new[] { All });
        public X.Comments Comments => new Comments(S);
        public X.Shapes Shapes => new Shapes(S);
        /// <summary>OLE objects (embedded, linked, ActiveX controls) among the sheet's shapes.</summary>
        public OLEObjects OLEObjects => new OLEObjects(S);
        public X.ListObjects ListObjects => new ListObjects();
        public dynamic ChartObjects([Optional] object Index) => Arg.Given(Index) ? throw Arg.Fail("ChartObjects: no charts on the stand-in's sheets") : new ChartObjects();
        public dynamic PivotTables([Optional] object Index) => Arg.Given(Index) ? throw Arg.Fail("PivotTables: no pivot tables on the stand-in's sheets") : new PivotTables();

        /// <summary>Renaming keeps formulas that point at this sheet pointing at it; names must be unique, at most 31 characters, without : \ / ? * [ ].</summary>
        public string Name
        {
            get => S.Name;
            set
            {
                if (string.Equals(value, S.Name)) return;
                if (string.IsNullOrEmpty(value) || value.Length > 31 || Regex.IsMatch(value, @"[:\\/?*\[\]]") || S.Book.Find(value) is XSheet o && o != S)
                    throw Arg.Fail("You typed an invalid name for a sheet or chart.");
                var old = new Regex("(?<![\\w.])(" + Regex.Escape(Addr.SheetPrefix(S.Name)) + "|" + Regex.Escape(S.Name) + "!)", RegexOptions.IgnoreCase);
                foreach (var c in S.Book.Sheets.SelectMany(s => s.Cells.Values).Where(c => c.Formula != null))
                    c.Formula = old.Replace(c.Formula, Addr.SheetPrefix(value));
                foreach (var n in S.Book.Names) n.RefersTo = old.Replace(n.RefersTo, Addr.SheetPrefix(value));
                S.Name = value;
                S.Book.Saved = false;
            }
        }

        /// <summary>
        /// Hiding the last visible sheet fails as in Excel; hiding the active sheet activates the next visible one.
        /// Read late-bound it compares with an int (as Excel's late-bound int) and with XlSheetVisibility.
        /// </summary>
        public dynamic Visible
        {
            get => new SheetVisibility(S.Visible);
            set
            {
                int v = value is SheetVisibility w ? w.V : value is bool b ? (b ? -1 : 0) : Convert.ToInt32(value);
                if (v == 1) v = -1;
                if (v != -1 && S.Visible == -1 && S.Book.Sheets.Count(x => x.Visible == -1) == 1) throw Arg.Fail("Unable to set the Visible property of the Worksheet class");
                S.Visible = v;
                S.Book.Saved = false;
                if (v != -1 && S.Book.Active == S) Worksheet.Of(Neighbour(S)).Activate();
            }
        }

        X.XlSheetVisibility X._Worksheet.Visible { get => (X.XlSheetVisibility)S.Visible; set => Visible = value; }

        /// <summary>Page break marks shown on the sheet (a view setting; the stand-in has no screen to draw them).</summary>
        public bool DisplayPageBreaks { get; set; }

        /// <summary>Protects the sheet's locked cells, with a password or none.</summary>
        public void Protect([Optional] object Password, [Optional] object DrawingObjects, [Optional] object Contents, [Optional] object Scenarios, [Optional] object UserInterfaceOnly)
        {
            var pw = Arg.Str(Password) ?? "";
            S.Protected = true; S.Password = pw; S.PasswordOk = x => (x ?? "") == pw; S.FileProtection = null;
            S.Book.Saved = false;
        }

        /// <summary>Lifts the protection; a wrong password fails as in Excel.</summary>
        public void Unprotect([Optional] object Password)
        {
            if (!S.Protected) return;
            if (!S.PasswordOk(Arg.Str(Password))) throw Arg.Fail("The password you supplied is not correct. Verify that the CAPS LOCK key is off and be sure to use the correct capitalization.");
            S.Protected = false; S.Password = null; S.PasswordOk = x => true; S.FileProtection = null;
            S.Book.Saved = false;
        }

        static XSheet Neighbour(XSheet s)
        {
            var l = s.Book.Sheets; int i = l.IndexOf(s);
            return l.Skip(i + 1).Concat(l.Take(i).Reverse()).FirstOrDefault(x => x.Visible == -1 && x != s);
        }

        /// <summary>Makes this the active sheet of its book and its book the active book; SheetActivate is raised when the sheet changes.</summary>
        public void Activate()
        {
            if (S.Visible != -1) throw Arg.Fail("Activate method of Worksheet class failed");
            Book.Activate();
            if (S.Book.Active == S) return;
            if (!S.Book.Group.Contains(S)) S.Book.Group.Clear(); // a sheet outside the group ends the grouping
            S.Book.Active = S;
            Book.App.SelectedObject = null;
            Book.App.RaiseSheetActivate(S);
        }

        /// <summary>Select(false) adds the sheet to the window's selected sheets (a group); otherwise it is the one selected sheet.</summary>
        public void Select([Optional] object Replace)
        {
            if (Arg.Bool(Replace, true)) { S.Book.Group.Clear(); Activate(); return; }
            if (S.Visible != -1) throw Arg.Fail("Select method of Worksheet class failed");
            var g = S.Book.Group;
            if (g.Count == 0 && S.Book.Active != null) g.Add(S.Book.Active);
            if (!g.Contains(S)) g.Add(S);
        }

        /// <summary>Deletes the sheet (no confirmation here); the last visible sheet cannot go.</summary>
        public void Delete()
        {
            var b = S.Book;
            if (b.ProtectStructure || S.Visible == -1 && b.Sheets.Count(x => x.Visible == -1) == 1) throw Arg.Fail("Delete method of Worksheet class failed");
            var next = Neighbour(S);
            b.Sheets.Remove(S);
            b.Dirty = true; b.Saved = false;
            if (b.Active == S) { b.Active = null; Worksheet.Of(next).Activate(); }
        }

        /// <summary>Copies the sheet before/after another sheet (which may be in another book), or into a new book when neither is given; the copy becomes active.</summary>
        public void Copy([Optional] object Before, [Optional] object After)
        {
            var target = (Before as Worksheet ?? After as Worksheet)?.S;
            var book = target?.Book ?? ((Workbook)Book.App.Workbooks.Add()).B;
            int at = target == null ? 0 : book.Sheets.IndexOf(target) + (Before is Worksheet ? 0 : 1);
            string name = S.Name;
            for (int i = 2; book.Find(name) != null; i++) name = S.Name + " (" + i + ")";
            var c = book.AddSheet(name, at);
            foreach (var kv in S.Cells) c.Cells[kv.Key] = kv.Value.Clone();
            foreach (var kv in S.Links) c.Links[kv.Key] = kv.Value;
            foreach (var kv in S.Comments) c.Comments[kv.Key] = kv.Value;
            foreach (var kv in S.RowHeights) c.RowHeights[kv.Key] = kv.Value;
            foreach (var kv in S.ColWidths) c.ColWidths[kv.Key] = kv.Value;
            foreach (var kv in S.Page) c.Page[kv.Key] = kv.Value;
            c.HiddenRows.UnionWith(S.HiddenRows); c.HiddenCols.UnionWith(S.HiddenCols); c.RowBreaks.UnionWith(S.RowBreaks);
            c.Merged.AddRange(S.Merged);
            c.Shapes.AddRange(S.Shapes.Select(p => new XShape { Name = p.Name, Type = p.Type, Left = p.Left, Top = p.Top, Width = p.Width, Height = p.Height, Image = p.Image, Placement = p.Placement }));
            c.Protected = S.Protected; c.Password = S.Password; c.PasswordOk = S.PasswordOk; c.FileProtection = S.FileProtection;
            if (target == null) book.Sheets.RemoveAll(x => x != c);
            book.Dirty = true; book.Saved = false;
            Worksheet.Of(c).Activate();
        }

        /// <summary>Moves the sheet before/after another sheet of its book (or of another book, leaving this one).</summary>
        public void Move([Optional] object Before, [Optional] object After)
        {
            var target = (Before as Worksheet ?? After as Worksheet)?.S ?? throw Arg.Fail("Move method of Worksheet class failed");
            if (target == S) return;
            if (target.Book != S.Book) { Copy(Before, After); var src = S.Book; src.Sheets.Remove(S); return; }
            var l = S.Book.Sheets;
            l.Remove(S);
            l.Insert(l.IndexOf(target) + (Before is Worksheet ? 0 : 1), S);
            S.Book.Saved = false;
        }

        /// <summary>Pastes the copied block at the active cell (called late-bound by the add-in).</summary>
        public void Paste([Optional] object Destination, [Optional] object Link)
        {
            var to = Destination as CellRange ?? new CellRange(S, new Rect(S.ActiveRow, S.ActiveCol, S.ActiveRow, S.ActiveCol));
            CellRange.PasteFrom(Book.App.Clipboard ?? throw Arg.Fail("Paste method of Worksheet class failed"), to, -4104, false, false);
        }

        string PrintArea => S.Page.TryGetValue("PrintArea", out var a) && a is string s && s.Length > 0 ? s : Addr.Format(S.Used());

        public void PrintOut([Optional] object From, [Optional] object To, [Optional] object Copies, [Optional] object Preview, [Optional] object ActivePrinter, [Optional] object PrintToFile, [Optional] object Collate, [Optional] object PrToFileName, [Optional] object IgnorePrintAreas) =>
            Book.App.Printed.Add("PrintOut " + S.Book.Name + "!" + S.Name + " " + PrintArea + " copies=" + Arg.Int(Copies, 1) + " pagebreaks=" + string.Join(",", S.RowBreaks));

        public void PrintPreview([Optional] object EnableChanges) =>
            Book.App.Printed.Add("PrintPreview " + S.Book.Name + "!" + S.Name + " " + PrintArea);

        public override string ToString() => S.Name;
    }

    /// <summary>Page setup values kept with the sheet; PrintArea, title rows, headers and footers are written to the file.</summary>
    public sealed class PageSetup : X.PageSetup
    {
        readonly XSheet s;
        internal PageSetup(XSheet s) { this.s = s; }
        T Get<T>(string k, T d) => s.Page.TryGetValue(k, out var v) ? (T)v : d;
        void Set(string k, object v) { s.Page[k] = v; s.Book.Saved = false; }
        public double TopMargin { get => Get(nameof(TopMargin), 54.0); set => Set(nameof(TopMargin), value); }
        public double BottomMargin { get => Get(nameof(BottomMargin), 54.0); set => Set(nameof(BottomMargin), value); }
        public string PrintTitleRows { get => Get(nameof(PrintTitleRows), ""); set => Set(nameof(PrintTitleRows), value); }
        public string PrintArea { get => Get(nameof(PrintArea), ""); set => Set(nameof(PrintArea), value); }
        public string LeftHeader { get => Get(nameof(LeftHeader), ""); set => Set(nameof(LeftHeader), value); }
        public string CenterHeader { get => Get(nameof(CenterHeader), ""); set => Set(nameof(CenterHeader), value); }
        public string RightHeader { get => Get(nameof(RightHeader), ""); set => Set(nameof(RightHeader), value); }
        public string LeftFooter { get => Get(nameof(LeftFooter), ""); set => Set(nameof(LeftFooter), value); }
        public string CenterFooter { get => Get(nameof(CenterFooter), ""); set => Set(nameof(CenterFooter), value); }
        public string RightFooter { get => Get(nameof(RightFooter), ""); set => Set(nameof(RightFooter), value); }
    }

    /// <summary>Manual horizontal page breaks (a break stands above its row).</summary>
    public sealed class HPageBreaks : X.HPageBreaks
    {
        readonly XSheet s;
        internal HPageBreaks(XSheet s) { this.s = s; }
        public int Count => s.RowBreaks.Count;
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public X.HPageBreak this[int Index] => new HPageBreak(s, s.RowBreaks.ElementAt(Index - 1));
        public IEnumerator GetEnumerator() => s.RowBreaks.Select(r => new HPageBreak(s, r)).ToList().GetEnumerator();
        public X.HPageBreak Add(object Before) { int r = ((CellRange)Before).Row; s.RowBreaks.Add(r); return new HPageBreak(s, r); }
    }

    public sealed class HPageBreak : X.HPageBreak
    {
        readonly XSheet s; int row;
        internal HPageBreak(XSheet s, int row) { this.s = s; this.row = row; }
        public void Delete() => s.RowBreaks.Remove(row);
        public X.XlPageBreak Type { get => X.XlPageBreak.xlPageBreakManual; set { if ((int)value == -4142) Delete(); } }
        public X.Range Location
        {
            get => new CellRange(s, new Rect(row, 1, row, 1));
            set { s.RowBreaks.Remove(row); row = value.Row; s.RowBreaks.Add(row); }
        }
    }

    public sealed class Hyperlinks : X.Hyperlinks
    {
        readonly XSheet s; readonly List<Rect> within;
        internal Hyperlinks(XSheet s, IEnumerable<Rect> within) { this.s = s; this.within = within.ToList(); }

        /// <summary>Links the anchor's top-left cell; the cell shows TextToDisplay, or the address when it is empty.</summary>
        public object Add(object Anchor, string Address, [Optional] object SubAddress, [Optional] object ScreenTip, [Optional] object TextToDisplay)
        {
            var a = (CellRange)Anchor;
            var link = new XLink { Address = string.IsNullOrEmpty(Address) ? null : Address, SubAddress = Arg.Str(SubAddress), ScreenTip = Arg.Str(ScreenTip), Text = Arg.Str(TextToDisplay) };
            a.S.Links[XSheet.Key(a.Row, a.Column)] = link;
            var cell = a.S.At(a.Row, a.Column);
            if (link.Text != null || cell.IsEmpty) XBook.Enter(cell, link.Text ?? Address ?? link.SubAddress);
            a.S.Book.Dirty = true; a.S.Book.Saved = false;
            return new Hyperlink(link);
        }

        /// <summary>Removes the links (the cell text stays, as in Excel).</summary>
        public void Delete()
        {
            foreach (var k in s.Links.Keys.Where(k => within.Any(r => r.Contains(XSheet.RowOf(k), XSheet.ColOf(k)))).ToList()) s.Links.Remove(k);
            s.Book.Saved = false;
        }
    }

    public sealed class Hyperlink : X.Hyperlink
    {
        internal readonly XLink L;
        internal Hyperlink(XLink l) { L = l; }
    }

    public sealed class Comments : X.Comments
    {
        readonly XSheet s;
        internal Comments(XSheet s) { this.s = s; }
        List<long> Keys => s.Comments.Keys.OrderBy(k => k).ToList();
        public int Count => s.Comments.Count;
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public X.Comment this[int Index] => new Comment(s, Keys[Index - 1]);
        public IEnumerator GetEnumerator() => Keys.Select(k => new Comment(s, k)).ToList().GetEnumerator();
    }

    public sealed class Comment : X.Comment
    {
        readonly XSheet s; readonly long key;
        internal Comment(XSheet s, long key) { this.s = s; this.key = key; }
        public void Delete() { s.Comments.Remove(key); s.Book.Saved = false; }
        /// <summary>The commented cell.</summary>
        public X.Range Parent => new CellRange(s, new Rect(XSheet.RowOf(key), XSheet.ColOf(key), XSheet.RowOf(key), XSheet.ColOf(key)));
        public X.Shape Shape => new Shape(s, new XShape { Name = "Comment " + s.Comments.Keys.OrderBy(k => k).ToList().IndexOf(key), Type = 4, Left = (float)s.Left(XSheet.ColOf(key) + 1), Top = (float)s.Top(XSheet.RowOf(key)), Width = 96, Height = 55 });
        /// <summary>Reads the text; with Text given, sets it (from Start, overwriting or inserting).</summary>
        public string Text([Optional] object Text, [Optional] object Start, [Optional] object Overwrite)
        {
            s.Comments.TryGetValue(key, out var cur); cur = cur ?? "";
            if (Arg.Given(Text))
            {
                int at = Math.Min(cur.Length, Arg.Int(Start, 1) - 1);
                var t = Arg.Str(Text);
                s.Comments[key] = !Arg.Given(Start) ? t : cur.Substring(0, at) + t + (Arg.Bool(Overwrite, false) ? cur.Substring(Math.Min(cur.Length, at + t.Length)) : cur.Substring(at));
            }
            return s.Comments[key];
        }
    }

    public sealed class Shapes : X.Shapes
    {
        readonly XSheet s;
        internal Shapes(XSheet s) { this.s = s; }
        public int Count => s.Shapes.Count;
        public IEnumerator GetEnumerator() => s.Shapes.Select(p => new Shape(s, p)).ToList().GetEnumerator();
        public X.Shape Item(object Index) =>
            new Shape(s, (Index is string n ? s.Shapes.FirstOrDefault(p => p.Name == n) : Arg.Int(Index, 0) is int i && i >= 1 && i <= s.Shapes.Count ? s.Shapes[i - 1] : null) ?? throw Arg.Fail("The item with the specified name wasn't found."));

        /// <summary>Inserts a picture file (kept as PNG so it is saved with the book); width/height -1 take the picture's own size.</summary>
        public X.Shape AddPicture(string Filename, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width, float Height)
        {
            byte[] png; float w, h;
            using (var img = Image.FromFile(Filename))
            using (var ms = new MemoryStream())
            {
                img.Save(ms, System.Drawing.Imaging.ImageFormat.Png); png = ms.ToArray();
                w = img.Width * 72f / Math.Max(1, img.HorizontalResolution); h = img.Height * 72f / Math.Max(1, img.VerticalResolution);
            }
            var p = new XShape { Name = "Picture " + (s.Shapes.Count + 1), Image = png, Left = Left, Top = Top, Width = Width < 0 ? w : Width, Height = Height < 0 ? h : Height };
            p.Natural = new SizeF(w, h);
            s.Shapes.Add(p);
            s.Book.Saved = false;
            return new Shape(s, p);
        }

        /// <summary>Excel's late-bound call converts the numbers: a dynamic caller passes doubles for the position and size.</summary>
        public X.Shape AddPicture(string Filename, MsoTriState LinkToFile, MsoTriState SaveWithDocument, object Left, object Top, object Width, object Height) =>
            AddPicture(Filename, LinkToFile, SaveWithDocument, Convert.ToSingle(Left), Convert.ToSingle(Top), Convert.ToSingle(Width), Convert.ToSingle(Height));
    }

    public sealed class Shape : X.Shape
    {
        readonly XSheet s; readonly XShape p;
        internal Shape(XSheet s, XShape p) { this.s = s; this.p = p; }
        public string Name { get => p.Name; set => p.Name = value; }
        public MsoShapeType Type => (MsoShapeType)p.Type;
        public float Top { get => p.Top; set => p.Top = value; }
        public float Width { get => p.Width; set => p.Width = value; }
        public float Height { get => p.Height; set => p.Height = value; }
        public X.XlPlacement Placement { get => (X.XlPlacement)p.Placement; set => p.Placement = (int)value; }
        public X.Range TopLeftCell => new CellRange(s, new Rect(XBook.RowAt(s, p.Top), XBook.ColAt(s, p.Left), XBook.RowAt(s, p.Top), XBook.ColAt(s, p.Left)));

        /// <summary>Scales from the current size, or from the picture's own size with RelativeToOriginalSize.</summary>
        public void ScaleHeight(float Factor, MsoTriState RelativeToOriginalSize, [Optional] object Scale) =>
            p.Height = Factor * (RelativeToOriginalSize == MsoTriState.msoTrue && p.Natural.Height > 0 ? p.Natural.Height : p.Height);
        public void ScaleWidth(float Factor, MsoTriState RelativeToOriginalSize, [Optional] object Scale) =>
            p.Width = Factor * (RelativeToOriginalSize == MsoTriState.msoTrue && p.Natural.Width > 0 ? p.Natural.Width : p.Width);

        public void Select([Optional] object Replace) { Worksheet.Of(s).Activate(); Workbook.Of(s.Book).App.SelectedObject = this; }
        public void Delete() { s.Shapes.Remove(p); s.Book.Saved = false; }

        /// <summary>Copies the picture at its shown size to the stand-in's clipboard (Application.PictureClipboard) and, where one exists, the system clipboard.</summary>
        public void CopyPicture([Optional] object Appearance, [Optional] object Format)
        {
            if (p.Image == null) throw Arg.Fail("CopyPicture method of Shape class failed");
            Image img;
            using (var src = Image.FromStream(new MemoryStream(p.Image)))
                img = new Bitmap(src, Math.Max(1, (int)(p.Width * 96 / 72)), Math.Max(1, (int)(p.Height * 96 / 72)));
            Workbook.Of(s.Book).App.PictureClipboard = img;
            try { System.Windows.Forms.Clipboard.SetImage(img); } catch (Exception) { /* no system clipboard (no display): the stand-in's copy stays */ }
        }
    }

    public sealed class OLEObjects
    {
        readonly XSheet s;
        internal OLEObjects(XSheet s) { this.s = s; }
        static bool IsOle(XShape p) => p.Type == 7 || p.Type == 10 || p.Type == 12;
        public int Count => s.Shapes.Count(IsOle);
        public void Delete() { if (s.Shapes.RemoveAll(IsOle) > 0) s.Book.Saved = false; }
    }

    /// <summary>Charts on a sheet: the stand-in neither loads nor draws charts, so there are none.</summary>
    public sealed class ChartObjects : X.ChartObjects
    {
        public int Count => 0;
        public object Item(object Index) => throw Arg.Fail("ChartObjects: no charts on the stand-in's sheets");
        public object _Default(object Index) => Item(Index);
        public IEnumerator GetEnumerator() => Enumerable.Empty<object>().GetEnumerator();
    }

    /// <summary>Tables on a sheet: none are loaded by the stand-in.</summary>
    public sealed class ListObjects : X.ListObjects
    {
        public int Count => 0;
        public IEnumerator GetEnumerator() => Enumerable.Empty<object>().GetEnumerator();
    }

    /// <summary>Pivot tables on a sheet: none are loaded by the stand-in.</summary>
    public sealed class PivotTables : X.PivotTables
    {
        public int Count => 0;
        public IEnumerator GetEnumerator() => Enumerable.Empty<object>().GetEnumerator();
    }

    /// <summary>Worksheet.Visible read late-bound: equal to the int (-1, 0, 2) and to the XlSheetVisibility it stands for.</summary>
    public sealed class SheetVisibility
    {
        internal readonly int V;
        internal SheetVisibility(int v) { V = v; }
        public static implicit operator int(SheetVisibility s) => s.V;
        public static implicit operator X.XlSheetVisibility(SheetVisibility s) => (X.XlSheetVisibility)s.V;
        public static bool operator ==(SheetVisibility a, int b) => a?.V == b;
        public static bool operator !=(SheetVisibility a, int b) => a?.V != b;
        public static bool operator ==(SheetVisibility a, X.XlSheetVisibility b) => a?.V == (int)b;
        public static bool operator !=(SheetVisibility a, X.XlSheetVisibility b) => a?.V != (int)b;
        public override bool Equals(object o) => o is SheetVisibility s ? s.V == V : o != null && (o is int || o is Enum) && Convert.ToInt32(o) == V;
        public override int GetHashCode() => V;
        public override string ToString() => ((X.XlSheetVisibility)V).ToString();
    }
}
