using System;

namespace SymeLia.Common.Units
{
    /// <summary>
    /// 选区输入框里的区域改变时的回调
    /// </summary>
    public delegate void RegionChange(object sender, EventArgs e);
}
