/*
 * Code-behind for the sign-conversion panel. It shows a sample image, tracks which Excel range to
 * convert, and turns the checked option into a CovnertType for NumberSymbol.DoOk. The range starts
 * as the current Excel selection when the control loads and can be replaced through an input box.
 * Both paths store it in m_selectTemplateRange and show its A1 address. Cancel closes the hosting
 * form through the shared KWPFCommonBase.
 */
using SymeLia.Common;
using SymeLia.Common.KResources;
using SymeLia.Common.Units;
using SymeLia.Common.WPF;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Excel = Microsoft.Office.Interop.Excel;

namespace SymeLia.ProfessionalTab.Functions.ChangeNumberSymbol
{
    public partial class WPFChangeNumberSymbol : UserControl
    {
        /// <summary>
        /// Supplies the parent WinForms window and closes it. The parameterless constructor leaves
        /// it unset, yet btn_Click and Cancel_Click use it.
        /// </summary>
        private KWPFCommonBase m_commonBase;
        private Excel.Range m_selectTemplateRange;

        public WPFChangeNumberSymbol()
        {
            InitializeComponent();
        }

        public WPFChangeNumberSymbol(KWPFCommonBase commonBase)
        {
            InitializeComponent();
            m_commonBase = commonBase;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The resource bitmap is turned into a WPF image source through its HBITMAP handle.
            ImageSource imageSource = Imaging.CreateBitmapSourceFromHBitmap(
                SymeLia.Common.KResources.Resources.GetResource(ResourcePathNameDict.ChangeNumberSymbol).GetHbitmap(),
                IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            templateImage.Source = imageSource;

            // The range is prefilled only when the selection is a Range, so a selected chart or
            // shape leaves it null.
            if (Connect.ExcelApp.Application.Selection is Excel.Range)
            {
                m_selectTemplateRange = (Excel.Range)Connect.ExcelApp.Application.Selection;
                txtSelectRange.Text = m_selectTemplateRange.Address[Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing];
            }
        }

        private void btn_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                // A null result also clears the stored range, while the text box keeps its
                // previous address.
                m_selectTemplateRange = KCommFunc.GetRangeFromInputBox(m_commonBase.ParentWinForm, "");
                if (m_selectTemplateRange == null)
                {
                    return;
                }
                txtSelectRange.Text = m_selectTemplateRange.Address[Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing];
            }
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            if (m_selectTemplateRange == null)
            {
                MessageBoxExt.Show(@"请先选中要操作的区域");
                return;
            }

            NumberSymbol numberSymbol = new NumberSymbol();
            // The checks run in order and each one overwrites type, so if several boxes are
            // checked the last one wins. With none checked, type stays Unkown.
            CovnertType type = CovnertType.Unkown;
            if (change_1.IsChecked.Value)
            {
                type = CovnertType.NegativeNumber_PositiveNumber;
            }
            if (change_2.IsChecked.Value)
            {
                type = CovnertType.PositiveNumber_NegativeNumber;
            }
            if (change_3.IsChecked.Value)
            {
                type = CovnertType.Flip_positive_negative_number;
            }
            if (change_4.IsChecked.Value)
            {
                type = CovnertType.Correct_the_final_negative_number;
            }
            numberSymbol.DoOk(m_selectTemplateRange, type);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            m_commonBase.ParentFormClose();
        }

        private void change_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
