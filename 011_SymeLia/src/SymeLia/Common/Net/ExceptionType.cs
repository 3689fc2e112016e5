namespace SymeLia.Common.Net
{
    /// <summary>
    /// 定义不同类型的异常
    /// </summary>
    public enum ExceptionType
    {
        /// <summary>
        /// The kinds of network failure the program can report.
        /// </summary>
        NetworkDisconnected,            //网络未连接
        BaiduNetDisconnected,           //百度网络未连接
        ActiveServerDisconnected,       //主动服务器未连接
        ActiveServerResponseDataInvalid, //主动服务器返回数据无效

    }
}
