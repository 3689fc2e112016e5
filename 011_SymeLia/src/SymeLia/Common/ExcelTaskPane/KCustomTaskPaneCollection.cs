/*
 * Creates host task panes through the CTPFactory, places each WinForms control inside the
 * registered ActiveX container, and tracks the wrappers in m_Items. Remove disposes a pane only if
 * it was in the list. RemoveAll just forgets the wrappers, without deleting or disposing anything.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Core;

namespace SymeLia.Common.ExcelTaskPane
{
    /// <summary>
    /// 插件创建的任务窗格。窗格由宿主的 CTPFactory 创建，内容是插件的 WinForms 控件，
    /// 放在窗格容器控件（SymeLia.BaseCustomTaskPane 注册的 ActiveX 容器）中。
    /// </summary>
    public class KCustomTaskPaneCollection
    {
        /// <summary>
        /// 窗格容器的 ProgId
        /// </summary>
        private const string CTPAxID = "SymeLia.BaseCustomTaskPane.TaskPaneContainer";

        private readonly ICTPFactory m_factory;

        public readonly List<KCustomTaskPane> m_Items = new List<KCustomTaskPane>();

        public KCustomTaskPaneCollection(ICTPFactory factory)
        {
            m_factory = factory;
        }

        /// <summary>
        /// 新建一个标题为 title 的窗格，内容为 control
        /// </summary>
        public KCustomTaskPane Add(Control control, string title)
        {
            CustomTaskPane pane = m_factory.CreateCTP(CTPAxID, title, Type.Missing);
            // If the pane's content is not a WinForms Control, the control is not attached, but
            // the pane is still wrapped, tracked and returned.
            Control container = pane.ContentControl as Control;
            if (container != null)
            {
                // Fill docking makes the control follow the pane's size.
                control.Dock = DockStyle.Fill;
                container.Controls.Add(control);
            }
            KCustomTaskPane item = new KCustomTaskPane(pane, control);
            m_Items.Add(item);
            return item;
        }

        public void Remove(KCustomTaskPane item)
        {
            if (m_Items.Remove(item))
            {
                item.Dispose();
            }
        }

        /// <summary>
        /// 从集合中移除所有窗格（窗格本身由调用方释放）
        /// </summary>
        public void RemoveAll()
        {
            m_Items.Clear();
        }
    }
}
