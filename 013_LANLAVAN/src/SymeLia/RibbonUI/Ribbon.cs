/*
 * Answers the Office ribbon callbacks for an Excel or WPS host. GetCustomUI first initialises the
 * shared environment, then returns ribbon XML chosen by host and version; Ribbon_Load keeps the
 * resulting IRibbonUI. Button clicks, toggle clicks and text typed into the function search each
 * resolve to an action instance from KActionContainer, which is invoked with an ActionContext;
 * failures are logged, not rethrown. Labels, tips and search items come from RibbonUIObjectHelper,
 * and images from resources chosen by the control Id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

using LANLAVAN.Model;
using LANLAVAN.Net;

using SymeLia.ActionContainer;
using SymeLia.CConnect;
using SymeLia.Common;
using SymeLia.Common.KResources;
using SymeLia.Common.Units;
using SymeLia.Common.IKActions;

using Microsoft.Office.Core;

using log4net;

namespace SymeLia.RibbonUI
{
    /// <summary>
    /// Ribbon的实现类 
    /// 整个EXCEL Ribbon的逻辑要求的功能集中到这个类中 不做分离 
    /// 主要原因是功能量不是很大 没必要分离
    /// </summary>
    public class Ribbon : IRibbonExtensibility
    {
        #region UI Mapper

        #region LANLAVAN.Net.KEnvironment.InitRegister();

        public Ribbon()
        {
            try
            {
                // Errors from InitRegister are logged and swallowed, so building this object (done
                // in ComConnectBase's field initializer) does not fail.
                KEnvironment.InitRegister();
            }
            catch (Exception err)
            {
                log.Error(err);
            }
        }

        IRibbonUI ribbon;

        public IRibbonUI RibbonUI
        {
            get { return ribbon; }
            set { ribbon = value; }
        }
        #endregion

        #region UI相关

        /// <summary>
        /// 初始化CustomUI
        /// </summary>
        /// <param name="ribbonID"></param>
        /// <returns></returns>
        public string GetCustomUI(string ribbonID)
        {
            log.Info("++++ Connect.InitEnv ++++");
            // InitEnv runs before the version and host checks below, which read their answers from
            // Common.Connect.
            Common.Connect.InitEnv(ComConnectBase.Application);
            log.Info("---- Connect.InitEnv ----");
            string streamName;
            bool is2007 = false;
            if (Common.Connect.CurrentExcelVersion == ExcelVersion.Excel2007)
            {
                is2007 = true;
            }
            // WPS gets its own ribbon file. Under Excel, 2007 uses a separate file from later
            // versions; for example, Excel 2007 leads to GetRibbon2007File.
            if (!Common.Connect.IsExcel())
            {
                streamName = Common.I18N.I18Config.GetWpsRibbonFile();
            }
            else
            {
                if (is2007)
                {
                    streamName = Common.I18N.I18Config.GetRibbon2007File();
                }
                else
                {
                    streamName = Common.I18N.I18Config.GetRibbonFile();
                }
            }
            // The chosen file is read whole as UTF-8 and returned as the ribbon XML. A missing
            // file throws, and nothing here catches it.
            using (StreamReader reader = new StreamReader(streamName, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }


        public void Ribbon_Load(IRibbonUI ribbonUI)
        {
            ribbon = ribbonUI;
            // The IRibbonUI is kept both here and in Common.Connect.Ribbon, where code outside
            // this class can reach it.
            Common.Connect.Ribbon = ribbon;
        }

        /// <summary>
        /// 动态菜单
        /// </summary>
        /// <param name="ribbonControl"></param>
        /// <returns></returns>
        public string getDynamicMenu(IRibbonControl ribbonControl)
        {
            string id = GetId(ribbonControl);
            // Only AppShare produces menu content; history_open_documents and every other id get
            // an empty string.
            switch (id)
            {
                case "AppShare":
                    {
                        return EHOnlineResources.InitDynamicMenu();
                    }
                case "history_open_documents":
                    {
                        return string.Empty;
                    }
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 使用默认浏览器打开指定的链接
        /// </summary>
        /// <param name="ribbonControl"></param>
        public void getOpenLink(IRibbonControl ribbonControl)
        {
            // The control's Tag is the target passed to ShellExecute with the "open" verb. That
            // verb hands it to the default handler for its type.
            // As in onButtonAction, a failure (e.g. no shell to open it) is only logged.
            try
            {
                string url = GetTag(ribbonControl);
                NativeMethods.ShellExecute(IntPtr.Zero, "open", url, "", "", NativeMethods.ShowCommands.SW_NORMAL);
            }
            catch (Exception err)
            {
                log.Error(err);
            }
        }

        /// <summary>
        /// 中文标签
        /// </summary>
        /// <param name="ribbonControl"></param>
        /// <returns></returns>
        public string getLabel(IRibbonControl ribbonControl)
        {
            return LANLAVAN.Language.RibbonUIObjectHelper.GetLabel(ribbonControl);
        }

        /// <summary>
        /// 中文按钮
        /// </summary>
        /// <param name="ribbonControl"></param>
        /// <returns></returns>
        public string getText(IRibbonControl ribbonControl)
        {
            // Returns the same text as getLabel for the same control.
            return LANLAVAN.Language.RibbonUIObjectHelper.GetLabel(ribbonControl);
        }

        /// <summary>
        /// 执行相应事件
        /// </summary>
        public void onToggleButtonAction(IRibbonControl control, bool isPress)
        {
            try
            {
                // The control Id is the key into KActionContainer. An Id with no registered type
                // makes GetActionInstance throw, and that error is logged here.
                string functionId = GetId(control);
                IKAction action = KActionContainer.GetActionInstance(functionId);
                // The toggle context carries the pressed state and the control itself, which the
                // button overload below does not.
                ActionContext actionContext = new ActionContext(functionId, isPress, KCommFunc.gxlApp, ComConnectBase.CustomTaskPaneCollection, control, IsCheckEnv(control));
                action.Invoke(actionContext);
            }
            catch (Exception err)
            {
                log.Error(err);
            }
        }

        /// <summary>
        /// 执行相应事件
        /// </summary>
        public void onButtonAction(IRibbonControl control)
        {
            try
            {
                string functionId = GetId(control);
                IKAction action = KActionContainer.GetActionInstance(functionId);
                ActionContext actionContext = new ActionContext(functionId, KCommFunc.gxlApp, ComConnectBase.CustomTaskPaneCollection, IsCheckEnv(control));
                action.Invoke(actionContext);
            }
            catch (Exception err)
            {
                log.Error(err);
            }
        }

        /// <summary>
        /// 是否检查环境
        /// </summary>
        private bool IsCheckEnv(IRibbonControl control)
        {
            // Only the presence of a key counts; the bool values are never read. Every Id other
            // than the three listed gets true.
            bool isCheckEnv = !s_noCheckFunctionIdDict.ContainsKey(GetId(control));

            return isCheckEnv;
        }

        /// <summary>
        /// 界面上没有检查环境的id集合
        /// </summary>
        private static Dictionary<string, bool> s_noCheckFunctionIdDict = new Dictionary<string, bool>()
        {
            { "btnFeedbackAndSuggestion", true },
            { "btnOnlineHelp", true },
            { "btnAbout", true },
        };

        /// <summary>
        /// 中文提示信息
        /// </summary>
        public string getSupertip(IRibbonControl ribbonControl)
        {
            return LANLAVAN.Language.RibbonUIObjectHelper.GetSupertip(ribbonControl);
        }

        internal bool getVisible(IRibbonControl ribbonControl)
        {
            bool result = false;

            return result;
        }

        /// <summary>
        /// 中文提示信息
        /// </summary>
        public string getScreentip(IRibbonControl ribbonControl)
        {
            return LANLAVAN.Language.RibbonUIObjectHelper.GetScreentip(ribbonControl);
        }

        /// <summary>
        /// 获取按钮状态是否选中
        /// </summary>
        public bool getPressed(IRibbonControl ribbonControl)
        {
            // The Spotlight and Remember toggles read their own static state; any other control's
            // pressed state comes from Common.Connect.GetInvalidate by Id.
            if (GetId(ribbonControl) == "spbSpotlight_btn")
            {
                return SpotLightInfo.IsOpen;
            }
            if (GetId(ribbonControl) == "btnRemember")
            {
                return RememberLogic.IsOpen;
            }

            return Common.Connect.GetInvalidate(ribbonControl.Id);
        }

        /// <summary>
        /// 得到一个复选框状态发生变化时调用的函数
        /// </summary>
        public void onCheckBoxAction(IRibbonControl ribbonControl, bool pressed)
        {
            // Only checking a box changes the tool language. Unchecking, or any Id other than the
            // three below, does nothing.
            if (pressed)
            {
                string sID = GetId(ribbonControl);
                if (sID.Equals("chkAutoMatch"))
                {
                    LANLAVAN.Language.LanguageBaseHelperInfo.SetToolLanguage("auto");
                }
                else if (sID.Equals("chkCNLanguage"))//中文
                {
                    LANLAVAN.Language.LanguageBaseHelperInfo.SetToolLanguage("2052");
                }
                else if (sID.Equals("chkENLanguage"))
                {
                    LANLAVAN.Language.LanguageBaseHelperInfo.SetToolLanguage("1033");
                }
            }
            return;
        }

        /// <summary>
        /// 图片回调
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public stdole.IPictureDisp getImage(IRibbonControl control)
        {
            // The activation and update buttons switch to their exclamation variants while their
            // tip flags are on. Unmatched Ids fall through to Ribbon4Icon, which maps the Id to an
            // image.
            if (GetId(control) == "mnuHelp")
            {
                return PictureConversion.PictureConverter.ImageToPictureDisp(Resources.GetResource(ResourcePathNameDict.专业版_帮助主按钮));
            }
            if (GetId(control) == "btnActivation" || GetId(control) == "btnActivationOffline")
            {
                if (KEnvironment.Activation.ShowActivationTipsIcon)
                {
                    return PictureConversion.PictureConverter.ImageToPictureDisp(Resources.GetResource(ResourcePathNameDict.专业版_激活惊叹));
                }
                else
                {
                    return PictureConversion.PictureConverter.ImageToPictureDisp(Resources.GetResource(ResourcePathNameDict.专业版_激活));
                }
            }
            if (GetId(control) == "btnCheckUpdate")
            {
                if (KEnvironment.UpdateShowUpdateTipsIcon())
                {
                    return PictureConversion.PictureConverter.ImageToPictureDisp(Resources.GetResource(ResourcePathNameDict.专业版_检查更新惊叹));
                }
                else
                {
                    return PictureConversion.PictureConverter.ImageToPictureDisp(Resources.GetResource(ResourcePathNameDict.专业版_检查更新));
                }
            }
            if (GetId(control) == "AppShare")
            {
                return PictureConversion.PictureConverter.ImageToPictureDisp(Resources.GetResource(ResourcePathNameDict.专业版_Share_App_图片));
            }
            return PictureConversion.PictureConverter.ImageToPictureDisp(Ribbon4Icon.GetShowIcon(GetId(control)));
        }
        /// <summary>
        /// 中文提示信息
        /// </summary>
        /// <param name="Control"></param>
        /// <returns></returns>
        public int getItemCount(IRibbonControl Control)
        {
            // The count and the labels both enumerate GetFunctionsDict, so item N in the list is
            // the N-th entry in that enumeration order.
            return LANLAVAN.Language.RibbonUIObjectHelper.GetFunctionsDict().Count;
        }

        /// <summary>
        /// 中文提示信息
        /// </summary>
        /// <param name="Control"></param>
        /// <param name="Index"></param>
        /// <returns></returns>
        public string getItemLabel(IRibbonControl Control, int Index)
        {
            // Linear walk: an Index of 2 returns the third entry's functionName, and an index past
            // the end returns an empty string.
            int i = 0;
            foreach (var item in LANLAVAN.Language.RibbonUIObjectHelper.GetFunctionsDict())
            {
                if (i++ == Index)
                {
                    return item.Value.functionName;
                }
            }
            return "";
        }

        /// <summary>
        /// 中文提示信息
        /// </summary>
        /// <param name="Control"></param>
        /// <param name="Index"></param>
        /// <returns></returns>
        public string getItemScreentip(IRibbonControl Control, int Index)
        {
            // Every item gets the same fixed prompt text, whatever its index.
            return "请输入“功能”关键字，然后按回车";
        }

        /// <summary>
        /// 中文提示信息
        /// </summary>
        /// <param name="control"></param>
        /// <param name="content"></param>
        public void onChange(IRibbonControl control, string content)
        {
            // Null or empty input is ignored.
            if (string.IsNullOrEmpty(content))
            {
                return;
            }
            // There are two passes. The first looks for an item whose Value equals the content;
            // the second takes the first item whose functionName contains it (case-sensitive). At
            // most one action runs, and its failure is logged.
            foreach (var item in LANLAVAN.Language.RibbonUIObjectHelper.GetFunctionsDict())
            {
                if (item.Value.Equals(content))
                {
                    try
                    {
                        KActionContainer.GetActionInstance(item.Key).Invoke(new ActionContext(item.Key, false, true));
                    }
                    catch (Exception err)
                    {
                        log.Error(err);
                    }
                    return;
                }
            }
            //如果匹配正确的功能模块没有找到，则匹配文本内容
            foreach (var item in LANLAVAN.Language.RibbonUIObjectHelper.GetFunctionsDict())
            {
                if (item.Value.functionName.Contains(content))
                {
                    try
                    {
                        KActionContainer.GetActionInstance(item.Key).Invoke(new ActionContext(item.Key, false, true));
                    }
                    catch (Exception err)
                    {
                        log.Error(err);
                    }
                    return;
                }
            }
        }

        #endregion
        #endregion

        #region 私有方法

        /// <summary>
        /// Every Id-based callback in this class reads the control's Id through this helper.
        /// </summary>
        private string GetId(IRibbonControl ribbon)
        {
            return ribbon.Id;
        }

        /// <summary>
        /// 获取按钮的tag属性
        /// </summary>
        /// <param name="ribbon"></param>
        /// <returns></returns>
        private string GetTag(IRibbonControl ribbon)
        {
            // The Tag holds the target that getOpenLink hands to the shell.
            return ribbon.Tag;
        }

        #endregion

        #region 成员变量

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
    }
}
