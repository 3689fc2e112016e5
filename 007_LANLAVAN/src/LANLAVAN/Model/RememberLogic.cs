/*
 * Keeps a back-and-forth history of Excel selections and returns to an entry by activating its
 * stored workbook and sheet and then selecting its range. Two static stacks hold all the state.
 * The top of s_nextRange is the current location, and s_previousRange holds the locations stepped
 * back from.
 */
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using System.Collections.Generic;

namespace LANLAVAN.Model
{
    public class RememberLogic
    {
        /// <summary>
        /// The instance is created lazily without locking; the stacks are static, so every instance
        /// shares them.
        /// </summary>
        private static RememberLogic s_rememberLogic = null;
        private static Stack<RememberModel> s_previousRange = new Stack<RememberModel>();
        private static Stack<RememberModel> s_nextRange = new Stack<RememberModel>();
        public static RememberLogic GetSingleInstance()
        {
            if (s_rememberLogic == null)
            {
                s_rememberLogic = new RememberLogic();
            }
            return s_rememberLogic;
        }
        /// <summary>
        /// Only Previous and Next check this flag; DoRemember records entries whether or not it is
        /// set.
        /// </summary>
        public static bool IsOpen{get;set;}
        public void Clear()
        {
            s_previousRange.Clear();
            s_nextRange.Clear();
        }
        public void Previous()
        {
            if (!IsOpen)
            {
                return;
            }

            // For example, with A, B and C pushed (C on top), Previous moves C across and selects
            // B. When only one entry remains, Previous moves it across but selects nothing.
            if (s_nextRange.Count > 0)
            {
                s_previousRange.Push(s_nextRange.Pop());
                if (s_nextRange.Count > 0)
                {
                    var model = s_nextRange.Peek();
                    model.workbook.Activate();
                    model.sheet.Activate();
                    model.range.Select();
                }
            }
        }
        public void Next()
        {
            if (!IsOpen)
            {
                return;
            }
            if (s_previousRange.Count > 0)
            {
                // This restores the entry most recently stepped back from, such as C in the
                // example above, and selects it.
                s_nextRange.Push(s_previousRange.Pop());
                var model = s_nextRange.Peek();
                model.workbook.Activate();
                model.sheet.Activate();
                model.range.Select();
            }
        }
        public void DoRemember(_Worksheet sheet,Range targetRange)
        {
            var model = new RememberModel()
            {
                workbook = sheet.GetWorkbookFromWorksheet(),
                sheet = sheet,
                range = targetRange
            };
            // A new entry does not clear s_previousRange, so Next can still return to locations
            // stepped back from earlier.
            s_nextRange.Push(model);
        }
        public void Start(Worksheet sheet , Range range)
        {
            this.DoRemember(sheet, range);
        }
    }
}
