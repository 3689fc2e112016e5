using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace SymeLia.WpfApp.CustomControls
{
    /// <summary>
    ///     NumberUserControl.xaml 的交互逻辑
    /// </summary>
    public partial class NumberUserControl
    {
        public int Number
        {
            get { return (int)GetValue(NumberProperty); }
            set { SetValue(NumberProperty, value); }
        }

        public NumberUserControl()
        {
            InitializeComponent();
        }
        ~NumberUserControl()
        {
            subtract.Click -= Subtract_Click;
            add.Click -= Add_Click;
        }
        /// <summary>
        /// A null default cannot be unboxed to int, so reading Number before any click can fail at
        /// the cast in the getter.
        /// </summary>
        public static readonly DependencyProperty NumberProperty = DependencyProperty.Register("Number",
            typeof(int),
            typeof(NumberUserControl),
            new PropertyMetadata(null));

        /// <summary>
        /// Handlers attach on Loaded, so a control loaded twice increments or decrements twice per
        /// click.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            subtract.Click += Subtract_Click;
            add.Click += Add_Click;
        }

        private void Add_Click(object sender, RoutedEventArgs e)
        {
            int number;
            // The text box is the source of truth; non-numeric text leaves both the text and
            // Number unchanged.
            if (int.TryParse(txt_value.Text, out number))
            {
                // ++ wraps silently at int.MaxValue to int.MinValue in unchecked code, and --
                // below does the reverse.
                txt_value.Text = (++number).ToString();
                Number = number;
            }
        }

        private void Subtract_Click(object sender, RoutedEventArgs e)
        {
            int number;
            if (int.TryParse(txt_value.Text, out number))
            {
                txt_value.Text = (--number).ToString();
                Number = number;
            }
        }




    }
}
