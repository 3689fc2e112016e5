/*
 * Replaces the formulas in the current Excel selection with their computed values. FormulaToValue
 * first checks the sheet conditions. It then collects the formula cells: the cell itself when one
 * cell is selected, SpecialCells otherwise. Each area of those cells is copied and pasted back
 * onto itself as values. Screen updating is off during the paste and restored in finally; any
 * exception is logged and returns false, while a selection with no formulas returns true
 * untouched.
 */
using System;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using log4net;
using Microsoft.Office.Interop.Excel;
using System.Reflection;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace SymeLia.MainTab.KActionsImpl
{
    /// <summary>
    /// 把选区中的公式换成它们的值
    /// </summary>
    public class Formula2NumberActionImpl : KCommFunc
    {
        private static ILog LocalLogger;

        static Formula2NumberActionImpl()
        {
            LocalLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool FormulaToValue()
        {
            try
            {
                // With xlErrorHandler, an interruption by the user raises an error, so it is
                // handled like any other failure: logged, with false returned.
                Connect.ExcelApp.EnableCancelKey = XlEnableCancelKey.xlErrorHandler;

                // 检测是否满足条件：要写入单元格，工作表不能受保护
                if (!KApplication.CurrentSatisfyCondition(KTrue, KTrue, KTrue, KFalse, KTrue, KFalse, KTrue))
                {
                    return false;
                }

                Range selection = (Range)Connect.ExcelApp.Selection;
                Range formulaCells = null;
                if (selection.Count == 1)
                {
                    // 只选一个单元格时 SpecialCells 查的是整张表，所以单个单元格直接看它自己
                    object hasFormula = selection.HasFormula;
                    // HasFormula arrives as an object; comparing it through true.Equals treats
                    // anything other than a boolean true as "no formula".
                    if (true.Equals(hasFormula))
                    {
                        formulaCells = selection;
                    }
                }
                else
                {
                    try
                    {
                        formulaCells = selection.SpecialCells(XlCellType.xlCellTypeFormulas);
                    }
                    catch (Exception)
                    {
                        // 选区中没有公式（SpecialCells 报“未找到单元格”）
                    }
                }
                if (formulaCells == null)
                {
                    // Having nothing to convert still counts as success.
                    return true;
                }

                Connect.ExcelApp.ScreenUpdating = false;
                // 复制后按值粘贴（而不是 Value2 = Value2），文本结果如 "001" 不会被当作数字重新输入
                foreach (Range area in formulaCells.Areas)
                {
                    // Each area is pasted onto itself, so every value lands exactly where its
                    // formula was.
                    area.Copy();
                    area.PasteSpecial(XlPasteType.xlPasteValues);
                }
                // Setting CutCopyMode to 0 ends copy mode, which clears the moving border left by
                // the last Copy.
                Connect.ExcelApp.CutCopyMode = (XlCutCopyMode)0;
                // PasteSpecial leaves the pasted area selected; selecting again restores the
                // user's original selection.
                selection.Select();
            }
            catch (Exception err)
            {
                LocalLogger.Error(err);
                return false;
            }
            finally
            {
                Connect.ExcelApp.ScreenUpdating = true;
            }

            return true;
        }
    }
}
