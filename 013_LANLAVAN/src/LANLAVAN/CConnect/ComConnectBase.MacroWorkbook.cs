/*
 * Attaches the add-in's macro template workbook to the shared Connect state, at most once per
 * process, guarded by a static flag. It first looks the workbook up by name among Excel's open
 * workbooks, and opens it read-only from its file only when that lookup throws. Dispose releases
 * the add-in's COM objects through UninstallComObjects.
 */
using System;
using System.Reflection;
using SymeLia.Common;
using SymeLia.Common.KRegistry;

// Part of SymeLia.CConnect.ComConnectBase; GetAddinMarcoWorkbookFileName and
// ClearEnv4Update stand in the SymeLia part.
namespace SymeLia.CConnect
{
    public partial class ComConnectBase : IDisposable
    {
        /// <summary>
        /// 释放com组件占有的资源。
        /// </summary>
        public void Dispose()
        {
            UninstallComObjects();
        }

        /// <summary>
        /// 判断是否已装载模板
        /// </summary>
        public static bool IsLoadMiddleTemplate { get; set; }


        public static void InitAddinMacroWorkbook()
        {
            if (!IsLoadMiddleTemplate)
            {
                try
                {
                    // The Workbooks indexer throws when no open workbook has this name, and that
                    // exception is what sends control to the open-from-file branch.
                    Connect.ExcelToolsInfo.AddinMarcoWorkbook = Connect.ExcelApp.Workbooks[KRegistryConfig.SYMELIA_TEMPLATE];
                }
                catch
                {
                    try
                    {
                        // In Workbooks.Open the third argument, true, is ReadOnly; each
                        // Missing.Value leaves that parameter at Excel's default.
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
                        // An open failure is only logged, so AddinMarcoWorkbook keeps whatever
                        // value it had before.
                        log.Error(ex);
                    }
                }
            }
            // Set whether or not either branch found a workbook, so later calls skip both the
            // lookup and the open.
            IsLoadMiddleTemplate = true;
        }


    }
}
