// Stand-in for TradeWright.UI.Forms (TabControlExtra), a WinForms tab control with styled tabs that no package
// registry serves. Written from the callers (009 FrmMultiTab): a plain TabControl whose style settings are kept
// but not drawn, and a static switch that mutes SelectedIndexChanged while tabs are selected from code.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TradeWright.UI.Forms
{
    public enum TabStyle
    {
        None,
        Default,
        VisualStudio,
        Rounded,
        Angled,
        Chrome,
        IE8,
        VS2010,
    }

    public enum BlendStyle
    {
        Normal,
        Reflective,
    }

    /// <summary>Tab colours and layout settings (kept; the stand-in draws plain tabs).</summary>
    public class TabStyleProvider
    {
        public BlendStyle BlendStyle { get; set; }
        public Color BorderColorDisabled { get; set; }
        public Color BorderColorFocused { get; set; }
        public Color BorderColorHighlighted { get; set; }
        public Color BorderColorSelected { get; set; }
        public Color BorderColorUnselected { get; set; }
        public Color CloserButtonFillColorFocused { get; set; }
        public Color CloserButtonFillColorFocusedActive { get; set; }
        public Color CloserButtonFillColorHighlighted { get; set; }
        public Color CloserButtonFillColorHighlightedActive { get; set; }
        public Color CloserButtonFillColorSelected { get; set; }
        public Color CloserButtonFillColorSelectedActive { get; set; }
        public Color CloserButtonFillColorUnselected { get; set; }
        public Color CloserButtonOutlineColorFocused { get; set; }
        public Color CloserButtonOutlineColorFocusedActive { get; set; }
        public Color CloserButtonOutlineColorHighlighted { get; set; }
        public Color CloserButtonOutlineColorHighlightedActive { get; set; }
        public Color CloserButtonOutlineColorSelected { get; set; }
        public Color CloserButtonOutlineColorSelectedActive { get; set; }
        public Color CloserButtonOutlineColorUnselected { get; set; }
        public Color CloserColorFocused { get; set; }
        public Color CloserColorFocusedActive { get; set; }
        public Color CloserColorHighlighted { get; set; }
        public Color CloserColorHighlightedActive { get; set; }
        public Color CloserColorSelected { get; set; }
        public Color CloserColorSelectedActive { get; set; }
        public Color CloserColorUnselected { get; set; }
        public bool FocusTrack { get; set; }
        public bool HotTrack { get; set; }
        public ContentAlignment ImageAlign { get; set; }
        public float Opacity { get; set; }
        public int Overlap { get; set; }
        public Point Padding { get; set; }
        public Color PageBackgroundColorDisabled { get; set; }
        public Color PageBackgroundColorFocused { get; set; }
        public Color PageBackgroundColorHighlighted { get; set; }
        public Color PageBackgroundColorSelected { get; set; }
        public Color PageBackgroundColorUnselected { get; set; }
        public bool SelectedTabIsLarger { get; set; }
        public bool ShowTabCloser { get; set; }
        public Color TabColorDisabled1 { get; set; }
        public Color TabColorDisabled2 { get; set; }
        public Color TabColorFocused1 { get; set; }
        public Color TabColorFocused2 { get; set; }
        public Color TabColorHighLighted1 { get; set; }
        public Color TabColorHighLighted2 { get; set; }
        public Color TabColorSelected1 { get; set; }
        public Color TabColorSelected2 { get; set; }
        public Color TabColorUnSelected1 { get; set; }
        public Color TabColorUnSelected2 { get; set; }
        public Padding TabPageMargin { get; set; }
        public Color TextColorDisabled { get; set; }
        public Color TextColorFocused { get; set; }
        public Color TextColorHighlighted { get; set; }
        public Color TextColorSelected { get; set; }
        public Color TextColorUnselected { get; set; }
    }

    public class TabControlExtra : TabControl
    {
        /// <summary>While false, SelectedIndexChanged is not raised (selection set from code).</summary>
        public static bool RespondSelectedIndexChanged = true;

        private readonly TabStyleProvider m_displayStyleProvider = new TabStyleProvider();

        public TabStyle DisplayStyle { get; set; }

        public TabStyleProvider DisplayStyleProvider
        {
            get { return m_displayStyleProvider; }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (RespondSelectedIndexChanged)
            {
                base.OnSelectedIndexChanged(e);
            }
        }
    }
}
