namespace LANLAVAN.Units
{
    /// <summary>
    /// 013 功能逻辑的提示文字
    /// </summary>
    public static class TxtMain
    {
        /// <summary>
        /// 区域地址无效
        /// </summary>
        public const string AM0012 = "请输入或选择正确的区域。";

        /// <summary>
        /// 工作簿中有筛选状态的工作表
        /// </summary>
        public const string CL0006 = "工作簿中有处于筛选状态的工作表，请先取消筛选后再取消超链接。";
    }
}
