/*
 * Adds host-facing constructors for ribbon callbacks. Both chain to the core constructor for the
 * function id, pressed state and env-check flag, then store the Application and task-pane
 * collection. The toggle-button form also keeps the triggering IRibbonControl, while the
 * plain-button form fixes IsPress to false and leaves Control null.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common.ExcelTaskPane;

namespace SymeLia.Common.IKActions
{
    /// <summary>
    /// 功能区回调创建的上下文：宿主 Application、任务窗格集合和触发的控件。
    /// </summary>
    public partial class ActionContext
    {
        /// <summary>
        /// 切换按钮（onToggleButtonAction）
        /// </summary>
        public ActionContext(string functionId, bool isPress, Application excelApp, KCustomTaskPaneCollection customTaskPaneCollection, IRibbonControl control, bool isCheckEnv)
            : this(functionId, isPress, isCheckEnv)
        {
            ExcelApp = excelApp;
            CustomTaskPaneCollection = customTaskPaneCollection;
            Control = control;
        }

        /// <summary>
        /// 普通按钮（onButtonAction）
        /// </summary>
        public ActionContext(string functionId, Application excelApp, KCustomTaskPaneCollection customTaskPaneCollection, bool isCheckEnv)
            : this(functionId, false, isCheckEnv)
        {
            ExcelApp = excelApp;
            CustomTaskPaneCollection = customTaskPaneCollection;
        }

        /// <summary>
        /// Set only by these constructors; a context built by the core constructor alone has a null
        /// ExcelApp, collection and Control.
        /// </summary>
        public Application ExcelApp { get; private set; }

        public KCustomTaskPaneCollection CustomTaskPaneCollection { get; private set; }

        /// <summary>
        /// 触发的功能区控件（切换按钮时有）
        /// </summary>
        public IRibbonControl Control { get; private set; }
    }
}
