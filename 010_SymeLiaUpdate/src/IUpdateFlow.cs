/*
 * Three-step update run: a before step, the version check, an after step.
 */
namespace SymeLia.Update
{
    public interface IUpdateFlow
    {
        bool FlowBefore();
        bool Trigger(TipInfo tipInfo);
        bool FlowAfter();
    }
}
