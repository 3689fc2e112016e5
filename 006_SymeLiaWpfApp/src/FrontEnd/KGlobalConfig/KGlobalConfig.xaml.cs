/*
 * Stores a single global setting, whether Excel is killed with a delay, as the text "True" or
 * "False" through UpdateManager. The check box reflects that stored value when the window loads,
 * and each toggle writes the new value back straight away; the OK button only closes the window.
 */
using SymeLia.Common.Update;
using SymeLia.WpfApp.Common;
using LANLAVAN.Net;
using System.Windows;

namespace SymeLia.WpfApp.FrontEnd.KGlobalConfig
{
	/// <summary>
	/// KGlobalConfig.xaml 的交互逻辑
	/// </summary>
	public partial class KGlobalConfig : Window,IKWindowBase
	{
		public KGlobalConfig()
		{
			this.InitializeComponent();
		}
        /// <summary>
        /// The finalizer detaches the same three handlers that InitAll attaches.
        /// </summary>
        ~KGlobalConfig()
        {
            chk_delayed.Checked -= new RoutedEventHandler(this.Chk_delayed_Checked);
            chk_delayed.Unchecked -= new RoutedEventHandler(this.Chk_delayed_Unchecked);
            btn_Ok.Click -= new RoutedEventHandler(this.Btn_Ok_Click);
        }
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			KWindowBase.SetTitle(this);
			InitAll();
		}

        

        private void Btn_Ok_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Chk_delayed_Unchecked(object sender, RoutedEventArgs e)
        {
            UpdateManager.Writer(KEnvironment.IsDelayedKillExcel,false.ToString());
        }

        private void Chk_delayed_Checked(object sender, RoutedEventArgs e)
        {
            UpdateManager.Writer(KEnvironment.IsDelayedKillExcel, true.ToString());
        }

        public void InitAll()
        {
            // The stored value is compared as text with true.ToString(), which is "True"; any
            // other stored text, including a missing one, leaves the box unchecked.
            if(true.ToString().Equals(UpdateManager.Read(KEnvironment.IsDelayedKillExcel)))
            {
                chk_delayed.IsChecked = true;
            }
            else
            {
                chk_delayed.IsChecked = false;
            }
            // Handlers are attached only after IsChecked is set, so setting the initial value
            // raises no Checked or Unchecked event and does not write the value back.
            chk_delayed.Checked += new RoutedEventHandler(this.Chk_delayed_Checked);
            chk_delayed.Unchecked += new RoutedEventHandler(this.Chk_delayed_Unchecked);
            btn_Ok.Click += new RoutedEventHandler(this.Btn_Ok_Click);
        }

        public void InitSelectDir4ExcelType()
        {
        }

        public void InitSelectRange()
        {
        }

        public void SetToolTip()
        {
        }

        public void InitControlEvents()
        {
        }

        public void InitControlsValue()
        {
        }
    }
}
