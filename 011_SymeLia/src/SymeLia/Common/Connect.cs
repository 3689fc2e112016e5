/*
 * Holds the host connection for the whole add-in. InitEnv stores the host Application object,
 * which ActiveWorkBook and the version check read later. The host kind is fixed once from the
 * current process name when the class initialises, and it steers IsExcel and GetNewInstance.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using Microsoft.Office.Interop.Excel;

namespace SymeLia.Common
{
    /// <summary>
    /// 与宿主（Excel 或 WPS 表格）的连接：宿主 Application 对象及其类型、版本。
    /// </summary>
    public static partial class Connect
    {
        /// <summary>
        /// 宿主的 Application 对象，由 InitEnv 设置
        /// </summary>
        public static Application ExcelApp { get; private set; }

        /// <summary>
        /// 宿主进程类型：WPS 表格的进程名为 et，其余按 Excel 处理
        /// </summary>
        private static readonly ProcessType s_processType = GetProcessType(Process.GetCurrentProcess().ProcessName);

        /// <summary>
        /// 宿主的活动工作簿（没有打开的工作簿时为 null）
        /// </summary>
        public static Workbook ActiveWorkBook
        {
            get { return ExcelApp == null ? null : ExcelApp.ActiveWorkbook; }
        }

        public static void InitEnv(Application application)
        {
            ExcelApp = application;
        }

        /// <summary>
        /// 新开一个与当前宿主同类（Excel 或 WPS 表格）的宿主实例
        /// </summary>
        public static _Application GetNewInstance()
        {
            // The ProgID follows the host kind, so under WPS a WPS instance is started;
            // CreateObject throws if that ProgID is not registered.
            return (_Application)Microsoft.VisualBasic.Interaction.CreateObject(IsExcel() ? "Excel.Application" : "Ket.Application");
        }

        public static bool IsExcel()
        {
            return s_processType == ProcessType.Excel;
        }

        /// <summary>
        /// 宿主版本号（如 "15.0"）的主版本是否不低于 Excel 2013
        /// </summary>
        public static bool ExcelVersion_GreaterThanOrEqualTo2013()
        {
            // There is no null check here, unlike ActiveWorkBook, so calling this before InitEnv
            // throws NullReferenceException.
            string version = ExcelApp.Version;
            int dot = version.IndexOf('.');
            // Only the part before the first dot counts, e.g. "16.0" gives 16; text there that is
            // not an integer throws FormatException.
            int major = int.Parse(dot < 0 ? version : version.Substring(0, dot), CultureInfo.InvariantCulture);
            return major >= (int)ExcelVersion.Excel2013;
        }

        private static ProcessType GetProcessType(string processName)
        {
            return string.Equals(processName, "et", StringComparison.OrdinalIgnoreCase) ? ProcessType.Et : ProcessType.Excel;
        }
    }
}
