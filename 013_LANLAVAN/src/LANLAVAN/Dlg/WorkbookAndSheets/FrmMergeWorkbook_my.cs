/*
 * Adds to the FrmBase-derived form class a nested delegate type for parameterless calls that
 * return bool.
 */
using System.Windows.Forms;
using LANLAVAN.Util;
using log4net;
using LANLAVAN.Dlg.Base;
using SymeLia.WebApi.Model;
using WebApi.Common;
using Newtonsoft.Json;
using NS_EasyCRM;
using LANLAVAN.Dlg.WorkbookAndSheets;

namespace LANLAVAN.Dlg.WorkbookAndSheets
{
    public partial class FrmMergeWorkbook : FrmBase
    {
        /// <summary>
        /// Any method taking no arguments and returning bool can be assigned to this delegate.
        /// </summary>
        public delegate bool DoMergeEventHanlder();
    }
    
}
