// Stands in for the Office core interop assembly (office.dll, namespace Microsoft.Office.Core), which no
// package registry here serves. Only the types and members the add-in calls are declared. The add-in
// implements IRibbonExtensibility and ICustomTaskPaneConsumer itself, so those two carry their whole
// (dual) member list; the rest are dispatch-only views with the members called.
// FileDialog, FileDialogSelectedItems, MsoFileDialogType, MsoShapeType and MsoTriState are declared by the
// project under 006/007 src/Microsoft/Office/Core and compile alongside.
namespace Microsoft.Office.Core
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>Base of Office's dispatch objects (FileDialog derives from it).</summary>
    [ComImport, Guid("000C0300-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IMsoDispObj
    {
    }

    [ComImport, Guid("000C0365-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface FileDialogFilters : IEnumerable
    {
        dynamic Add(string Description, string Extensions, [Optional] object Position);
    }

    [ComImport, Guid("000C033A-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface COMAddIn
    {
        bool Connect { get; set; }
        string Description { get; set; }
    }

    [ComImport, Guid("000C0339-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface COMAddIns : IEnumerable
    {
    }

    [ComImport, Guid("000C0304-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface CommandBar
    {
        bool Visible { get; set; }
    }

    [ComImport, Guid("000C0302-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface CommandBars : IEnumerable
    {
        [IndexerName("_Default")]
        CommandBar this[object Index] { get; }
    }

    /// <summary>Office's language settings; get_Language reads the PIA's LanguageID[Id] (DispId 1).</summary>
    [ComImport, Guid("000C0353-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface LanguageSettings
    {
        [DispId(1)]
        int get_Language(MsoAppLanguageID Id);
    }

    [ComImport, Guid("000C0395-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRibbonControl
    {
        string Id { get; }
        object Context { get; }
        string Tag { get; }
    }

    [ComImport, Guid("000C03A7-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRibbonUI
    {
        void Invalidate();
        void InvalidateControl(string ControlID);
    }

    [ComImport, Guid("000C0396-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRibbonExtensibility
    {
        [DispId(1)]
        string GetCustomUI(string RibbonID);
    }

    [ComImport, Guid("000C033B-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _CustomTaskPane
    {
        string Title { get; }
        object ContentControl { get; }
        bool Visible { get; set; }
        int Width { get; set; }
        int Height { get; set; }
        MsoCTPDockPosition DockPosition { get; set; }

        void Delete();
    }

    [ComImport, Guid("000C033B-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface CustomTaskPane : _CustomTaskPane
    {
    }

    [ComImport, Guid("000C033D-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICTPFactory
    {
        CustomTaskPane CreateCTP(string CTPAxID, string CTPTitle, [Optional] object CTPParentWindow);
    }

    [ComImport, Guid("000C033E-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICustomTaskPaneConsumer
    {
        [DispId(1)]
        void CTPFactoryAvailable(ICTPFactory CTPFactoryInst);
    }

    public enum MsoAppLanguageID
    {
        msoLanguageIDUI = 2
    }

    public enum MsoCTPDockPosition
    {
        msoCTPDockPositionLeft = 0,
        msoCTPDockPositionTop = 1,
        msoCTPDockPositionRight = 2,
        msoCTPDockPositionBottom = 3,
        msoCTPDockPositionFloating = 4
    }

    public enum MsoScaleFrom
    {
        msoScaleFromTopLeft = 0
    }
}
