/*
 * Replaces each selected Excel cell whose value parses as an integer with Num2Ordinal.GetValue of
 * that integer, leaving other cells unchanged. Invoke registers Do with LastClickEvent, along with
 * the context, before running it once.
 */
using System;

using Microsoft.Office.Interop.Excel;
using SymeLia.Common.IKActions;
using SymeLia.Common.CustomFunction;
using SymeLia.Common;
using Microsoft.CSharp.RuntimeBinder;

namespace SymeLia.MainTab.KActions.CellAndRange
{
    [KActionUI(Ids = "number_2_english_index")]
    class Number2EnglishOrdinalAction : KActionBase, IKAction
    {
        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
            {
                return false;
            }

            LastClickEvent.SetMethod(Do, actionContext);

            return Do();
        }

        bool Do()
        {
            // Selections that are not ranges, such as shapes, change nothing but still return
            // true.
            if(Connect.ExcelApp.Selection is Microsoft.Office.Interop.Excel.Range)
            {
                foreach (Microsoft.Office.Interop.Excel.Range t in Connect.ExcelApp.Selection)
                {
                    if (t.Value2 != null)
                    {
                        int idx;
                        // A cell holding 3 converts, while 3.5 or text fails the parse and stays
                        // as is.
                        if (int.TryParse(t.Value2.ToString(), out idx))
                        {
                            t.Value = Num2Ordinal.GetValue(idx);
                        }
                    }
                }
            }

            return true;
        }
    }
}
