/*
 * Ribbon action for "id_flush_merge_result" that reruns a saved merge on the active workbook.
 * Invoke runs the base check, records Do as the last click handler, and then calls Do.
 */
using SymeLia.Common;
using SymeLia.Common.IKActions;
using SymeLia.WpfApp.Common.MergeWorksheet;
using log4net;
using System;
using System.Reflection;

namespace SymeLia.ProfessionalTab.KActions
{
    /// <summary>
    /// 刷新合并的结果
    /// </summary>
    [KActionUIAttribute(Ids = "id_flush_merge_result")]
    class FlushMergeSheetAction : KActionBase, IKAction
    {
        /// <summary>
        /// 日志
        /// </summary>
        private static readonly ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }

            LastClickEvent.SetMethod(new ClickButtonEvent(Do), actionContext);

            return Do();
        }

        private Boolean Do()
        {
            try
            {
                // With no active workbook there is nothing to refresh, so Do returns true without
                // doing anything.
                if (Connect.ActiveWorkBook == null)
                {
                    return true;
                }

                // A new MergeWorkbookImpl is created for each click, and the configuration it runs
                // comes from the active workbook itself.
                new MergeWorkbookImpl().LoadConfigDataAndRun(Connect.ActiveWorkBook);
            }
            catch (Exception e)
            {
                // Merge errors are only logged, and Do still returns true.
                log.Error(e);
            }

            return true;
        }
    }
}
