/*
 * Spotlight V2 implementation of ISpotLightSetLogic. StartLighten publishes the module in pppApp,
 * subscribes to Excel's SheetSelectionChange and shows an overlay for the active workbook. Each
 * later selection change goes through LocalizeController, which creates the overlay for that
 * workbook if needed and moves it. CloseLighten unsubscribes, unloads every overlay and clears
 * pppApp. SpotLightInfo.IsOpen tracks the on or off state for the ribbon.
 */
using System;
using System.Collections.Generic;
using LANLAVAN.Model;
using SymeLia.Common;
using SymeLia.MainTab.Logic;
using Excel = Microsoft.Office.Interop.Excel;

namespace SymeLia.MainTab.KActions.SpotLightV2
{
    /// <summary>
    /// 聚光灯 V2：每个工作簿窗口一个覆盖窗口（KFrmSpotLightLocalize，键为工作簿名），随选区移动
    /// </summary>
    public class KSpotLightModule : ISpotLightSetLogic
    {
        /// <summary>
        /// 当前打开的聚光灯（StartLighten 到 CloseLighten 之间）
        /// </summary>
        public static KSpotLightModule pppApp;

        /// <summary>
        /// Keyed by workbook Name. After a Save As under a new name, the next selection change
        /// creates a new entry, and the old entry stays until CloseLighten.
        /// </summary>
        private readonly Dictionary<string, KFrmSpotLightLocalize> m_forms = new Dictionary<string, KFrmSpotLightLocalize>();

        /// <summary>
        /// Excel 2013（15.0）及以后：每个工作簿有自己的顶层窗口
        /// </summary>
        public static bool AppGreatEqual2013
        {
            // Version is a string such as "16.0". InvariantCulture keeps '.' as the decimal point
            // under locales that use a comma, so "16.0" parses to 16 and the property is true.
            get { return double.Parse(Connect.ExcelApp.Version, System.Globalization.CultureInfo.InvariantCulture) >= 15; }
        }

        /// <summary>
        /// 覆盖窗口显示之后：聚光灯为打开状态
        /// </summary>
        public static void LocalizeRuntimeCall()
        {
            SpotLightInfo.IsOpen = true;
        }

        public bool StartLighten()
        {
            pppApp = this;
            Connect.ExcelApp.SheetSelectionChange += ExcelApp_SheetSelectionChange;
            Excel.Workbook book = Connect.ExcelApp.ActiveWorkbook;
            if (book != null)
            {
                // Only the active workbook gets an overlay at start; other workbooks get one on
                // their first selection change. No target range is passed here.
                LocalizeController(book.Name, book, null, EnumDirective.EDShow);
            }
            SpotLightInfo.IsOpen = true;
            return true;
        }

        public void CloseLighten()
        {
            Connect.ExcelApp.SheetSelectionChange -= ExcelApp_SheetSelectionChange;
            // The keys are copied first because EDUnload removes entries from m_forms during the
            // loop.
            foreach (string key in new List<string>(m_forms.Keys))
            {
                LocalizeController(key, null, null, EnumDirective.EDUnload);
            }
            pppApp = null;
            SpotLightInfo.IsOpen = false;
        }

        private void ExcelApp_SheetSelectionChange(object Sh, Excel.Range Target)
        {
            // The workbook comes from the sheet's Parent, so each workbook is looked up by its own
            // name.
            Excel.Workbook book = (Excel.Workbook)((Excel.Worksheet)Sh).Parent;
            LocalizeController(book.Name, book, Target, EnumDirective.EDShow);
        }

        /// <summary>
        /// 按指令处理 key 的覆盖窗口：EDShow 移到选区（没有时为 book 新建），EDHide 隐藏，EDWait 不动，EDUnload 关闭并移除
        /// </summary>
        public void LocalizeController(string key, Excel.Workbook book, Excel.Range target, EnumDirective directive)
        {
            KFrmSpotLightLocalize form;
            // TryGetValue leaves form null when the key is absent, and each case below treats null
            // as having no overlay yet.
            m_forms.TryGetValue(key, out form);
            // EDWait and any other value match no case, so the overlay is left as it is.
            switch (directive)
            {
                case EnumDirective.EDShow:
                    if (form == null)
                    {
                        form = new KFrmSpotLightLocalize();
                        form.NewObjects(book, key);
                        m_forms[key] = form;
                    }
                    // target is not passed on; SetNewPosition takes no argument.
                    form.SetNewPosition();
                    break;
                case EnumDirective.EDHide:
                    form?.HideNow();
                    break;
                case EnumDirective.EDUnload:
                    if (form != null)
                    {
                        // The entry is removed before Terminate, so it is gone from the map even
                        // if Terminate throws.
                        m_forms.Remove(key);
                        form.Terminate();
                    }
                    break;
            }
        }
    }
}
