using System;
using System.Runtime.InteropServices;

namespace SymeLia.Common.Units
{
    /// <summary>
    /// 窗体信息结构体
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CwpStruct
    {
        /// <summary>
        /// lparam comes before wparam and message, matching the native layout.
        /// </summary>
        public IntPtr lparam;
        public IntPtr wparam;
        public int message;
        public IntPtr hwnd;
    }

    /// <summary>
    /// The values are the Windows hook ids passed to SetWindowsHookEx; changing a number selects a
    /// different hook.
    /// </summary>
    public enum HookType
    {
        /// <summary>
        /// WH_JOURNALRECORD = 日志记录
        /// </summary>
        WH_JOURNALRECORD = 0,
        /// <summary>
        /// 发布和播放消息
        /// </summary>
        WH_JOURNALPLAYBACK = 1,
        /// <summary>
        /// 撷取与日志纪录击键消息
        /// </summary>
        WH_KEYBOARD = 2,
        /// <summary>
        /// GetMessage所设置的钩子,监视杜列中的消息
        /// </summary>
        WH_GETMESSAGE = 3,
        /// <summary>
        /// 当系统在消息送达目的视窗过程前,捕获到消息 
        /// </summary>
        WH_CALLWNDPROC = 4,
        /// <summary>
        /// 视窗外活动消息的纪录与处理
        /// </summary>
        WH_CBT = 5,
        /// <summary>
        /// 监视对话框、消息框、滚动条和功能表中事件
        /// </summary>
        WH_SYSMSGFILTER = 6,
        /// <summary>
        /// 制作FWH_MOUSE钩子监视鼠标事件
        /// </summary>
        WH_MOUSE = 7,
        /// <summary>
        /// 无任何作用，为了向后兼容Win3.0
        /// </summary>
        WH_HARDWARE = 8,
        /// <summary>
        /// 用于应用程序排错，系统传递任何钩子前调用
        /// </summary>
        WH_DEBUG = 9,
        /// <summary>
        /// 外壳应用程序能够接收通知
        /// </summary>
        WH_SHELL = 10,
        /// <summary>
        /// 当应用程序的前景线程将进入空闲状态时加以通知
        /// </summary>
        WH_FOREGROUNDIDLE = 11,
        /// <summary>
        /// 监控传送到相应的窗口程序的返回值  
        /// </summary>
        WH_CALLWNDPROCRET = 12,
        /// <summary>
        /// 低阶层的键盘输入事件
        /// </summary>
        WH_KEYBOARD_LL = 13,
        /// <summary>
        /// 低阶层的滑鼠输入事件
        /// </summary>
        WH_MOUSE_LL = 14,
    }
}
