// Stands in for Excel (not rebuilt here): Excel's Workbook, Sheets/Worksheets and Names of the in-memory Excel stand-in.
// Files are read and written through NPOI (NpoiIO.cs). Pivot caches, styles and data connections of a file are not
// loaded: those collections are empty here. ExportAsFixedFormat draws the cells with System.Drawing into a PDF (Render.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using X = Microsoft.Office.Interop.Excel;

namespace ExcelStandIn
{
    public sealed class Workbook : X.Workbook
    {
        internal readonly Application App;
        internal readonly XBook B;
        internal readonly Window Window;
        internal Workbook(Application app, XBook b) { App = app; B = b; b.Wrapper = this; Window = new Window(this); }
        internal static Workbook Of(XBook b) => (Workbook)b.Wrapper;

        public dynamic ActiveSheet => B.Active == null ? null : Worksheet.Of(B.Active);
        public string Name => B.Name;
        public string FullName => B.FullName;
        public bool HasVBProject => B.HasVBProject;
        public string Path => System.IO.Path.IsPathRooted(B.FullName ?? "") ? System.IO.Path.GetDirectoryName(B.FullName) : "";
        public bool ProtectStructure => B.ProtectStructure;
        public X.Sheets Sheets => new Sheets(this, () => B.Sheets);
        public X.Sheets Worksheets => Sheets;
        public X.Names Names => new Names(B);
        public X.Styles Styles => new Styles();
        public X.Windows Windows => new Windows(App, this);
        public X.Connections Connections => new Connections();
        public X.XlDisplayDrawingObjects DisplayDrawingObjects { get; set; } = X.XlDisplayDrawingObjects.xlDisplayShapes;
        public dynamic PivotCaches() => new PivotCaches();

        public void Activate() => App.ActivateBook(this);

        /// <summary>
        /// Only recalculates here, unlike Excel, whose RefreshAll also refreshes external data
        /// connections and pivot tables.
        /// </summary>
        public void RefreshAll() { B.Dirty = true; B.Recalc(); }

        /// <summary>Saves to its file; a book never saved asks for a path (app.Answers or a dialog). WorkbookBeforeSave may cancel.</summary>
        public void Save()
        {
            bool ui = !System.IO.Path.IsPathRooted(B.FullName ?? "");
            if (App.RaiseBeforeSave(this, ui)) return;
            var path = ui ? App.Ask("Save As", false, true, false, B.Name + ".xlsx", "Excel Workbook|*.xlsx")?.FirstOrDefault() : B.FullName;
            if (path != null) B.Save(path, ui ? 0 : B.FileFormat);
        }

        public void SaveAs([Optional] object Filename, [Optional] object FileFormat, [Optional] object Password, [Optional] object WriteResPassword, [Optional] object ReadOnlyRecommended, [Optional] object CreateBackup, [Optional] X.XlSaveAsAccessMode AccessMode, [Optional] object ConflictResolution, [Optional] object AddToMru, [Optional] object TextCodepage, [Optional] object TextVisualLayout, [Optional] object Local)
        {
            var path = Arg.Str(Filename) ?? B.FullName;
            if (App.RaiseBeforeSave(this, false)) return;
            if (File.Exists(path) && !App.DisplayAlerts) File.Delete(path);
            B.Save(path, Arg.Int(FileFormat, 0));
        }

        /// <summary>Closes (saving first when SaveChanges is true; unsaved changes are dropped otherwise); the next book becomes active.</summary>
        public void Close([Optional] object SaveChanges, [Optional] object Filename, [Optional] object RouteWorkbook)
        {
            if (App.RaiseBeforeClose(this)) return;
            // An omitted SaveChanges counts as false in this stub and changes are dropped
            // silently, whereas Excel asks the user when the book has unsaved changes.
            if (Arg.Bool(SaveChanges, false)) { if (Arg.Given(Filename)) SaveAs(Filename); else Save(); }
            if (App.Active == this) App.ActivateBook(App.Books.LastOrDefault(b => b != this));
            App.Books.Remove(this);
        }

        /// <summary>PDF: each visible sheet's used cells drawn to a page image (no print engine here).</summary>
        public void ExportAsFixedFormat(X.XlFixedFormatType Type, [Optional] object Filename, [Optional] object Quality, [Optional] object IncludeDocProperties, [Optional] object IgnorePrintAreas, [Optional] object From, [Optional] object To, [Optional] object OpenAfterPublish, [Optional] object FixedFormatExtClassPtr)
        {
            // Type, Quality, From, To and IgnorePrintAreas are ignored in this stub, so every
            // visible sheet's used cells always go to a PDF; Excel can also write XPS and honours
            // page ranges and print areas.
            var path = Arg.Str(Filename) ?? System.IO.Path.ChangeExtension(B.FullName, ".pdf");
            if (System.IO.Path.GetExtension(path) == "") path += ".pdf";
            B.Recalc();
            Render.Pdf(path, B.Sheets.Where(s => s.Visible == -1).Select(s => Render.Cells(s, s.Used())).ToList());
        }
    }

    /// <summary>A book's sheets (all of them, or the window's selected ones).</summary>
    public sealed class Sheets : X.Sheets
    {
        readonly Workbook wb; readonly Func<IEnumerable<XSheet>> list;
        internal Sheets(Workbook wb, Func<IEnumerable<XSheet>> list) { this.wb = wb; this.list = list; }
        List<XSheet> All => list().ToList();

        public int Count => All.Count;
        public X.Sheets _Default => this;
        [System.Runtime.CompilerServices.IndexerName("_Item")]
        public dynamic this[object Index] => get_Item(Index);
        public dynamic get_Item(object Index) =>
            Worksheet.Of((Index is string n ? All.FirstOrDefault(s => string.Equals(s.Name, n, StringComparison.OrdinalIgnoreCase))
                : Arg.Int(Index, 0) is int i && i >= 1 && i <= All.Count ? All[i - 1] : null) ?? throw Arg.Fail("Subscript out of range"));
        public X.HPageBreaks HPageBreaks => new HPageBreaks(All[0]);
        public IEnumerator GetEnumerator() => All.Select(Worksheet.Of).ToList().GetEnumerator();

        /// <summary>Adds Count sheets (default one) before Before, after After, or before the active sheet; the last one added becomes active.</summary>
        public dynamic Add([Optional] object Before, [Optional] object After, [Optional] object Count, [Optional] object Type)
        {
            var b = wb.B;
            if (b.ProtectStructure) throw Arg.Fail("Workbook is protected and cannot be changed.");
            int at = Before is Worksheet bw ? b.Sheets.IndexOf(bw.S) : After is Worksheet aw ? b.Sheets.IndexOf(aw.S) + 1 : Math.Max(0, b.Sheets.IndexOf(b.Active));
            XSheet s = null;
            // Type is ignored, so only worksheets are added, whereas Excel's Sheets.Add can create
            // other sheet kinds through Type.
            for (int i = 0; i < Arg.Int(Count, 1); i++) s = b.AddSheet(null, at + i);
            b.Dirty = true; b.Saved = false;
            Worksheet.Of(s).Activate();
            return Worksheet.Of(s);
        }
    }

    public sealed class Names : X.Names
    {
        readonly XBook b;
        internal Names(XBook b) { this.b = b; }

        public X.Name Add([Optional] object Name, [Optional] object RefersTo, [Optional] object Visible, [Optional] object MacroType, [Optional] object ShortcutKey, [Optional] object Category, [Optional] object NameLocal, [Optional] object RefersToLocal, [Optional] object CategoryLocal, [Optional] object RefersToR1C1, [Optional] object RefersToR1C1Local)
        {
            var name = Arg.Str(Name) ?? throw Arg.Fail("Names.Add needs a name");
            var to = RefersTo is CellRange r ? "=" + Addr.SheetPrefix(r.S.Name) + r.get_Address() : Arg.Str(RefersTo) ?? Arg.Str(RefersToLocal);
            var n = b.Names.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
            if (n == null) b.Names.Add(n = new XName { Name = name });
            n.RefersTo = to.StartsWith("=") ? to : "=" + to;
            b.Dirty = true;
            return new DefinedName(b, n);
        }

        public X.Name _Default([Optional] object Index, [Optional] object IndexLocal, [Optional] object RefersTo)
        {
            var key = Arg.Given(Index) ? Index : IndexLocal;
            var n = key is string s ? b.Names.FirstOrDefault(x => string.Equals(x.Name, s, StringComparison.OrdinalIgnoreCase))
                : Arg.Int(key, 0) is int i && i >= 1 && i <= b.Names.Count ? b.Names[i - 1] : null;
            return new DefinedName(b, n ?? throw Arg.Fail("Subscript out of range"));
        }

        public IEnumerator GetEnumerator() => b.Names.Select(n => new DefinedName(b, n)).ToList().GetEnumerator();
    }

    /// <summary>A defined name (Excel's Name object).</summary>
    public sealed class DefinedName : X.Name
    {
        readonly XBook b; readonly XName n;
        internal DefinedName(XBook b, XName n) { this.b = b; this.n = n; }
        public string _Default => n.RefersTo;
        public string Name { get => n.Name; set => n.Name = value; }
        public string Comment { get => n.Comment ?? ""; set => n.Comment = value; }
        public object RefersTo { get => n.RefersTo; set { var s = value.ToString(); n.RefersTo = s.StartsWith("=") ? s : "=" + s; b.Dirty = true; } }
        public X.Range RefersToRange =>
            Addr.TryParse(n.RefersTo, out var sheet, out var rects) && b.Find(sheet ?? b.Active?.Name) is XSheet s ? new CellRange(s, rects) : throw Arg.Fail("RefersToRange: the name refers to no range");
    }

    public sealed class Styles : X.Styles
    {
        /// <summary>
        /// Any index gives a style object in this stub, and enumeration yields only Normal; Excel
        /// fails on a style name the book lacks and lists all of its styles.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public dynamic this[object Index] => new StyleObj(Index.ToString());
        public IEnumerator GetEnumerator() => new[] { new StyleObj("Normal") }.GetEnumerator();
    }

    /// <summary>Data connections of a book: none are loaded by the stand-in.</summary>
    public sealed class Connections : X.Connections
    {
        public IEnumerator GetEnumerator() => Enumerable.Empty<object>().GetEnumerator();
    }

    /// <summary>Pivot caches of a book: none are loaded by the stand-in.</summary>
    public sealed class PivotCaches : X.PivotCaches
    {
        public int Count => 0;
        public IEnumerator GetEnumerator() => Enumerable.Empty<object>().GetEnumerator();
    }
}
