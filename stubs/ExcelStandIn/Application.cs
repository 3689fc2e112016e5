// Stands in for Excel (not rebuilt here): Excel's Application object of the in-memory Excel stand-in, with Workbooks,
// Windows, AddIns, CommandBars, WorksheetFunction and the file dialog.
// A host or a test creates `new ExcelStandIn.Application()`, opens files with app.Workbooks.Open(path) (or Add()) and
// hands `app` to the add-in. What Excel would ask its user (FileDialog, Save of a never-saved book) is taken from
// app.Answers first (a string path, a string[] of paths, or null for Cancel); when none is queued a WinForms dialog asks.
// PrintOut/PrintPreview only record what would print in app.Printed (no printer here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Microsoft.Office.Core;
using X = Microsoft.Office.Interop.Excel;
using WF = System.Windows.Forms;

namespace ExcelStandIn
{
    /// <summary>CreateObject("Excel.Application") finds this class by its ProgId (Mono has no COM), so the add-in's "new Excel instance" is a new stand-in.</summary>
    [ProgId("Excel.Application")]
    public sealed class Application : X.Application
    {
        internal readonly List<Workbook> Books = new List<Workbook>();
        internal Workbook Active;
        internal CellRange Clipboard;
        internal object SelectedObject;
        internal (Regex re, bool formulas, bool byCols, bool back) LastFind;
        X.XlCutCopyMode cutCopy;

        public Application() { Workbooks = new Workbooks(this); Created?.Invoke(this); }

        /// <summary>Raised by every new Application, so a host or test learns of a second instance the add-in creates.</summary>
        public static event Action<Application> Created;

        /// <summary>Excel's OnUndo (called late-bound by the add-in): the text and macro of the Undo entry (the example host's Undo runs and clears it).</summary>
        public void OnUndo(string Text, string Procedure) => UndoEntry = (Text, Procedure);
        public (string Text, string Procedure) UndoEntry { get; set; }

        /// <summary>Answers for what Excel would ask its user (file dialogs): a path, paths (string[]) or null for Cancel, taken in order.</summary>
        public Queue<object> Answers { get; } = new Queue<object>();
        /// <summary>What PrintOut/PrintPreview would have printed, one line each.</summary>
        public List<string> Printed { get; } = new List<string>();
        /// <summary>The last picture CopyPicture put on the clipboard.</summary>
        public System.Drawing.Image PictureClipboard { get; internal set; }
        public bool EnableEvents { get; set; } = true;

        X.Application X._Application.Application => this;
        public X.Workbooks Workbooks { get; }
        public X.Workbook ActiveWorkbook => Active;
        public dynamic ActiveSheet => Active?.ActiveSheet;
        public X.Window ActiveWindow => Active?.Window;
        internal XSheet Sheet => Active?.B.Active;
        public X.Range ActiveCell => Sheet is XSheet s ? new CellRange(s, new Rect(s.ActiveRow, s.ActiveCol, s.ActiveRow, s.ActiveCol)) : null;
        public dynamic Selection => SelectedObject ?? (Sheet is XSheet s ? new CellRange(s, s.Selection) : null);
        public X.Range Cells => Sheet is XSheet s ? Worksheet.Of(s).Cells : null;
        public X.Range Range => Sheet is XSheet s ? Worksheet.Of(s).Range : null;
        public X.Range Columns => Sheet is XSheet s ? Worksheet.Of(s).Columns : null;
        public X.Sheets Sheets => Active?.Sheets;
        public X.Windows Windows => new Windows(this, null);
        public X.WorksheetFunction WorksheetFunction => new WorksheetFunction(this);
        public X.AddIns AddIns { get; } = new AddIns();
        public Microsoft.Office.Core.COMAddIns COMAddIns { get; } = new COMAddIns();
        public Microsoft.Office.Core.CommandBars CommandBars { get; } = new CommandBars();
        public Microsoft.Office.Core.LanguageSettings LanguageSettings { get; } = new LanguageSettings();
        public X.FileDialogAccessor FileDialog => new FileDialogs(this);
        public X.InternationalAccessor International => new International();

        public X.XlCalculation Calculation { get; set; } = X.XlCalculation.xlCalculationAutomatic;
        public X.XlCutCopyMode CutCopyMode { get => Clipboard == null ? 0 : cutCopy; set { cutCopy = value; if (value == 0) Clipboard = null; } }
        public bool DisplayAlerts { get; set; } = true;
        public X.XlCommentDisplayMode DisplayCommentIndicator { get; set; } = X.XlCommentDisplayMode.xlCommentIndicatorOnly;
        public string UserName { get; set; } = Environment.UserName;
        public bool DisplayFormulaBar { get; set; } = true;
        public bool DisplayFullScreen { get; set; }
        public bool DisplayStatusBar { get; set; } = true;
        public X.XlEnableCancelKey EnableCancelKey { get; set; } = (X.XlEnableCancelKey)1;
        public bool ScreenUpdating { get; set; } = true;
        public bool ShowWindowsInTaskbar { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool UserControl { get; set; }
        public string DefaultFilePath { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        /// <summary>Excel's version string; 16.0 is Excel 2016 and later.</summary>
        public string Version { get; set; } = "16.0";
        /// <summary>The main window handle; a host showing a window sets its own.</summary>
        public int Hwnd { get; set; }
        /// <summary>The VBA editor object (read late-bound by the 64-bit add-in); there is no VBA here.</summary>
        public object VBE { get; } = new object();

        /// <summary>An address gives its Range; anything else is evaluated as a formula (array-evaluated, as Excel's Evaluate) on the active sheet.</summary>
        public dynamic Evaluate(object Name)
        {
            var text = Arg.Str(Name) ?? "";
            var s = Sheet ?? throw Arg.Fail("Evaluate needs an open workbook");
            // A sheet name the active book does not have falls back to the active sheet, so an
            // address on a missing sheet still gives a Range here, where Excel gives an error
            // value.
            if (Addr.TryParse(text, out var sheet, out var rects))
                return new CellRange(sheet == null ? s : s.Book.Find(sheet) ?? s, rects);
            var v = s.Book.Evaluate(s, text);
            return v is XError e ? e.ComCode : v;
        }

        static IEnumerable<CellRange> Args(object[] more) => more.OfType<CellRange>();

        public X.Range Intersect(X.Range Arg1, X.Range Arg2, [Optional] object Arg3, [Optional] object Arg4, [Optional] object Arg5, [Optional] object Arg6, [Optional] object Arg7, [Optional] object Arg8, [Optional] object Arg9, [Optional] object Arg10, [Optional] object Arg11, [Optional] object Arg12, [Optional] object Arg13, [Optional] object Arg14, [Optional] object Arg15, [Optional] object Arg16, [Optional] object Arg17, [Optional] object Arg18, [Optional] object Arg19, [Optional] object Arg20, [Optional] object Arg21, [Optional] object Arg22, [Optional] object Arg23, [Optional] object Arg24, [Optional] object Arg25, [Optional] object Arg26, [Optional] object Arg27, [Optional] object Arg28, [Optional] object Arg29, [Optional] object Arg30)
        {
            var all = Args(new object[] { Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16, Arg17, Arg18, Arg19, Arg20, Arg21, Arg22, Arg23, Arg24, Arg25, Arg26, Arg27, Arg28, Arg29, Arg30 }).ToList();
            if (all.Count < 2 || all.Any(r => r.S != all[0].S)) throw Arg.Fail("Method 'Intersect' of object '_Application' failed");
            var cur = all[0].A;
            foreach (var r in all.Skip(1))
                cur = cur.SelectMany(a => r.A.Select(b => a.Intersect(b))).Where(x => x != null).Select(x => x.Value).ToList();
            return cur.Count == 0 ? null : new CellRange(all[0].S, cur);
        }

        public X.Range Union(X.Range Arg1, X.Range Arg2, [Optional] object Arg3, [Optional] object Arg4, [Optional] object Arg5, [Optional] object Arg6, [Optional] object Arg7, [Optional] object Arg8, [Optional] object Arg9, [Optional] object Arg10, [Optional] object Arg11, [Optional] object Arg12, [Optional] object Arg13, [Optional] object Arg14, [Optional] object Arg15, [Optional] object Arg16, [Optional] object Arg17, [Optional] object Arg18, [Optional] object Arg19, [Optional] object Arg20, [Optional] object Arg21, [Optional] object Arg22, [Optional] object Arg23, [Optional] object Arg24, [Optional] object Arg25, [Optional] object Arg26, [Optional] object Arg27, [Optional] object Arg28, [Optional] object Arg29, [Optional] object Arg30)
        {
            var all = Args(new object[] { Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16, Arg17, Arg18, Arg19, Arg20, Arg21, Arg22, Arg23, Arg24, Arg25, Arg26, Arg27, Arg28, Arg29, Arg30 }).ToList();
            if (all.Count < 2 || all.Any(r => r.S != all[0].S)) throw Arg.Fail("Method 'Union' of object '_Application' failed");
            return new CellRange(all[0].S, all.SelectMany(r => r.A));
        }

        // ---------- events, raised when the stand-in does what raises them in Excel ----------

        public event X.AppEvents_NewWorkbookEventHandler NewWorkbook;
        public event X.AppEvents_SheetActivateEventHandler SheetActivate;
        public event X.AppEvents_SheetSelectionChangeEventHandler SheetSelectionChange;
        public event X.AppEvents_WindowActivateEventHandler WindowActivate;
        public event X.AppEvents_WindowDeactivateEventHandler WindowDeactivate;
        public event X.AppEvents_WindowResizeEventHandler WindowResize;
        public event X.AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        public event X.AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;
        public event X.AppEvents_WorkbookBeforeSaveEventHandler WorkbookBeforeSave;
        public event X.AppEvents_WorkbookDeactivateEventHandler WorkbookDeactivate;
        public event X.AppEvents_WorkbookOpenEventHandler WorkbookOpen;

        internal void RaiseOpened(Workbook wb, bool isNew)
        {
            if (!EnableEvents) return;
            if (isNew) NewWorkbook?.Invoke(wb); else WorkbookOpen?.Invoke(wb);
        }

        internal void RaiseSelectionChange(XSheet s, CellRange target) { if (EnableEvents) SheetSelectionChange?.Invoke(Worksheet.Of(s), target); }
        internal void RaiseSheetActivate(XSheet s) { if (EnableEvents) SheetActivate?.Invoke(Worksheet.Of(s)); }
        internal void RaiseResize(Workbook wb) { if (EnableEvents) WindowResize?.Invoke(wb, wb.Window); }

        internal bool RaiseBeforeClose(Workbook wb) { bool cancel = false; if (EnableEvents) WorkbookBeforeClose?.Invoke(wb, ref cancel); return cancel; }
        internal bool RaiseBeforeSave(Workbook wb, bool ui) { bool cancel = false; if (EnableEvents) WorkbookBeforeSave?.Invoke(wb, ui, ref cancel); return cancel; }

        /// <summary>
        /// Makes wb the active workbook (null: none), raising Workbook/Window Deactivate then Activate as Excel does;
        /// `opened` (the Open/NewWorkbook event of a book just opened) comes between, with wb already active.
        /// </summary>
        internal void ActivateBook(Workbook wb, Action opened = null)
        {
            if (Active == wb) return;
            var old = Active;
            if (EnableEvents && old != null && Books.Contains(old)) { WorkbookDeactivate?.Invoke(old); WindowDeactivate?.Invoke(old, old.Window); }
            Active = wb;
            opened?.Invoke();
            if (EnableEvents && wb != null) { WorkbookActivate?.Invoke(wb); WindowActivate?.Invoke(wb, wb.Window); }
        }

        /// <summary>
        /// Excel's InputBox: the next app.Answers entry (a text, a Range, or null for Cancel), else a small WinForms prompt.
        /// Type 8 gives a Range (the answer is an address; the selection's is offered), 1 a number, others the text; Cancel gives false.
        /// An answer that is not of the type asked for is asked again, as Excel does.
        /// </summary>
        public dynamic InputBox(string Prompt, [Optional] object Title, [Optional] object Default, [Optional] object Left, [Optional] object Top, [Optional] object HelpFile, [Optional] object HelpContextID, [Optional] object Type)
        {
            int type = Arg.Int(Type, 2);
            var initial = Arg.Str(Default) ?? (type == 8 && Selection is CellRange sel ? sel.ToString() : "");
            for (;;)
            {
                object a = Answers.Count > 0 ? Answers.Dequeue() : AskText(Prompt, Arg.Str(Title) ?? "Input", initial);
                if (a == null) return false;
                if (type == 8 && (a is CellRange || Addr.TryParse(a.ToString(), out _, out _))) return a as CellRange ?? Evaluate(a.ToString());
                if (type == 1 && double.TryParse(a.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out var d)) return d;
                // Types other than 8 and 1 give the answer as text, including the logical type 4,
                // for which Excel returns a Boolean.
                if (type != 8 && type != 1) return a.ToString();
            }
        }

        static string AskText(string prompt, string title, string initial)
        {
            using (var f = new WF.Form { Text = title, FormBorderStyle = WF.FormBorderStyle.FixedDialog, ClientSize = new System.Drawing.Size(360, 120), StartPosition = WF.FormStartPosition.CenterScreen, MinimizeBox = false, MaximizeBox = false })
            {
                var box = new WF.TextBox { Text = initial, Left = 10, Top = 58, Width = 340 };
                var ok = new WF.Button { Text = "OK", DialogResult = WF.DialogResult.OK, Left = 190, Top = 88 };
                var cancel = new WF.Button { Text = "Cancel", DialogResult = WF.DialogResult.Cancel, Left = 275, Top = 88 };
                f.Controls.AddRange(new WF.Control[] { new WF.Label { Text = prompt ?? "", Left = 10, Top = 10, Width = 340, Height = 44 }, box, ok, cancel });
                f.AcceptButton = ok; f.CancelButton = cancel;
                return f.ShowDialog() == WF.DialogResult.OK ? box.Text : null;
            }
        }

        /// <summary>What the user would answer: the next queued answer, else a WinForms dialog. Null is Cancel.</summary>
        internal string[] Ask(string title, bool folder, bool save, bool multi, string initial, string filter)
        {
            if (Answers.Count > 0)
            {
                var a = Answers.Dequeue();
                return a == null ? null : a as string[] ?? new[] { a.ToString() };
            }
            if (folder)
                using (var d = new System.Windows.Forms.FolderBrowserDialog { Description = title ?? "", SelectedPath = initial ?? "" })
                    return d.ShowDialog() == System.Windows.Forms.DialogResult.OK ? new[] { d.SelectedPath } : null;
            System.Windows.Forms.FileDialog f = save ? (System.Windows.Forms.FileDialog)new System.Windows.Forms.SaveFileDialog() : new System.Windows.Forms.OpenFileDialog { Multiselect = multi };
            using (f)
            {
                f.Title = title ?? ""; f.FileName = initial ?? ""; if (!string.IsNullOrEmpty(filter)) f.Filter = filter;
                return f.ShowDialog() == System.Windows.Forms.DialogResult.OK ? f.FileNames : null;
            }
        }
    }

    public sealed class Workbooks : X.Workbooks
    {
        readonly Application app;
        int made;
        internal Workbooks(Application app) { this.app = app; }

        public int Count => app.Books.Count;
        public IEnumerator GetEnumerator() => app.Books.ToList().GetEnumerator();

        public X.Workbook this[object Index] =>
            Index is string n
                ? app.Books.FirstOrDefault(b => string.Equals(b.Name, n, StringComparison.OrdinalIgnoreCase) || string.Equals(Path.GetFileNameWithoutExtension(b.Name), n, StringComparison.OrdinalIgnoreCase) || string.Equals(b.FullName, n, StringComparison.OrdinalIgnoreCase))
                  ?? throw Arg.Fail("Subscript out of range")
                : Arg.Int(Index, 0) is int i && i >= 1 && i <= app.Books.Count ? app.Books[i - 1] : throw Arg.Fail("Subscript out of range");

        /// <summary>A new book with one sheet (Excel 2016's default), or a copy of the template file given; it becomes active and NewWorkbook is raised.</summary>
        public X.Workbook Add([Optional] object Template)
        {
            var path = Template as string;
            // A template path that does not exist yields a blank book, still named after the
            // template, where Excel fails because the template file cannot be found.
            var b = path != null && File.Exists(path) ? XBook.Load(path) : new XBook();
            b.Name = b.FullName = (path != null ? Path.GetFileNameWithoutExtension(path) : "Book") + ++made;
            if (b.Sheets.Count == 0) b.AddSheet(null, 0);
            b.Active = b.Sheets[0];
            return Show(b, true);
        }

        /// <summary>Opens .xlsx/.xlsm/.xls/.csv/.txt (a book already open is activated instead); WorkbookOpen is raised.</summary>
        public X.Workbook Open(string Filename, [Optional] object UpdateLinks, [Optional] object ReadOnly, [Optional] object Format, [Optional] object Password, [Optional] object WriteResPassword, [Optional] object IgnoreReadOnlyRecommended, [Optional] object Origin, [Optional] object Delimiter, [Optional] object Editable, [Optional] object Notify, [Optional] object Converter, [Optional] object AddToMru, [Optional] object Local, [Optional] object CorruptLoad)
        {
            var full = Path.GetFullPath(Filename);
            var open = app.Books.FirstOrDefault(b => string.Equals(b.FullName, full, StringComparison.OrdinalIgnoreCase));
            if (open != null) { open.Activate(); return open; }
            if (!File.Exists(full)) throw Arg.Fail("'" + Filename + "' could not be found.");
            return Show(XBook.Load(full), false);
        }

        Workbook Show(XBook b, bool isNew)
        {
            var wb = new Workbook(app, b);
            app.Books.Add(wb);
            app.ActivateBook(wb, () => app.RaiseOpened(wb, isNew));
            return wb;
        }
    }

    public sealed class Windows : X.Windows
    {
        readonly Application app; readonly Workbook only;
        internal Windows(Application app, Workbook only) { this.app = app; this.only = only; }
        List<Window> All => (only == null ? app.Books : new List<Workbook> { only }).Select(b => b.Window).ToList();
        public int Count => All.Count;
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public X.Window this[object Index] => get_Item(Index);
        public X.Window get_Item(object Index) =>
            (Index is string n ? All.FirstOrDefault(w => string.Equals((string)w.Caption, n, StringComparison.OrdinalIgnoreCase))
             : Arg.Int(Index, 0) is int i && i >= 1 && i <= All.Count ? All[i - 1] : null) ?? throw Arg.Fail("Subscript out of range");
        public IEnumerator GetEnumerator() => All.GetEnumerator();
    }

    /// <summary>The one window of a workbook. Sizes are in points; the visible part follows ScrollRow/ScrollColumn and the usable size.</summary>
    public sealed class Window : X.Window
    {
        readonly Workbook wb;
        double width = 800, height = 500, left, top;
        X.XlWindowState state = (X.XlWindowState)(-4137); // xlMaximized
        string caption;
        internal Window(Workbook wb) { this.wb = wb; }

        public X.Application Application => wb.App;
        public dynamic Parent => wb;
        public dynamic ActiveSheet => wb.ActiveSheet;
        public dynamic Caption { get => caption ?? wb.Name; set => caption = (string)value; }
        /// <summary>
        /// Every book's window gives the application's one handle, where since Excel 2013 each
        /// workbook window has its own top-level window and handle.
        /// </summary>
        public int Hwnd => wb.App.Hwnd;
        public bool DisplayFormulas { get; set; }
        public bool DisplayGridlines { get; set; } = true;
        public bool DisplayHeadings { get; set; } = true;
        public bool DisplayHorizontalScrollBar { get; set; } = true;
        public bool DisplayVerticalScrollBar { get; set; } = true;
        public bool DisplayWorkbookTabs { get; set; } = true;
        public bool DisplayZeros { get; set; } = true;
        public bool Visible { get; set; } = true;
        public int ScrollColumn { get; set; } = 1;
        public int ScrollRow { get; set; } = 1;
        public int SplitColumn { get; set; }
        public int SplitRow { get; set; }
        public dynamic Zoom { get; set; } = 100d;
        public double Width { get => width; set { width = value; wb.App.RaiseResize(wb); } }
        public double Height { get => height; set { height = value; wb.App.RaiseResize(wb); } }
        public double Left { get => left; set { left = value; wb.App.RaiseResize(wb); } }
        public double Top { get => top; set { top = value; wb.App.RaiseResize(wb); } }
        public X.XlWindowState WindowState { get => state; set { state = value; wb.App.RaiseResize(wb); } }
        /// <summary>
        /// A fixed 30 points of width and 60 of height are taken off, whatever the headings, scroll
        /// bar and sheet tab settings say; Excel's usable size changes with those settings.
        /// </summary>
        public double UsableWidth => Math.Max(0, width - 30);
        public double UsableHeight => Math.Max(0, height - 60);
        public X.Sheets SelectedSheets => new Sheets(wb, () => wb.B.Group.Count > 0 ? wb.B.Sheets.Where(wb.B.Group.Contains) : new[] { wb.B.Active });

        public X.Range VisibleRange
        {
            get
            {
                var s = wb.B.Active; double z = Convert.ToDouble(Zoom) / 100;
                int r = ScrollRow, c = ScrollColumn;
                for (double y = s.RowHeight(r) * z; r < Addr.MaxRow && y < UsableHeight; y += s.RowHeight(r) * z) r++;
                for (double x = XSheet.ColPoints(s.ColWidth(c)) * z; c < Addr.MaxCol && x < UsableWidth; x += XSheet.ColPoints(s.ColWidth(c)) * z) c++;
                return new CellRange(s, new Rect(ScrollRow, ScrollColumn, r, c));
            }
        }

        /// <summary>The cell under a screen point (points from the window's top-left, past 30pt of headings), or null.</summary>
        public dynamic RangeFromPoint(int x, int y)
        {
            // x and y are taken as points, less the window's Left and Top and the 30 and 60 points
            // of headings, and only a cell comes back; Excel takes screen pixels and gives a Shape
            // when one lies under the point.
            var s = wb.B.Active; double z = Convert.ToDouble(Zoom) / 100;
            double px = (x - left - 30) / z + s.Left(ScrollColumn), py = (y - top - 60) / z + s.Top(ScrollRow);
            if (px < 0 || py < 0) return null;
            int r = 1, c = 1;
            for (double t = s.RowHeight(1); t <= py && r < Addr.MaxRow; t += s.RowHeight(r)) r++;
            for (double l = XSheet.ColPoints(s.ColWidth(1)); l <= px && c < Addr.MaxCol; l += XSheet.ColPoints(s.ColWidth(c))) c++;
            return new CellRange(s, new Rect(r, c, r, c));
        }

        public dynamic Activate() { wb.Activate(); return true; }
    }

    public sealed class AddIn : X.AddIn
    {
        public string FullName { get; set; }
        public string Name { get; set; }
        public bool Installed { get; set; }
    }

    /// <summary>Excel add-ins known to the stand-in: none unless a host puts some in Items.</summary>
    public sealed class AddIns : X.AddIns
    {
        public List<AddIn> Items { get; } = new List<AddIn>();
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public X.AddIn this[object Index] =>
            (Index is string n ? Items.FirstOrDefault(a => string.Equals(a.Name, n, StringComparison.OrdinalIgnoreCase)) : Arg.Int(Index, 0) is int i && i >= 1 && i <= Items.Count ? Items[i - 1] : null) ?? throw Arg.Fail("Subscript out of range");
        /// <summary>Registers an add-in file (not installed until Installed is set).</summary>
        public X.AddIn Add(string Filename, [Optional] object CopyFile)
        {
            var a = Items.FirstOrDefault(x => string.Equals(x.FullName, Filename, StringComparison.OrdinalIgnoreCase));
            // Any file name is registered without checking that the file exists, whereas Excel's
            // AddIns.Add fails for a file it cannot find.
            if (a == null) Items.Add(a = new AddIn { FullName = Filename, Name = Path.GetFileName(Filename) });
            return a;
        }
    }

    /// <summary>COM add-ins registered with the stand-in: none (the add-in under test is loaded by the host, not registered).</summary>
    public sealed class COMAddIns : Microsoft.Office.Core.COMAddIns
    {
        public IEnumerator GetEnumerator() => Enumerable.Empty<object>().GetEnumerator();
    }

    public sealed class CommandBars : Microsoft.Office.Core.CommandBars
    {
        readonly Dictionary<string, CommandBar> bars = new Dictionary<string, CommandBar>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// An unknown name creates and keeps a new visible bar, so every name succeeds, where Excel
        /// raises an error for a command bar name it does not have.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Microsoft.Office.Core.CommandBar this[object Index] =>
            bars.TryGetValue(Index.ToString(), out var b) ? b : bars[Index.ToString()] = new CommandBar();
        public IEnumerator GetEnumerator() => bars.Values.GetEnumerator();
    }

    public sealed class CommandBar : Microsoft.Office.Core.CommandBar { public bool Visible { get; set; } = true; }

    /// <summary>
    /// Whatever Id is asked for, the current UI culture's LCID comes back, where Excel answers the
    /// install, user interface, help and other language ids separately.
    /// </summary>
    public sealed class LanguageSettings : Microsoft.Office.Core.LanguageSettings
    {
        /// <summary>The UI language id of this machine (2052 for zh-CN, 1033 for en-US).</summary>
        public int get_Language(MsoAppLanguageID Id) => CultureInfo.CurrentUICulture.LCID;
    }

    public sealed class International : X.InternationalAccessor
    {
        /// <summary>
        /// Only index 17 is answered, with the current culture's date separator; any other index
        /// throws, where Excel answers each of its international settings.
        /// </summary>
        public dynamic this[[Optional] object Index] =>
            Arg.Int(Index, 0) == 17 ? CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator : throw Arg.Fail("International: index not supported by the stand-in");
    }

    /// <summary>Worksheet functions, evaluated by NPOI's formula evaluator on the book of the ranges given.</summary>
    public sealed class WorksheetFunction : X.WorksheetFunction
    {
        readonly Application app;
        internal WorksheetFunction(Application app) { this.app = app; }

        object Call(string fn, params object[] args)
        {
            var on = args.OfType<CellRange>().FirstOrDefault()?.S ?? app.Sheet ?? new XBook().AddSheet(null, 0);
            string Lit(object a) =>
                a is CellRange r ? Addr.SheetPrefix(r.S.Name) + r.get_Address()
                : a is string s ? "\"" + s.Replace("\"", "\"\"") + "\""
                : a is bool b ? (b ? "TRUE" : "FALSE")
                : Convert.ToDouble(a, CultureInfo.InvariantCulture).ToString("R", CultureInfo.InvariantCulture);
            var v = on.Book.Evaluate(on, fn + "(" + string.Join(",", args.Where(Arg.Given).Select(Lit)) + ")");
            if (v is XError) throw Arg.Fail("Unable to get the " + fn + " property of the WorksheetFunction class");
            return v;
        }

        public double Count(object Arg1, [Optional] object Arg2) => (double)Call("COUNT", Arg1, Arg2);
        public double CountA(object Arg1, [Optional] object Arg2) => (double)Call("COUNTA", Arg1, Arg2);
        public bool IsError(object Arg1) => (bool)Call("ISERROR", Arg1);
        public bool IsLogical(object Arg1) => (bool)Call("ISLOGICAL", Arg1);
        public bool IsText(object Arg1) => (bool)Call("ISTEXT", Arg1);
        public double Round(double Arg1, double Arg2) => (double)Call("ROUND", Arg1, Arg2);
        public double RoundDown(double Arg1, double Arg2) => (double)Call("ROUNDDOWN", Arg1, Arg2);
        public double RoundUp(double Arg1, double Arg2) => (double)Call("ROUNDUP", Arg1, Arg2);
    }

    public sealed class FileDialogs : X.FileDialogAccessor
    {
        readonly Application app;
        internal FileDialogs(Application app) { this.app = app; }
        /// <summary>
        /// Each access builds a new dialog with empty filters and no title, so settings made
        /// through one app.FileDialog[type] are lost at the next access. Excel hands back the same
        /// dialog object for a given type, and its settings, filters included, persist between
        /// calls.
        /// </summary>
        public Microsoft.Office.Core.FileDialog this[MsoFileDialogType fileDialogType] => new FileDialog(app, fileDialogType);
    }

    /// <summary>Office's file dialog: answered from app.Answers, else a WinForms dialog. Show() returns -1 on OK, 0 on Cancel.</summary>
    public sealed class FileDialog : Microsoft.Office.Core.FileDialog
    {
        readonly Application app; readonly MsoFileDialogType type;
        readonly FileDialogFilters filters = new FileDialogFilters();
        List<string> picked = new List<string>();
        internal FileDialog(Application app, MsoFileDialogType type) { this.app = app; this.type = type; }

        public int FilterIndex { get; set; } = 1;
        public Microsoft.Office.Core.FileDialogFilters Filters => filters;
        public string Title { get; set; }
        public string ButtonName { get; set; }
        public bool AllowMultiSelect { get; set; }
        public string InitialFileName { get; set; }
        public Microsoft.Office.Core.FileDialogSelectedItems SelectedItems => new SelectedItems(picked);
        public string Item => picked.FirstOrDefault();

        public int Show()
        {
            var filter = string.Join("|", filters.Items.Select(f => f.Item1 + "|" + f.Item2));
            var a = app.Ask(Title, type == MsoFileDialogType.msoFileDialogFolderPicker, type == MsoFileDialogType.msoFileDialogSaveAs, AllowMultiSelect, InitialFileName, filter);
            picked = a?.ToList() ?? new List<string>();
            return a == null ? 0 : -1;
        }
    }

    public sealed class FileDialogFilters : Microsoft.Office.Core.FileDialogFilters
    {
        internal readonly List<Tuple<string, string>> Items = new List<Tuple<string, string>>();
        public dynamic Add(string Description, string Extensions, [Optional] object Position)
        {
            Items.Insert(Math.Min(Items.Count, Arg.Int(Position, Items.Count + 1) - 1), Tuple.Create(Description, Extensions.Replace(',', ';')));
            return true;
        }
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public sealed class SelectedItems : FileDialogSelectedItems
    {
        readonly List<string> items;
        internal SelectedItems(List<string> items) { this.items = items; }
        public int Count => items.Count;
        public string Item(int Index) => items[Index - 1];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}
