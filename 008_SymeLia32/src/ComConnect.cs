/*
 * Exposes an Office add-in to COM and hands every call on to one shared ComConnectBase instance.
 * Office first drives the IDTExtensibility2 lifecycle (OnConnection, OnStartupComplete,
 * OnBeginShutdown, OnDisconnection). It then asks for ribbon markup through GetCustomUI, passes
 * the ribbon object to Ribbon_Load, and calls the remaining IKConnect callbacks by name as
 * controls are drawn or clicked. ComConnect keeps no ribbon or task-pane state of its own, so all
 * such state lives in the base object created by the constructor.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

using SymeLia.CConnect;
using System.Runtime.InteropServices.ComTypes;

namespace SymeLia32
{
    [Guid("139C3393-F2C2-43C2-8D3A-4D2C9B3B5536")]
    [ProgId("SymeLia32.ComConnect")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IKConnect))]
    public partial class ComConnect :  IKConnect, Extensibility.IDTExtensibility2, Microsoft.Office.Core.IRibbonExtensibility, Microsoft.Office.Core.ICustomTaskPaneConsumer
    {
        /// <summary>
        /// The logger is keyed by the declaring type, found through reflection, so log entries
        /// carry this class's full name.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set once in the constructor and never replaced, so every forwarding method below reaches
        /// the same instance for the add-in's whole lifetime.
        /// </summary>
        private SymeLia.CConnect.ComConnectBase m_comConnectBase;
    
	    public ComConnect()
	    {
            m_comConnectBase = new SymeLia.CConnect.ComConnectBase();
	    }

        /// <summary>
        /// This is the only callback here wrapped in try/catch, and the exception is logged rather
        /// than rethrown so it does not propagate back to the host; every other method lets
        /// exceptions from the base object reach Office.
        /// </summary>
        public void OnConnection(object Application, Extensibility.ext_ConnectMode ConnectMode, object AddInInst, ref System.Array custom)
        {
            try
            {
                // The base connects first, and only if it succeeds is this object published
                // through the late-bound Object property of the add-in instance. If the base
                // throws, the assignment is skipped and COM clients do not get this object from
                // that property.
                m_comConnectBase.OnConnection(Application, ConnectMode, AddInInst, ref custom);
                ((dynamic)AddInInst).Object = this;
            }
            catch (Exception e)
            {
                ComConnect.log.Error(e);
            }
        }

        /// <summary>
        /// Not guarded, so a failure in the base's teardown surfaces to the host.
        /// </summary>
        public void OnDisconnection(Extensibility.ext_DisconnectMode RemoveMode, ref System.Array custom)
        {
            m_comConnectBase.OnDisconnection(RemoveMode, ref custom);
        }

        public void OnAddInsUpdate(ref System.Array custom)
        {
            m_comConnectBase.OnAddInsUpdate(ref custom);
        }

        public void OnStartupComplete(ref System.Array custom)
        {
            m_comConnectBase.OnStartupComplete(ref custom);
        }

        public void OnBeginShutdown(ref System.Array custom)
        {
            m_comConnectBase.OnBeginShutdown(ref custom);
        }

        private void InitEventObj()
        {
        }

        /// <summary>
        /// Office supplies the task-pane factory here, and the base must keep it if it is to create
        /// custom task panes later.
        /// </summary>
        public void CTPFactoryAvailable(Microsoft.Office.Core.ICTPFactory CTPFactoryInst)
        {
            m_comConnectBase.CTPFactoryAvailable(CTPFactoryInst);
        }

        /// <summary>
        /// Returns the ribbon XML for the given RibbonID. The callback names in that XML must match
        /// method names on this class, because Office resolves them by name.
        /// </summary>
        public string GetCustomUI(string RibbonID)
        {
            return m_comConnectBase.GetCustomUI(RibbonID);
        }

        /// <summary>
        /// The IRibbonUI handed over here is what the base can later use to invalidate controls so
        /// their get* callbacks are queried again.
        /// </summary>
        public void Ribbon_Load(Microsoft.Office.Core.IRibbonUI pRibbonUI)
        {
            m_comConnectBase.Ribbon_Load(pRibbonUI);
        }

        public string getSupertip(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            return m_comConnectBase.getSupertip(ribbonControl);
        }

        public string getScreentip(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            return m_comConnectBase.getScreentip(ribbonControl);
        }

        public string getDynamicMenu(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            return m_comConnectBase.getDynamicMenu(ribbonControl);
        }

        public void getOpenLink(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            m_comConnectBase.getOpenLink(ribbonControl);
        }

        public string getLabel(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            return m_comConnectBase.getLabel(ribbonControl);
        }

        public string getText(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            return m_comConnectBase.getText(ribbonControl);
        }

        public bool getPressed(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            return m_comConnectBase.getPressed(ribbonControl);
        }

        public string getTip(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            return m_comConnectBase.getTip(ribbonControl);
        }

        public string getContent(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            return m_comConnectBase.getContent(ribbonControl);
        }

        /// <summary>
        /// The picture is returned as IPictureDisp because that is the type the ribbon accepts for
        /// images across COM.
        /// </summary>
        public stdole.IPictureDisp getImage(Microsoft.Office.Core.IRibbonControl ImageName)
        {
            return m_comConnectBase.getImage(ImageName);
        }

        public bool GetInnerTabVisible(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            return m_comConnectBase.GetInnerTabVisible(ribbonControl);
        }

        public bool getEnabled(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            return m_comConnectBase.getEnabled(ribbonControl);
        }

        public bool getVisible(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            return m_comConnectBase.getVisible(ribbonControl);
        }

        /// <summary>
        /// Used together with getItemCount: Office asks for the count first, then for a label at
        /// each index from 0 to count minus 1.
        /// </summary>
        public string getItemLabel(Microsoft.Office.Core.IRibbonControl Control, int Index)
        {
            return m_comConnectBase.getItemLabel(Control, Index);
        }

        public int getItemCount(Microsoft.Office.Core.IRibbonControl Control)
        {
            return m_comConnectBase.getItemCount(Control);
        }

        public void onButtonAction(Microsoft.Office.Core.IRibbonControl ribbonControl)
        {
            m_comConnectBase.onButtonAction(ribbonControl);
        }

        /// <summary>
        /// pressed carries the control's new state after the click, not its state before it.
        /// </summary>
        public void onCheckBoxAction(Microsoft.Office.Core.IRibbonControl ribbonControl, bool pressed)
        {
            m_comConnectBase.onCheckBoxAction(ribbonControl, pressed);
        }

        public void onToggleButtonAction(Microsoft.Office.Core.IRibbonControl ribbonControl, bool pressed)
        {
            m_comConnectBase.onToggleButtonAction(ribbonControl, pressed);
        }

        public string getItemScreentip(Microsoft.Office.Core.IRibbonControl Control, int Index)
        {
            return m_comConnectBase.getItemScreentip(Control, Index);
        }

        /// <summary>
        /// content is the text the user entered in the control.
        /// </summary>
        public void onChange(Microsoft.Office.Core.IRibbonControl control, string content)
        {
            m_comConnectBase.onChange(control, content);
        }

        /// <summary>
        /// Undo is part of IKConnect and is passed through unchanged with its command string.
        /// </summary>
        public void Undo(string cmd)
        {
            m_comConnectBase.Undo(cmd);
        }

    }
}
