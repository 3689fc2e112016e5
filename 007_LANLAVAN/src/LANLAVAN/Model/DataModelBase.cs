/*
 * A base data holder that exposes the selected Excel range as a public field.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace LANLAVAN.Model
{
    public class DataModelBase
    {
        //选择区域
        public Microsoft.Office.Interop.Excel.Range SelectRange;

    }
}
