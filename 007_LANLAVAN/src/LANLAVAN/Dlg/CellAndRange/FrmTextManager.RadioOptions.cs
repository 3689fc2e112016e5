/*
 * Records the text-conversion choices made with radio buttons, doing no text processing itself.
 * Each handler stores one enum value in form state shared across the partial class: case-change
 * choices go to m_changeTheCaseOption, and special-character deletion choices go to
 * m_deleteSpecialCharactersOption. The two fields are set independently, so together they hold one
 * case choice and one deletion choice, each the latest value stored.
 */
using System;
using System.Windows.Forms;

namespace LANLAVAN.Dlg.CellAndRange
{
    public partial class FrmTextManager : FrmBase
    {
        #region 转换成大写
        /// <summary>
        /// The handler ignores sender and the radio's new Checked value, so All_caps is stored
        /// every time this event fires.
        /// </summary>
        private void radAllUpper_CheckedChanged(object sender, EventArgs e)
        {
            m_changeTheCaseOption = ChangeTheCaseOption.All_caps;
        }
        #endregion
        #region 转换成小写
        private void radAllLower_CheckedChanged(object sender, EventArgs e)
        {
            m_changeTheCaseOption = ChangeTheCaseOption.All_lowercase;
        }
        #endregion
        #region 转换成首字母大写
        private void radFirstLetterUpper_CheckedChanged(object sender, EventArgs e)
        {
            m_changeTheCaseOption = ChangeTheCaseOption.Capital_capital_of_the_word_iinitials;
        }
        #endregion

        #region 转换成句子首字大写
        private void radSentenceFirstUpper_CheckedChanged(object sender, EventArgs e)
        {
            m_changeTheCaseOption = ChangeTheCaseOption.Capital_of_sentence_initials;
        }
        #endregion

        #region 切换大小写
        /// <summary>
        /// Like the other case handlers, this only overwrites m_changeTheCaseOption; whatever
        /// deletion option was stored earlier stays unchanged.
        /// </summary>
        private void radChangeUpperLow_CheckedChanged(object sender, EventArgs e)
        {
            // 切换大小写 
            m_changeTheCaseOption = ChangeTheCaseOption.Switch_to_case;
        }
        #endregion

        #region 删除非数字
        /// <summary>
        /// All deletion handlers write to the same field, so only the most recently stored deletion
        /// option survives; picking a new one replaces the old rather than adding to it.
        /// </summary>
        private void radNotNumber_CheckedChanged(object sender, EventArgs e)
        {
            m_deleteSpecialCharactersOption = DeleteSpecialCharactersOption.Non_numberic_character;
        }
        #endregion

        #region 删除不可打印字符
        private void radNoPrinter_CheckedChanged(object sender, EventArgs e)
        {
            m_deleteSpecialCharactersOption = DeleteSpecialCharactersOption.Non_printing_character;
        }
        #endregion

        #region 删除数字字符
        private void radNumberic_CheckedChanged(object sender, EventArgs e)
        {
            m_deleteSpecialCharactersOption = DeleteSpecialCharactersOption.Numberic_character;
        }
        #endregion

        #region 删除字母字符
        private void radLetter_CheckedChanged(object sender, EventArgs e)
        {
            m_deleteSpecialCharactersOption = DeleteSpecialCharactersOption.Letter_character;
        }
        #endregion

        #region 删除非中文字符
        private void radNoChina_CheckedChanged(object sender, EventArgs e)
        {
            m_deleteSpecialCharactersOption = DeleteSpecialCharactersOption.Non_chinese_characters;
        }
        #endregion

        #region 删除非数字和非字母字符
        private void radNoNermberAndNoLetter_CheckedChanged(object sender, EventArgs e)
        {
            m_deleteSpecialCharactersOption = DeleteSpecialCharactersOption.Non_numerical_and_non_alphabetic_character;
        }
        #endregion

        #region 删除中文汉字
        private void radChina_CheckedChanged(object sender, EventArgs e)
        {
            m_deleteSpecialCharactersOption = DeleteSpecialCharactersOption.Chinese_characters;
        }
        #endregion

        #region 删除强行回车(软回车)
        /// <summary>
        /// Assigning Soft_return here also replaces any character-class deletion option chosen
        /// before, since both share m_deleteSpecialCharactersOption.
        /// </summary>
        private void radDeleteShiftEnter_CheckedChanged(object sender, EventArgs e)
        {
            m_deleteSpecialCharactersOption = DeleteSpecialCharactersOption.Soft_return;
        }
        #endregion
    }
}
