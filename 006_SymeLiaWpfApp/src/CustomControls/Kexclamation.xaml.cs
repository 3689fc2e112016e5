/*
 * Code-behind for a control whose only logic is loading its XAML-defined content in the
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SymeLia.WpfApp.CustomControls
{
    /// <summary>
    ///     Kexclamation.xaml 的交互逻辑
    /// </summary>
    public partial class Kexclamation
    {
        public Kexclamation()
        {
            InitializeComponent();
        }
    }
}
