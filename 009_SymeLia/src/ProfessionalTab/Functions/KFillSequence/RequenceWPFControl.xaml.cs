/*
 * Fills the current Excel selection with a series that continues from its first cell's text. The
 * step and an optional fill count come from text boxes. The first cell is split by
 * BigIntegerFillSequence.GetSplitData, the chosen progression is generated, and the values are
 * written into the remaining cells in selection order. The host form is closed afterwards,
 * including when the selection is not a range.
 */
using System.Windows;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.WPF;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;
using log4net;
using System.Windows.Controls;

namespace SymeLia.ProfessionalTab.Functions.KFillSequence
{
    /// <summary>
    /// RequenceWPFControl.xaml 的交互逻辑
    /// </summary>
    public partial class RequenceWPFControl : UserControl
    {
        private KWPFCommonBase m_commonBase;

        public RequenceWPFControl()
        {
            InitializeComponent();
        }

        public RequenceWPFControl(KWPFCommonBase commonBase)
        {
            InitializeComponent();
            m_commonBase = commonBase;
        }

        private void btn_OK_Click(object sender, RoutedEventArgs e)
        {
            int stepLength;
            if (!int.TryParse(txt_stepLength.Text, out stepLength))
            {
                MessageBoxExt.Show("步长必须为整数！");
                return;
            }
            // An empty count box is allowed and means fill the whole selection; anything else must
            // be digits only, so signs and spaces are rejected.
            if (!string.IsNullOrEmpty(txt_stopTimes.Text) && !Regex.IsMatch(txt_stopTimes.Text, @"^\d+$"))
            {
                MessageBoxExt.Show("填充次数只能是正整数 或 不填");
                return;
            }
            // -1 marks that no count was given, for the clamp below.
            int stopTimes = -1;
            if (!string.IsNullOrEmpty(txt_stopTimes.Text))
            {
                stopTimes = Convert.ToInt32(txt_stopTimes.Text);
            }

            Range selection = Connect.ExcelApp.Selection as Range;
            if (selection != null)
            {
                BigIntegerFillSequence data = null;
                // Only the first cell is read; it is the seed and is left unchanged.
                foreach (Range item in selection)
                {
                    data = BigIntegerFillSequence.GetSplitData(item.Text);
                    break;
                }
                if (stopTimes == -1)
                {
                    stopTimes = selection.Count;
                }
                else
                {
                    // The count is capped at the selection size. For example, 10 cells with a
                    // count of 3 fill cells 2 to 4. With no count, 10 series items are generated
                    // and the 9 cells after the seed use the first 9.
                    stopTimes = selection.Count > stopTimes ? stopTimes : selection.Count;
                }
                List<BigIntegerFillSequence> series;
                if (rad_ArithmeticProgression.IsChecked == true)
                {
                    series = BigIntegerFillSequence.ArithmeticProgression(data, stepLength, stopTimes);
                }
                else
                {
                    series = BigIntegerFillSequence.GeometricProgression(data, stepLength, stopTimes);
                }
                bool isFirstItem = true;
                // index starts at -1 and advances only after the seed is skipped, so the second
                // cell receives series[0].
                int index = -1;
                foreach (Range item in selection)
                {
                    if (isFirstItem)
                    {
                        isFirstItem = false;
                        continue;
                    }
                    else
                    {
                        index++;
                    }
                    if (index >= stopTimes)
                        break;
                    if (data.IsPureNumber)
                    {
                        // Cells filled from a pure-number seed are set to text format first, so
                        // Excel keeps the written digits as text instead of turning long numbers
                        // into numeric values.
                        item.NumberFormatLocal = "@";
                    }
                    item.Value = series[index].ToValue();
                }
            }
            m_commonBase.ParentFormClose();
        }

        private void btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            m_commonBase.ParentFormClose();
        }
    }
}
