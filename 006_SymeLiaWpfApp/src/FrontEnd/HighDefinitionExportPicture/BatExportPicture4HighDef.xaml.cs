/*
 * Exports charts, or charts and shapes, from the active worksheet or the workbook as image files
 * in a chosen folder. The output resolution, file type (TIFF, PNG or EMF) and color space are all
 * chosen in the dialog. The DPI text box is bound two-way to a slider and checked by
 * SliderRangeRule, and its TextChanged handler strips non-digits. OK validates the folder and a
 * resolution of 300 to 1200 and builds a HighDefinitionExportPictureInfo. It passes that model,
 * with two progress callbacks, to HighDefinitionExportPictureImpl.Invoke, shows the exported count
 * and then calls Quit. The file-type handlers enable only the color spaces each format offers.
 */
using SymeLia.Common;
using SymeLia.WpfApp.Common;
using SymeLia.WpfApp.Common.HighDefinitionExportPicture;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

using Forms = System.Windows.Forms;

using SymeLia.Common.WPF;
using System.Globalization;
using System.Windows.Data;

namespace SymeLia.WpfApp.FrontEnd.HighDefinitionExportPicture
{
    /// <summary>
    /// BatExportPicture4HighDef.xaml 的交互逻辑
    /// </summary>
    public partial class BatExportPicture4HighDef : Window, IKWindowBase
    {
        /// <summary>
        /// Progress counter that SetProgressBarMaxValue resets and UpdateProgressBar advances.
        /// </summary>
        private int m_currentVal;

        public BatExportPicture4HighDef()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Detaches the handlers attached by InitControlEvents; new delegates for the same method
        /// compare equal, so -= matches them.
        /// </summary>
        ~BatExportPicture4HighDef()
        {
            btnDir.Click -= new RoutedEventHandler(BtnDir_Click);
            btn_OK.Click -= new RoutedEventHandler(Btn_OK_Click);
            btn_Cancel.Click -= new RoutedEventHandler(Btn_Cancel_Click);

            txtOuputDpi.TextChanged -= new TextChangedEventHandler(TxtOuputDpi_TextChanged);

            radtiff.Checked -= new RoutedEventHandler(Radtiff_Checked);
            radpng.Checked -= new RoutedEventHandler(Radpng_Checked);
            rademf.Checked -= new RoutedEventHandler(Rademf_Checked);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            KWindowBase.SetTitle(this);
            InitAll();

            // The binding is created after InitAll, so TxtOuputDpi_TextChanged is already attached
            // when the slider value first fills the text. With a two-way binding updated on every
            // change, typed text that passes the rule moves the slider at once.
            Binding valueBind = new Binding("Value")
            {
                Source = slider
                , Mode = BindingMode.TwoWay
                , UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            // The bounds are copied from the slider at this moment, so later changes to the
            // slider's range are not seen by the rule.
            valueBind.ValidationRules.Add(new SliderRangeRule()
            {
                Minimum = slider.Minimum
                , Maximum = slider.Maximum
            });
            txtOuputDpi.SetBinding(TextBox.TextProperty, valueBind);
        }

        public void InitAll()
        {
            InitSelectRange();
            SetToolTip();
            InitControlsValue();
            InitControlEvents();
        }

        public void InitControlEvents()
        {
            btnDir.Click += new RoutedEventHandler(BtnDir_Click);
            btn_OK.Click += new RoutedEventHandler(Btn_OK_Click);
            btn_Cancel.Click += new RoutedEventHandler(Btn_Cancel_Click);

            txtOuputDpi.TextChanged += new TextChangedEventHandler(TxtOuputDpi_TextChanged);

            radtiff.Checked += new RoutedEventHandler(Radtiff_Checked);
            radpng.Checked += new RoutedEventHandler(Radpng_Checked);
            rademf.Checked += new RoutedEventHandler(Rademf_Checked);
        }

        /// <summary>
        /// EMF forces RGB, disables every other color space and disables the slider.
        /// </summary>
        private void Rademf_Checked(object sender, RoutedEventArgs e)
        {
            radRGB.IsEnabled = true;
            radRGB.IsChecked = true;
            radCMYK.IsEnabled = false;
            radblackwhite.IsEnabled = false;
            radgray.IsEnabled = false;

            slider.IsEnabled = false;
        }

        /// <summary>
        /// PNG checks RGB, disables CMYK and leaves black-and-white and gray available.
        /// </summary>
        private void Radpng_Checked(object sender, RoutedEventArgs e)
        {
            radRGB.IsEnabled = true;
            radRGB.IsChecked = true;
            radCMYK.IsEnabled = false;
            radblackwhite.IsEnabled = true;
            radgray.IsEnabled = true;

            slider.IsEnabled = true;
        }

        /// <summary>
        /// TIFF enables all four color spaces but leaves the current choice unchanged.
        /// </summary>
        private void Radtiff_Checked(object sender, RoutedEventArgs e)
        {
            radRGB.IsEnabled = true;
            radCMYK.IsEnabled = true;
            radblackwhite.IsEnabled = true;
            radgray.IsEnabled = true;

            slider.IsEnabled = true;
        }

        /// <summary>
        /// Only the first change in the event is examined, and only when text was added.
        /// </summary>
        private void TxtOuputDpi_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textbox = sender as TextBox;
            TextChange[] change = new TextChange[e.Changes.Count];
            e.Changes.CopyTo(change, 0);
            int offset = change[0].Offset;

            if (change[0].AddedLength > 0)
            {
                char[] str = new char[textbox.Text.Length];

                textbox.Text.CopyTo(0, str, 0, str.Length);

                StringBuilder s = new StringBuilder(new string(str));

                // Walks backward from the end down to the change offset and removes every
                // non-digit there. Going backward keeps the indexes still to be visited valid in
                // both str and s. For example, with "3a0" and offset 1: index 2 ('0') is kept and
                // index 1 ('a') is removed, giving "30".
                for (int i = s.Length - 1; i >= offset; i--)
                {
                    if (str[i] >= '0' && str[i] <= '9')
                    {
                        continue;
                    }
                    else
                    {
                        s = s.Remove(i, 1);
                    }
                }

                textbox.Text = s.ToString();
                int inputVal = 0;

                if(int.TryParse(textbox.Text, out inputVal))
                {
                    if(inputVal>600 && inputVal < 100)
                    {
                        txtOuputDpi.Text = (300).ToString();
                    }
                    else // 赋值
                    {
                        // Writing back the parsed number drops leading zeros, so "0300" becomes
                        // "300".
                        txtOuputDpi.Text = inputVal.ToString();
                    }
                }
            }
        }

        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The dialog stays open after a failed check and after an export. Only Cancel closes it.
        /// </summary>
        private void Btn_OK_Click(object sender, RoutedEventArgs e)
        {
            var model = new HighDefinitionExportPictureInfo();
            model.OutputPath = txtDir.Text;

            if (string.IsNullOrEmpty(txtDir.Text))
            {
                MessageBoxExt.Show("保存位置 目录不能为空！");
                return;
            }

            // Anything other than the worksheet option means the whole workbook.
            model.Scope = radWorksheet.IsChecked.Value
                ? Scope.Worksheet : Scope.Workbook;

            // Anything other than charts only means charts and shapes.
            model.ChartOrShapeType = radChart.IsChecked.Value
                ? ChartOrShapeType.Charts : ChartOrShapeType.ChartsAndShapes;

            int resolution;
            // Failed parsing leaves resolution at 0, which the range check below rejects. For
            // example, empty text gives 0 and shows the 300–1200 message. Both bounds are
            // inclusive.
            int.TryParse(txtOuputDpi.Text, out resolution);
            model.Resolution = resolution;
            if (model.Resolution > 1200 || model.Resolution < 300)
            {
                MessageBoxExt.Show("屏幕输出质量只能在300 到 1200 之间！");
                return;
            }

            model.FileType = GetFileType();
            model.ColorSpace = GetColorSpace();

            //progressBar
            SymeLia.WpfApp.Common.kProgressBar.InvokeSetProgressBarMaxValue invokeSetProgressBarMaxValue = SetProgressBarMaxValue;
            SymeLia.WpfApp.Common.kProgressBar.InvokeUpdateProgressBar invokeUpdateProgressBar = UpdateProgressBar;

            HighDefinitionExportPictureImpl impl = new HighDefinitionExportPictureImpl();
            // Invoke drives the progress bar through the two callbacks and returns the number of
            // images exported.
            var sum = impl.Invoke(model, invokeSetProgressBarMaxValue, invokeUpdateProgressBar);

            // The bar is filled to its maximum after Invoke returns, whatever the last callback
            // reached.
            this.progressBar.Value = progressBar.Maximum;
            MessageBoxExt.Show($"共导出图片个数: {sum}");

            impl.Quit();
        }

        /// <summary>
        /// Called by the export before the per-item updates; it restarts the counter so a repeated
        /// export begins at 0.
        /// </summary>
        private void SetProgressBarMaxValue(uint maxVal)
        {
            m_currentVal = 0;
            this.progressBar.Minimum = 0;
            this.progressBar.Maximum = maxVal;
        }

        private void UpdateProgressBar()
        {
            // Post-increment shows the count before advancing. With a maximum of 3, three calls
            // show 0, 1 and 2, and OK then sets the bar to 3.
            this.progressBar.Value = m_currentVal++;
        }

        /// <summary>
        /// The checks run in the order RGB, CMYK, black-and-white, gray. The method throws only if
        /// none of these is checked.
        /// </summary>
        private ColorSpace GetColorSpace()
        {
            if (radRGB.IsChecked.Value)
            {
                return ColorSpace.Rgb;
            }

            if (radCMYK.IsChecked.Value)
            {
                return ColorSpace.Cmyk;
            }

            if (radblackwhite.IsChecked.Value)
            {
                return ColorSpace.Monochrome;
            }

            if (radgray.IsChecked.Value)
            {
                return ColorSpace.GrayScale;
            }

            throw new Exception("GetColorSpace() 未定义的异常！");
        }

        /// <summary>
        /// The checks run in the order TIFF, PNG, EMF, and the method throws if none is checked.
        /// </summary>
        private FileType GetFileType()
        {
            if(radtiff.IsChecked.Value)
            {
                return FileType.Tiff;
            }

            if(radpng.IsChecked.Value)
            {
                return FileType.Png;
            }

            if(rademf.IsChecked.Value)
            {
                return FileType.Emf;
            }

            throw new Exception("GetFileType() 未定义的异常！");
        }

        private void BtnDir_Click(object sender, RoutedEventArgs e)
        {
            InitSelectDir();
        }

        public void InitSelectDir()
        {
            Forms.FolderBrowserDialog dialog = new Forms.FolderBrowserDialog();
            dialog.Description = "请选择要保存的目录";

            // On Cancel the previous folder text is kept; any other result replaces it with the
            // trimmed selected path.
            if(dialog.ShowDialog() == Forms.DialogResult.Cancel)
            {
                return; 
            }

            this.txtDir.Text = dialog.SelectedPath.Trim();
        }

        public void InitControlsValue()
        {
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

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            KWindowBase.NaviagteHowToUse();
            e.Handled = true;
        }
    }

    /// <summary>
    /// Validates the raw text typed into the DPI box before the binding passes it to the slider.
    /// Rejected text leaves the slider unchanged.
    /// </summary>
    public class SliderRangeRule : ValidationRule
    {
        public double Minimum { get; set; }

        public double Maximum { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            double number;

            // The value is cast to string, so this rule expects the text box's proposed text. For
            // example, "12a" fails parsing and returns "Invalid number.".
            if (double.TryParse((string)value, out number))
            {
                // Both bounds are inclusive, so a value equal to Minimum or Maximum passes.
                if (number >= Minimum && number <= Maximum)
                {
                    return ValidationResult.ValidResult;
                }

                return new ValidationResult(false, $"Value must be between {Minimum} and {Maximum}.");
            }

            return new ValidationResult(false, "Invalid number.");
        }
    }
}
