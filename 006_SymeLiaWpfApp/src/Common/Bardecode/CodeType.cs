namespace SymeLia.WpfApp.Common.Bardecode
{
    /// <summary>
    /// Chooses which reader settings to use; only Bar_QR_Code triggers picture rescaling.
    /// </summary>
    public enum CodeType
    {
        /// <summary>
        /// 二维码
        /// </summary>
        QRCode,
        /// <summary>
        /// 二维码 和 条形码
        /// </summary>
        Bar_QR_Code
    }
}
