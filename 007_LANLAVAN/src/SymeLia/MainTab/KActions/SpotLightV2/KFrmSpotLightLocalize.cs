/*
 * Looks up a child window handle under the parent handle in hXLD by trying variants of the active
 * window's caption, each with status suffixes and an optional " - Excel" ending.
 */
using System;
using System.Windows.Forms;
using SymeLia.Common;
using SymeLia.Common.ExcelMainWindow;
using Newtonsoft.Json;

namespace SymeLia.MainTab.KActions.SpotLightV2
{
    public partial class KFrmSpotLightLocalize : Form
    {
        /// <summary>
        /// Writes into th through ref; if th.Long is already non-zero on entry, no lookup is made.
        /// </summary>
        private void DoOtherWindowHandle(ref WindowHandle th)
        {
            foreach (string strCaption in new string[]
            {
          activeWindow.Caption + "  [兼容模式]" ,
          activeWindow.Caption + "  [兼容模式] - Excel" ,
          activeWindow.Caption + "  [只读]" ,
          activeWindow.Caption + "  [只读] - Excel" ,
          activeWindow.Caption + "  [只读]  [兼容模式]" ,
          activeWindow.Caption + "  [只读]  [兼容模式] - Excel" ,
          activeWindow.Caption + "  [修复]" ,
          activeWindow.Caption + "  [修复] - Excel" ,
          activeWindow.Caption + "  [修复]  [兼容模式]" ,
          activeWindow.Caption + "  [修复]  [兼容模式] - Excel" ,
            })
            {
                // Stops at the first caption that yields a non-zero handle, so the earlier
                // variants take precedence.
                if (th.Long != IntPtr.Zero) break;
                th.Long = KExcelMainWindow.GetExcel7Handle(hXLD.Long, strCaption);
            }
        }
    }
}
