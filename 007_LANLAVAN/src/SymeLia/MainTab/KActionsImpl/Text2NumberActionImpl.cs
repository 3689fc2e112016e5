/*
 * Turns numbers stored as text in the current Excel selection into numeric values and reports how
 * many cells changed. TextToNumber narrows the selection to the sheet's used range and saves that
 * range for undo. It then visits each cell, skipping formulas and values TryParseNumber rejects,
 * and writes each parsed double back, switching text-formatted cells to General first. The Excel
 * API work sits between start and end calls, with the end call in a finally.
 */
namespace SymeLia.MainTab.KActionsImpl
{
    using System;
    using System.Globalization;
    using System.Reflection;
    using LANLAVAN.Language;
    using log4net;
    using Microsoft.Office.Interop.Excel;
    using SymeLia.Common;
    using SymeLia.Common.KExtensions;
    using SymeLia.Common.Units;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// 把选区中以文本存放的数字（如 "00123"、" 1,234.5 "）换成数值，可撤销
    /// </summary>
    public class Text2NumberActionImpl : KCommFunc
    {
        private static readonly ILog LocalLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        //
        // Constructors
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Text2NumberActionImpl()
        {
            // Each new instance clears the shared volatile cache.
            VolatileMemoryCache.CacheObject.ClearCacheContent();
        }

        /// <summary>
        /// 文本能读成数字时给出该数：去掉首尾空白，允许千位分隔符、正负号、小数点和科学计数
        /// </summary>
        public static bool TryParseNumber(object value, out double number)
        {
            number = 0;
            string text = value as string;
            // Only strings qualify, so cells that already hold numbers are skipped, and
            // whitespace-only text fails before parsing. Under a culture with comma grouping and
            // dot decimals, " 1,234.5 " gives 1234.5 and "00123" gives 123.
            return text != null && text.Trim().Length > 0
                && double.TryParse(text.Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out number);
        }

        /// <summary>
        /// 转换选区（已用部分）中非公式的文本数字；文本格式（@）的单元格同时改为常规格式。返回转换的个数，失败时为 -1
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TextToNumber()
        {
            if (!KApplication.CurrentSatisfyCondition(KTrue, KTrue, KTrue, KFalse, KTrue, KFalse, KTrue))
            {
                return -1;
            }
            int count = 0;
            try
            {
                Range selection = (Range)Connect.ExcelApp.Selection;
                // Intersect yields null when the selection misses the used range, which counts as
                // zero conversions.
                Range cells = Connect.ExcelApp.Intersect(selection, selection.Worksheet.UsedRange);
                if (cells == null)
                {
                    return 0;
                }
                m_UndoUtilities.SaveRangeInfo(cells);
                KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler);
                foreach (Range cell in cells.Cells)
                {
                    double number = 0;
                    if (true.Equals(cell.HasFormula) || !TryParseNumber(cell.Value2, out number))
                    {
                        continue;
                    }
                    if ("@".Equals(cell.NumberFormat))
                    {
                        cell.NumberFormat = "General";
                    }
                    cell.Value2 = number;
                    count++;
                }
                // This line runs only when the loop finishes. An exception skips the undo entry
                // and returns -1.
                m_UndoUtilities.AttachUndoRangeInfo(UndoAction.Undo_Text2Number);
            }
            catch (Exception err)
            {
                LocalLogger.Error(err);
                return -1;
            }
            finally
            {
                KApplication.RunExcelApiActionsEnd();
            }
            return count;
        }
    }
}
