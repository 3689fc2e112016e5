/*
 * A dialog that builds its Markdown text once, in the constructor. It intersects the first area of
 * the current selection with the sheet's used range and formats that block with ToMarkdown into a
 * read-only monospace box. ToMarkdown walks the block row by row, writing each cell's displayed
 * text as a pipe-delimited row, and adds the separator line after the first row. Any failure while
 * reading is logged and leaves the box empty.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using log4net;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.KExtensions;

namespace SymeLia.ProfessionalTab.Functions.MarkDown
{
    /// <summary>
    /// 创建Markdown表格：把选区（与已用区域的交集）转成 Markdown 表格文本，第一行作表头，可复制
    /// </summary>
    public class FrmMarkdown : Form
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly TextBox txtMarkdown = new TextBox();

        public FrmMarkdown()
        {
            Text = "创建Markdown表格";
            ClientSize = new Size(520, 360);
            StartPosition = FormStartPosition.CenterScreen;

            txtMarkdown.Multiline = true;
            txtMarkdown.ReadOnly = true;
            txtMarkdown.ScrollBars = ScrollBars.Both;
            txtMarkdown.WordWrap = false;
            txtMarkdown.Font = new System.Drawing.Font(FontFamily.GenericMonospace, 9F);
            txtMarkdown.Dock = DockStyle.Fill;

            var btnCopy = new Button() { Text = "复制", Width = 80 };
            btnCopy.Click += (sender, e) =>
            {
                // Clipboard.SetText throws on an empty string, so copying is skipped when no table
                // was produced.
                if (txtMarkdown.Text.Length > 0)
                {
                    Clipboard.SetText(txtMarkdown.Text);
                }
            };
            var btnClose = new Button() { Text = "关闭", Width = 80, DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel() { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(btnClose);
            buttons.Controls.Add(btnCopy);
            // Esc and the Close button both end the dialog through DialogResult.Cancel.
            CancelButton = btnClose;

            // The fill box is added before the bottom-docked panel, so docking gives the panel its
            // strip first and the box takes the rest.
            Controls.Add(txtMarkdown);
            Controls.Add(buttons);

            try
            {
                Range selection = Connect.ExcelApp.GetSelectionRange();
                if (selection != null)
                {
                    // 整行、整列选区只取有数据的部分
                    Range range = Connect.ExcelApp.Intersect(selection.Areas[1], selection.Worksheet.UsedRange);
                    // Only the first area is used; Intersect returns null when the selection
                    // misses the used range, which leaves the box empty.
                    txtMarkdown.Text = range == null ? string.Empty : ToMarkdown(range);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 区域 → Markdown 表格（按单元格显示的文本；“|”转义，单元格内换行写作 &lt;br&gt;）
        /// </summary>
        public static string ToMarkdown(Range range)
        {
            int rows = range.Rows.Count;
            int cols = range.Columns.Count;
            var sb = new StringBuilder();
            for (int r = 1; r <= rows; r++)
            {
                sb.Append('|');
                for (int c = 1; c <= cols; c++)
                {
                    // Text is what the cell displays, so number formats are kept; e.g. 0.5
                    // formatted as a percentage is written as 50%.
                    string text = Convert.ToString(((Range)range.Cells[r, c]).Text);
                    // CRLF is replaced before LF so a Windows line break becomes one <br>, not a
                    // stray CR plus <br>; "a|b" becomes "a\|b".
                    text = text.Replace("|", "\\|").Replace("\r\n", "<br>").Replace("\n", "<br>");
                    sb.Append(' ').Append(text).Append(" |");
                }
                // The multi-line TextBox needs CRLF to show separate lines.
                sb.Append("\r\n");
                // Only after the first row does the separator line appear, making that row the
                // header; a two-column range gives "| --- | --- |".
                if (r == 1)
                {
                    sb.Append('|');
                    for (int c = 1; c <= cols; c++)
                    {
                        sb.Append(" --- |");
                    }
                    sb.Append("\r\n");
                }
            }
            return sb.ToString();
        }
    }
}
