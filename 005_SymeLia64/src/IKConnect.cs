using Extensibility;
using Microsoft.Office.Core;
using stdole;
using System;
using System.Runtime.InteropServices;

namespace SymeLia64
{
	/// <summary>
	/// This dual interface merges the host's add-in, ribbon and task pane contracts. The host can
	/// then reach the ribbon callbacks by name through IDispatch, using the names in the custom UI
	/// XML.
	/// </summary>
	[ComVisible(true)]
	[Guid("1596D868-0349-427A-A7F9-ABA0ABD4D6B7")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IKConnect : IDTExtensibility2, IRibbonExtensibility, ICustomTaskPaneConsumer
	{
		/// <summary>
		/// These are redeclared with new so they sit in this interface's own layout. Reordering or
		/// inserting members changes that layout under the same GUID.
		/// </summary>
		new void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom);
		new void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom);
		new void OnAddInsUpdate(ref Array custom);
		new void OnStartupComplete(ref Array custom);
		new void OnBeginShutdown(ref Array custom);
		new string GetCustomUI(string RibbonID);
		new void CTPFactoryAvailable(ICTPFactory CTPFactoryInst);

		/// <summary>
		/// Renaming any of these breaks the ribbon callback with that name.
		/// </summary>
		void Ribbon_Load(IRibbonUI pRibbonUI);
		string getSupertip(IRibbonControl ribbonControl);
		string getScreentip(IRibbonControl ribbonControl);
		string getDynamicMenu(IRibbonControl ribbonControl);
		void getOpenLink(IRibbonControl ribbonControl);
		string getLabel(IRibbonControl ribbonControl);
		string getText(IRibbonControl ribbonControl);
		bool getPressed(IRibbonControl ribbonControl);
		string getTip(IRibbonControl ribbonControl);
		string getContent(IRibbonControl ribbonControl);
		IPictureDisp getImage(IRibbonControl ImageName);
		bool GetInnerTabVisible(IRibbonControl ribbonControl);
		bool getEnabled(IRibbonControl ribbonControl);
		bool getVisible(IRibbonControl ribbonControl);
		string getItemLabel(IRibbonControl Control, int Index);
		int getItemCount(IRibbonControl Control);
		// onXXX type - user clicks on something
		void onButtonAction(IRibbonControl ribbonControl);
		void onCheckBoxAction(IRibbonControl ribbonControl, bool pressed);
		void onToggleButtonAction(IRibbonControl ribbonControl, bool pressed);

		string getItemScreentip(IRibbonControl Control, int Index);
		void onChange(IRibbonControl control, string content);
		void Undo(string cmd);

	}
}
