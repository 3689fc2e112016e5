// Stands in for the Excel primary interop assembly (Microsoft.Office.Interop.Excel), which no package
// registry here serves. Only the types and members the add-in calls are declared, in the forms it calls
// them (PIA semantics: VARIANT results are dynamic, optional parameters are [Optional] object).
// C# source cannot declare the PIA's indexed properties: Range.Value is declared in VB (RangeValue/), the
// others used as X[...] return a type with an indexer: Range/Cells/Rows/Columns return Range (its indexer is the PIA's _Default), the others
// return the small *Accessor interfaces at the end of this file.
// The types the project declares itself are under 006/007/013 src/Microsoft/** and compile alongside.
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Microsoft.Office.Core;

    [ComImport, Guid("000208D5-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _Application
    {
        Application Application { get; }
        Range ActiveCell { get; }
        dynamic ActiveSheet { get; }
        Window ActiveWindow { get; }
        Workbook ActiveWorkbook { get; }
        AddIns AddIns { get; }
        COMAddIns COMAddIns { get; }
        XlCalculation Calculation { get; set; }
        Range Cells { get; }
        CommandBars CommandBars { get; }
        Range Columns { get; }
        XlCutCopyMode CutCopyMode { get; set; }
        string DefaultFilePath { get; set; }
        bool DisplayAlerts { get; set; }
        XlCommentDisplayMode DisplayCommentIndicator { get; set; }
        bool DisplayFormulaBar { get; set; }
        bool DisplayFullScreen { get; set; }
        bool DisplayStatusBar { get; set; }
        XlEnableCancelKey EnableCancelKey { get; set; }
        FileDialogAccessor FileDialog { get; }
        int Hwnd { get; }
        InternationalAccessor International { get; }
        LanguageSettings LanguageSettings { get; }
        Range Range { get; }
        bool ScreenUpdating { get; set; }
        dynamic Selection { get; }
        Sheets Sheets { get; }
        bool ShowWindowsInTaskbar { get; set; }
        bool UserControl { get; set; }
        string UserName { get; set; }
        string Version { get; }
        bool Visible { get; set; }
        Windows Windows { get; }
        Workbooks Workbooks { get; }
        WorksheetFunction WorksheetFunction { get; }

        dynamic Evaluate(object Name);

        Range Intersect(Range Arg1, Range Arg2, [Optional] object Arg3, [Optional] object Arg4, [Optional] object Arg5, [Optional] object Arg6, [Optional] object Arg7, [Optional] object Arg8, [Optional] object Arg9, [Optional] object Arg10, [Optional] object Arg11, [Optional] object Arg12, [Optional] object Arg13, [Optional] object Arg14, [Optional] object Arg15, [Optional] object Arg16, [Optional] object Arg17, [Optional] object Arg18, [Optional] object Arg19, [Optional] object Arg20, [Optional] object Arg21, [Optional] object Arg22, [Optional] object Arg23, [Optional] object Arg24, [Optional] object Arg25, [Optional] object Arg26, [Optional] object Arg27, [Optional] object Arg28, [Optional] object Arg29, [Optional] object Arg30);

        Range Union(Range Arg1, Range Arg2, [Optional] object Arg3, [Optional] object Arg4, [Optional] object Arg5, [Optional] object Arg6, [Optional] object Arg7, [Optional] object Arg8, [Optional] object Arg9, [Optional] object Arg10, [Optional] object Arg11, [Optional] object Arg12, [Optional] object Arg13, [Optional] object Arg14, [Optional] object Arg15, [Optional] object Arg16, [Optional] object Arg17, [Optional] object Arg18, [Optional] object Arg19, [Optional] object Arg20, [Optional] object Arg21, [Optional] object Arg22, [Optional] object Arg23, [Optional] object Arg24, [Optional] object Arg25, [Optional] object Arg26, [Optional] object Arg27, [Optional] object Arg28, [Optional] object Arg29, [Optional] object Arg30);
    }

    /// <summary>Application events the add-in hooks (Excel's AppEvents source interface).</summary>
    public interface AppEvents_Event
    {
        event AppEvents_NewWorkbookEventHandler NewWorkbook;
        event AppEvents_SheetActivateEventHandler SheetActivate;
        event AppEvents_SheetSelectionChangeEventHandler SheetSelectionChange;
        event AppEvents_WindowActivateEventHandler WindowActivate;
        event AppEvents_WindowDeactivateEventHandler WindowDeactivate;
        event AppEvents_WindowResizeEventHandler WindowResize;
        event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        event AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;
        event AppEvents_WorkbookBeforeSaveEventHandler WorkbookBeforeSave;
        event AppEvents_WorkbookDeactivateEventHandler WorkbookDeactivate;
        event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
    }

    /// <summary>
    /// Excel's interop Application also carries a CoClass attribute that lets C# write new
    /// Application(); this stub has none, so that expression does not compile against it, and the
    /// application object can only come from an existing reference such as an add-in host.
    /// </summary>
    [ComImport, Guid("000208D5-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Application : _Application, AppEvents_Event
    {
    }

    [ComImport, Guid("00020857-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface AddIn
    {
        string FullName { get; }
        bool Installed { get; set; }
        string Name { get; }
    }

    [ComImport, Guid("00020858-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface AddIns : IEnumerable
    {
        [IndexerName("_Default")]
        AddIn this[object Index] { get; }

        AddIn Add(string Filename, [Optional] object CopyFile);
    }

    [ComImport, Guid("000208D6-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Chart
    {
        void Select([Optional] object Replace);
        dynamic SeriesCollection([Optional] object Index);
    }

    [ComImport, Guid("0002084D-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Font
    {
        dynamic Bold { get; set; }
        dynamic Color { get; set; }
        dynamic FontStyle { get; set; }
        dynamic Italic { get; set; }
        dynamic Name { get; set; }
        dynamic Size { get; set; }
        dynamic Strikethrough { get; set; }
        dynamic Subscript { get; set; }
        dynamic Superscript { get; set; }
        dynamic Underline { get; set; }
    }

    [ComImport, Guid("00024431-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Hyperlink
    {
    }

    [ComImport, Guid("00024471-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ListObject
    {
        string Name { get; }
        Range Range { get; }
    }

    [ComImport, Guid("00024470-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ListObjects : IEnumerable
    {
        int Count { get; }
    }

    [ComImport, Guid("0002441C-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface PivotCache
    {
        void Refresh();
    }

    [ComImport, Guid("0002441D-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface PivotCaches : IEnumerable
    {
        int Count { get; }
    }

    /// <summary>Drawing rectangle; only named by a using alias in 006 HighDefinitionExportPictureImpl.</summary>
    [ComImport, Guid("0002088A-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Rectangle
    {
    }

    /// <summary>
    /// A cell block. The indexer is the PIA's default member (_Default / Item): range[row, column] and
    /// Cells[row, column] give the cell relative to this range, range[address] and range[cell1, cell2]
    /// (reached through the Range property: sheet.Range["A1"], sheet.Range[c1, c2]) give the block they name.
    /// </summary>
    [ComImport, Guid("00020846-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Range : RangeValue, IEnumerable
    {
        [IndexerName("Item")]
        dynamic this[object RowIndex, [Optional] object ColumnIndex] { get; set; }

        dynamic Address { get; }
        dynamic AddressLocal { get; }
        Application Application { get; }
        Areas Areas { get; }
        CharactersAccessor Characters { get; }
        int Column { get; }
        dynamic ColumnWidth { get; set; }
        Range Columns { get; }
        Range Cells { get; }
        int Count { get; }
        Range CurrentRegion { get; }
        RangeAccessor End { get; }
        Range EntireColumn { get; }
        Range EntireRow { get; }
        Font Font { get; }
        dynamic Formula { get; set; }
        dynamic HasFormula { get; set; }
        dynamic Height { get; }
        dynamic Hidden { get; set; }
        dynamic HorizontalAlignment { get; set; }
        Hyperlinks Hyperlinks { get; }
        Interior Interior { get; }
        dynamic Left { get; }
        Range MergeArea { get; }
        dynamic MergeCells { get; set; }
        dynamic Name { get; set; }
        dynamic NumberFormat { get; set; }
        dynamic NumberFormatLocal { get; set; }
        RangeAccessor Offset { get; }
        int PageBreak { get; set; }
        dynamic Parent { get; }
        Range Range { get; }
        /// <summary>Read as range.Resize[RowSize, ColumnSize] and, in a few callers, range.Resize(RowSize, ColumnSize): both forms bind late, so the value must answer indexing and invocation alike (same result as get_Resize).</summary>
        dynamic Resize { get; }
        int Row { get; }
        dynamic RowHeight { get; set; }
        Range Rows { get; }
        dynamic Style { get; set; }
        dynamic Text { get; }
        dynamic Top { get; }
        dynamic Value2 { get; set; }
        dynamic VerticalAlignment { get; set; }
        dynamic Width { get; }
        Worksheet Worksheet { get; }

        dynamic AutoFit();
        dynamic Clear();
        dynamic ClearFormats();
        dynamic Copy([Optional] object Destination);
        dynamic Delete([Optional] object Shift);
        Range Find(object What, [Optional] object After, [Optional] object LookIn, [Optional] object LookAt, [Optional] object SearchOrder, [Optional, DefaultParameterValue(XlSearchDirection.xlNext)] XlSearchDirection SearchDirection, [Optional] object MatchCase, [Optional] object MatchByte, [Optional] object SearchFormat);
        Range FindNext([Optional] object After);
        string get_Address([Optional] object RowAbsolute, [Optional] object ColumnAbsolute, [Optional, DefaultParameterValue(XlReferenceStyle.xlA1)] XlReferenceStyle ReferenceStyle, [Optional] object External, [Optional] object RelativeTo);
        string get_AddressLocal([Optional] object RowAbsolute, [Optional] object ColumnAbsolute, [Optional, DefaultParameterValue(XlReferenceStyle.xlA1)] XlReferenceStyle ReferenceStyle, [Optional] object External, [Optional] object RelativeTo);
        dynamic get__Default([Optional] object RowIndex, [Optional] object ColumnIndex);
        Range get_Offset([Optional] object RowOffset, [Optional] object ColumnOffset);
        Range get_Resize([Optional] object RowSize, [Optional] object ColumnSize);
        dynamic get_Value([Optional] object RangeValueDataType);
        dynamic Insert([Optional] object Shift, [Optional] object CopyOrigin);
        dynamic PasteSpecial([Optional, DefaultParameterValue(XlPasteType.xlPasteAll)] XlPasteType Paste, [Optional, DefaultParameterValue(XlPasteSpecialOperation.xlPasteSpecialOperationNone)] XlPasteSpecialOperation Operation, [Optional] object SkipBlanks, [Optional] object Transpose);
        bool Replace(object What, object Replacement, [Optional] object LookAt, [Optional] object SearchOrder, [Optional] object MatchCase, [Optional] object MatchByte, [Optional] object SearchFormat, [Optional] object ReplaceFormat);
        dynamic Select();
        void set_Value([Optional] object RangeValueDataType, [Optional] object value);
        Range SpecialCells(XlCellType Type, [Optional] object Value);
    }

    [ComImport, Guid("00024439-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Shape
    {
        float Height { get; set; }
        string Name { get; set; }
        XlPlacement Placement { get; set; }
        float Top { get; set; }
        Range TopLeftCell { get; }
        MsoShapeType Type { get; }
        float Width { get; set; }

        void CopyPicture([Optional] object Appearance, [Optional] object Format);
        void ScaleHeight(float Factor, MsoTriState RelativeToOriginalSize, [Optional] object Scale);
        void ScaleWidth(float Factor, MsoTriState RelativeToOriginalSize, [Optional] object Scale);
        void Select([Optional] object Replace);
    }

    [ComImport, Guid("0002443B-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ShapeRange
    {
        void Select([Optional] object Replace);
    }

    [ComImport, Guid("0002443A-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Shapes : IEnumerable
    {
        int Count { get; }

        Shape AddPicture(string Filename, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width, float Height);
        /// <summary>Excel converts a late-bound call's numbers (e.g. the doubles of Range.Left/Top through dynamic) to its float parameters.</summary>
        Shape AddPicture(string Filename, MsoTriState LinkToFile, MsoTriState SaveWithDocument, object Left, object Top, object Width, object Height);
        Shape Item(object Index);
    }

    /// <summary>A workbook's sheets; _Default returns this collection so sheets._Default[name] reads an item.</summary>
    [ComImport, Guid("000208D7-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Sheets : IEnumerable
    {
        [IndexerName("_Item")]
        dynamic this[object Index] { get; }

        Sheets _Default { get; }
        int Count { get; }
        HPageBreaks HPageBreaks { get; }

        dynamic Add([Optional] object Before, [Optional] object After, [Optional] object Count, [Optional] object Type);
        dynamic get_Item(object Index);
    }

    [ComImport, Guid("00020852-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Style
    {
        string NameLocal { get; }
    }

    [ComImport, Guid("00020853-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Styles : IEnumerable
    {
        [IndexerName("_Default")]
        dynamic this[object Index] { get; }
    }

    [ComImport, Guid("00020893-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Window
    {
        dynamic ActiveSheet { get; }
        Application Application { get; }
        dynamic Caption { get; set; }
        bool DisplayFormulas { get; set; }
        bool DisplayGridlines { get; set; }
        bool DisplayHeadings { get; set; }
        bool DisplayHorizontalScrollBar { get; set; }
        bool DisplayVerticalScrollBar { get; set; }
        bool DisplayWorkbookTabs { get; set; }
        bool DisplayZeros { get; set; }
        double Height { get; set; }
        int Hwnd { get; }
        double Left { get; set; }
        dynamic Parent { get; }
        int ScrollColumn { get; set; }
        int ScrollRow { get; set; }
        Sheets SelectedSheets { get; }
        int SplitColumn { get; set; }
        int SplitRow { get; set; }
        double Top { get; set; }
        double UsableHeight { get; }
        double UsableWidth { get; }
        bool Visible { get; set; }
        Range VisibleRange { get; }
        double Width { get; set; }
        XlWindowState WindowState { get; set; }
        dynamic Zoom { get; set; }

        dynamic Activate();
        dynamic RangeFromPoint(int x, int y);
    }

    [ComImport, Guid("00020892-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Windows : IEnumerable
    {
        [IndexerName("_Default")]
        Window this[object Index] { get; }

        int Count { get; }

        Window get_Item(object Index);
    }

    [ComImport, Guid("000208DA-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _Workbook
    {
        dynamic ActiveSheet { get; }
        Connections Connections { get; }
        XlDisplayDrawingObjects DisplayDrawingObjects { get; set; }
        string FullName { get; }
        bool HasVBProject { get; }
        string Name { get; }
        Names Names { get; }
        string Path { get; }
        bool ProtectStructure { get; }
        Sheets Sheets { get; }
        Styles Styles { get; }
        Windows Windows { get; }
        Sheets Worksheets { get; }

        void Activate();
        void Close([Optional] object SaveChanges, [Optional] object Filename, [Optional] object RouteWorkbook);
        void ExportAsFixedFormat(XlFixedFormatType Type, [Optional] object Filename, [Optional] object Quality, [Optional] object IncludeDocProperties, [Optional] object IgnorePrintAreas, [Optional] object From, [Optional] object To, [Optional] object OpenAfterPublish, [Optional] object FixedFormatExtClassPtr);
        /// <summary>
        /// In Excel's interop assembly this method returns the typed PivotCaches collection; here
        /// it returns dynamic, so Count, Item and Refresh calls on the result bind late and are not
        /// checked at compile time.
        /// </summary>
        dynamic PivotCaches();
        void RefreshAll();
        void Save();
        void SaveAs([Optional] object Filename, [Optional] object FileFormat, [Optional] object Password, [Optional] object WriteResPassword, [Optional] object ReadOnlyRecommended, [Optional] object CreateBackup, [Optional, DefaultParameterValue(XlSaveAsAccessMode.xlNoChange)] XlSaveAsAccessMode AccessMode, [Optional] object ConflictResolution, [Optional] object AddToMru, [Optional] object TextCodepage, [Optional] object TextVisualLayout, [Optional] object Local);
    }

    [ComImport, Guid("000208DA-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Workbook : _Workbook
    {
    }

    [ComImport, Guid("000208DB-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Workbooks : IEnumerable
    {
        [IndexerName("_Default")]
        Workbook this[object Index] { get; }

        int Count { get; }

        Workbook Add([Optional] object Template);
        Workbook Open(string Filename, [Optional] object UpdateLinks, [Optional] object ReadOnly, [Optional] object Format, [Optional] object Password, [Optional] object WriteResPassword, [Optional] object IgnoreReadOnlyRecommended, [Optional] object Origin, [Optional] object Delimiter, [Optional] object Editable, [Optional] object Notify, [Optional] object Converter, [Optional] object AddToMru, [Optional] object Local, [Optional] object CorruptLoad);
    }

    [ComImport, Guid("000208D8-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _Worksheet
    {
        /// <summary>
        /// Not an Excel member (Excel's worksheet has no default member): callers in 006 MergeWorkbookImpl
        /// write sheet["A1"] for sheet.Range["A1"], so this reads the same block as Range[Cell1, Cell2].
        /// </summary>
        [IndexerName("_Default")]
        Range this[object Cell1, [Optional] object Cell2] { get; }

        Application Application { get; }
        Range Cells { get; }
        Range Columns { get; }
        Comments Comments { get; }
        bool FilterMode { get; }
        HPageBreaks HPageBreaks { get; }
        Hyperlinks Hyperlinks { get; }
        int Index { get; }
        ListObjects ListObjects { get; }
        string Name { get; set; }
        PageSetup PageSetup { get; }
        dynamic Parent { get; }
        bool ProtectContents { get; }
        Range Range { get; }
        Range Rows { get; }
        Shapes Shapes { get; }
        Range UsedRange { get; }
        XlSheetVisibility Visible { get; set; }

        void Activate();
        dynamic ChartObjects([Optional] object Index);
        void Copy([Optional] object Before, [Optional] object After);
        void Delete();
        void Move([Optional] object Before, [Optional] object After);
        dynamic PivotTables([Optional] object Index);
        void PrintOut([Optional] object From, [Optional] object To, [Optional] object Copies, [Optional] object Preview, [Optional] object ActivePrinter, [Optional] object PrintToFile, [Optional] object Collate, [Optional] object PrToFileName, [Optional] object IgnorePrintAreas);
        void PrintPreview([Optional] object EnableChanges);
        void Select([Optional] object Replace);
    }

    [ComImport, Guid("000208D8-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Worksheet : _Worksheet
    {
    }

    /// <summary>Query table argument of the workbook's SheetTableUpdate event (009 ObjectsNavBarControl handler).</summary>
    [ComImport, Guid("000244C4-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface TableObject
    {
    }

    [ComImport, Guid("00020845-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface WorksheetFunction
    {
        /// <summary>
        /// Excel's Count and CountA accept up to thirty arguments; this stub declares only Arg1 and
        /// an optional Arg2, so a call with three or more arguments does not compile against it.
        /// </summary>
        double Count(object Arg1, [Optional] object Arg2);
        double CountA(object Arg1, [Optional] object Arg2);
        bool IsError(object Arg1);
        bool IsLogical(object Arg1);
        bool IsText(object Arg1);
        double Round(double Arg1, double Arg2);
        double RoundDown(double Arg1, double Arg2);
        double RoundUp(double Arg1, double Arg2);
    }

    // Accessors for the PIA's indexed properties that are not the Range default member.

    /// <summary>Range.Offset[RowOffset, ColumnOffset], Range.End[Direction].</summary>
    public interface RangeAccessor
    {
        [IndexerName("_Default")]
        Range this[[Optional] object Arg1, [Optional] object Arg2] { get; }
    }

    /// <summary>Range.Characters[Start, Length].</summary>
    public interface CharactersAccessor
    {
        [IndexerName("_Default")]
        Characters this[[Optional] object Start, [Optional] object Length] { get; }
    }

    /// <summary>Application.FileDialog[fileDialogType].</summary>
    public interface FileDialogAccessor
    {
        [IndexerName("_Default")]
        FileDialog this[MsoFileDialogType fileDialogType] { get; }
    }

    /// <summary>Application.International[Index].</summary>
    public interface InternationalAccessor
    {
        [IndexerName("_Default")]
        dynamic this[[Optional] object Index] { get; }
    }

    /// <summary>
    /// Each Xl enumeration below declares only a few of Excel's members; any other member name,
    /// such as xlCalculationSemiautomatic, is undefined here and does not compile.
    /// </summary>
    public enum XlApplicationInternational
    {
        xlDateSeparator = 17
    }

    public enum XlCalculation
    {
        xlCalculationAutomatic = -4105,
        xlCalculationManual = -4135
    }

    public enum XlCellType
    {
        xlCellTypeBlanks = 4,
        xlCellTypeConstants = 2,
        xlCellTypeFormulas = -4123,
        xlCellTypeLastCell = 11,
        xlCellTypeVisible = 12
    }

    public enum XlCommentDisplayMode
    {
        xlCommentAndIndicator = 1,
        xlCommentIndicatorOnly = -1,
        xlNoIndicator = 0
    }

    public enum XlCopyPictureFormat
    {
        xlBitmap = 2
    }

    public enum XlCorruptLoad
    {
        xlRepairFile = 1
    }

    public enum XlCutCopyMode
    {
        xlCopy = 1,
        xlCut = 2
    }

    public enum XlDirection
    {
        xlDown = -4121,
        xlToLeft = -4159,
        xlToRight = -4161,
        xlUp = -4162
    }

    public enum XlDisplayDrawingObjects
    {
        xlDisplayShapes = -4104,
        xlHide = 3
    }

    public enum XlEnableCancelKey
    {
        xlErrorHandler = 2
    }

    public enum XlFileFormat
    {
        xlCSV = 6,
        xlCSVWindows = 23,
        xlDIF = 9,
        xlExcel12 = 50,
        xlExcel8 = 56,
        xlOpenDocumentSpreadsheet = 60,
        xlOpenXMLAddIn = 55,
        xlOpenXMLTemplate = 54,
        xlOpenXMLTemplateMacroEnabled = 53,
        xlOpenXMLWorkbook = 51,
        xlOpenXMLWorkbookMacroEnabled = 52,
        xlSYLK = 2,
        xlTemplate = 17,
        xlUnicodeText = 42,
        xlWorkbookDefault = 51,
        xlWorkbookNormal = -4143,
        xlXMLSpreadsheet = 46
    }

    public enum XlFindLookIn
    {
        xlFormulas = -4123,
        xlValues = -4163
    }

    public enum XlFixedFormatType
    {
        xlTypePDF = 0
    }

    public enum XlHAlign
    {
        xlHAlignCenter = -4108,
        xlHAlignCenterAcrossSelection = 7,
        xlHAlignDistributed = -4117,
        xlHAlignFill = 5,
        xlHAlignGeneral = 1,
        xlHAlignJustify = -4130,
        xlHAlignLeft = -4131,
        xlHAlignRight = -4152
    }

    public enum XlInsertFormatOrigin
    {
        xlFormatFromLeftOrAbove = 0
    }

    public enum XlInsertShiftDirection
    {
        xlShiftDown = -4121
    }

    public enum XlPageBreak
    {
        xlPageBreakAutomatic = -4105,
        xlPageBreakManual = -4135
    }

    public enum XlPasteSpecialOperation
    {
        xlPasteSpecialOperationNone = -4142
    }

    public enum XlPasteType
    {
        xlPasteAll = -4104,
        xlPasteColumnWidths = 8,
        xlPasteFormats = -4122,
        xlPasteValues = -4163,
        xlPasteValuesAndNumberFormats = 12
    }

    public enum XlPictureAppearance
    {
        xlScreen = 1
    }

    public enum XlPlacement
    {
        xlMoveAndSize = 1
    }

    public enum XlReferenceStyle
    {
        xlA1 = 1
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1
    }

    public enum XlSearchDirection
    {
        xlNext = 1,
        xlPrevious = 2
    }

    public enum XlSearchOrder
    {
        xlByRows = 1
    }

    public enum XlSheetType
    {
        xlWorksheet = -4167
    }

    public enum XlSheetVisibility
    {
        xlSheetHidden = 0,
        xlSheetVeryHidden = 2,
        xlSheetVisible = -1
    }

    public enum XlSpecialCellsValue
    {
        xlErrors = 16,
        xlLogical = 4,
        xlNumbers = 1,
        xlTextValues = 2
    }

    public enum XlVAlign
    {
        xlVAlignBottom = -4107,
        xlVAlignCenter = -4108,
        xlVAlignDistributed = -4117,
        xlVAlignJustify = -4130,
        xlVAlignTop = -4160
    }

    public enum XlWBATemplate
    {
        xlWBATWorksheet = -4167
    }

    public enum XlWindowState
    {
        xlMinimized = -4140,
        xlNormal = -4143
    }
}
