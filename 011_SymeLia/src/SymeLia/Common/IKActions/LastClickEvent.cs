/*
 * Remembers the last executed function and its context so it can be run again. Each SetMethod call
 * overwrites both values, and both start null.
 */
namespace SymeLia.Common.IKActions
{
    /// <summary>
    /// 最近一次执行的功能，供“重复上一操作”再次执行
    /// </summary>
    public static class LastClickEvent
    {
        public static ClickButtonEvent LastMethod { get; private set; }

        public static ActionContext LastActionContext { get; private set; }

        public static void SetMethod(ClickButtonEvent method, ActionContext actionContext)
        {
            LastMethod = method;
            LastActionContext = actionContext;
        }
    }
}
