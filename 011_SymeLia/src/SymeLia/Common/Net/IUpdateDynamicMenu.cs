namespace SymeLia.Common.Net
{
    /// <summary>
    /// 更新动态菜单的入口
    /// </summary>
    public interface IUpdateDynamicMenu
    {
        /// <summary>
        /// 执行动态菜单更新
        /// </summary>
        /// <returns></returns>
        bool DoUpdateDynamicMenu();
    }
}
