/*
 * Declares a delegate type that takes no parameters and returns nothing.
 */
namespace LANLAVAN.Dlg
{
    public delegate void WinformCloseEvent();
}
