namespace LANLAVAN.Dlg.CellAndRange
{
    using System.Drawing;
    using System.Windows.Forms;

    public partial class FrmTextManager
    {
        /// <summary>处理方式</summary>
        private enum OperationModeFunction { Change_the_case, Add_text, Delete_text, Remove_the_space, Delete_special_characters }
        /// <summary>大小写转换方式</summary>
        private enum ChangeTheCaseOption { All_caps, All_lowercase, Capital_capital_of_the_word_iinitials, Capital_of_sentence_initials, Switch_to_case }
        /// <summary>删除空格方式</summary>
        private enum DeleteSpaceOption { Excess_space, The_leading_space, Tail_space, All_space }
        /// <summary>删除特殊字符方式</summary>
        private enum DeleteSpecialCharactersOption { Non_numberic_character, Non_printing_character, Numberic_character, Letter_character, Non_chinese_characters, Non_numerical_and_non_alphabetic_character, Chinese_characters, Soft_return }

        // 默认值与界面上默认选中的单选按钮一致
        private OperationModeFunction m_operationMode;
        private ChangeTheCaseOption m_changeTheCaseOption;
        private DeleteSpaceOption m_deleteSpaceOption;
        private DeleteSpecialCharactersOption m_deleteSpecialCharactersOption;

        private RadioButton radChangeUpLow, radAddText, radDeleteText, radDeleteBlank, radDeleteSpecChar;
        private Panel panChangeUpperAndLower, panAddText, panDeleteText, panDeleteBlank, panDeleteSpecChar;
        private RadioButton radAllUpper, radAllLower, radFirstLetterUpper, radSentenceFirstUpper, radChangeUpperLow;
        private TextBox txtInputText;
        private ComboBox cbxPosizition, cmbDeletePosition, cmbCharCount;
        private CheckBox chkIgnoreNoText, chkDeleteIngoreNoText;
        private RadioButton radExcessSpace, radLeadingSpace, radTailSpace, radAllSpace;
        private RadioButton radNotNumber, radNoPrinter, radNumberic, radLetter, radNoChina, radNoNermberAndNoLetter, radChina, radDeleteShiftEnter;
        private Button btnSelectDataRegion, btnOK, btnQuit;

        private static RadioButton Rad(string text, int x, int y, System.EventHandler handler, bool check = false)
        {
            var rad = new RadioButton { Text = text, Location = new Point(x, y), AutoSize = true, Checked = check };
            rad.CheckedChanged += handler;
            return rad;
        }

        private static Panel Pan(params Control[] controls)
        {
            var pan = new Panel { Location = new Point(130, 12), Size = new Size(300, 200) };
            pan.Controls.AddRange(controls);
            return pan;
        }

        private void InitializeComponent()
        {
            this.radChangeUpLow = Rad("修改大小写", 12, 16, this.radChangeUpLow_CheckedChanged, true);
            this.radAddText = Rad("添加文本", 12, 44, this.radAddText_CheckedChanged);
            this.radDeleteText = Rad("删除文本", 12, 72, this.radDeleteText_CheckedChanged);
            this.radDeleteBlank = Rad("删除空格", 12, 100, this.radDeleteBlank_CheckedChanged);
            this.radDeleteSpecChar = Rad("删除特殊字符", 12, 128, this.radDeleteSpecChar_CheckedChanged);

            this.radAllUpper = Rad("全部大写", 8, 8, this.radAllUpper_CheckedChanged, true);
            this.radAllLower = Rad("全部小写", 8, 36, this.radAllLower_CheckedChanged);
            this.radFirstLetterUpper = Rad("单词首字母大写", 8, 64, this.radFirstLetterUpper_CheckedChanged);
            this.radSentenceFirstUpper = Rad("句子首字母大写", 8, 92, this.radSentenceFirstUpper_CheckedChanged);
            this.radChangeUpperLow = Rad("切换大小写", 8, 120, this.radChangeUpperLow_CheckedChanged);
            this.panChangeUpperAndLower = Pan(this.radAllUpper, this.radAllLower, this.radFirstLetterUpper, this.radSentenceFirstUpper, this.radChangeUpperLow);

            this.txtInputText = new TextBox { Location = new Point(80, 8), Size = new Size(200, 21) };
            this.cbxPosizition = new ComboBox { Location = new Point(80, 40), Size = new Size(200, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            this.cbxPosizition.DropDown += new System.EventHandler(this.cbxPosizition_DropDown);
            this.chkIgnoreNoText = new CheckBox { Text = "跳过非文本单元格", Location = new Point(8, 72), AutoSize = true, Checked = true };
            this.panAddText = Pan(new Label { Text = "文本", Location = new Point(8, 11), AutoSize = true }, this.txtInputText,
                new Label { Text = "位置", Location = new Point(8, 43), AutoSize = true }, this.cbxPosizition, this.chkIgnoreNoText);

            this.cmbDeletePosition = new ComboBox { Location = new Point(80, 8), Size = new Size(200, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            this.cmbDeletePosition.DropDown += new System.EventHandler(this.cmbDeletePosition_DropDown);
            this.cmbCharCount = new ComboBox { Location = new Point(80, 40), Size = new Size(200, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            this.cmbCharCount.DropDown += new System.EventHandler(this.cmbCharCount_DropDown);
            this.chkDeleteIngoreNoText = new CheckBox { Text = "跳过非文本单元格", Location = new Point(8, 72), AutoSize = true, Checked = true };
            this.panDeleteText = Pan(new Label { Text = "位置", Location = new Point(8, 11), AutoSize = true }, this.cmbDeletePosition,
                new Label { Text = "字符数", Location = new Point(8, 43), AutoSize = true }, this.cmbCharCount, this.chkDeleteIngoreNoText);

            this.radExcessSpace = Rad("清除多余空格", 8, 8, this.radExcessSpace_CheckedChanged, true);
            this.radLeadingSpace = Rad("清除前导空格", 8, 36, this.radLeadingSpace_CheckedChanged);
            this.radTailSpace = Rad("清除后导空格", 8, 64, this.radTailSpace_CheckedChanged);
            this.radAllSpace = Rad("清除所有空格", 8, 92, this.radAllSpace_CheckedChanged);
            this.panDeleteBlank = Pan(this.radExcessSpace, this.radLeadingSpace, this.radTailSpace, this.radAllSpace);

            this.radNotNumber = Rad("删除非数字字符", 8, 8, this.radNotNumber_CheckedChanged, true);
            this.radNoPrinter = Rad("删除不可打印字符", 8, 30, this.radNoPrinter_CheckedChanged);
            this.radNumberic = Rad("删除数字字符", 8, 52, this.radNumberic_CheckedChanged);
            this.radLetter = Rad("删除字母字符", 8, 74, this.radLetter_CheckedChanged);
            this.radNoChina = Rad("删除非中文字符", 8, 96, this.radNoChina_CheckedChanged);
            this.radNoNermberAndNoLetter = Rad("删除非数字和非字母字符", 8, 118, this.radNoNermberAndNoLetter_CheckedChanged);
            this.radChina = Rad("删除中文汉字", 8, 140, this.radChina_CheckedChanged);
            this.radDeleteShiftEnter = Rad("删除强行回车(软回车)", 8, 162, this.radDeleteShiftEnter_CheckedChanged);
            this.panDeleteSpecChar = Pan(this.radNotNumber, this.radNoPrinter, this.radNumberic, this.radLetter, this.radNoChina, this.radNoNermberAndNoLetter, this.radChina, this.radDeleteShiftEnter);

            this.btnSelectDataRegion = new Button { Text = "选择区域", Location = new Point(12, 224), Size = new Size(90, 25) };
            this.btnSelectDataRegion.Click += new System.EventHandler(this.btnSelectDataRegion_Click);
            this.btnOK = new Button { Text = "确定", Location = new Point(270, 224) };
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnQuit = new Button { Text = "关闭", Location = new Point(355, 224) };
            this.btnQuit.Click += new System.EventHandler(this.btnQuit_Click);

            this.Controls.AddRange(new Control[] { this.radChangeUpLow, this.radAddText, this.radDeleteText, this.radDeleteBlank, this.radDeleteSpecChar,
                this.panChangeUpperAndLower, this.panAddText, this.panDeleteText, this.panDeleteBlank, this.panDeleteSpecChar,
                this.btnSelectDataRegion, this.btnOK, this.btnQuit });
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnQuit;
            this.ClientSize = new Size(442, 260);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Text = "文本处理";
            this.Load += new System.EventHandler(this.FrmTextManager_Load);
        }
    }
}
