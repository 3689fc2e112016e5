using System;

namespace SymeLia.Common.IKActions
{
    /// <summary>
    /// 标出功能类对应的功能区控件 id（多个用 ';' 分隔），KActionContainer 按它找到功能类。
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class KActionUIAttribute : Attribute
    {
        public string Ids { get; set; }

        /// <summary>
        /// 是否为商业版功能
        /// </summary>
        public bool IsCommercialEdition { get; set; }
    }
}
