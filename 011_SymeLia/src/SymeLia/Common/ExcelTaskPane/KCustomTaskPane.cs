/*
 * Wraps one host task pane together with the WinForms control inside it. Setting Visible changes
 * the pane and raises VisibleChanged only when the value actually differs. Visible reads as false
 * once the pane is gone. Dispose deletes the pane from the host and disposes the control, nulling
 * both, so a second call does nothing.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Core;

namespace SymeLia.Common.ExcelTaskPane
{
    /// <summary>
    /// 宿主创建的一个任务窗格及其中的控件
    /// </summary>
    public class KCustomTaskPane : IDisposable
    {
        public KCustomTaskPane(CustomTaskPane customTaskPane, System.Windows.Forms.Control control)
        {
            CustomTaskPane = customTaskPane;
            Control = control;
        }

        public CustomTaskPane CustomTaskPane { get; private set; }

        public System.Windows.Forms.Control Control { get; private set; }

        /// <summary>
        /// 窗格显示或隐藏后触发
        /// </summary>
        public event EventHandler VisibleChanged;

        public bool Visible
        {
            get { return CustomTaskPane != null && CustomTaskPane.Visible; }
            set
            {
                if (CustomTaskPane == null || CustomTaskPane.Visible == value)
                {
                    return;
                }
                CustomTaskPane.Visible = value;
                // The event fires only for changes made through this setter; a pane shown or
                // hidden by other means does not raise it through this class.
                VisibleChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 窗格内容（插件控件）超出时是否显示滚动条
        /// </summary>
        public bool AutoScroll
        {
            // A control that is not a ScrollableControl reports false and ignores the setter.
            get { return Control is ScrollableControl scrollable && scrollable.AutoScroll; }
            set
            {
                if (Control is ScrollableControl scrollable)
                {
                    scrollable.AutoScroll = value;
                }
            }
        }

        public MsoCTPDockPosition DockPosition
        {
            // Reads and writes straight through to the host pane.
            get { return CustomTaskPane.DockPosition; }
            set { CustomTaskPane.DockPosition = value; }
        }

        /// <summary>
        /// 从宿主删除窗格并释放其中的控件
        /// </summary>
        public void Dispose()
        {
            if (CustomTaskPane != null)
            {
                CustomTaskPane.Delete();
                CustomTaskPane = null;
            }
            if (Control != null)
            {
                Control.Dispose();
                Control = null;
            }
        }
    }
}
