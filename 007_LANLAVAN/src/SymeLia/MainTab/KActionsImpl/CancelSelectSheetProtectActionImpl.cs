/*
 * Asks once for a password and unprotects each selected sheet whose contents are protected. An
 * error on one sheet is logged and the loop goes on. The method returns false only when the
 * precondition check fails or an error escapes the loop; otherwise it returns true.
 */
#region Using directives

using System;
using System.Reflection;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using log4net;

#endregion

namespace SymeLia.MainTab.KActionsImpl
{
    public class CancelSelectSheetProtectActionImpl : KCommFunc
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool CancelSelectedSheetsProtect()
        {
            var app = Connect.ExcelApp;

            try
            {
                // Makes a user interrupt surface as a trappable error, which the outer catch turns
                // into false.
                app.EnableCancelKey = XlEnableCancelKey.xlErrorHandler;

                if (!KApplication.CurrentSatisfyCondition(KTrue, null, null, null, null, KTrue,
                                                          KTrue, null))
                {
                    return false;
                }

                string newPassWord;

                // Cancelling the box gives an empty string, and the loop still runs with it.
                newPassWord = Interaction.InputBox(LANLAVAN.Language.CommonHelper.GetValue("输入取消保护的密码(如果有才输入)"),
                                                   LANLAVAN.Language.CommonHelper.GetToolName(), "");

                // SelectedSheets yields untyped objects, so dynamic is used to reach
                // ProtectContents and Unprotect.
                foreach (var sh in app.ActiveWindow.SelectedSheets)
                {
                    if (((dynamic)sh).ProtectContents)
                    {
                        try
                        {
                            ((dynamic)sh).Unprotect(newPassWord);
                        }
                        catch (Exception ex)
                        {
                            // A failed unprotect on one sheet, such as a wrong password, is logged
                            // without stopping the other sheets.
                            _log.Error(ex);
                        }
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
