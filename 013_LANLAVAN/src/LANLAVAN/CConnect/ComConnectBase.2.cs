using System;
using System.IO;
using System.Reflection;
using Extensibility;
using Microsoft.Office.Interop;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;
using Microsoft.Win32;
using SymeLia.Common;
using SymeLia.Common.Configes;
using SymeLia.Common.Configes.Hotkeys;
using SymeLia.Common.EventArgeExtensions;
using SymeLia.Common.KRegistry;
using SymeLia.Common.Units;
using SymeLia.Common.Units.ContentSwitch;
using SymeLia.Common.Update;
using SymeLia.Common.Utils;
using SymeLia.Common.Tips;
using FastExcelWordsSum.RightMenu;
using SymeLia.Common.Formulas;
using SymeLia.Common.Views;
using SymeLia.Common.AutoFillColor;
using SymeLia.Common.AutoFillColor.Views;
using SymeLia.Common.ConditionSelect.New;
using SymeLia.Common.ConditionSelect.Views;
using SymeLia.Common.ConditionSelect.Views.New;
using SymeLia.Common.NewBeeHappiness;
using SymeLia.Common.Query.QueryView;
using SymeLia.Common.CollectTable;
using SymeLia.Common.CollectTable.Models;
using SymeLia.Common.CollectTable.Units;
using SymeLia.Common.ExcelTaskPane;
using SymeLia.Common.MoveRange;
using SymeLia.Common.MoveRange.Views;
using SymeLia.Common.CopyRange;
using SymeLia.Common.CopyRange.Views;
using SymeLia.Common.NewBeeHappiness.Views;
using SymeLia.Common.OnlyRead;
using SymeLia.Common.OnlyRead.Views;
using SymeLia.Common.ProtectBook;
using SymeLia.Common.PuttyRange;
using SymeLia.Common.PuttyRange.Views;
using SymeLia.Common.Query;
using SymeLia.Common.RangeAddrCopyViews;
using SymeLia.Common.RangeLinkAddr.Views;
using SymeLia.Common.RangeLinkSum;
using SymeLia.Common.RangeLinkSum.Views;
using SymeLia.Common.ReportExport.Excels;
using SymeLia.Common.ReportExport.Excels.Views;
using SymeLia.Common.ReportExport.Wps;
using SymeLia.Common.ReportExport.Wps.Views;
using SymeLia.Common.Sheets;
using SymeLia.Common.Sheets.Views;
using SymeLia.Common.SpeedSum;
using SymeLia.Common.SpeedSum.Views;
using SymeLia.Common.Splitters;
using SymeLia.Common.Splitters.Form;
using SymeLia.Common.Translates;
using SymeLia.Common.Translates.Views;
using SymeLia.Common.VarsSwitch.Models;
using SymeLia.Common.VarsSwitch.Views;
using SymeLia.Common.VBACommentsBackup;
using SymeLia.Common.VBACommentsBackup.Views;
using SymeLia.Common.VBAComponent;
using SymeLia.Common.VBAComponent.Views;
using SymeLia.Common.WorkbookCompare.WorkSheetRowColCompare.Views;
using SymeLia.Common.WorkbookCompare.WorkSheetCellCompare.Views;
using SymeLia.Common.WorkbookCompare;
using SymeLia.MainTab.Configs;
using SymeLia.MainTab.ExcelEvents;
using SymeLia.MainTab.ItemSelectForm;
using LANLAVAN.Net;
using LANLAVAN.Office;
using log4net;
using LANLAVAN.Language;
using log4net.Appender;

namespace LANLAVAN.CConnect
{
    public partial class ComConnectBase : IDisposable
    {
        /// <summary>
        /// 释放com组件占有的资源。
        /// </summary>
        public void Dispose()
        {
            // Dispose and OnDisconnection both run the same cleanup.
            UninstallComObjects();
        }

        /// <summary>
        /// 判断是否已装载模板
        /// </summary>
        public static bool IsLoadMiddleTemplate { get; set; }


        public static void InitAddinMacroWorkbook()
        {
            // A workbook already open under the template name is used first; opening the file from
            // disk is only the fallback when that lookup throws.
            if (!IsLoadMiddleTemplate)
            {
                try
                {
                    Connect.ExcelToolsInfo.AddinMarcoWorkbook = Connect.ExcelApp.Workbooks[KRegistryConfig.SYMELIA_TEMPLATE];
                }
                catch
                {
                    try
                    {
                        // The third argument is ReadOnly = true, so the template file is never
                        // written to.
                        Connect.ExcelToolsInfo.AddinMarcoWorkbook
                            = Connect.ExcelApp.Workbooks.Open(GetAddinMarcoWorkbookFileName(),
                                                      Missing.Value, true, Missing.Value,
                                                      Missing.Value, Missing.Value,
                                                      Missing.Value, Missing.Value,
                                                      Missing.Value, Missing.Value,
                                                      Missing.Value, Missing.Value,
                                                      Missing.Value, Missing.Value,
                                                      Missing.Value);
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                    }
                }
            }
            // The flag is set even when opening failed, so later calls never retry and
            // AddinMarcoWorkbook can stay unset.
            IsLoadMiddleTemplate = true;
        }



        /// <summary>
        /// 获取自定义浮动宏工作簿的路径
        /// </summary>
        /// <returns></returns>
        private static string GetAddinMarcoWorkbookFileName()
        {
            // The template is expected next to the add-in DLL and uses the same name as the
            // workbook lookup.
            return System.IO.Path.Combine(SymeLia.Common.KAssemblyInfo.KDllHelper.GetDllPath(), KRegistryConfig.SYMELIA_TEMPLATE);
        }

        /// <summary>
        /// 清除更新提示和强制更新标记。
        /// </summary>
        /// <returns></returns>
        public static bool ClearEnv4Update()
        {
            try
            {
                // An empty value counts as clearing the mark; returns false only when a write
                // throws, after logging it.
                UpdateManager.Writer(KEnvironment.UpdateShowUpdateTipsIconMark, "");
                UpdateManager.Writer(KEnvironment.IsForceUpdateMark, "");
                return true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }
        }
    }
}
