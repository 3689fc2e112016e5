/*
 * Ribbon action for "id_merge_workbook_4_position" that opens the
 * MergeWorksheet_Postion_CurrentWorkbook window as a dialog. Invoke goes through the base
 * commercial-edition check, records Do as the last click handler, and then calls Do.
 */
using SymeLia.Common;
using SymeLia.Common.IKActions;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.FrontEnd.MergeWorksheet;
using log4net;
using System;
using System.Reflection;

namespace SymeLia.ProfessionalTab.KActions
{
    /// <summary>
    /// 根据固定位置合并工作簿
    /// </summary>
    [KActionUIAttribute(Ids = "id_merge_workbook_4_position", IsCommercialEdition = true)]
    public class MergeSheet4PostionWorkbookAction : KActionBase, IKAction
    {
        /// <summary>
        /// 日志
        /// </summary>
        private static readonly ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override bool Invoke(ActionContext actionContext)
        {
            // A failed edition check returns false before anything is registered or opened.
            if (!base.Invoke4CommercialEdition(actionContext))
            {
                return false;
            }

            // Do is stored together with this context before it runs.
            LastClickEvent.SetMethod(new ClickButtonEvent(Do), actionContext);

            return Do();
        }

        private Boolean Do()
        {
            try
            {
                // The window comes from KWindowManager by type. Any exception from here on is
                // logged and swallowed, and Do still reports true.
                var window = KWindowManager.GetInstance(typeof(MergeWorksheet_Postion_CurrentWorkbook));

                // 输入 待合并的Sheet名称
                KWindowManager.ShowDialog(window, true);
            }
            catch (Exception e)
            {
                log.Error(e);
            }

            return true;
        }
    }
}
