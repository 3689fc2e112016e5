/*
 * Keeps ribbon-related state: the IRibbonUI handed over at load, the pressed state of toggle
 * controls, and the host major version. SetInvalidate records a state and asks the ribbon to
 * refresh that control, and a later read through GetInvalidate returns it. InitLoadSaveAppSets
 * clears every record at startup, so toggles start unpressed.
 */
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Office.Core;
using SymeLia.Common.WindowsUI;

namespace SymeLia.Common
{
    /// <summary>
    /// 功能区相关的连接状态：IRibbonUI、切换按钮的按下状态、宿主版本、插件辅助信息。
    /// </summary>
    public static partial class Connect
    {
        private static readonly Dictionary<string, bool> s_invalidateDict = new Dictionary<string, bool>();

        /// <summary>
        /// 宿主在 Ribbon_Load 时给出的功能区对象
        /// </summary>
        public static IRibbonUI Ribbon { get; set; }

        /// <summary>
        /// 插件辅助信息（辅助宏工作簿等）
        /// </summary>
        public static ExcelToolsInfo ExcelToolsInfo { get; } = new ExcelToolsInfo();

        /// <summary>
        /// 宿主窗口（聚光灯在其视图窗口上绘制）
        /// </summary>
        public static KHostWindow HostWindow { get; } = new KHostWindow();

        /// <summary>
        /// 宿主版本（Application.Version 的主版本号）
        /// </summary>
        public static ExcelVersion CurrentExcelVersion
        {
            get
            {
                string version = ExcelApp.Version;
                int dot = version.IndexOf('.');
                // Takes the text before the first dot as the major version, e.g. "16.0" gives 16;
                // a version with no dot is parsed whole, and non-numeric text throws
                // FormatException.
                int major = int.Parse(dot < 0 ? version : version.Substring(0, dot), CultureInfo.InvariantCulture);
                // Majors above the Excel2019Plus value are capped to it, so newer hosts map to
                // that member; smaller majors are cast directly.
                return major > (int)ExcelVersion.Excel2019Plus ? ExcelVersion.Excel2019Plus : (ExcelVersion)major;
            }
        }

        /// <summary>
        /// 记下控件（切换按钮）的按下状态，并让功能区重新取该控件的状态
        /// </summary>
        public static void SetInvalidate(string id, bool isPress)
        {
            lock (s_invalidateDict)
            {
                s_invalidateDict[id] = isPress;
            }
            // Before the ribbon is loaded the state is still recorded, and only the refresh
            // request is skipped.
            if (Ribbon != null)
            {
                Ribbon.InvalidateControl(id);
            }
        }

        /// <summary>
        /// 控件的按下状态，没有记录时为未按下
        /// </summary>
        public static bool GetInvalidate(string id)
        {
            bool isPress;
            lock (s_invalidateDict)
            {
                return s_invalidateDict.TryGetValue(id, out isPress) && isPress;
            }
        }

        /// <summary>
        /// 启动时清除上次记下的按下状态：新会话中任务窗格等都未打开
        /// </summary>
        public static void InitLoadSaveAppSets()
        {
            lock (s_invalidateDict)
            {
                s_invalidateDict.Clear();
            }
        }
    }
}
