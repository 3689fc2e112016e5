/*
 * Turns a comma-separated list of column names into a deduplicated list in reverse order, with
 * colon ranges expanded through the running Excel application.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using LANLAVAN.Melretro.KLocalhost;
using System.Xml.Serialization;
using System.Windows;

namespace SymeLia.Common.Units
{
    public class KColumns
    {
        public static List<string> ParseColumnsNames(string colnames)
        {
            // Full-width commas and colons are converted first, so the split and the range check
            // below also catch them.
            colnames = colnames.Replace("，", ",");
            colnames = colnames.Replace("：", ":");
            var columnArray = colnames.Split(',');
            var target = new List<string>();
            for (int i = 0; i < columnArray.Length; i++)
            {
                if (!columnArray[i].Contains(":"))
                {
                    target.Add(columnArray[i].Trim());
                }
                else
                {
                    // An entry with a colon, such as "B:D", is resolved by Excel and adds one
                    // letter per column: B, C, D.
                    var range = Connect.ExcelApp.Range[columnArray[i]];
                    foreach (Range column in range.Columns)
                    {
                        target.Add(column.get_AddressLocal().Split(':')[0].Replace("$", "").Trim());
                    }
                }
            }
            target = target.Distinct().ToList();
            // Distinct keeps first occurrences, so "A,B:C,A" gives A, B, C, which is returned as
            // C, B, A.
            target.Reverse();
            return target;
        }
    }
}
