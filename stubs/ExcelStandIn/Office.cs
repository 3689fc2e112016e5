// Stands in for Office (not rebuilt here): the Office core objects Excel hands an add-in — the custom task pane
// factory (ICTPFactory) and its panes, the ribbon (IRibbonUI) and ribbon controls (IRibbonControl) — for a host
// that plays Excel's part. A pane's content is a WinForms control; the host shows the panes (Panes, PaneChanged)
// and redraws the ribbon when Invalidated is raised.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Core;

namespace ExcelStandIn
{
    public sealed class CTPFactory : ICTPFactory
    {
        public List<CustomTaskPane> Panes { get; } = new List<CustomTaskPane>();
        /// <summary>Raised when a pane is created, shown, hidden, resized, docked elsewhere or deleted.</summary>
        public event Action<CustomTaskPane> PaneChanged;
        internal void Changed(CustomTaskPane p) => PaneChanged?.Invoke(p);

        /// <summary>
        /// Office creates the ActiveX control named by CTPAxID as the pane's content. Here: the loaded WinForms control
        /// type whose [ProgId] or full name is CTPAxID, else a plain UserControl for the add-in to fill.
        /// </summary>
        public Microsoft.Office.Core.CustomTaskPane CreateCTP(string CTPAxID, string CTPTitle, [Optional] object CTPParentWindow)
        {
            var type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types).FirstOrDefault(t => Named(t, CTPAxID));
            var pane = new CustomTaskPane(this, CTPTitle, type != null ? (Control)Activator.CreateInstance(type) : new UserControl(), CTPParentWindow);
            Panes.Add(pane);
            Changed(pane);
            return pane;
        }

        static Type[] Types(System.Reflection.Assembly a)
        {
            try { return a.GetTypes(); }
            catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
            catch (Exception) { return Type.EmptyTypes; }
        }

        static bool Named(Type t, string id)
        {
            try { return typeof(Control).IsAssignableFrom(t) && !t.IsAbstract && (t.FullName == id || t.GetCustomAttributes(typeof(ProgIdAttribute), false).Cast<ProgIdAttribute>().Any(p => p.Value == id)); }
            catch (Exception) { return false; }
        }
    }

    public sealed class CustomTaskPane : Microsoft.Office.Core.CustomTaskPane
    {
        readonly CTPFactory owner;
        bool visible; int width = 300, height = 300; MsoCTPDockPosition dock = MsoCTPDockPosition.msoCTPDockPositionRight;
        internal CustomTaskPane(CTPFactory owner, string title, Control content, object window) { this.owner = owner; Title = title; ContentControl = content; Window = window; }

        public string Title { get; }
        public object ContentControl { get; }
        /// <summary>The Excel window the pane belongs to (null: the active one).</summary>
        public object Window { get; }
        public bool Visible { get => visible; set { visible = value; owner.Changed(this); } }
        public int Width { get => width; set { width = value; owner.Changed(this); } }
        public int Height { get => height; set { height = value; owner.Changed(this); } }
        public MsoCTPDockPosition DockPosition { get => dock; set { dock = value; owner.Changed(this); } }
        public bool Deleted { get; private set; }
        public void Delete() { Deleted = true; visible = false; owner.Panes.Remove(this); owner.Changed(this); }
    }

    public sealed class RibbonUI : IRibbonUI
    {
        /// <summary>Raised with a control id, or null when the whole ribbon is to be asked again.</summary>
        public event Action<string> Invalidated;
        public void Invalidate() => Invalidated?.Invoke(null);
        public void InvalidateControl(string ControlID) => Invalidated?.Invoke(ControlID);
    }

    public sealed class RibbonControl : IRibbonControl
    {
        public RibbonControl(string id, string tag = null, object context = null) { Id = id; Tag = tag; Context = context; }
        public string Id { get; }
        public string Tag { get; }
        public object Context { get; }
    }
}
