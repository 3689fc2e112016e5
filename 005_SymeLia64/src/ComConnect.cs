using SymeLia;
using Extensibility;
using Microsoft.Office.Core;
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using stdole;
using log4net;
using log4net.Core;
using log4net.Util;

namespace SymeLia64
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComDefaultInterface(typeof(IKConnect))]
	[ComVisible(true)]
	[ProgId("SymeLia64.ComConnect")]
	[Guid("A5FFD8A2-9D68-4767-AED5-DDC25CF4B278")]
	public partial class ComConnect : IKConnect
	{
		/// <summary>
		/// One logger for this class, named after its declaring type, so entries can be filtered by
		/// type.
		/// </summary>
		readonly static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private SymeLia.CConnect.ComConnectBase m_comConnectBase;

		public ComConnect()
		{
			// Every host callback below forwards to this one core instance, created before the
			// host can call in.
			m_comConnectBase = new SymeLia.CConnect.ComConnectBase();
		}
		public void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom)
		{
			// Order matters: the core connects first, then the VBE hook is made, then this object
			// is handed to the host. If any step throws, the later steps are skipped and the error
			// is only logged, so the add-in stays loaded without them.
			try
			{
				m_comConnectBase.OnConnection(Application, ConnectMode, AddInInst, ref custom);
				// 变量初始化，定代理
				HookInFunction.CreateHook(((dynamic)Application).VBE);
				((dynamic)AddInInst).Object = this;
			}
			catch (Exception err)
			{
				// Late-bound access to VBE or Object can also fail here, for example when the host
				// has no VBE. That binder error ends up here too.
				log.Error(err);
			}
		}
		public void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom)
		{
			// Unlike OnConnection, these lifecycle calls have no try/catch, so a failure in the
			// core goes back to the host.
			m_comConnectBase.OnDisconnection(RemoveMode, ref custom);
		}
		public void OnAddInsUpdate(ref Array custom)
		{
			m_comConnectBase.OnAddInsUpdate(ref custom);
		}
		public void OnStartupComplete(ref Array custom)
		{
			m_comConnectBase.OnStartupComplete(ref custom);
		}
		public void OnBeginShutdown(ref Array custom)
		{
			m_comConnectBase.OnBeginShutdown(ref custom);
		}

		public string GetCustomUI(string RibbonID)
		{
			return m_comConnectBase.GetCustomUI(RibbonID);
		}
		public void CTPFactoryAvailable(ICTPFactory CTPFactoryInst)
		{
			m_comConnectBase.CTPFactoryAvailable(CTPFactoryInst);
		}
		public void Ribbon_Load(IRibbonUI pRibbonUI)
		{
			m_comConnectBase.Ribbon_Load(pRibbonUI);
		}

		public string getSupertip(IRibbonControl ribbonControl)
		{
			return m_comConnectBase.getSupertip(ribbonControl);
		}
		public string getScreentip(IRibbonControl ribbonControl)
		{
			return m_comConnectBase.getScreentip(ribbonControl);
		}
		public string getDynamicMenu(IRibbonControl ribbonControl)
		{
			return m_comConnectBase.getDynamicMenu(ribbonControl);
		}

		public void getOpenLink(IRibbonControl ribbonControl)
		{
			m_comConnectBase.getOpenLink(ribbonControl);
		}
		public string getLabel(IRibbonControl ribbonControl)
		{
			return m_comConnectBase.getLabel(ribbonControl);
		}
		public string getText(IRibbonControl ribbonControl)  // The text for the control. One or more control types.
		{
			return m_comConnectBase.getText(ribbonControl);
		}
		public bool getPressed(IRibbonControl ribbonControl)
		{
			return m_comConnectBase.getPressed(ribbonControl);
		}
		public string getTip(IRibbonControl ribbonControl)
		{
			return m_comConnectBase.getTip(ribbonControl);
		}
		public string getContent(IRibbonControl ribbonControl)
		{
			return m_comConnectBase.getContent(ribbonControl);
		}
		/// <summary>
		/// The parameter is the ribbon control, not an image name. It is passed on unchanged.
		/// </summary>
		public IPictureDisp getImage(IRibbonControl ImageName)
		{
			return m_comConnectBase.getImage(ImageName);
		}
		public bool GetInnerTabVisible(IRibbonControl ribbonControl)
		{
			return m_comConnectBase.GetInnerTabVisible(ribbonControl);
		}
		public bool getEnabled(IRibbonControl ribbonControl)
		{
			return m_comConnectBase.getEnabled(ribbonControl);
		}
		public bool getVisible(IRibbonControl ribbonControl)
		{
			return m_comConnectBase.getVisible(ribbonControl);
		}
		public string getItemLabel(IRibbonControl Control, int Index)
		{
			return m_comConnectBase.getItemLabel(Control, Index);
		}
		public int getItemCount(IRibbonControl Control)
		{
			return m_comConnectBase.getItemCount(Control);
		}

		// onXXX type - user clicks on something (button, menu, checkbox...)
		public void onButtonAction(IRibbonControl ribbonControl)
		{
			m_comConnectBase.onButtonAction(ribbonControl);
		}
		public void onCheckBoxAction(IRibbonControl ribbonControl, bool pressed)
		{
			m_comConnectBase.onCheckBoxAction(ribbonControl, pressed);
		}
		public void onToggleButtonAction(IRibbonControl ribbonControl, bool pressed)
		{
			m_comConnectBase.onToggleButtonAction(ribbonControl, pressed);
		}

		public string getItemScreentip(IRibbonControl Control, int Index)
		{
			return m_comConnectBase.getItemScreentip(Control, Index);
		}

		public void onChange(IRibbonControl control, string content)
		{
			m_comConnectBase.onChange(control, content);
		}
		
		public void Undo(string cmd)
		{
			m_comConnectBase.Undo(cmd);
		}

	}
}
