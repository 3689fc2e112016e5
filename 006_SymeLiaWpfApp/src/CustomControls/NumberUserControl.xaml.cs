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
        /// Number defaults to 0, so reading it before any click unboxes cleanly in the getter.
        /// </summary>
        public static readonly DependencyProperty NumberProperty = DependencyProperty.Register("Number",
            typeof(int),
            typeof(NumberUserControl),
            new PropertyMetadata(0));

        /// <summary>
        /// Handlers attach on Loaded; any earlier attachment is removed first, so each click counts
        /// once.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            subtract.Click -= Subtract_Click;
            add.Click -= Add_Click;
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
