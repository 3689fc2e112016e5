using System.Windows.Forms;
using LANLAVAN.Dlg.CellAndRange;
using Xunit;
using static SymeLia.Tests.AddInHost;

namespace SymeLia.Tests
{
    /// <summary>
    /// The text toolbox (btnTextHandle → FrmTextManager), worked through its OK handler on the Excel stand-in.
    /// </summary>
    public class TextManagerTests
    {
        [Fact]
        public void TextManager_ChangesCase_AddsAndDeletesText_TrimsSpaces_DeletesDigits_AndUndoes()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                app.Range["A1"].Value2 = "hello world";
                app.Range["A2"].Value2 = "a1 b2";
                app.Range["A1:A2"].Select();
                using (var form = new FrmTextManager())
                {
                    Call(form, "btnOK_Click"); // 默认：全部大写
                    Assert.Equal("HELLO WORLD", (string)app.Range["A1"].Value2);

                    Field<RadioButton>(form, "radAddText").Checked = true;
                    Field<TextBox>(form, "txtInputText").Text = "X";
                    // The position list's DropDown handler runs before SelectedIndex is set, as
                    // opening the list would. Index 3 inserts after the second character, so HELLO
                    // becomes HEXLLO.
                    Call(form, "cbxPosizition_DropDown");
                    Field<ComboBox>(form, "cbxPosizition").SelectedIndex = 3; // 第 2 个字符之后
                    Call(form, "btnOK_Click");
                    Assert.Equal("HEXLLO WORLD", (string)app.Range["A1"].Value2);

                    Field<RadioButton>(form, "radDeleteText").Checked = true;
                    Call(form, "cmbDeletePosition_DropDown");
                    Field<ComboBox>(form, "cmbDeletePosition").SelectedIndex = 1; // 从末尾
                    Call(form, "cmbCharCount_DropDown");
                    Field<ComboBox>(form, "cmbCharCount").SelectedIndex = 1; // 2 个
                    // Two characters are cut from the end, so HEXLLO WORLD becomes HEXLLO WOR.
                    Call(form, "btnOK_Click");
                    Assert.Equal("HEXLLO WOR", (string)app.Range["A1"].Value2);

                    app.Range["A1"].Value2 = "HEXLLO \u3000  WOR";
                    Field<RadioButton>(form, "radDeleteBlank").Checked = true;
                    Field<RadioButton>(form, "radExcessSpace").Checked = true; // through Range.Value[XlRangeValueDataType]
                    Call(form, "btnOK_Click");
                    Assert.Equal("HEXLLO WOR", (string)app.Range["A1"].Value2);

                    Field<RadioButton>(form, "radAllSpace").Checked = true;
                    Call(form, "btnOK_Click");
                    // All spaces are removed, so HEXLLO WOR becomes HEXLLOWOR.
                    Assert.Equal("HEXLLOWOR", (string)app.Range["A1"].Value2);

                    Field<RadioButton>(form, "radDeleteSpecChar").Checked = true;
                    Field<RadioButton>(form, "radNumberic").Checked = true;
                    Call(form, "btnOK_Click");
                    // A1 has no digits and is unchanged, while A2 loses its 1.
                    Assert.Equal("HEXLLOWOR", (string)app.Range["A1"].Value2);
                    Assert.Equal("AX", (string)app.Range["A2"].Value2); // a1 b2 → A1 B2 → A1X B2 → "A1X " → A1X → AX
                }
                // Undo is called after the form is disposed and brings A2 back to A1X, its value
                // before the digits were removed.
                addin.Undo("RangeInfo");
                Assert.Equal("A1X", (string)app.Range["A2"].Value2);
            });
        }

        [Fact]
        public void TextManager_SkipsBlankCells_KeepsFormulas()
        {
            var app = NewBook();
            WithAddIn(app, addin =>
            {
                app.Range["A1"].Value2 = "ab1";
                app.Range["A3"].Formula = "=A1";
                app.Range["A1:A3"].Select();
                using (var form = new FrmTextManager())
                {
                    Call(form, "btnOK_Click"); // 默认：全部大写
                    Assert.Equal("AB1", (string)app.Range["A1"].Value2);
                    // A3 holds =A1 and keeps its formula after uppercasing, rather than taking the
                    // computed text.
                    Assert.Equal("=A1", (string)app.Range["A3"].Formula);

                    Field<RadioButton>(form, "radDeleteSpecChar").Checked = true;
                    Field<RadioButton>(form, "radNumberic").Checked = true;
                    Call(form, "btnOK_Click");
                    Assert.Equal("AB", (string)app.Range["A1"].Value2);
                    // A2 was empty and stays null, so blank cells get no text written into them.
                    Assert.Null(app.Range["A2"].Value2);
                    Assert.Equal("=A1", (string)app.Range["A3"].Formula);

                    app.Range["A1"].Value2 = "ab. cd";
                    app.Range["A4"].Formula = "=1+1";
                    app.Range["A1:A4"].Select();
                    Field<RadioButton>(form, "radChangeUpLow").Checked = true;
                    Field<RadioButton>(form, "radSentenceFirstUpper").Checked = true;
                    Call(form, "btnOK_Click");
                    // The first letter after the full stop is capitalised as well, so ab. cd
                    // becomes Ab. Cd.
                    Assert.Equal("Ab. Cd", (string)app.Range["A1"].Value2);
                    Assert.Equal("=A1", (string)app.Range["A3"].Formula);
                    Assert.Equal("=1+1", (string)app.Range["A4"].Formula);

                    // 跳过非文本单元格 (checked): the number formula is left as it is
                    Field<RadioButton>(form, "radAddText").Checked = true;
                    Field<TextBox>(form, "txtInputText").Text = "X";
                    Call(form, "cbxPosizition_DropDown");
                    Field<ComboBox>(form, "cbxPosizition").SelectedIndex = 1; // 末尾
                    Call(form, "btnOK_Click");
                    Assert.Equal("Ab. CdX", (string)app.Range["A1"].Value2);
                    Assert.Equal("=1+1", (string)app.Range["A4"].Formula);

                    // an empty one-cell area first: the next area is still trimmed
                    app.Range["B1"].Value2 = "  x";
                    app.Range["B2"].Value2 = "  y";
                    // A2 is empty and forms its own area, listed before B1:B2.
                    app.Range["A2,B1:B2"].Select();
                    Field<RadioButton>(form, "radDeleteBlank").Checked = true;
                    Field<RadioButton>(form, "radLeadingSpace").Checked = true;
                    Call(form, "btnOK_Click");
                    // Leading spaces are removed from B1 even though the empty first area had
                    // nothing to trim.
                    Assert.Equal("x", (string)app.Range["B1"].Value2);
                }
            });
        }
    }
}
