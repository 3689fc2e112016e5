using System;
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
                VisibleChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public MsoCTPDockPosition DockPosition
        {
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
