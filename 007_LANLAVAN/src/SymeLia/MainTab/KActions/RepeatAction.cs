/*
 * The base check runs before the null test. The stored delegate's own return value becomes this
 * command's result, so the outcome is whatever the repeated command reports.
 */
using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.KActions
{
    /// <summary>
    /// 重复上一操作：再次执行最近一次由功能调用 LastClickEvent.SetMethod 记下的功能。
    /// 本功能自己不记录，所以连续点击重复的仍是同一功能；还没有执行过功能时什么也不做。
    /// </summary>
    [KActionUI(Ids = "btnRepeat")]
    public class RepeatAction : KActionBase, IKAction
    {
        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext) || LastClickEvent.LastMethod == null)
            {
                return false;
            }

            return LastClickEvent.LastMethod();
        }
    }
}
