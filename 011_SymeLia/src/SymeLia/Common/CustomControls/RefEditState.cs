using System.Drawing;
using System.Windows.Forms;

namespace SymeLia.Common.CustomControls
{
    /// <summary>
    /// Records the state for the <see cref="RefEdit"/> sizing feature.
    /// </summary>
    public struct RefEditState
    {
        /// <summary>
        /// Gets or sets a value indicating the parent's client-size before
        /// the shrinking.
        /// </summary>
        public Size ParentClientSize;
        /// <summary>
        /// Gets or sets a value indicating whether the parent was minimized before
        /// the shrinking.
        /// </summary>
        public bool IsParentMinimized;
        /// <summary>
        /// Gets or sets the <see cref="FormBorderStyle"/> of the parent
        /// before the shrinking.
        /// </summary>
        public FormBorderStyle ParentPrevBorder;
        /// <summary>
        /// Gets or sets a value indicating whether the parent's control-box
        /// was visible or not before the shrinking.
        /// </summary>
        public bool ShowParentControlBox;
        /// <summary>
        /// Gets or sets the previous X location value of the control
        /// relative to its parent.
        /// </summary>
        public int ControlPrevX;
        /// <summary>
        /// Gets or sets the previous Y location value of the control
        /// relative to its parent.
        /// </summary>
        public int ControlPrevY;
        /// <summary>
        /// Gets or sets the previous control's <see cref="AnchorStyles"/>
        /// value before the shrinking.
        /// </summary>
        public AnchorStyles ControlAnchor;
        /// <summary>
        /// Gets or sets a value indicating the actual parent of the control.
        /// </summary>
        public Control ActualParent;
    }
}
