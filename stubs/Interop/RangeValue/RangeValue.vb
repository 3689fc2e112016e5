' Stands in for part of the Excel primary interop assembly (not rebuilt here): Range.Value as the PIA declares it,
' an indexed property with an optional XlRangeValueDataType, so both range.Value and range.Value[type] compile (C# can
' use such a property of a COM interface but cannot declare one). Range (stubs/Interop/Excel.cs) inherits it.
Imports System.Runtime.CompilerServices
Imports System.Runtime.InteropServices

Namespace Microsoft.Office.Interop.Excel
    <ComImport, Guid("00020846-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)>
    Public Interface RangeValue
        <Dynamic> Property Value(<[Optional]> RangeValueDataType As Object) As <Dynamic> Object
    End Interface
End Namespace
