using System;

namespace SymeLia.MainTab.Logic
{
    /// <summary>
    /// 聚光灯版本
    /// </summary>
    public enum SpotLightVersion
    {
        /// <summary>
        /// Version 2.0
        /// </summary>
        V2,
    }
}
