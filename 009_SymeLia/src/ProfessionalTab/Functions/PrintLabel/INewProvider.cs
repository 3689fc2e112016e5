namespace SymeLia.ProfessionalTab.Functions.PrintLabel
{
    /// <summary>
    /// The explicit values 0 to 2 are part of the enum's contract, so reordering members keeps
    /// their meaning.
    /// </summary>
    public enum OutputModel
    {
        /// <summary>
        /// 计件卡
        /// </summary>
        WorkCard_Scene = 0,
        /// <summary>
        /// 入库
        /// </summary>
        Storage_Scenc = 1,
        /// <summary>
        /// 快递
        /// </summary>
        Expressage_scenc = 2
    }

    /// <summary>
    /// 规则类型
    /// </summary>
    public enum OutputRuleType
    {
        /// <summary>
        /// Unknow is -1 so it sits outside the 0-based range used by the real rule types.
        /// </summary>
        Unknow = -1,
        /// <summary>
        /// 普通规则
        /// </summary>
        CommonRule = 0,
        /// <summary>
        /// 带图片的规则
        /// </summary>
        PictureRule = 1,
        /// <summary>
        /// 条形码规则
        /// </summary>
        BarCodeRule = 2,
        /// <summary>
        /// 二维码规则
        /// </summary>
        QrCodeRule = 3,
        /// <summary>
        /// 循环显示规则
        /// </summary>
        CircleRule = 4,
        /// <summary>
        /// 总数及细节规则
        /// </summary>
        TotalDetailsRule = 5
    }

    /// <summary>
    /// 循环单个还是三个
    /// </summary>
    public enum OutputOptionType
    {
        /// <summary>
        /// Single and Circle are fixed at 0 and 1.
        /// </summary>
        Single = 0,
        Circle = 1
    }
}
