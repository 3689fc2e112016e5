using System;

namespace SymeLia.Common.CustomControls.EventArgs
{
    /// <summary>
    /// 改变大小之后
    /// </summary>
    public class AfterResizeEventArgs : System.EventArgs
    {

        /// <summary>
        /// 改变之后的状态
        /// </summary>
        public RefEditState DisplayState { get; set; }
    }
}
