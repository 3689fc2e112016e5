/*
 * Handlers for ribbon buttons in an Excel add-in, each class tied to a control id by its KActionUI
 * attribute. Every Invoke first runs a base check, either Invoke or Invoke4CommercialEdition, and
 * stops with false if that check fails. Otherwise it registers its private Do with LastClickEvent
 * along with the context, then runs Do. Most Do methods open a form, either modally inside a using
 * block or through FrmBase.GetCurrentWindow and Show2ExcelCenter. The print-label and
 * worksheet-bar actions instead add or remove a task pane depending on whether the button is
 * pressed.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using log4net;

using SymeLia.Common;
using LANLAVAN.Melretro.KLocalhost;
using SymeLia.Common.IKActions;

using SymeLia.ProfessionalTab;

namespace SymeLia.MainTab.KActions
{
    [KActionUI(Ids = "btn_long_data_fill", IsCommercialEdition = true)]
    public class FillSequenceAction : KActionBase, IKAction
    {
        public override bool Invoke(ActionContext actionContext)
        {
            // A false result from the base check ends the click here, so Do is neither registered
            // nor run.
            if (!base.Invoke(actionContext))
            {
                return false;
            }
            
            // Registration comes before the call, so Do is recorded even if it then shows a
            // warning or throws.
            LastClickEvent.SetMethod(Do, actionContext);
            return Do();
        }

        private bool Do()
        {
            // ShowDialog blocks until the user closes the form, and the using block then disposes
            // it; Do reports true whatever the user did in the form.
            using (var frmFillSequence = new ProfessionalTab.Functions.KFillSequence.FrmFillSequence())
                frmFillSequence.ShowDialog();
            
            return true;
        }
    }

    [KActionUI(Ids = "btn_bat_Pic_BarCode")]
    public class BatRecognitionBarCodeAction : KActionBase, IKAction
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override bool Invoke(ActionContext actionContext)
        {
            // This action uses the commercial-edition check rather than the plain base.Invoke.
            if (!base.Invoke4CommercialEdition(actionContext))
            {
                return false;
            }
            
            LastClickEvent.SetMethod(Do, actionContext);
            return Do();
        }

        private bool Do()
        {
            try
            {
                // Any exception from getting or showing the decode window is only logged; Do still
                // returns true, so the caller sees success.
                WpfApp.Common.KWindowManager.ShowDialog(WpfApp.Common.KWindowManager.GetInstance(typeof(WpfApp.FrontEnd.BatDecode.WindowDecodeZxing)), true);
            }
            catch (Exception exception)
            {
                log.Error(exception);
            }

            return true;
        }
    }

    [KActionUI(Ids = "btnPic_QRCode")]
    public class RecognitionQRCodeAction : KActionBase, IKAction
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }
            
            LastClickEvent.SetMethod(Do, actionContext);
            return Do();
        }

        private bool Do()
        {
            try
            {
                // Selection is read as a dynamic COM object, and TypeName gives its type name.
                // Only a selection named Picture goes on to decoding; anything else, such as a
                // cell range, ends with a warning and false.
                dynamic selection = Connect.ExcelApp.Selection;
                if (!Microsoft.VisualBasic.Information.TypeName(selection).Equals("Picture"))
                {
                    return DoWarnInfo("请选中图片后重试！");
                }

                // The picture reaches the decoder through the clipboard: Copy puts it there, and
                // Clipboard.GetImage reads it back as an Image, which is cast to Bitmap for
                // IdentifyQRCode. This replaces whatever the clipboard held before.
                selection.Copy();
                var image = Clipboard.GetImage();
                ProfessionalTab.Group.ExcelTaskPane.QRCode.GmamaladzeQRCoder gmamaladzeQRCoder = new ProfessionalTab.Group.ExcelTaskPane.QRCode.GmamaladzeQRCoder();
                var text = gmamaladzeQRCoder.IdentifyQRCode((System.Drawing.Bitmap)image);
                // A null result means no QR code text was recognised in the picture, so the user
                // is warned and Do returns false.
                if (text == null)
                {
                    return DoWarnInfo("请选中有效的二维码的图片后重试！");
                }

                // The decoded text is handed to a modal result form before it is shown.
                ProfessionalTab.Group.ExcelTaskPane.FrmRecognitionQRCode frmRecognitionQRCode = new ProfessionalTab.Group.ExcelTaskPane.FrmRecognitionQRCode();
                frmRecognitionQRCode.SetContent(text);
                frmRecognitionQRCode.ShowDialog();
            }
            catch (Exception exception)
            {
                // Any exception in the steps above (COM access, clipboard, cast or decoding) is
                // logged and turned into a generic warning that returns false.
                log.Error(exception);
                return DoWarnInfo("未知的异常！");
            }

            return true;
        }

        /// <summary>
        /// Shows the prompt in a message box with an OK button and the Hand icon, and always
        /// returns false, so each failure branch can return its result directly.
        /// </summary>
        private bool DoWarnInfo(string promptInfo)
        {
            MessageBoxExt.Show(promptInfo, MessageBoxButtons.OK, MessageBoxIcon.Hand, null);
            return false;
        }
    }

    [KActionUI(Ids = "b_text_format_replace")]
    public class TextFormatReplaceAction : KActionBase, IKAction
    {
        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }

            LastClickEvent.SetMethod(Do, actionContext);
            return Do();
        }

        private bool Do()
        {
            // GetCurrentWindow is given the form type, and the window it returns is shown centred
            // on Excel.
            LANLAVAN.Dlg.FrmBase.GetCurrentWindow(typeof(ProfessionalTab.Functions.FindTextReplaceFormatted.FrmFindTextReplaceFormatted)).Show2ExcelCenter();
            return true;
        }
    }

    [KActionUI(Ids = "b_join_formatted_text", IsCommercialEdition = true)]
    public class JoinFormatTextAction : KActionBase, IKAction
    {
        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke4CommercialEdition(actionContext))
            {
                return false;
            }

            LastClickEvent.SetMethod(Do, actionContext);
            return Do();
        }

        private bool Do()
        {
            // Modal and disposed on close, as in the fill-sequence action.
            using(var frmFormatedText = new ProfessionalTab.Functions.FormattedText.FrmFormatedText())
                frmFormatedText.ShowDialog();

            return true;
        }
    }

    [KActionUI(Ids = "p_convert_encoding", IsCommercialEdition = true)]
    public class TextEncodingConvertAction : KActionBase, IKAction
    {
        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }

            LastClickEvent.SetMethod(Do, actionContext);
            return Do();
        }

        private bool Do()
        {
            // Shown modally; Do returns true once the form closes.
            ProfessionalTab.Functions.TextFileEncodingConvert.FrmTextFileEncodingConvert frm_convert2csv = new ProfessionalTab.Functions.TextFileEncodingConvert.FrmTextFileEncodingConvert();
            frm_convert2csv.ShowDialog();
            return true;
        }
    }

    [KActionUI(Ids = "btn_print_label_option", IsCommercialEdition = false)]
    public class PrintLabelOptionAction : KActionBase, IKAction
    {
        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }

            LastClickEvent.SetMethod(Do, actionContext);
            return Do();
        }

        private bool Do()
        {
            // Opens the print-label settings form centred on Excel.
            LANLAVAN.Dlg.FrmBase.GetCurrentWindow(typeof(ProfessionalTab.Group.PrintLabel.FrmSetPrintLabel)).Show2ExcelCenter();
            return true;
        }
    }

    [KActionUI(Ids = "btn_print_label", IsCommercialEdition = false)]
    public class PrintLabelAction : KActionBase, IKAction
    {
        /// <summary>
        /// These fields are copied from the context on each Invoke, so Do works on the collection
        /// and pressed state of the latest click.
        /// </summary>
        private Common.ExcelTaskPane.KCustomTaskPaneCollection m_customTaskPaneCollection;
        private bool isPress;
        private ActionContext m_ActionContext;

        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }

            LastClickEvent.SetMethod(Do, actionContext);
            // These fields must be set before Do runs, because Do reads them instead of taking
            // parameters.
            m_customTaskPaneCollection = actionContext.CustomTaskPaneCollection;
            isPress = actionContext.IsPress;
            m_ActionContext = actionContext;

            return Do();
        }

        private bool Do()
        {
            // When pressed, Do builds a new PrintLabelControl, adds it as a task pane, subscribes
            // to VisibleChanged, docks it right and shows it. The pane is kept in s_customTaskPane
            // so the released branch can remove that same pane.
            if (isPress)
            {
                var printLabelControl = new ProfessionalTab.Group.PrintLabel.PrintLabelControl();
                s_customTaskPane = m_customTaskPaneCollection.Add(printLabelControl, "标签打印");
                s_customTaskPane.VisibleChanged += DynamicControl_VisibleChanged;
                s_customTaskPane.DockPosition = Microsoft.Office.Core.MsoCTPDockPosition.msoCTPDockPositionRight;
                s_customTaskPane.Visible = true;
            }
            else
            {
                // When released, the stored pane is removed only if one exists, and the field is
                // cleared either way so later VisibleChanged events are ignored.
                if (s_customTaskPane != null)
                {
                    m_customTaskPaneCollection.Remove(s_customTaskPane);
                }

                s_customTaskPane = null;
            }

            return true;
        }

        private void DynamicControl_VisibleChanged(object sender, EventArgs e)
        {
            // Passes the button id and the pane's current visibility to Connect.SetInvalidate, so
            // a visibility change made on the pane itself, not through the button, is passed on
            // under btn_print_label.
            if (s_customTaskPane != null)
                Connect.SetInvalidate("btn_print_label", s_customTaskPane.Visible);
        }
    }

    [KActionUI(Ids = "show_worksheet_bar", IsCommercialEdition = false)]
    public class WorksheetBarAction : KActionBase, IKAction
    {
        /// <summary>
        /// These fields are refreshed from the context on every Invoke, as in PrintLabelAction.
        /// </summary>
        private Common.ExcelTaskPane.KCustomTaskPaneCollection m_customTaskPaneCollection;
        private bool isPress;

        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }

            LastClickEvent.SetMethod(Do, actionContext);
            m_customTaskPaneCollection = actionContext.CustomTaskPaneCollection;
            isPress = actionContext.IsPress;
            return Do();
        }

        private bool Do()
        {
            // This is the same pressed toggle as in PrintLabelAction, but for the navigator pane,
            // with AutoScroll turned off before the pane is shown.
            if (isPress)
            {
                var objectsNavBarControl = new ProfessionalTab.Group.ExcelTaskPane.ObjectsNavBarControl();
                s_worksheetBarTaskPane = m_customTaskPaneCollection.Add(objectsNavBarControl, "导航仪");
                s_worksheetBarTaskPane.VisibleChanged += DynamicControl_VisibleChanged;
                s_worksheetBarTaskPane.AutoScroll = false;
                s_worksheetBarTaskPane.DockPosition = Microsoft.Office.Core.MsoCTPDockPosition.msoCTPDockPositionRight;
                s_worksheetBarTaskPane.Visible = true;
            }
            else
            {
                // When released, the pane stored by the pressed branch is removed and the field is
                // cleared.
                m_customTaskPaneCollection.Remove(s_worksheetBarTaskPane);
                s_worksheetBarTaskPane = null;
            }

            return true;
        }

        private void DynamicControl_VisibleChanged(object sender, EventArgs e)
        {
            // Reports visibility under show_worksheet_bar; the null check skips events that arrive
            // after the field has been cleared.
            if (s_worksheetBarTaskPane != null)
                Connect.SetInvalidate("show_worksheet_bar", s_worksheetBarTaskPane.Visible);
        }
    }

    [KActionUI(Ids = "p_find_replace", IsCommercialEdition = true)]
    public class FindReplaceAction : KActionBase, IKAction
    {
        public override bool Invoke(ActionContext actionContext)
        {
            // This uses the commercial-edition check, matching the attribute's IsCommercialEdition
            // flag.
            if (!base.Invoke4CommercialEdition(actionContext))
            {
                return false;
            }

            LastClickEvent.SetMethod(Do, actionContext);
            return Do();
        }

        private bool Do()
        {
            // Opens the find-and-replace form centred on Excel.
            LANLAVAN.Dlg.FrmBase.GetCurrentWindow(typeof(ProfessionalTab.Group.FindReplace.FrmFindReplace)).Show2ExcelCenter();
            return true;
        }
    }

    [KActionUI(Ids = "p_convert_format")]
    public class ExcelFileFormatAction : KActionBase, IKAction
    {
        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }
            
            LastClickEvent.SetMethod(Do, actionContext);
            return Do();
        }

        private bool Do()
        {
            // The format converter is shown modally and disposed when it closes.
            using (var frmFormatConverter = new ProfessionalTab.Group.Workbook.FrmFormatConverter())
                frmFormatConverter.ShowDialog();
            
            return true;
        }
    }
}
