using SymeLia.Common.IKActions;

namespace SymeLia.MainTab.Dlg
{
    /// <summary>
    /// 对话框的标识：当前对话框由哪个功能区控件打开（最近一次执行的功能 id），以及它的帮助页地址。
    /// </summary>
    public static class CommonDialogTitle
    {
        /// <summary>
        /// 帮助中心的地址（加载项启动时设置；地址本身是加密字符串，未设置时为空）
        /// </summary>
        public static string HelpRootAddress = string.Empty;

        /// <summary>
        /// 最近一次执行的功能 id；尚未执行过功能时为空串
        /// </summary>
        public static string GetControlId()
        {
            ActionContext context = LastClickEvent.LastActionContext;
            return context == null || context.FunctionId == null ? string.Empty : context.FunctionId;
        }

        /// <summary>
        /// 当前功能的帮助页：帮助中心地址 + 功能 id
        /// </summary>
        public static string GetHelpUrl()
        {
            return HelpRootAddress + GetControlId();
        }
    }
}
