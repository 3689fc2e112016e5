/*
 * Interfaces for find/replace engines: one for open workbooks and one for files given by path,
 * each taking its options through SetFindReplaceOption. A sheet-level part handles headers and
 * footers. Find methods return per-workbook results, and replace methods return a count as long.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;

namespace SymeLia.ProfessionalTab.Group.FindReplace
{
    public interface IFindReplaceOption
    {
        bool SetFindReplaceOption(FindReplaceOption findReplaceOption);
    }

    public interface IFindReplaceSheet
    {
        void FindHeader(Object sheet, WorksheetResult worksheetResult);

        void FindFooter(Object sheet, WorksheetResult worksheetResult);

        long ReplaceHeader(Object sheet); 

        long ReplaceFooter(Object sheet);
    }

    /// <summary>
    /// 当前打开的工作簿使用的底层方式
    /// </summary>
    public interface IFindReplaceOpenWorkbooks : IFindReplaceOption
    {
        List<WorkbookFindReplaceResult> FindOpenWorkbooks();
        long ReplaceOpenWorkbooks();
        void Replace();
        void FindNext();
    }

    /// <summary>
    /// 文件目录查找/替换的底层方式
    /// </summary>
    public interface IFindReplace4File : IFindReplaceOption
    {
        List<WorkbookFindReplaceResult> FindFiles(List<string> files);

        long ReplaceFiles(List<string> files);
    }
}
