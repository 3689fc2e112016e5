namespace SymeLia.Common.IKActions
{
    /// <summary>
    /// 执行一个功能（IKAction.Invoke）时的上下文：功能 id、切换按钮是否按下、是否先检查运行环境。
    /// </summary>
    public partial class ActionContext
    {
        public ActionContext(string functionId, bool isPress, bool isCheckEnv)
        {
            FunctionId = functionId;
            IsPress = isPress;
            IsCheckEnv = isCheckEnv;
        }

        /// <summary>
        /// 功能 id（即功区控件的 id）
        /// </summary>
        public string FunctionId { get; private set; }

        /// <summary>
        /// 切换按钮是否处于按下状态
        /// </summary>
        public bool IsPress { get; private set; }

        /// <summary>
        /// 执行前是否检查运行环境（如有活动工作簿）
        /// </summary>
        public bool IsCheckEnv { get; private set; }
    }
}
