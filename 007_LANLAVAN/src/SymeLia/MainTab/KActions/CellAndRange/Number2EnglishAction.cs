/*
 * Replaces each numeric cell in the current Excel selection with English words produced by
 * Num2Words.NumberToWords. It follows the same Invoke and Do flow as the Chinese conversion: it
 * skips non-Range selections and empty or non-numeric cells.
 */
using SymeLia.Common;
using SymeLia.Common.IKActions;
using System;
using SymeLia.Common.CustomFunction;
using Microsoft.Office.Interop.Excel;

namespace SymeLia.MainTab.KActions.CellAndRange
{
    /// <summary>
    /// 转换成英文数字的功能实现类
    /// </summary>
    [KActionUI(Ids = "number_2_english")]
    class Number2EnglishAction : KActionBase, IKAction
    {
        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
                return false;

            LastClickEvent.SetMethod(Do, actionContext);

            return Do();
        }

        private bool Do()
        {
            if (Connect.ExcelApp.Selection is Range)
            {
                foreach (Range c in Connect.ExcelApp.Selection)
                {
                    if (c.Value2 != null)
                    {
                        decimal num;
                        // Unlike the Chinese action, no magnitude bound is applied, so any value
                        // that parses as a decimal is passed to NumberToWords and its result
                        // replaces the cell.
                        if (decimal.TryParse(c.Value2.ToString(), out num))
                        {
                            c.Value = SymeLia.Common.CustomFunction.Num2Words.NumberToWords(num);
                        }
                    }
                }
            }
            return true;
        }


    }

}
