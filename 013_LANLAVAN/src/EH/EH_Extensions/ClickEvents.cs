using Microsoft.Office.Core;

namespace EH.EH_Extensions
{
    /// <summary>
    /// 功能区按钮的单击（LastEvent 记下的上一个命令）
    /// </summary>
    public delegate void ClickButtonEvent(IRibbonControl control);

    /// <summary>
    /// 功能区切换按钮的单击，pressed 为按下状态
    /// </summary>
    public delegate void ClickToggleButtonEvent(IRibbonControl control, bool pressed);
}
