/*
 * Declares click callbacks that return bool. The toggle form also receives the pressed state.
 */
namespace SymeLia.Common.IKActions
{
    public delegate bool ClickButtonEvent();
    public delegate bool ClickToggleButtonEvent(bool isPress);
}
