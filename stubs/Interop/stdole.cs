// Stands in for the OLE automation interop assembly (stdole.dll), which no package registry here serves.
// The add-in only passes IPictureDisp along (ribbon images made by AxHost.GetIPictureDispFromPicture).
namespace stdole
{
    using System.Runtime.InteropServices;

    [ComImport, Guid("7BF80981-BF32-101A-8BBB-00AA00300CAB"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPictureDisp
    {
    }
}
