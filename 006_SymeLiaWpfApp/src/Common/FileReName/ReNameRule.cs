/*
 * Pairs a selected worksheet range with whether an existing target file may be deleted.
 */
using System;

namespace SymeLia.WpfApp.Common.FileReName
{
    public class ReNameRule
    {
        public Microsoft.Office.Interop.Excel.Range SelectRange { get; set; }

        public bool DeleteOldTargetFile{ get; set; }
    }
}
