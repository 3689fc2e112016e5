/*
 * Collects a single-column source range and a split rule (delimiter or fixed length), builds a
 * Split2MutliLinesModel and hands it to Split2MutliLinesImpl.Invoke, then closes. On load the
 * title is set and InitAll runs range setup, default values and then event wiring. Because the
 * defaults are set before the handlers are attached, those handlers do not fire for the initial
 * checks. The delimiter boxes and the "other" option clear each other through their Checked
 * handlers, and the finalizer detaches the same handlers that InitControlEvents attaches.
 */
using SymeLia.Common;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.Common.SplitMultiLines;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SymeLia.WpfApp.FrontEnd.Cells
{
    /// <summary>
    /// Split2MultiLines.xaml 的交互逻辑
    /// </summary>
    public partial class Split2MultiLines : Window, IKWindowBase
    {
        /// <summary>
        /// Created in InitSelectRange during Loaded; GetModel reads the chosen range from it, so it
        /// must exist before OK is handled.
        /// </summary>
        private SymeLia.Common.WPF.CustomSelectRegion m_targetSelectRegion;
        public Split2MultiLines()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each -= builds a new delegate for the same instance method. Delegates compare equal by
        /// target and method, so this removes the subscription added in InitControlEvents.
        /// </summary>
        ~Split2MultiLines()
        {
            ok.Click -= new RoutedEventHandler(Ok_Click);
            cancel.Click -= new RoutedEventHandler(Cancel_Click);

            rad_delimiter.Unchecked -= new RoutedEventHandler(Rad_delimiter_Unchecked);
            rad_delimiter.Checked -= new RoutedEventHandler(Rad_delimiter_Checked);

            rad_length.Unchecked -= new RoutedEventHandler(Rad_length_Unchecked);
            rad_length.Checked -= new RoutedEventHandler(Rad_length_Checked);

            comma.Unchecked -= new RoutedEventHandler(Comma_Unchecked);
            comma.Checked -= new RoutedEventHandler(Comma_Checked);
            semicolon.Unchecked -= new RoutedEventHandler(Semicolon_Unchecked);
            semicolon.Checked -= new RoutedEventHandler(Semicolon_Checked);
            line_break.Checked -= new RoutedEventHandler(Line_break_Checked);
            line_break.Unchecked -= new RoutedEventHandler(Line_break_Unchecked);
            space.Checked -= new RoutedEventHandler(Space_Checked);
            space.Unchecked -= new RoutedEventHandler(Space_Unchecked);
            rad_other.Unchecked -= new RoutedEventHandler(Rad_other_Unchecked);
            rad_other.Checked -= new RoutedEventHandler(Rad_other_Checked);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            KWindowBase.SetTitle(this);

            InitAll();
        }

        public void InitAll()
        {
            InitSelectRange();
            InitControlsValue();
            InitControlEvents();
        }

        public void InitSelectRange()
        {
            // Binds the target text box, import image and import button of this window into one
            // range picker. The last two arguments are passed as null and false.
            m_targetSelectRegion = new SymeLia.Common.WPF.CustomSelectRegion(
                txtTargetRegion
                , imgImport
                , btnImport
                , this
                , null
                , false);

            // Prefills the picker so the range box is not empty when the dialog opens.
            m_targetSelectRegion.InitCurrentSelection4UsedRange();
        }


        public void InitControlEvents()
        {
            ok.Click += new RoutedEventHandler(Ok_Click);
            cancel.Click += new RoutedEventHandler(Cancel_Click);

            rad_delimiter.Unchecked += new RoutedEventHandler(Rad_delimiter_Unchecked);
            rad_delimiter.Checked += new RoutedEventHandler(Rad_delimiter_Checked);

            rad_length.Unchecked += new RoutedEventHandler(Rad_length_Unchecked);
            rad_length.Checked += new RoutedEventHandler(Rad_length_Checked);

            comma.Unchecked += new RoutedEventHandler(Comma_Unchecked);
            comma.Checked += new RoutedEventHandler(Comma_Checked);
            semicolon.Unchecked += new RoutedEventHandler(Semicolon_Unchecked);
            semicolon.Checked += new RoutedEventHandler(Semicolon_Checked);
            line_break.Checked += new RoutedEventHandler(Line_break_Checked);
            line_break.Unchecked += new RoutedEventHandler(Line_break_Unchecked);
            space.Checked += new RoutedEventHandler(Space_Checked);
            space.Unchecked += new RoutedEventHandler(Space_Unchecked);
            rad_other.Unchecked += new RoutedEventHandler(Rad_other_Unchecked);
            rad_other.Checked += new RoutedEventHandler(Rad_other_Checked);
        }

        /// <summary>
        /// Inside this handler rad_other.IsChecked is true, so all four delimiter boxes are set to
        /// unchecked. For example, the default comma is cleared as soon as "other" is picked. Their
        /// Unchecked handlers are empty, so nothing cascades back.
        /// </summary>
        private void Rad_other_Checked(object sender, RoutedEventArgs e)
        {
            comma.IsChecked = !rad_other.IsChecked.Value;
            semicolon.IsChecked = !rad_other.IsChecked.Value;
            line_break.IsChecked = !rad_other.IsChecked.Value;
            space.IsChecked = !rad_other.IsChecked.Value;

            if(rad_other.IsChecked.Value)
            {
                // The custom delimiter box is usable only while "other" is checked;
                // Rad_other_Unchecked disables it again.
                text_spec_char.IsEnabled = true;
            }
        }

        private void Rad_other_Unchecked(object sender, RoutedEventArgs e)
        {
            text_spec_char.IsEnabled = false;
        }

        private void Space_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Checking a fixed delimiter unchecks "other", which runs Rad_other_Unchecked and disables
        /// the custom text. Nothing here clears the other fixed delimiters, so several can stay
        /// checked at once.
        /// </summary>
        private void Space_Checked(object sender, RoutedEventArgs e)
        {
            rad_other.IsChecked = false;
        }

        private void Line_break_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void Line_break_Checked(object sender, RoutedEventArgs e)
        {
            rad_other.IsChecked = false;
        }

        private void Semicolon_Checked(object sender, RoutedEventArgs e)
        {
            rad_other.IsChecked = false;
        }

        private void Semicolon_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void Comma_Checked(object sender, RoutedEventArgs e)
        {
            rad_other.IsChecked = false;
        }

        private void Comma_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Length mode keeps the delimiter option enabled and enables the length box, so the user
        /// can switch back to delimiter splitting.
        /// </summary>
        private void Rad_length_Checked(object sender, RoutedEventArgs e)
        {
            rad_delimiter.IsEnabled = true;

            txt_length.IsEnabled = true;
        }

        private void Rad_length_Unchecked(object sender, RoutedEventArgs e)
        {
            txt_length.IsEnabled = false;
        }

        /// <summary>
        /// Unchecking rad_length runs Rad_length_Unchecked, which disables the length box while
        /// delimiter mode is active.
        /// </summary>
        private void Rad_delimiter_Checked(object sender, RoutedEventArgs e)
        {
            this.rad_length.IsChecked = false;
        }

        private void Rad_delimiter_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// GetModel has already shown a message whenever it returns null, so the dialog simply
        /// stays open for correction.
        /// </summary>
        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            var model = GetModel();

            if(model == null)
            {
                return;
            }

            Split2MutliLinesImpl.Invoke(model);

            MessageBoxExt.Show("拆分生成");

            this.Close();

        }

        /// <summary>
        /// Returns null after a message when the range is missing, is not a single column, or uses
        /// "other" with empty text. Otherwise it fills the range, type, delimiter and length.
        /// </summary>
        private Split2MutliLinesModel GetModel()
        {
            Split2MutliLinesModel model = new Split2MutliLinesModel();
            model.SourceRange = m_targetSelectRegion.GetSelectRange();

            if(model.SourceRange == null)
            {
                MessageBoxExt.Show("选区不能为空！");
                return null;
            }

            if(model.SourceRange.Columns.Count !=1)
            {
                MessageBoxExt.Show("选区必须为单列！");
                return null;
            }

            string splitString = string.Empty;

            // The checks run in the order comma, semicolon, line break, space, other, and each one
            // overwrites the last. If both comma and space are checked, the delimiter becomes " ".
            // If no box is checked, the delimiter stays empty.
            if (rad_delimiter.IsChecked.Value)
            {
                if (comma.IsChecked.Value) { splitString = ","; }
                if (semicolon.IsChecked.Value) { splitString = ";"; }
                // Line break uses "\n" only, without a preceding carriage return.
                if (line_break.IsChecked.Value) { splitString = "\n"; }
                if (space.IsChecked.Value) { splitString = " "; }
                if (rad_other.IsChecked.Value) 
                {
                    if(string.IsNullOrEmpty(text_spec_char.Text))
                    {
                        MessageBoxExt.Show("选择 按分隔符 其他 不以为 空！");
                        return null;
                    }

                    splitString = text_spec_char.Text; 
                }
            }

            // Any state other than rad_delimiter checked is treated as length mode.
            model.SplitType = rad_delimiter.IsChecked.Value ? SplitType.Delimiter : SplitType.Length;
            model.SplitString = splitString;
            // The length is parsed in both modes. Text that is not a number stops length mode with
            // a message, and the XAML default is "1".
            int length;
            if (!int.TryParse(txt_length.Text, out length) && model.SplitType == SplitType.Length)
            {
                MessageBoxExt.Show("长度必须为数字！");
                return null;
            }
            // In delimiter mode an unparsable length is not rejected. TryParse sets the out value
            // to 0 on failure, so Length becomes 0.
            model.Length = length;

            return model;
        }
        /// <summary>
        /// Defaults are delimiter mode with comma selected, and both the custom-delimiter and
        /// length boxes disabled.
        /// </summary>
        public void InitControlsValue()
        {
            this.rad_delimiter.IsChecked = true;

            this.comma.IsChecked = true;
            this.text_spec_char.IsEnabled = false;

            this.txt_length.IsEnabled = false;
        }

        public void InitSelectDir4ExcelType()
        {
        }

        public void SetToolTip()
        {
        }

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            KWindowBase.NaviagteHowToUse();
            // Marking the event handled stops the hyperlink's own navigation;
            // KWindowBase.NaviagteHowToUse does the navigating instead.
            e.Handled = true;
        }
    }
}
