/*
 * Describes one action run against an ActionContext that returns a bool result.
 */
namespace SymeLia.Common.IKActions
{
    public interface IKAction
    {
        bool Invoke(ActionContext actionContext);
    }
}
