/*
 * Declares a delegate type for methods that take an ActionContext and return nothing.
 */
namespace LANLAVAN.ActionContainer
{
    using SymeLia.Common.IKActions;

    public delegate void ClickButtonMethod(ActionContext actionContext);
}
