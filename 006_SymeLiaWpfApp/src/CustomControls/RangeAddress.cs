using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace SymeLia.WpfApp.CustomControls
{
    public class RangeAddress : TextBox
    {
        /// <summary>
        /// Swallows every keystroke first and only lets it through when the whole resulting text is
        /// uppercase letters. Digits and lowercase are refused, so "A1" cannot be typed.
        /// </summary>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            e.Handled = true;

            base.OnPreviewTextInput(e);

            if ((this.Text + e.Text).All(char.IsUpper))
            {
                e.Handled = false;
            }
        }
    }
}
