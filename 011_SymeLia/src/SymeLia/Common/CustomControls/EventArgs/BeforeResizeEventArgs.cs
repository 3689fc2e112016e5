using System;
using System.ComponentModel;

namespace SymeLia.Common.CustomControls.EventArgs
{
    /// <summary>
    /// 改变大小之前
    /// </summary>
    public class BeforeResizeEventArgs : CancelEventArgs
    {
        /// <summary>
        /// 改变之后的状态
        /// </summary>
        public RefEditState DisplayState { get; set; }
    }
}
