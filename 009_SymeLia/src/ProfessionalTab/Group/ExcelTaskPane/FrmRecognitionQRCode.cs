/*
 * Result dialog for recognized codes. The caller sets the text through SetContent, and it is shown
 * in a read-only box that fills the form. The bottom button copies the whole text to the
 * clipboard.
 */
using System.Windows.Forms;

namespace SymeLia.ProfessionalTab.Group.ExcelTaskPane
{
    /// <summary>
    /// 显示识别出的二维码/条形码内容（可选中复制）
    /// </summary>
    public class FrmRecognitionQRCode : LANLAVAN.Dlg.FrmBase
    {
        private readonly TextBox txtContent = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };

        public FrmRecognitionQRCode()
        {
            Text = "识别结果";
            ClientSize = new System.Drawing.Size(360, 200);
            var btnCopy = new Button { Text = "复制", Dock = DockStyle.Bottom };
            btnCopy.Click += (sender, e) => Clipboard.SetText(txtContent.Text);
            // The fill box is added before the bottom-docked button so the button keeps its strip.
            Controls.Add(txtContent);
            Controls.Add(btnCopy);
        }

        public void SetContent(string text)
        {
            txtContent.Text = text;
        }
    }
}
