/*
 * A user control pairing a text box that holds a folder path with a button that opens a folder
 * browser. Clicking the button runs SelectDir. It seeds the dialog from InitialFileName or the
 * current text and writes the chosen path back, then raises UserControlBtnClicked. Cancelling the
 * dialog changes nothing and raises no event.
 */
using System;
using System.Windows.Forms;

namespace LANLAVAN.CustomControls
{
    /// <summary>
    /// 目录选择框：文本框里是目录路径，右侧按钮打开文件夹选择对话框。
    /// </summary>
    public class KSelectDir : UserControl
    {
        private readonly TextBox m_textBox = new TextBox();
        private readonly Button m_button = new Button();

        public KSelectDir()
        {
            m_button.Dock = DockStyle.Right;
            m_button.AutoSize = true;
            // The fill-docked text box is added before the right-docked button, so the button
            // claims the right edge first and the text box takes the rest.
            m_textBox.Dock = DockStyle.Fill;
            Controls.Add(m_textBox);
            Controls.Add(m_button);
            m_button.Click += (sender, e) => SelectDir();
        }

        /// <summary>
        /// 对话框的说明文字
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 是否可选多个目录（选多个时以 ; 分隔）
        /// </summary>
        public bool AllowMultiSelect { get; set; }

        public string ButtonName
        {
            get { return m_button.Text; }
            set { m_button.Text = value; }
        }

        /// <summary>
        /// 对话框初始目录（null 时用文本框里的目录）
        /// </summary>
        public object InitialFileName { get; set; }

        public TextBox TextBox
        {
            get { return m_textBox; }
        }

        public delegate void BtnClickHandler(object sender, EventArgs e);

        /// <summary>
        /// 在对话框中选定目录之后
        /// </summary>
        public event BtnClickHandler UserControlBtnClicked;

        private void SelectDir()
        {
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.Description = Title;
                // Because of `as string`, an InitialFileName that is not a string counts as null
                // and the text box is used instead. With several paths already joined by ';', the
                // whole joined text is passed as the start path.
                dialog.SelectedPath = InitialFileName as string ?? m_textBox.Text;
                if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
                {
                    return;
                }
                // Example: text "C:\a" with AllowMultiSelect and a pick of "D:\b" gives
                // "C:\a;D:\b". Without AllowMultiSelect, or with an empty box, the text becomes
                // just "D:\b".
                m_textBox.Text = AllowMultiSelect && m_textBox.Text.Length > 0
                    ? m_textBox.Text + ";" + dialog.SelectedPath
                    : dialog.SelectedPath;
            }
            // This runs only after a confirmed pick, and outside the using block, so the dialog is
            // already disposed when handlers run.
            UserControlBtnClicked?.Invoke(this, EventArgs.Empty);
        }
    }
}
