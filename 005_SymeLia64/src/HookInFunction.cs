namespace SymeLia64
{
    /// <summary>
    /// 64 位宿主连接时的初始化（ComConnect.OnConnection：“变量初始化，定代理”）：记下宿主的 VBA 工程对象（VBE）。
    /// </summary>
    public static class HookInFunction
    {
        /// <summary>
        /// 宿主的 VBE 对象
        /// </summary>
        public static object VBE { get; private set; }

        public static void CreateHook(object vbe)
        {
            VBE = vbe;
        }
    }
}
