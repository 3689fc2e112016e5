// The example host: stands in for Excel's part in starting the add-in, and no more. It opens the workbooks named on its
// command line in the Excel stand-in (or a new blank one), creates SymeLia32.ComConnect and calls it as Excel does
// (IDTExtensibility2, ICustomTaskPaneConsumer, IRibbonExtensibility, then the callbacks the ribbon XML names, by name),
// and shows the ribbon's controls, the active sheet in a grid and the task panes the add-in creates.
// ExcelHost [book.xlsx ...] [--select Sheet1!A1:B5 | --copy | --click id | --undo]... [--save out.xlsx]
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Extensibility;
using ExcelStandIn;
using Font = System.Drawing.Font;

namespace ExcelHost
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            var files = new List<string>(); var steps = new List<KeyValuePair<string, string>>(); string save = null;
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                if ((a == "--select" || a == "--click" || a == "--save") && i + 1 == args.Length) { Console.Error.WriteLine(a + " needs a value"); return 2; }
                if (a == "--select" || a == "--click") steps.Add(new KeyValuePair<string, string>(a, args[++i]));
                else if (a == "--undo" || a == "--copy") steps.Add(new KeyValuePair<string, string>(a, null)); // in order with the clicks
                else if (a == "--save") save = Path.GetFullPath(args[++i]);
                else files.Add(Path.GetFullPath(a));
            }
            System.Windows.Forms.Application.EnableVisualStyles();
            // as Excel, the host outlives an exception that escapes an add-in's window: it is reported and the host goes on
            System.Windows.Forms.Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            System.Windows.Forms.Application.ThreadException += (s, e) => Console.Error.WriteLine("error in an add-in window: " + e.Exception);
            var app = new ExcelStandIn.Application { UserControl = true }; // a person started it, as when Excel is started by its user
            foreach (string f in files) app.Workbooks.Open(f);
            if (files.Count == 0) app.Workbooks.Add();
            var form = new HostForm(app);
            form.Shown += (s, e) => form.BeginInvoke(new Action(() => form.RunJob(steps, save)));
            System.Windows.Forms.Application.Run(form);
            return form.ExitCode;
        }
    }

    /// <summary>Excel's COMAddIn object: the add-in sets Object to itself on connection.</summary>
    public class AddInInst { public object Object { get; set; } }

    /// <summary>Turns an OLE picture into an Image (Windows); the add-in's own picture under Mono carries .Image.</summary>
    class PictureHost : AxHost
    {
        PictureHost() : base("00000000-0000-0000-0000-000000000000") { }
        public static Image ToImage(object pic)
        {
            if (pic?.GetType().GetProperty("Image")?.GetValue(pic) is Image img) return img;
            try { return pic == null ? null : GetPictureFromIPicture(pic); } catch (Exception) { return null; }
        }
    }

    class HostForm : Form
    {
        readonly ExcelStandIn.Application app;
        readonly SymeLia32.ComConnect addin;
        readonly CTPFactory factory = new CTPFactory();
        readonly RibbonUI ribbonUI = new RibbonUI();
        readonly AddInInst inst = new AddInInst();
        readonly Button undo = new Button { Text = "Undo", Enabled = false, AutoSize = true, Margin = new Padding(3, 24, 10, 3) };
        readonly FlowLayoutPanel ribbon = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(4) };
        readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersWidth = 56 };
        readonly ToolTip tips = new ToolTip();
        readonly List<KeyValuePair<XElement, Control>> items = new List<KeyValuePair<XElement, Control>>();
        readonly Dictionary<ExcelStandIn.CustomTaskPane, Panel> panes = new Dictionary<ExcelStandIn.CustomTaskPane, Panel>();
        bool filling;
        public int ExitCode;

        public HostForm(ExcelStandIn.Application app)
        {
            this.app = app;
            Text = "ExcelHost"; Size = new Size(1280, 860);
            Controls.Add(grid); Controls.Add(ribbon);
            grid.SelectionChanged += (s, e) => SelectFromGrid();

            addin = new SymeLia32.ComConnect();
            Array custom = new object[0];
            // The add-in is told it was connected after startup, yet OnStartupComplete is still
            // called below; Excel calls OnStartupComplete only for an add-in it loads during its
            // own startup.
            addin.OnConnection(app, ext_ConnectMode.ext_cm_AfterStartup, inst, ref custom);
            addin.OnAddInsUpdate(ref custom);
            addin.OnStartupComplete(ref custom);
            factory.PaneChanged += p => OnUi(() => ShowPane(p));
            addin.CTPFactoryAvailable(factory);
            XDocument ui = XDocument.Parse(addin.GetCustomUI("Microsoft.Excel.Workbook"));
            if (ui.Root.Attribute("onLoad") != null) Call((string)ui.Root.Attribute("onLoad"), ribbonUI);
            ribbonUI.Invalidated += id => OnUi(() => RefreshRibbon(id));
            app.SheetActivate += sheet => { if (IsHandleCreated) BeginInvoke(new Action(RefreshGrid)); }; // e.g. a task pane activates a sheet
            ribbon.Controls.Add(undo);
            undo.Click += (s, e) => Undo();
            System.Windows.Forms.Application.Idle += (s, e) => { if (!IsDisposed) { undo.Enabled = app.UndoEntry.Procedure != null; undo.Text = ("Undo " + app.UndoEntry.Text).Trim(); } };
            // Every group of every tab goes onto one flat strip in document order, with no tabs at
            // all; Excel shows one tab at a time and also asks the tabs' own label and visibility
            // callbacks.
            foreach (XElement group in ui.Descendants().Where(e => e.Name.LocalName == "group"))
            {
                ribbon.Controls.Add(new Label { Text = LabelOf(group), AutoSize = true, Font = new Font(Font, FontStyle.Bold), Margin = new Padding(10, 24, 2, 0) });
                foreach (XElement x in group.Elements())
                {
                    Control c = Make(x);
                    if (c == null) continue;
                    ribbon.Controls.Add(c);
                    items.Add(new KeyValuePair<XElement, Control>(x, c));
                }
            }
            RefreshRibbon(null);
        }

        void OnUi(Action a) { if (InvokeRequired) BeginInvoke(a); else a(); }

        /// <summary>Calls a callback of the add-in by its name, as Office does; a failing callback is reported and skipped.</summary>
        object Call(string name, params object[] args)
        {
            // The callback is found by reflection as a public instance method of that name. A
            // missing or throwing callback is written to standard error and gives null, so the
            // caller's default applies. Excel shows such errors only when the user has turned on
            // add-in user interface errors, and otherwise passes over them silently.
            MethodInfo m = addin.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance);
            if (m == null) { Console.Error.WriteLine("no callback " + name); return null; }
            try { return m.Invoke(addin, args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(name + ": " + e.InnerException); return null; }
        }

        RibbonControl Ctl(XElement x) => new RibbonControl((string)x.Attribute("id"), (string)x.Attribute("tag"), app.ActiveWindow);

        object Get(XElement x, string callback, params object[] more) =>
            x.Attribute(callback) == null ? null : Call((string)x.Attribute(callback), new object[] { Ctl(x) }.Concat(more).ToArray());

        string LabelOf(XElement x) => (string)x.Attribute("label") ?? Get(x, "getLabel") as string ?? (string)x.Attribute("id");

        bool Flag(XElement x, string attr, bool def) =>
            x.Attribute(attr) != null ? (bool)x.Attribute(attr) : Get(x, "get" + char.ToUpper(attr[0]) + attr.Substring(1)) is bool b ? b : def;

        Control Make(XElement x)
        {
            // Only these five element kinds become controls. Any other child of a group gets null
            // and is left off the strip, with no click step for it. This includes a menu,
            // splitButton, gallery, editBox, box or separator, all of which Excel's ribbon shows.
            switch (x.Name.LocalName)
            {
                case "button":
                case "dynamicMenu":
                    var button = new Button { Size = new Size(92, 68), TextImageRelation = TextImageRelation.ImageAboveText };
                    button.Click += (s, e) => Press(x, button);
                    return button;
                case "toggleButton":
                case "checkBox":
                    var box = new CheckBox { AutoCheck = false, Size = new Size(92, 68), TextImageRelation = TextImageRelation.ImageAboveText };
                    if (x.Name.LocalName == "toggleButton") box.Appearance = Appearance.Button; else box.AutoSize = true;
                    box.Click += (s, e) => Press(x, box);
                    return box;
                case "comboBox":
                    var combo = new ComboBox { Width = 160, Margin = new Padding(3, 24, 3, 3) };
                    combo.SelectionChangeCommitted += (s, e) => { Get(x, "onChange", combo.SelectedItem as string); AfterClick(x); };
                    combo.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { Get(x, "onChange", combo.Text); AfterClick(x); } };
                    return combo;
                default:
                    return null;
            }
        }

        /// <summary>A click: the control's onAction with the control (and the new pressed state of a toggle or check box).</summary>
        void Press(XElement x, Control c)
        {
            if (x.Name.LocalName == "dynamicMenu")
            {
                var menu = new ContextMenuStrip();
                // Every direct child of the returned menu becomes a plain item with its label and
                // onAction, whatever its kind; Excel also shows nested menus, separators, checked
                // states and images there.
                if (Get(x, "getContent") is string content && content.Length > 0)
                    foreach (XElement item in XDocument.Parse(content).Root.Elements())
                        menu.Items.Add(LabelOf(item), null, (s, e) => { Get(item, "onAction"); AfterClick(item); });
                menu.Show(c, new Point(0, c.Height));
                return;
            }
            if (c is CheckBox box) { box.Checked = !box.Checked; Get(x, "onAction", box.Checked); }
            else Get(x, "onAction");
            AfterClick(x);
        }

        void AfterClick(XElement x)
        {
            RefreshGrid();
            Console.WriteLine("clicked " + (string)x.Attribute("id") + ", selection " + app.Selection);
        }

        /// <summary>Excel's Undo: runs the entry's macro (its stand-in calls the add-in's Undo(cmd) with the name after "!Undo"), then clears the entry.</summary>
        void Undo()
        {
            string text = app.UndoEntry.Text, procedure = app.UndoEntry.Procedure;
            if (procedure == null) throw new InvalidOperationException("nothing to undo");
            app.UndoEntry = default;
            ((dynamic)inst.Object).Undo(procedure.Substring(procedure.LastIndexOf("!Undo", StringComparison.Ordinal) + 5));
            RefreshGrid();
            Console.WriteLine("undone " + text + ", selection " + app.Selection);
        }

        void RefreshRibbon(string id)
        {
            foreach (var item in items.Where(i => id == null || (string)i.Key.Attribute("id") == id))
            {
                XElement x = item.Key; Control c = item.Value;
                tips.SetToolTip(c, LabelOf(x) + "\n" + Get(x, "getScreentip") + "\n" + Get(x, "getSupertip"));
                c.Visible = Flag(x, "visible", true);
                c.Enabled = Flag(x, "enabled", true);
                if (c is ComboBox combo)
                {
                    combo.Items.Clear();
                    int n = Get(x, "getItemCount") is int k ? k : 0;
                    for (int i = 0; i < n; i++) combo.Items.Add(Get(x, "getItemLabel", i) as string ?? "");
                    continue;
                }
                c.Text = LabelOf(x);
                int size = (string)x.Attribute("size") == "large" ? 32 : 16;
                Image img = PictureHost.ToImage(Get(x, "getImage"));
                ((ButtonBase)c).Image = img == null ? null : new Bitmap(img, size, size);
                if (c is CheckBox box) box.Checked = Flag(x, "pressed", false);
            }
        }

        static string Col(int c) => c <= 0 ? "" : Col((c - 1) / 26) + (char)('A' + (c - 1) % 26);

        /// <summary>The active sheet's used cells (at least 40 x 12, at most 1000 x 100) as shown, with Excel's selection.</summary>
        void RefreshGrid()
        {
            filling = true;
            try
            {
                dynamic sheet = app.ActiveSheet;
                Text = "ExcelHost - " + app.ActiveWorkbook.Name + " - " + sheet.Name;
                dynamic used = sheet.UsedRange;
                int rows = Math.Min(1000, Math.Max(40, (int)used.Row + (int)used.Rows.Count - 1));
                int cols = Math.Min(100, Math.Max(12, (int)used.Column + (int)used.Columns.Count - 1));
                grid.RowCount = 0; grid.ColumnCount = cols;
                for (int c = 1; c <= cols; c++) { grid.Columns[c - 1].HeaderText = Col(c); grid.Columns[c - 1].SortMode = DataGridViewColumnSortMode.NotSortable; }
                grid.RowCount = rows;
                for (int r = 1; r <= rows; r++) grid.Rows[r - 1].HeaderCell.Value = r.ToString();
                foreach (dynamic cell in used.Cells)
                    if (cell.Row <= rows && cell.Column <= cols) grid[(int)cell.Column - 1, (int)cell.Row - 1].Value = (string)cell.Text;
                grid.ClearSelection();
                if (app.Selection is Microsoft.Office.Interop.Excel.Range sel)
                    foreach (dynamic area in sel.Areas)
                        for (int r = area.Row; r < Math.Min(rows + 1, area.Row + area.Rows.Count); r++)
                            for (int c = area.Column; c < Math.Min(cols + 1, area.Column + area.Columns.Count); c++)
                                grid[c - 1, r - 1].Selected = true;
            }
            finally { filling = false; }
        }

        /// <summary>The user's selection in the grid becomes Excel's selection (its bounding block).</summary>
        void SelectFromGrid()
        {
            if (filling || grid.SelectedCells.Count == 0) return;
            var cells = grid.SelectedCells.Cast<DataGridViewCell>().ToList();
            string address = Col(cells.Min(c => c.ColumnIndex) + 1) + (cells.Min(c => c.RowIndex) + 1) + ":" + Col(cells.Max(c => c.ColumnIndex) + 1) + (cells.Max(c => c.RowIndex) + 1);
            app.ActiveSheet.Range[address].Select();
        }

        void ShowPane(ExcelStandIn.CustomTaskPane p)
        {
            panes.TryGetValue(p, out Panel host);
            if (host == null)
            {
                if (p.Deleted) return;
                host = new Panel();
                var content = (Control)p.ContentControl;
                content.Dock = DockStyle.Fill;
                host.Controls.Add(content);
                var title = new Label { Text = p.Title, Dock = DockStyle.Top, Font = new Font(Font, FontStyle.Bold) };
                var close = new Button { Text = "×", Dock = DockStyle.Right, Width = 24 }; // Excel's close button of a task pane
                close.Click += (s, e) => p.Visible = false;
                title.Controls.Add(close);
                host.Controls.Add(title);
                panes[p] = host;
                Controls.Add(host);
                ribbon.SendToBack(); grid.BringToFront();
            }
            if (p.Deleted) { Controls.Remove(host); panes.Remove(p); return; }
            // The array is indexed by the pane's DockPosition. The fifth entry is Office's
            // floating position, so a floating pane is docked on the right here instead of
            // floating in a window of its own as in Excel.
            DockStyle[] docks = { DockStyle.Left, DockStyle.Top, DockStyle.Right, DockStyle.Bottom, DockStyle.Right };
            host.Dock = docks[(int)p.DockPosition];
            host.Width = p.Width; host.Height = p.Height;
            host.Visible = p.Visible;
        }

        /// <summary>The job from the command line: select, copy, click in order, save and exit.</summary>
        public void RunJob(List<KeyValuePair<string, string>> steps, string save)
        {
            try
            {
                RefreshGrid();
                foreach (var step in steps)
                {
                    if (step.Key == "--undo") { Undo(); continue; }
                    if (step.Key == "--copy") { app.Selection.Copy(); Console.WriteLine("copied " + app.Selection); continue; } // as Ctrl+C in Excel
                    if (step.Key == "--select")
                    {
                        string select = step.Value;
                        int bang = select.LastIndexOf('!');
                        dynamic sheet = bang < 0 ? app.ActiveSheet : app.ActiveWorkbook.Sheets[select.Substring(0, bang).Trim('\'')];
                        sheet.Activate();
                        sheet.Range[select.Substring(bang + 1)].Select();
                        RefreshGrid();
                        continue;
                    }
                    string id = step.Value;
                    var item = items.FirstOrDefault(i => (string)i.Key.Attribute("id") == id);
                    if (item.Key == null) throw new ArgumentException("no control " + id + " on the ribbon");
                    var shown = factory.Panes.Where(p => p.Visible).ToList();
                    Press(item.Key, item.Value);
                    // a window or task pane the action left open is worked by its user before the next step, as in Excel
                    while (System.Windows.Forms.Application.OpenForms.Cast<Form>().Any(f => f != this && f.Visible && f.FormBorderStyle != FormBorderStyle.None)
                        || factory.Panes.Any(p => p.Visible && !p.Deleted && !shown.Contains(p)))
                    {
                        System.Windows.Forms.Application.DoEvents();
                        System.Threading.Thread.Sleep(50);
                    }
                }
                if (save == null) return;
                app.ActiveWorkbook.SaveAs(save);
                Console.WriteLine("saved " + save);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                ExitCode = 1;
            }
            if (save != null) Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Array custom = new object[0];
            addin.OnBeginShutdown(ref custom);
            addin.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            base.OnFormClosed(e);
        }
    }
}
