/*
 * Declares the dual COM interface through which Office reaches ComConnect's ribbon callbacks.
 * ComConnect names this interface as its default, so late-bound callers see these members and
 * their dispatch IDs. Every member takes the IRibbonControl that fired, and some also take an
 * index, a pressed flag or entered text.
 */
using System;
using System.Runtime.InteropServices;                     // For guid etc
using Microsoft.Win32;
using stdole;
using System.Windows.Forms;


namespace SymeLia32
{
    /// <summary>
    /// InterfaceIsDual allows both vtable binding and IDispatch name lookup, and Office's ribbon
    /// uses name lookup to find callbacks.
    /// </summary>
    [ComVisible(true), InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    [GuidAttribute("CAE4F8EE-65FE-4B43-A9BB-5644E38D36C2")]
    public interface IKConnect
    {
        /// <summary>
        /// Dispatch IDs run from 1 to 22 with none repeated. Renumbering or reusing an ID changes
        /// the COM contract for any client bound to the old numbers, so new members should take new
        /// IDs.
        /// </summary>
        [DispId(1)]
        void Ribbon_Load(Microsoft.Office.Core.IRibbonUI pRibbonUI);
        [DispId(2)]
        String getSupertip(Microsoft.Office.Core.IRibbonControl ribbonControl);
        [DispId(3)]
        String getScreentip(Microsoft.Office.Core.IRibbonControl ribbonControl);
        [DispId(4)]
        String getDynamicMenu(Microsoft.Office.Core.IRibbonControl ribbonControl);
        [DispId(5)]
        void getOpenLink(Microsoft.Office.Core.IRibbonControl ribbonControl);
        [DispId(6)]
        String getLabel(Microsoft.Office.Core.IRibbonControl ribbonControl);
        [DispId(7)]
        String getText(Microsoft.Office.Core.IRibbonControl ribbonControl);
        [DispId(8)]
        bool getPressed(Microsoft.Office.Core.IRibbonControl ribbonControl);
        [DispId(9)]
        String getTip(Microsoft.Office.Core.IRibbonControl ribbonControl);
        [DispId(10)]
        String getContent(Microsoft.Office.Core.IRibbonControl ribbonControl);
        /// <summary>
        /// The parameter is the control that asks for an image, despite its name.
        /// </summary>
        [DispId(11)]
        stdole.IPictureDisp getImage(Microsoft.Office.Core.IRibbonControl ImageName);
        [DispId(12)]
        bool GetInnerTabVisible(Microsoft.Office.Core.IRibbonControl ribbonControl);
        [DispId(13)]
        bool getEnabled(Microsoft.Office.Core.IRibbonControl ribbonControl);
        [DispId(14)]
        bool getVisible(Microsoft.Office.Core.IRibbonControl ribbonControl);
        /// <summary>
        /// Index is zero-based and should stay below the value that getItemCount returns for the
        /// same control.
        /// </summary>
        [DispId(15)]
        String getItemLabel(Microsoft.Office.Core.IRibbonControl Control, int Index);
        /// <summary>
        /// Office reads this count before it requests labels or screentips for individual items.
        /// </summary>
        [DispId(16)]
        Int32 getItemCount(Microsoft.Office.Core.IRibbonControl Control);
        [DispId(17)]
        void onButtonAction(Microsoft.Office.Core.IRibbonControl ribbonControl);
        [DispId(18)]
        void onCheckBoxAction(Microsoft.Office.Core.IRibbonControl ribbonControl, bool pressed);
        [DispId(19)]
        void onToggleButtonAction(Microsoft.Office.Core.IRibbonControl ribbonControl, bool pressed);
        [DispId(20)]
        String getItemScreentip(Microsoft.Office.Core.IRibbonControl Control, int Index);
        /// <summary>
        /// The last ribbon callback; Undo below takes a command string instead of a control.
        /// </summary>
        [DispId(21)]
        void onChange(Microsoft.Office.Core.IRibbonControl control, string content);
        [DispId(22)]
        void Undo(string cmd);
    }
}
