/*
 * Writes Excel selections into a dialog's text boxes. The constructor hooks three events: Enter on
 * every box, Excel's SheetSelectionChange, and the form's FormClosed. Release unhooks all three.
 * Enter records the box that was focused last, and each selection change writes the selected
 * range's address into that box. Callers create instances only through New, which releases the
 * previous manager first so that it stops writing before the new one takes over.
 */
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;

namespace SymeLia.ProfessionalTab.Group.Formula.FormulaHelper
{
    /// <summary>
    /// 参数区域输入：对话框打开期间，在 Excel 里选取区域时，把区域地址写进最后获得焦点的参数框。
    /// 对话框关闭或换了一组参数框（New）时解除挂接。
    /// </summary>
    public class ExcelRefEditManager
    {
        private readonly Form m_form;
        private readonly TextBox[] m_textBoxes;
        private TextBox m_currentTextBox;

        private ExcelRefEditManager(Form form, TextBox[] textBoxes)
        {
            m_form = form;
            m_textBoxes = textBoxes;
            foreach (var textBox in textBoxes)
            {
                textBox.Enter += TextBox_Enter;
            }
            // Until a box gets focus, addresses go to the first box. With an empty array this is
            // null, and selection changes are then ignored.
            m_currentTextBox = textBoxes.Length > 0 ? textBoxes[0] : null;
            ((AppEvents_Event)Connect.ExcelApp).SheetSelectionChange += ExcelApp_SheetSelectionChange;
            m_form.FormClosed += Form_FormClosed;
        }

        /// <summary>
        /// 解除 old 的挂接，为 textBoxes 新建一个
        /// </summary>
        public static ExcelRefEditManager New(ExcelRefEditManager old, Form form, TextBox[] textBoxes)
        {
            if (old != null)
            {
                old.Release();
            }
            return new ExcelRefEditManager(form, textBoxes);
        }

        private void TextBox_Enter(object sender, System.EventArgs e)
        {
            m_currentTextBox = (TextBox)sender;
        }

        private void ExcelApp_SheetSelectionChange(object sh, Range target)
        {
            if (m_currentTextBox != null && !m_currentTextBox.IsDisposed)
            {
                // 其他工作表上的区域带上表名
                bool otherSheet = target.Worksheet.Name != ((dynamic)Connect.ExcelApp.ActiveSheet).Name;
                // External: true gives the workbook-and-sheet form, such as [Book1]Sheet2!$A$1.
                // False gives $A$1. Only sheet names are compared, so a same-named sheet in
                // another workbook gets the short form.
                m_currentTextBox.Text = target.get_Address(External: otherSheet);
            }
        }

        private void Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            Release();
        }

        /// <summary>
        /// Runs on form close or on replacement through New. Without it the Excel handler stays
        /// attached and keeps writing into the boxes of a dialog that is gone.
        /// </summary>
        private void Release()
        {
            ((AppEvents_Event)Connect.ExcelApp).SheetSelectionChange -= ExcelApp_SheetSelectionChange;
            m_form.FormClosed -= Form_FormClosed;
            foreach (var textBox in m_textBoxes)
            {
                textBox.Enter -= TextBox_Enter;
            }
        }
    }
}
