/*
 * Reads a barcode from the picture selected in Excel and shows the decoded text. Do checks that
 * the selection is a Picture and resets it to its original size. It copies the picture to the
 * clipboard, restores the displayed size, then passes the clipboard bitmap to ZxingBarCode and
 * opens FrmRecognitionQRCode with the result.
 */
using System;
using System.Drawing;
using System.Reflection;
using SymeLia.Common;
using LANLAVAN.Melretro.KLocalhost;
using SymeLia.Common.IKActions;
using SymeLia.ProfessionalTab.Group.ExcelTaskPane;
using SymeLia.ProfessionalTab.Group.ExcelTaskPane.QRCode;
using log4net;
using Clipboard = System.Windows.Forms.Clipboard;

namespace SymeLia.MainTab.KActions
{
    [KActionUI(Ids = "btnPic_BarCode")]
    public class RecognitionBarCodeAction: KActionBase, IKAction
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke( actionContext))
            {
                return false;
            }
            LastClickEvent.SetMethod(new ClickButtonEvent(this.Do), actionContext);
            return this.Do();
        }

        private bool Do()
        {
            try
            {
                object selection = Connect.ExcelApp.Selection;
                // TypeName gives the COM type name of the selection, so cells, charts or other
                // shapes are rejected here.
                if (Microsoft.VisualBasic.Information.TypeName(selection) != "Picture")
                {
                    return DoWarnInfo("请选中图片后重试！");
                }
                // The displayed size is saved so that the rescaling below can be undone after the
                // copy.
                var oriHeight = Connect.ExcelApp.Selection.ShapeRange.Height;
                var oriWidth = Connect.ExcelApp.Selection.ShapeRange.Width;
                // A factor of 1 relative to the original size resets the picture to its native
                // dimensions, so the copied bitmap is not a shrunk or stretched rendering.
                Connect.ExcelApp.Selection.ShapeRange.ScaleHeight(1f, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoScaleFrom.msoScaleFromTopLeft);
                Connect.ExcelApp.Selection.ShapeRange.ScaleWidth(1f, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoScaleFrom.msoScaleFromTopLeft);
                ((dynamic)selection).Copy();
                Connect.ExcelApp.Selection.ShapeRange.Height = oriHeight;
                Connect.ExcelApp.Selection.ShapeRange.Width = oriWidth;
                // A null result means ZxingBarCode recognised no code in the image.
                string str = ZxingBarCode.IdentifyBarCode((Bitmap)Clipboard.GetImage());
                if (str == null)
                {
                    return DoWarnInfo("无法识别图片的内容有误！");
                }
                FrmRecognitionQRCode frmRecognitionQRCode = new FrmRecognitionQRCode();
                frmRecognitionQRCode.SetContent(str);
                frmRecognitionQRCode.ShowDialog();
            }
            catch (Exception e)
            {
                // Any exception, for example a failed cast of the clipboard image, shows a warning
                // and is logged. This path still returns true, while the explicit warnings return
                // false.
                DoWarnInfo("请选中条形码图片后重试！");
                log.Error(e);
            }
            return true;
        }

        /// <summary>
        /// Shows a warning box and returns false, so callers can return its result directly.
        /// </summary>
        private bool DoWarnInfo(string promptInfo)
        {
            MessageBoxExt.Show(promptInfo,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
            return false;
        }

    }
}
