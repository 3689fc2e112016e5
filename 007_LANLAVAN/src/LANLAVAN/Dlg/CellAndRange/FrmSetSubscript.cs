/*
 * Lets the user mark each character of the active cell's text as subscript, superscript or normal,
 * then writes those marks back to the cell. On load the form reads the active cell, copies its
 * text into a read-only rich text box and records each character's state in m_offsets, raising or
 * lowering the box text to match. The three buttons rewrite m_offsets for the box's current
 * selection. OK writes every entry back, so it relies on load having filled m_cell and m_offsets.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;

namespace LANLAVAN.Dlg.CellAndRange
{
    /// <summary>
    /// 设置活动单元格文字中各字符的上标、下标：在文本框中选中字符，点“上标”“下标”或“常规”，确定后写回单元格
    /// （由 FrmAdvancedSubOrSuperScript.Do 打开，撤销由它记录）。
    /// </summary>
    public class FrmSetSubscript : FrmBase
    {
        private RichTextBox rtbText;
        private Button btnSubscript;
        private Button btnSuperscript;
        private Button btnNormal;
        private Button btnOK;
        private Button btnCancel;

        private Range m_cell;

        /// <summary>
        /// 各字符的位置：-1 下标，1 上标，0 常规
        /// </summary>
        private int[] m_offsets = new int[0];

        public FrmSetSubscript()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.rtbText = new RichTextBox { Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(360, 90), ReadOnly = true };
            this.btnSubscript = new Button { Location = new System.Drawing.Point(12, 112), Size = new System.Drawing.Size(75, 23), Text = "下标" };
            this.btnSuperscript = new Button { Location = new System.Drawing.Point(93, 112), Size = new System.Drawing.Size(75, 23), Text = "上标" };
            this.btnNormal = new Button { Location = new System.Drawing.Point(174, 112), Size = new System.Drawing.Size(75, 23), Text = "常规" };
            this.btnOK = new Button { Location = new System.Drawing.Point(216, 150), Size = new System.Drawing.Size(75, 23), Text = "确定" };
            this.btnCancel = new Button { Location = new System.Drawing.Point(297, 150), Size = new System.Drawing.Size(75, 23), Text = "取消" };
            this.SuspendLayout();
            this.btnSubscript.Click += new EventHandler(this.btnSubscript_Click);
            this.btnSuperscript.Click += new EventHandler(this.btnSuperscript_Click);
            this.btnNormal.Click += new EventHandler(this.btnNormal_Click);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 185);
            this.Controls.AddRange(new Control[] { this.rtbText, this.btnSubscript, this.btnSuperscript, this.btnNormal, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Text = "上标与下标";
            this.Load += new EventHandler(this.FrmSetSubscript_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 读入活动单元格的文字和各字符现有的上下标
        /// </summary>
        private void FrmSetSubscript_Load(object sender, EventArgs e)
        {
            m_cell = Connect.ExcelApp.ActiveCell;
            string text = Convert.ToString(m_cell.Value) ?? string.Empty;
            rtbText.Text = text;
            m_offsets = new int[text.Length];
            for (int i = 0; i < text.Length; i++)
            {
                Font font = m_cell.Characters[i + 1, 1].Font;
                // Subscript is tested first, so a character flagged both ways counts as -1;
                // true.Equals yields false for any non-bool font value, which then reads as
                // normal.
                m_offsets[i] = true.Equals(font.Subscript) ? -1 : true.Equals(font.Superscript) ? 1 : 0;
                ShowOffset(i, 1, m_offsets[i]);
            }
            // Clears the selection left by the last ShowOffset call.
            rtbText.Select(0, 0);
        }

        /// <summary>
        /// 文本框中选中的字符设为 offset（-1 下标，1 上标，0 常规）
        /// </summary>
        private void SetSelection(int offset)
        {
            int start = rtbText.SelectionStart;
            // Clamps the selection to the array; with 5 characters, start 3 and selection 4, only
            // indexes 3 and 4 change.
            int length = Math.Min(rtbText.SelectionLength, m_offsets.Length - start);
            for (int i = start; i < start + length; i++)
            {
                m_offsets[i] = offset;
            }
            ShowOffset(start, length, offset);
        }

        private void ShowOffset(int start, int length, int offset)
        {
            rtbText.Select(start, length);
            // Shifts text 4 pixels per step: -1 lowers it by 4, 1 raises it by 4.
            rtbText.SelectionCharOffset = offset * 4;
        }

        private void btnSubscript_Click(object sender, EventArgs e)
        {
            SetSelection(-1);
        }

        private void btnSuperscript_Click(object sender, EventArgs e)
        {
            SetSelection(1);
        }

        private void btnNormal_Click(object sender, EventArgs e)
        {
            SetSelection(0);
        }

        /// <summary>
        /// 把各字符的上下标写回单元格
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < m_offsets.Length; i++)
            {
                // Characters is 1-based, hence i + 1.
                Font font = m_cell.Characters[i + 1, 1].Font;
                font.Subscript = m_offsets[i] < 0;
                font.Superscript = m_offsets[i] > 0;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
