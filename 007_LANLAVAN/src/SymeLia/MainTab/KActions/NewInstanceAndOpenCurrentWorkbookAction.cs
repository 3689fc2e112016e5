/*
 * Starts a separate Excel instance and, if the active workbook has been saved, opens it there
 * read-only without updating links. The new window is then brought to the front. Do is registered
 * on LastClickEvent after the base check.
 */
using SymeLia.Common;
using SymeLia.Common.IKActions;
using SymeLia.Common.Units;
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;

namespace SymeLia.MainTab.KActions
{
    [KActionUIAttribute(Ids = "newInstanceAndOpenCurrentWorkbook")]
    public class NewInstanceAndOpenCurrentWorkbookAction : KActionBase, IKAction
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

        private bool Do()
        {
            // Path is empty for a workbook that has never been saved; in that case the new
            // instance is shown with nothing opened.
            string path = SymeLia.Common.Connect.ExcelApp.ActiveWorkbook.Path;
            _Application newExcel = Common.Connect.GetNewInstance();
            newExcel.Visible = true;

            if (!string.IsNullOrEmpty(path))
            {
                // Starts from the default Workbooks.Open arguments and overrides only link
                // updating and read-only.
                Dictionary<Workbook_Open_Args_Type, object> openDictionary = KOfficeFallibleApi.CreateDefaultWorkbooksOpenArgs();
                openDictionary[Workbook_Open_Args_Type.UpdateLinks] = false;
                // Read-only lets the copy open while the original stays open in this instance.
                openDictionary[Workbook_Open_Args_Type.ReadOnly] = true;

                // The FullName comes from this instance's active workbook, but it is opened in
                // newExcel; exceptions from the open are not propagated, as the method name
                // indicates.
                KOfficeFallibleApi.OpenNotThrowException(SymeLia.Common.Connect.ExcelApp.ActiveWorkbook.FullName, openDictionary, newExcel);
            }

            NativeMethods.SetForegroundWindow(newExcel.Hwnd);

            return true;
        }
    }
}
