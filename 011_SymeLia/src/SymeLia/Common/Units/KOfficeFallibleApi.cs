/*
 * Wraps Workbooks.Open so that failures are logged and reported as null. Callers build the
 * argument dictionary with CreateDefaultWorkbooksOpenArgs, overwrite the entries they need, and
 * pass it to OpenNotThrowException, which spreads the entries into the positional parameters of
 * Open.
 */
using System;
using System.Collections.Generic;
using log4net;
using Microsoft.Office.Interop.Excel;

namespace SymeLia.Common.Units
{
    /// <summary>
    /// 可能失败的宿主调用：失败时记日志、返回 null，不抛出异常。
    /// </summary>
    public static class KOfficeFallibleApi
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Workbooks.Open 的全部可选参数，初值都是“不指定”（Type.Missing）
        /// </summary>
        public static Dictionary<Workbook_Open_Args_Type, object> CreateDefaultWorkbooksOpenArgs()
        {
            var dictArgs = new Dictionary<Workbook_Open_Args_Type, object>();
            foreach (Workbook_Open_Args_Type argType in Enum.GetValues(typeof(Workbook_Open_Args_Type)))
            {
                // Every enum member gets an entry, so each lookup in OpenNotThrowException finds
                // its key; Type.Missing lets Excel use its own default for that parameter.
                dictArgs[argType] = Type.Missing;
            }
            return dictArgs;
        }

        /// <summary>
        /// 用给定参数打开工作簿；application 为 null 时用当前宿主。打开失败返回 null。
        /// </summary>
        public static Workbook OpenNotThrowException(string fileName, Dictionary<Workbook_Open_Args_Type, object> dictArgs, _Application application)
        {
            try
            {
                // When application is null the shared Connect.ExcelApp is used; passing another
                // instance opens the file in that instance.
                Workbooks workbooks = (application ?? Connect.ExcelApp).Workbooks;
                // The arguments follow the parameter order of Workbooks.Open, so each key must go
                // to its own position. A dictionary missing any of these keys throws
                // KeyNotFoundException inside the try, which is logged and returned as null like
                // any failed open.
                return workbooks.Open(fileName,
                    dictArgs[Workbook_Open_Args_Type.UpdateLinks], dictArgs[Workbook_Open_Args_Type.ReadOnly],
                    dictArgs[Workbook_Open_Args_Type.Format], dictArgs[Workbook_Open_Args_Type.Password],
                    dictArgs[Workbook_Open_Args_Type.WriteResPassword], dictArgs[Workbook_Open_Args_Type.IgnoreReadOnlyRecommended],
                    dictArgs[Workbook_Open_Args_Type.Origin], dictArgs[Workbook_Open_Args_Type.Delimiter],
                    dictArgs[Workbook_Open_Args_Type.Editable], dictArgs[Workbook_Open_Args_Type.Notify],
                    dictArgs[Workbook_Open_Args_Type.Converter], dictArgs[Workbook_Open_Args_Type.AddToMru],
                    dictArgs[Workbook_Open_Args_Type.Local], dictArgs[Workbook_Open_Args_Type.CorruptLoad]);
            }
            catch (Exception err)
            {
                // The exception is logged and swallowed. Callers see only null and cannot tell a
                // missing file from a password or format problem.
                log.Error(err);
                return null;
            }
        }
    }
}
