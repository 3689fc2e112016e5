/*
 * Ribbon toggle for "btn_translator" that shows or hides a translator control in an Excel custom
 * task pane. Invoke saves the context's task pane collection and whether the button is pressed. Do
 * then either builds the control, adds the pane docked on the right, and starts monitoring, or
 * stops monitoring and removes the pane. The shared static s_customTaskPane holds the open pane
 * between clicks, and the VisibleChanged handler keeps the button state in step with it.
 */
using SymeLia.Common;
using SymeLia.Common.ExcelTaskPane;
using SymeLia.Common.IKActions;
using SymeLia.ProfessionalTab.Functions.OnlineTranslator;
using System;
using Microsoft.Office.Core;
using MSForms = System.Windows.Forms;

namespace SymeLia.ProfessionalTab.KActions
{
    /// <summary>
    /// 在线翻译
    /// </summary>
    [KActionUIAttribute(Ids = "btn_translator", IsCommercialEdition = false)]
    public class KOnlineTranslatorAction : KActionBase, IKAction
    {
        /// <summary>
        /// CustomTaskPane编辑器
        /// </summary>
        private KCustomTaskPaneCollection m_customTaskPaneCollection = null;

        /// <summary>
        /// 按下或者没按下
        /// </summary>
        private bool isPress = false;

        /// <summary>
        /// UI控件
        /// </summary>
        private KOnlineTranslatorControl m_control;

        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }

            LastClickEvent.SetMethod(new ClickButtonEvent(Do), actionContext);

            // 按钮的总集合
            this.m_customTaskPaneCollection = actionContext.CustomTaskPaneCollection;

            // Do reads this flag to choose between opening and closing, so it must be set before
            // Do is called.
            this.isPress = actionContext.IsPress;

            return Do();
        }

        private Boolean Do()
        {
            if (this.isPress)
            {
                /** 标题 */
                String title = "常用翻译网";

                // 构建实例
                m_control = new KOnlineTranslatorControl();

                s_customTaskPane = this.m_customTaskPaneCollection.Add(m_control, title);
                // The handler is attached before Visible is set to true, so it also sees this
                // first change.
                s_customTaskPane.VisibleChanged += DynamicControl_VisibleChanged;
                s_customTaskPane.DockPosition = MsoCTPDockPosition.msoCTPDockPositionRight;
                s_customTaskPane.Visible = true;

                // 开始监控
                m_control.StartMonitor(title);
            }
            else
            {
                // 销毁对象
                if (m_control != null)
                {
                    // The control is stopped here but not removed; the pane removal below is what
                    // takes it off screen.
                    m_control.StopMonitor();

                }

                // 关闭CustomTaskPane
                if (s_customTaskPane != null)
                {
                    // The pane is removed from the collection saved by Invoke, and then the shared
                    // reference is set to null, so a later VisibleChanged call does nothing.
                    this.m_customTaskPaneCollection.Remove(s_customTaskPane);
                }
                s_customTaskPane = null;
            }

            return true;
        }

        void DynamicControl_VisibleChanged(object sender, EventArgs e)
        {
            if (s_customTaskPane != null)
            {
                // The id matches the attribute's Ids, so closing the pane from its own frame also
                // updates the toggle state.
                Connect.SetInvalidate("btn_translator", s_customTaskPane.Visible);
            }
        }
    }
}
