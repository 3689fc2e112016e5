/*
 * Encrypts or decrypts the used part of the Excel selection with a password through a shared
 * dialog. The abstract base builds the password form, showing a confirm box only for encryption.
 * On OK it checks the selection and the input, narrows the selection to the used range, passes
 * that to the subclass's DoCells, shows the returned message and closes. The encrypt subclass
 * replaces each non-empty cell with cipher text stored as text. The decrypt subclass hands every
 * cell to the decryption routine and counts failures, thrown exceptions included.
 */
using System;
using System.Windows.Forms;
using LANLAVAN.Melretro.KLocalhost;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;

namespace SymeLia.ProfessionalTab.Group.Security
{
    /// <summary>
    /// 单元格加密（cell_Encryption）：选区中每个非空单元格的公式/值连同数字格式用密码加密成密文，
    /// 单元格改为文本格式存放密文。
    /// </summary>
    public class FrmEncryption : FrmCellPassword
    {
        public FrmEncryption() : base("单元格加密", true)
        {
        }

        /// <summary>
        /// 加密 range 中的非空单元格，返回加密的个数
        /// </summary>
        public static int EncryptCells(Range range, string password)
        {
            // Counts only cells that were written. For example, A1:A3 with A2 empty returns 2.
            int count = 0;
            foreach (Range cell in range.Cells)
            {
                // Formula holds either the formula or the typed constant, so an empty string marks
                // an empty cell, which is left untouched.
                if (string.IsNullOrEmpty((string)cell.Formula))
                {
                    continue;
                }
                // The number format is read here, before the text format below overwrites it, so
                // that it goes into the cipher along with the cell.
                string cipher = KEncryptionDecrypt.Encrypt(cell, cell.NumberFormatLocal, password);
                // 密文按文本存放，不会被当成公式或数字
                cell.NumberFormatLocal = "@";
                cell.Value2 = cipher;
                count++;
            }
            return count;
        }

        protected override string DoCells(Range range, string password)
        {
            return string.Format("已加密 {0} 个单元格。", EncryptCells(range, password));
        }
    }

    /// <summary>
    /// 单元格解密（cell_Decrypt）：用加密时的密码把选区中的密文还原为原来的公式/值和数字格式。
    /// </summary>
    public class FrmDecrypt : FrmCellPassword
    {
        private static readonly log4net.ILog s_log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public FrmDecrypt() : base("单元格解密", false)
        {
        }

        /// <summary>
        /// 解密 range 中的单元格，返回无法解密（密码不对或不是密文）的个数
        /// </summary>
        public static int DecryptCells(Range range, string password)
        {
            // A false result and a thrown exception each count as one failure. The exception
            // message is logged at Info level and the loop moves on to the next cell.
            int failed = 0;
            foreach (Range cell in range.Cells)
            {
                bool ok;
                try
                {
                    ok = KEncryptionDecrypt.Decrypt(cell, password);
                }
                catch (Exception ex)
                {
                    s_log.Info(ex.Message);
                    ok = false;
                }
                if (!ok)
                {
                    failed++;
                }
            }
            return failed;
        }

        protected override string DoCells(Range range, string password)
        {
            int failed = DecryptCells(range, password);
            // Zero failures gives the completion message; otherwise the count is shown. For
            // example, 3 undecryptable cells gives "3 个单元格无法解密…".
            return failed == 0 ? "解密完成。" : string.Format("{0} 个单元格无法解密（密码错误或不是密文）。", failed);
        }
    }

    /// <summary>
    /// 输入密码后对选区执行加密/解密的对话框
    /// </summary>
    public abstract class FrmCellPassword : LANLAVAN.Dlg.FrmBase
    {
        private readonly TextBox txtPassword = new TextBox { UseSystemPasswordChar = true, Width = 200 };
        private readonly TextBox txtConfirm = new TextBox { UseSystemPasswordChar = true, Width = 200 };
        /// <summary>
        /// True for encryption. It adds the confirm label and box, enlarges the form, and requires
        /// both entries to match.
        /// </summary>
        private readonly bool m_confirm;

        protected FrmCellPassword(string title, bool confirm)
        {
            m_confirm = confirm;
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(10) };
            panel.Controls.Add(new Label { Text = "密码:", AutoSize = true });
            panel.Controls.Add(txtPassword);
            if (confirm)
            {
                panel.Controls.Add(new Label { Text = "确认密码:", AutoSize = true });
                panel.Controls.Add(txtConfirm);
            }
            var btnOK = new Button { Text = "确定" };
            btnOK.Click += btnOK_Click;
            panel.Controls.Add(btnOK);
            AcceptButton = btnOK;
            Controls.Add(panel);
            ClientSize = new System.Drawing.Size(240, confirm ? 170 : 120);
        }

        protected abstract string DoCells(Range range, string password);

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Selection is not a Range when, for example, a shape or chart is selected; the
            // as-cast then yields null.
            Range range = Connect.ExcelApp.Selection as Range;
            if (range == null)
            {
                MessageBoxExt.Show("请先选择单元格区域！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (txtPassword.Text.Length == 0)
            {
                MessageBoxExt.Show("密码不能为空！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Only checked in confirm mode, because the decrypt form never shows txtConfirm.
            if (m_confirm && txtPassword.Text != txtConfirm.Text)
            {
                MessageBoxExt.Show("两次输入的密码不一致！", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // 只处理已用区域内的部分，整行/整列选区不会逐个处理空单元格
            Range used = Connect.ExcelApp.Intersect(range, range.Worksheet.UsedRange);
            // Intersect yields null when the selection lies wholly outside the used range, e.g.
            // Z100 selected on a sheet whose used range is A1:C10.
            string message = used == null ? "选区内没有内容。" : DoCells(used, txtPassword.Text);
            MessageBoxExt.Show(message, MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Closes after any completed run, including the "no content" case. The validation
            // failures above return early and leave the dialog open for correction.
            Close();
        }
    }
}
