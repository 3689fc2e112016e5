/*
 * Lets the user restyle text in Excel. Each occurrence of a search text, in the current selection
 * or in the active sheet's used range, gets the font properties that the user ticks, copied from a
 * chosen reference cell. The reference cell is picked first through btnSelectFont_Click and kept
 * in m_selectRange. ok_Click then checks the inputs, resolves the target range and calls
 * DoFindTextReplaceFormatted between the RunExcelApiActionsStart and RunExcelApiActionsEnd calls.
 * The search walks matching cells with Excel's Find and FindNext, and formats every occurrence
 * inside each string cell through Characters.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using SymeLia.Common.WPF;
using SymeLia.Common;
using SymeLia.Common.Units;
using Microsoft.Office.Interop.Excel;
using System.Drawing;

namespace SymeLia.ProfessionalTab.Functions
{
    /// <summary>
    /// FindTextReplaceFormatted.xaml 的交互逻辑
    /// </summary>
    public partial class FindTextReplaceFormattedControl : UserControl
    {
        private KWPFCommonBase m_commonBase;
        /// <summary>
        /// Reference cell whose font values are copied; ok_Click refuses to run while this is null.
        /// </summary>
        private Range m_selectRange;
        public FindTextReplaceFormattedControl()
        {
            InitializeComponent();
        }
        public FindTextReplaceFormattedControl(KWPFCommonBase commonBase)
        {
            InitializeComponent();
            m_commonBase = commonBase;
        }
        private void btnSelectFont_Click(object sender, RoutedEventArgs e)
        {
            // The result is assigned before the null check, so a cancelled pick clears any earlier
            // reference while the old address text stays; ok_Click checks both for that reason.
            m_selectRange = KCommFunc.GetRangeFromInputBox(m_commonBase.ParentWinForm);
            if (m_selectRange == null)
                return;
            txtSelectRangeAddress.Text = m_selectRange.get_Address();
        }
        private void ok_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(txtFindText.Text))
            {
                MessageBoxExt.Show("查找文本不能为空！", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }
            if (m_selectRange == null || string.IsNullOrEmpty(txtSelectRangeAddress.Text))
            {
                MessageBoxExt.Show("参考单元格格式不能为空！", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }
            // Each ticked box means the matching property of the reference font is passed on; an
            // unticked one is passed as null.
            bool isChangeFontName = (bool)cbxFontName.IsChecked;
            bool isChangeFontSize = (bool)cbxFontSize.IsChecked;
            bool isChangeFontColor = (bool)cbxFontColor.IsChecked;
            bool isChangeFontBold = (bool)cbxFontBold.IsChecked;
            bool isChangeFontItalic = (bool)cbxFontItalic.IsChecked;
            bool isChangeFontUnderline = (bool)cbxFontUnderline.IsChecked;
            bool isChangeFontStrike = (bool)cbxFontStrike.IsChecked;
            Range optRange;
            // Index 1 is the second item added in UserControl_Loaded, the whole sheet, so its
            // UsedRange is processed; any other choice uses the selection.
            if (cbxOptRange.SelectedIndex == 1)
            {
                Workbook excelAppWorkBooksObj = Connect.ActiveWorkBook;
                Worksheet worksheet = excelAppWorkBooksObj.ActiveSheet as Worksheet;
                if (worksheet == null)
                    return;
                optRange = worksheet.UsedRange;
            }
            else
            {
                object selection = Connect.ExcelApp.Selection;
                // A selection that is not a Range, such as a shape, ends the click without any
                // message.
                if (selection is Range)
                {
                    optRange = (Range)selection;
                }
                else
                    return;
            }
            try
            {
                Common.KExtensions.KApplication.RunExcelApiActionsStart();
                // Reference font values are read once here; nulls tell DoFindTextReplaceFormatted
                // to leave that property unchanged.
                DoFindTextReplaceFormatted(optRange, txtFindText.Text, isChangeFontName ? m_selectRange.Font.Name : null, isChangeFontSize ? m_selectRange.Font.Size : null, isChangeFontColor ? m_selectRange.Font.Color : null
                    , isChangeFontBold ? m_selectRange.Font.Bold : null, isChangeFontItalic ? m_selectRange.Font.Italic : null, isChangeFontUnderline ? m_selectRange.Font.Underline : null, isChangeFontStrike ? m_selectRange.Font.Strikethrough : null);
            }
            catch(Exception ex)
            {
                // After logging, any failure closes the hosting form instead of leaving the dialog
                // open.
                log.Error(ex);
                m_commonBase.ParentFormClose();
            }
            finally
            {
                // Runs on success and failure alike, so screen updating, calculation and alerts
                // are switched back on.
                Common.KExtensions.KApplication.RunExcelApiActionsEnd(ScreenUpdating: true, Calculation: true, DisplayAlerts: true);
            }
        }
        /// <summary>
        /// 在指定区域中查找所有匹配查找文本字符串的单元格，并将其中指定的格式修改为参照单元格的格式
        /// </summary>
        /// <param name="optRange">需要处理的区域</param>
        /// <param name="findText">单元格需要包涵的查找文本</param>
        /// <param name="fontNameValue">是否更新字体名称</param>
        /// <param name="fontSize">是否更新字号</param>
        /// <param name="fontColor">是否更新字体颜色</param>
        /// <param name="fontBold">是否更新加粗属性</param>
        /// <param name="fontItalic">是否更新倾斜属性</param>
        /// <param name="fontUnderline">是否更新下划线</param>
        /// <param name="fontStrike">是否更新删除线</param>
        public bool DoFindTextReplaceFormatted(Range optRange, object findText, object fontNameValue = null, 
            object fontSize = null, object fontColor = null, object fontBold = null, object fontItalic = null, object fontUnderline = null, object fontStrike = null)
        {
            Range foundCell = null;
            // A one-cell range is checked directly with a case-sensitive Contains on Value2
            // instead of calling Find.
            if(optRange.Cells.Count == 1)
            {
                if (optRange.Value2 != null && optRange.Value2.ToString().Contains(findText as String))
                {
                    foundCell = optRange;
                }
            }
            else
            {
                // Find ignores case, but the IndexOf calls below are case-sensitive, so a cell
                // matching only with different case is visited without any characters being
                // changed.
                foundCell = optRange.Find(What: findText, SearchDirection: XlSearchDirection.xlNext, MatchCase: false);
            }
            if (foundCell == null)
                return false;
            // FindNext wraps around to the first hit, so this address marks where the loop must
            // stop.
            string firstAddress = foundCell.get_Address();
            do
            {
                // Only cells holding a string are formatted; numeric or date cells that Find
                // matched are skipped.
                if (IsString(foundCell.Value))
                {
                    // Positions come from the displayed Text, and Characters is 1-based, hence
                    // numPos + 1. For "abcab" with "ab", IndexOf gives 0 and then 3, so
                    // Characters[1,2] and Characters[4,2] are formatted before IndexOf returns -1.
                    int numPos = foundCell.Text.IndexOf((string)findText);
                    while(numPos >=0 )
                    {
                        // The font name is applied only when it is neither null nor an empty
                        // string; the other properties only need to be non-null.
                        if (!(fontNameValue == null || string.IsNullOrEmpty((string)fontNameValue)))
                        {
                            foundCell.Characters[numPos + 1, ((string)findText).Length].Font.Name = fontNameValue;

                        }
                        if (fontSize != null)
                        {
                            foundCell.Characters[numPos + 1, ((string)findText).Length].Font.Size = fontSize;

                        }
                        if (fontColor != null)
                        {
                            foundCell.Characters[numPos + 1, ((string)findText).Length].Font.Color = fontColor;

                        }
                        if (fontBold != null)
                        {
                            foundCell.Characters[numPos + 1, ((string)findText).Length].Font.Bold = fontBold;

                        }
                        if (fontItalic != null)
                        {
                            foundCell.Characters[numPos + 1, ((string)findText).Length].Font.Italic = fontItalic;

                        }
                        if (fontUnderline != null)
                        {
                            foundCell.Characters[numPos + 1, ((string)findText).Length].Font.Underline = fontUnderline;

                        }
                        if (fontStrike != null)
                        {
                            foundCell.Characters[numPos + 1, ((string)findText).Length].Font.Strikethrough = fontStrike;

                        }
                        // Restarting at numPos + 1 also catches overlapping occurrences: "aaa"
                        // with "aa" formats from index 0 and from index 1.
                        numPos = foundCell.Text.IndexOf((string)findText, numPos+1);
                    }
                }
                // Continues from the current cell within optRange; a null result or a return to
                // firstAddress ends the loop.
                foundCell = optRange.FindNext(foundCell);
            } while (foundCell != null && foundCell.get_Address() != firstAddress );
            // True only says at least one cell matched, not that any property was changed.
            return true;
        }
        /// <summary>
        /// 是否为字符串类型
        /// </summary>
        /// <param name="value">值</param>
        /// <returns>是否为字符串类型数据</returns>
        private bool IsString(object value)
        {
            // An exact type comparison, so only values that are exactly string pass.
            return (value.GetType() == typeof(string));
        }
        private void canel_Click(object sender, RoutedEventArgs e)
        {
            m_commonBase.ParentFormClose();
        }
        /// <summary>
        /// Pairs a System.Drawing font with a color.
        /// </summary>
        private class FontAndColor
        {
            public System.Drawing.Font Font { get; set; }
            public System.Drawing.Color Color { get; set; }
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Converts the GDI bitmap resource to a WPF ImageSource for the cell-pick button icon.
            ImageSource imgSource = Imaging.CreateBitmapSourceFromHBitmap(Common.KResources.Resources.GetResource(Common.KResources.ResourcePathNameDict.AppointCellRegion).GetHbitmap(),
               IntPtr.Zero, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            selectCellImage.Source = imgSource;
            //处理范围初始化
            cbxOptRange.Items.Clear();
            cbxOptRange.Items.Add("当前选中的单元格");
            cbxOptRange.Items.Add("整个工作表");
            // The current selection is the default range.
            cbxOptRange.SelectedIndex = 0;
        }
        /// <summary>
        /// Logger used by ok_Click to record exceptions before the form closes.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
