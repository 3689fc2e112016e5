/*
 * Ribbon action for "import_pic_4_filename" that opens the WindowsImportPicture4FileName window as
 * a dialog. Invoke goes through the base commercial-edition check, records Do as the last click
 * handler, and then calls Do.
 */
using SymeLia.Common.IKActions;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.FrontEnd;
using log4net;
using System;
using System.Reflection;

namespace SymeLia.ProfessionalTab.KActions
{
    /// <summary>
    /// 批量导入图片-文件名与单元格的文本一致
    /// </summary>
    [KActionUIAttribute(Ids = "import_pic_4_filename", IsCommercialEdition = true)]
    public class ImportPicture4FileNameAction : KActionBase, IKAction
    {
        /// <summary>
        /// 日志
        /// </summary>
        private static readonly ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override bool Invoke(ActionContext actionContext)
        {
            // A failed edition check returns false before anything is registered or shown.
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
                // 批量导入图片
                var window = KWindowManager.GetInstance(typeof(WindowsImportPicture4FileName));

                // Errors from KWindowManager are logged and swallowed here, so Do still reports
                // true.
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
