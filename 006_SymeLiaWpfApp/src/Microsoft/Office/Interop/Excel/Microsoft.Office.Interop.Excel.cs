/*
 * Declares part of Excel's COM automation model locally, so the application can drive a running
 * Excel through late-bound IDispatch. Each member carries the DispId Excel uses for it, and the
 * runtime turns a call on the interface into an IDispatch invocation of that id, so the C# name
 * serves only callers and a wrong id calls a different member. Collection interfaces pair Count, a
 * default indexer starting at 1 and a COM enumerator wrapped as IEnumerator, letting callers loop
 * by index or with foreach. Parameters typed object travel as VARIANTs, and those marked Optional
 * may be left out.
 */
namespace Microsoft.Office.Interop.Excel
{
    using Microsoft.Office.Core;
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    /// <summary>
    /// Local COM declarations are matched to the real Office types by GUID, so a wrong GUID fails
    /// at the COM cast.
    /// </summary>
    [Guid("00020860-0000-0000-C000-000000000046"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Areas : IEnumerable
    {
        /// <summary>
        /// Number of separate rectangular blocks in the range; a single contiguous range gives 1.
        /// DispId 0x76 (118) is the id each collection here uses for Count.
        /// </summary>
        [DispId(0x76)]
        int Count { [DispId(0x76), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// DispId -4 is the standard COM id for the enumerator member; the custom marshaler wraps
        /// the returned COM enumerator as an IEnumerator so foreach works, and its assembly must
        /// load at run time or enumeration fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Default member at DispId 0; Index starts at 1, so this[1] is the first block and
        /// this[Count] the last.
        /// </summary>
        [IndexerName("_Default"), DispId(0)]
        Microsoft.Office.Interop.Excel.Range this[[In] int Index] { [DispId(0), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// Container on a worksheet for an embedded chart; the chart itself is reached through Chart,
    /// the container's position and format through ShapeRange.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("000208CF-0000-0000-C000-000000000046")]
    public interface ChartObject
    {
        /// <summary>
        /// Replace is an Optional VARIANT and may be left out; the VARIANT result comes back as
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xeb)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Select([In, Optional, MarshalAs(UnmanagedType.Struct)] object Replace);

        /// <summary>
        /// Typed as Chart, so no cast is needed on the result.
        /// </summary>
        [DispId(7)]
        Microsoft.Office.Interop.Excel.Chart Chart { [DispId(7), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// DispId 110 is also used by Name.Name below; ids only have to be unique within one
        /// interface.
        /// </summary>
        [DispId(110)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(110), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(110), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(0x5f8)]
        Microsoft.Office.Interop.Excel.ShapeRange ShapeRange { [DispId(0x5f8), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// Item and _Default both take an object Index, so a caller can pass a 1-based position or a
    /// chart object's name.
    /// </summary>
    [DefaultMember("_Default"), Guid("000208D0-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComImport]
    public interface ChartObjects : IEnumerable
    {
        [DispId(0x76)]
        int Count { [DispId(0x76), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// The result is a bare IDispatch object and needs a cast, e.g.
        /// (ChartObject)objects.Item(1).
        /// </summary>
        [DispId(170), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Item([In, MarshalAs(UnmanagedType.Struct)] object Index);

        /// <summary>
        /// DispId 0 makes this the default member named by the interface's DefaultMember attribute.
        /// </summary>
        [DispId(0), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object _Default([In, MarshalAs(UnmanagedType.Struct)] object Index);
    }

    /// <summary>
    /// A cell comment: its text is read and written through Text, its drawn box reached through
    /// Shape.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("00024427-0000-0000-C000-000000000046")]
    public interface Comment
    {
        /// <summary>
        /// DispId 0x75 (117) is the same id HPageBreak.Delete uses.
        /// </summary>
        [DispId(0x75), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Delete();

        /// <summary>
        /// DispId written in decimal; returns the drawing shape that displays the comment.
        /// </summary>
        [DispId(1582)]
        Microsoft.Office.Interop.Excel.Shape Shape { [DispId(1582), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Called with no arguments it returns the current text; passing Text writes it, with Start
        /// giving the character position and Overwrite choosing whether existing text is replaced.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(138)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Text([In, Optional, MarshalAs(UnmanagedType.Struct)] object Text, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Start, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Overwrite);
    }

    [Guid("00024426-0000-0000-C000-000000000046"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Comments : IEnumerable
    {
        [DispId(0x76)]
        int Count { [DispId(0x76), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Indexed from 1 through Count, like the other collections here.
        /// </summary>
        [DispId(0), IndexerName("_Default")]
        Comment this[[In] int Index] { [DispId(0), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// One horizontal page break; Type and Location both have setters, so a break can be changed in
    /// place rather than deleted and added again.
    /// </summary>
    [Guid("00024401-0000-0000-C000-000000000046"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface HPageBreak
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x75)]
        void Delete();

        /// <summary>
        /// XlPageBreak value, sent across COM as its integer.
        /// </summary>
        [DispId(0x6c)]
        Microsoft.Office.Interop.Excel.XlPageBreak Type { [DispId(0x6c), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(0x6c), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Assigning another Range moves the break to that range.
        /// </summary>
        [DispId(0x575)]
        Microsoft.Office.Interop.Excel.Range Location { [DispId(0x575), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(0x575), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
    }

    [Guid("00024404-0000-0000-C000-000000000046"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface HPageBreaks : IEnumerable
    {
        [DispId(0x76)]
        int Count { [DispId(0x76), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }

        [IndexerName("_Default"), DispId(0)]
        Microsoft.Office.Interop.Excel.HPageBreak this[[In] int Index] { [DispId(0), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Same enumerator pattern as Areas, letting foreach walk the breaks.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalCookie = "", MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Before is marshaled as IDispatch, so it must be a COM object such as a Range, not a row
        /// number or address string; the new break is placed above that range.
        /// </summary>
        [DispId(0xb5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Microsoft.Office.Interop.Excel.HPageBreak Add([In, MarshalAs(UnmanagedType.IDispatch)] object Before);
    }

    /// <summary>
    /// A defined name; the DefaultMember attribute sends late-bound default access to the read-only
    /// _Default string.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("000208B9-0000-0000-C000-000000000046"), DefaultMember("_Default"), ComImport]
    public interface Name
    {
        /// <summary>
        /// Read-only value at DispId 0, separate from the writable Name property.
        /// </summary>
        [DispId(0)]
        string _Default { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0)] get; }

        /// <summary>
        /// Assigning a new string renames the defined name.
        /// </summary>
        [DispId(110)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(110), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(110), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Free-text description kept with the name.
        /// </summary>
        [DispId(910)]
        string Comment { [return: MarshalAs(UnmanagedType.BStr)] [DispId(910), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(910), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// A VARIANT holding the definition as an A1 formula string, for example
        /// "=Sheet1!$A$1:$B$5"; assigning a new formula redefines the name.
        /// </summary>
        [DispId(938)]
        object RefersTo { [return: MarshalAs(UnmanagedType.Struct)] [DispId(938), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(938), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        /// <summary>
        /// Typed as Range, so any definition that is not a cell range cannot be used through this
        /// property.
        /// </summary>
        [DispId(1160)]
        Microsoft.Office.Interop.Excel.Range RefersToRange { [return: MarshalAs(UnmanagedType.Interface)] [DispId(1160), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
    }

    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), DefaultMember("_Default"), Guid("000208B8-0000-0000-C000-000000000046"), ComImport]
    public interface Names : IEnumerable
    {
        /// <summary>
        /// All eleven arguments are Optional VARIANTs, so a caller passes only what it needs,
        /// typically Name plus one RefersTo form: RefersTo in A1 notation, RefersToR1C1 in R1C1,
        /// the Local forms in the user's language; e.g. Name "Totals", RefersTo
        /// "=Sheet1!$A$1:$A$10".
        /// </summary>
        [DispId(0xb5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Microsoft.Office.Interop.Excel.Name Add([In, Optional, MarshalAs(UnmanagedType.Struct)] object Name, [In, Optional, MarshalAs(UnmanagedType.Struct)] object RefersTo, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Visible, [In, Optional, MarshalAs(UnmanagedType.Struct)] object MacroType, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ShortcutKey, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Category, [In, Optional, MarshalAs(UnmanagedType.Struct)] object NameLocal, [In, Optional, MarshalAs(UnmanagedType.Struct)] object RefersToLocal, [In, Optional, MarshalAs(UnmanagedType.Struct)] object CategoryLocal, [In, Optional, MarshalAs(UnmanagedType.Struct)] object RefersToR1C1, [In, Optional, MarshalAs(UnmanagedType.Struct)] object RefersToR1C1Local);

        /// <summary>
        /// Looks up one Name; the caller fills one of Index, IndexLocal or RefersTo, with Index as
        /// a 1-based position or a name string.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.Interface)]
        Microsoft.Office.Interop.Excel.Name _Default([In, Optional, MarshalAs(UnmanagedType.Struct)] object Index, [In, Optional, MarshalAs(UnmanagedType.Struct)] object IndexLocal, [In, Optional, MarshalAs(UnmanagedType.Struct)] object RefersTo);

        /// <summary>
        /// Enumerator for foreach over the names, wrapped by the same custom marshaler as the other
        /// collections.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalCookie = "", MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Print settings of one sheet; each property is a get/set pair, so writing one changes that
    /// sheet's page layout in Excel.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("000208B4-0000-0000-C000-000000000046")]
    public interface PageSetup
    {
        /// <summary>
        /// Margin in points, 72 to the inch, so a half-inch bottom margin is 36.
        /// </summary>
        [DispId(0x3ea)]
        double BottomMargin { [DispId(0x3ea), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(0x3ea), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Rows repeated at the top of every printed page, given as an A1 row reference such as
        /// "$1:$2" for the first two rows.
        /// </summary>
        [DispId(0x400)]
        string PrintTitleRows { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x400), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(0x400), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Also in points, the same unit as BottomMargin.
        /// </summary>
        [DispId(0x3e9)]
        double TopMargin { [DispId(0x3e9), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(0x3e9), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Header and footer texts, each sent as a BSTR.
        /// </summary>
        [DispId(1018)]
        string LeftHeader { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1018), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(1018), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Header and footer texts can hold Excel's ampersand codes, e.g. "Page &amp;P of &amp;N"
        /// prints the page number and the page count.
        /// </summary>
        [DispId(0x3f3)]
        string CenterHeader { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x3f3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(0x3f3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(0x3fe)]
        string RightHeader { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x3fe), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(0x3fe), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// LeftHeader's DispId 1018 is 0x3fa in hex, inside the 0x3f2 to 0x3fe block the other
        /// header and footer ids use.
        /// </summary>
        [DispId(0x3f9)]
        string LeftFooter { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x3f9), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(0x3f9), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(0x3f2)]
        string CenterFooter { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x3f2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(0x3f2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(0x3fd)]
        string RightFooter { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x3fd), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(0x3fd), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Area to print as an A1 address string, e.g. "$A$1:$D$20"; only cells inside it are
        /// printed.
        /// </summary>
        [DispId(0x3fb)]
        string PrintArea { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x3fb), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(0x3fb), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }
}
