/*
 * Collects up to three worksheet ranges through an input-box picker and passes them to
 * JoinText4Formatted to build formatted text. Two sets of controls, the plain ones and those
 * ending in _2, share the same template and output range fields, so a range picked on one panel is
 * also the one the other panel's OK button uses. The first OK runs BatJoin with the template,
 * input and output ranges and then closes the host form. The second runs SingleJoin with only the
 * template and output ranges and leaves the form open. A range that was never picked is still null
 * when OK is pressed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common.WPF;
using SymeLia.Common;
using SymeLia.Common.Units;
using System.Windows.Interop;
using SymeLia.Common.KResources;

namespace SymeLia.ProfessionalTab.Functions.FormattedText
{
    /// <summary>
    /// FormattedTextControl.xaml 的交互逻辑
    /// </summary>
    public partial class MainControl : UserControl
    {
        /// <summary>
        /// Host wrapper that supplies the parent WinForms window for the picker and handles the
        /// close call; the parameterless constructor leaves it null.
        /// </summary>
        private KWPFCommonBase m_commonBase;
        private JoinText4Formatted m_joinText4Formatted = new JoinText4Formatted();
        /// <summary>
        /// Shared by both panels, so whichever template button was used last decides the range.
        /// </summary>
        private Range m_selectTemplateRange;
        private Range m_inputRange;
        private Range m_outputRange;

        public MainControl()
        {
            InitializeComponent();
        }

        public MainControl(KWPFCommonBase commonBase)
        {
            InitializeComponent();
            m_commonBase = commonBase;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Builds one WPF BitmapSource from the resource bitmap's GDI handle and reuses it for
            // all five image controls below.
            var img = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                            SymeLia.Common.KResources.Resources.GetResource(ResourcePathNameDict.TuXiangXuanZeHeQueDing01).GetHbitmap(),
                            System.IntPtr.Zero,
                            Int32Rect.Empty,
                            System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());

            templateImage.Source = img;
            inputImage.Source = img;
            outputImage.Source = img;

            templateImage_2.Source = img;
            outputImage_2.Source = img;
        }

        private void btnSelectTemplateCell_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                // The field is assigned before the null check, so a cancelled pick also replaces
                // any earlier template range with null, while the text box keeps its old address.
                m_selectTemplateRange = KCommFunc.GetRangeFromInputBox(m_commonBase.ParentWinForm);
                if (m_selectTemplateRange == null)
                {
                    return;
                }
                // One handler serves both template buttons, and the sender decides which text box
                // shows the address, for example "$B$2" in A1 style.
                if (btn == btnSelectTemplateCell_2)
                {
                    templateCell_2.Text = m_selectTemplateRange.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing];
                }
                else
                {
                    templateCell.Text = m_selectTemplateRange.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing];
                }
            }
        }

        private void btnSelectInputDataCells_Click(object sender, RoutedEventArgs e)
        {
            m_inputRange = KCommFunc.GetRangeFromInputBox(m_commonBase.ParentWinForm);
            if (m_inputRange == null)
            {
                return;
            }
            inputDataCells.Text = m_inputRange.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing];
        }

        private void btnSelectOutputDataCells_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                m_outputRange = KCommFunc.GetRangeFromInputBox(m_commonBase.ParentWinForm);
                if (m_outputRange == null)
                {
                    return;
                }
                // Same routing as the template handler: the _2 button fills the second panel's
                // box.
                if (btn == btnSelectOutputDataCells_2)
                {
                    outputDataCells_2.Text = m_outputRange.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing];
                }
                else
                {
                    outputDataCells.Text = m_outputRange.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing];
                }
            }
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // Uses whatever ranges the fields hold at click time, including ranges picked on the
            // other panel.
            m_joinText4Formatted.BatJoin(m_selectTemplateRange, m_inputRange, m_outputRange);
            m_commonBase.ParentFormClose();
        }

        private void OK_2_Click(object sender, RoutedEventArgs e)
        {
            // Unlike OK_Click, this leaves the form open so more single joins can follow.
            m_joinText4Formatted.SingleJoin(m_selectTemplateRange, m_outputRange);
        }

        private void btn_Quit_Click(object sender, RoutedEventArgs e)
        {
            m_commonBase.ParentFormClose();
        }
    }
}
