/*
 * Two ribbon actions toggle docked task panes. The one bound to btnBarCode shows a
 * BarCodeUserControl pane titled 条形码, and the one bound to btnQRCode shows a QRCodeUserControl
 * pane titled 二维码. Each Invoke passes the commercial-edition check, stores the context's pane
 * collection and press state, then calls Do. Do adds the pane on press and removes it on release.
 * A VisibleChanged handler reports the pane's visibility for the button.
 */
using System;
using System.Windows.Forms;
using SymeLia.HomePageTab.Group.ExcelTaskPane;
using SymeLia.MainTab.KActions;
using SymeLia.Common;
using SymeLia.Common.ExcelTaskPane;
using SymeLia.Common.IKActions;
using Microsoft.Office.Core;

namespace SymeLia.MainTab.KActions
{
    [KActionUI(Ids = "btnBarCode", IsCommercialEdition = true)]
    public class QRCodeAction : KActionBase, IKAction
    {
        private KCustomTaskPaneCollection customTaskPaneCollection;
        /// <summary>
        /// Press state of the toggle button, copied from the context on every Invoke; Do reads it
        /// to choose between adding and removing the pane.
        /// </summary>
        private bool isPress;

        public override bool Invoke(ActionContext actionContext)
        {
            // If the commercial-edition check fails, false is returned and neither the fields nor
            // the pane change.
            if (!Invoke4CommercialEdition(actionContext))
            {
                return false;
            }

            // Do is handed to LastClickEvent before the fields are set; Do reads those fields
            // whenever it runs rather than values captured here.
            LastClickEvent.SetMethod(Do, actionContext);
            customTaskPaneCollection = actionContext.CustomTaskPaneCollection;
            isPress = actionContext.IsPress;
            return Do();
        }

        private bool Do()
        {
            if (isPress)
            {
                // Each press builds a new control and pane; the handler is attached to that new
                // pane, and dock position and visibility are set only after it is added.
                UserControl barCodeUserControl = new SymeLia.HomePageTab.Group.ExcelTaskPane.BarCodeUserControl();
                s_barCodeUserControl = customTaskPaneCollection.Add((Control)barCodeUserControl, "条形码");
                s_barCodeUserControl.VisibleChanged += DynamicControl_VisibleChanged;
                s_barCodeUserControl.DockPosition = MsoCTPDockPosition.msoCTPDockPositionRight;
                s_barCodeUserControl.Visible = true;
            }
            else
            {
                customTaskPaneCollection.Remove(s_barCodeUserControl);
                // Clearing the field after removal makes the VisibleChanged handler ignore any
                // later event from the removed pane.
                s_barCodeUserControl = null;
            }

            return true;
        }

        private void DynamicControl_VisibleChanged(object sender, EventArgs e)
        {
            // When the pane is shown or hidden, the button id and the pane's new visibility are
            // passed to Connect.SetInvalidate.
            if (s_barCodeUserControl != null)
            {
                Connect.SetInvalidate("btnBarCode", s_barCodeUserControl.Visible);
            }
        }
    }
}

namespace SymeLia.MainTab.KActions
{
    [KActionUI(Ids = "btnQRCode", IsCommercialEdition = true)]
    public class BarCodeAction : KActionBase, IKAction
    {
        private KCustomTaskPaneCollection m_customTaskPaneCollection;
        private bool isPress;

        public override bool Invoke(ActionContext actionContext)
        {
            if (!Invoke4CommercialEdition(actionContext))
            {
                return false;
            }

            LastClickEvent.SetMethod(Do, actionContext);
            m_customTaskPaneCollection = actionContext.CustomTaskPaneCollection;
            isPress = actionContext.IsPress;
            return Do();
        }

        private bool Do()
        {
            if (isPress)
            {
                UserControl qrCodeUserControl = new QRCodeUserControl();
                s_barCodeCustomTaskPane = m_customTaskPaneCollection.Add((Control)qrCodeUserControl, "二维码");
                s_barCodeCustomTaskPane.VisibleChanged += DynamicControl_VisibleChanged;
                s_barCodeCustomTaskPane.DockPosition = MsoCTPDockPosition.msoCTPDockPositionRight;
                s_barCodeCustomTaskPane.Visible = true;
            }
            else
            {
                // Covers a release with no stored pane, for example one with no earlier press, so
                // Remove is never given null.
                if (s_barCodeCustomTaskPane != null)
                {
                    m_customTaskPaneCollection.Remove(s_barCodeCustomTaskPane);
                }

                s_barCodeCustomTaskPane = null;
            }

            return true;
        }

        private void DynamicControl_VisibleChanged(object sender, EventArgs e)
        {
            if (s_barCodeCustomTaskPane != null)
            {
                Connect.SetInvalidate("btnQRCode", s_barCodeCustomTaskPane.Visible);
            }
        }
    }
}
