using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace SymeLia.WpfApp.CustomControls
{
    public class RangeAddress : TextBox
    {
        /// <summary>
        /// Swallows every keystroke first and only lets it through when the whole resulting text is
        /// made of uppercase letters, digits, "$", ":" and ",", as in "$A$1:B2,C3". Lowercase is
        /// refused.
        /// </summary>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            e.Handled = true;

            base.OnPreviewTextInput(e);

            if ((this.Text + e.Text).All(c => char.IsUpper(c) || char.IsDigit(c) || "$:,".IndexOf(c) >= 0))
            {
                e.Handled = false;
            }
        }
    }
}
