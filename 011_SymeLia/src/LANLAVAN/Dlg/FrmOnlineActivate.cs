/*
 * A fixed-size modal form that collects an activation code. It has a label, a text box and two
 * buttons whose DialogResult values close the form. Enter and Escape map to the two buttons
 * through AcceptButton and CancelButton, and callers read ActiveCode after ShowDialog returns OK.
 */
using System.Windows.Forms;

namespace LANLAVAN.Dlg
{
    /// <summary>
    /// 在线激活窗口：输入激活码，确定后由 ActivationBase 提交到激活服务器。
    /// </summary>
    public class FrmOnlineActivate : Form
    {
        private readonly TextBox txtActiveCode = new TextBox();

        public FrmOnlineActivate()
        {
            Label lblActiveCode = new Label { Text = "激活码：", AutoSize = true, Left = 12, Top = 18 };
            txtActiveCode.SetBounds(80, 14, 260, 23);
            Button btnOk = new Button { Text = "激活", DialogResult = DialogResult.OK, Left = 184, Top = 50 };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Left = 265, Top = 50 };

            Text = "在线激活";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(356, 86);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lblActiveCode, txtActiveCode, btnOk, btnCancel });
        }

        /// <summary>
        /// 输入的激活码（去掉首尾空白）
        /// </summary>
        public string ActiveCode
        {
            // Because of trimming, a code made only of spaces becomes empty, which ActivationBase
            // treats as having no code and does not send.
            get { return txtActiveCode.Text.Trim(); }
        }
    }
}
