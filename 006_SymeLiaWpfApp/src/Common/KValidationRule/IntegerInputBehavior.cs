/*
 * Restricts WPF text boxes to integer input. The attached IsEnabled property hooks typing and
 * pasting filters that reject any non-digit text. KTextBox.ValidationRule separately marks a text
 * box red when its whole text is not an integer within given bounds.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;

namespace SymeLia.WpfApp.Common.KValidationRule {
    public static class IntegerInputBehavior {         //基于Behavior方式
        public static readonly DependencyProperty IsEnabledProperty =
               DependencyProperty.RegisterAttached("IsEnabled", typeof(bool), typeof(IntegerInputBehavior), new UIPropertyMetadata(false, OnIsEnabledChanged));

        public static bool GetIsEnabled(DependencyObject obj) {
            return (bool)obj.GetValue(IsEnabledProperty);
        }

        public static void SetIsEnabled(DependencyObject obj, bool value) {
            obj.SetValue(IsEnabledProperty, value);
        }

        /// <summary>
        /// Only TextBox targets react. The callback runs only when the value actually changes, so
        /// setting true again does not add the handlers twice.
        /// </summary>
        private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            if (d is TextBox tb) {
                var isEnabled = (bool)e.NewValue;
                if (isEnabled) {
                    tb.PreviewTextInput += TextBox_PreviewTextInput;
                    DataObject.AddPastingHandler(tb, OnPaste);
                } else {
                    tb.PreviewTextInput -= TextBox_PreviewTextInput;
                    DataObject.RemovePastingHandler(tb, OnPaste);
                }
            }
        }

        private static void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e) {
            // Marking the event handled drops the typed text before it reaches the box.
            e.Handled = !IsTextAllowed(e.Text);
        }

        /// <summary>
        /// Text is allowed only when no non-digit appears: "123" passes, while "-5", "1.5" and "1
        /// 2" fail. An empty string passes.
        /// </summary>
        private static bool IsTextAllowed(string text) {
            Regex regex = new Regex("[^0-9]+"); // 匹配非数字字符
            return !regex.IsMatch(text);
        }

        private static void OnPaste(object sender, DataObjectPastingEventArgs e) {
            if (e.DataObject.GetDataPresent(typeof(String))) {
                String text = (String)e.DataObject.GetData(typeof(String));
                if (!IsTextAllowed(text)) {
                    // Cancelling drops the whole paste, not just the bad characters.
                    e.CancelCommand();
                }
            } else {
                // Data that is not text is never pasted.
                e.CancelCommand();
            }
        }
    }

    /// <summary>
    /// textBox只能输入指定范围内的整数
    /// </summary>
    public class KTextBox {
        public static void ValidationRule(object sender, int minValue, int maxValue) {
            TextBox textBox = (TextBox)sender;
            // Empty text and numbers outside the int range fail TryParse and get the integer
            // tooltip.
            if (!int.TryParse(textBox.Text, out int value)) {
                textBox.ToolTip = "请输入一个整数";
                textBox.Background = System.Windows.Media.Brushes.Red;
                return;
            }

            // Bounds are inclusive: with 1 and 100, the value 100 passes and 0 turns the box red.
            if (value < minValue || value > maxValue) {
                textBox.ToolTip = $"请输入 {minValue} 到 {maxValue} 之间的数字";
                textBox.Background = System.Windows.Media.Brushes.Red;
                return;
            }

            textBox.ToolTip = null;
            textBox.Background = System.Windows.Media.Brushes.White;
        }
    }
}
