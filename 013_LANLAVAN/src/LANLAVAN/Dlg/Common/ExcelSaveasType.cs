/*
 * Builds a fixed, ordered list of Excel save-as formats. Each entry pairs a display label with an
 * integer Excel file-format code and a file extension. The static constructor fills the shared
 * list once, before any code first uses ExcelSaveasType. SaveasTypeInfo holds one entry and
 * returns its label from ToString, so an entry rendered as text shows the label while callers read
 * FormatValue and ExtName.
 */
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Dlg.Common
{
    /// <summary>
    /// Excel文件格式参数设定
    /// </summary>
    public class ExcelSaveasType
    {
        /// <summary>
        /// The field is public and writable, so any caller can add, remove or replace entries or
        /// the whole list. Callers see the entries in the order they are added below.
        /// </summary>
        public static List<SaveasTypeInfo> FileTypeControlHost;

        #region 构造函数
        /// <summary>
        /// Runs at most once per application domain, before the first access to any static member
        /// of ExcelSaveasType.
        /// </summary>
        static ExcelSaveasType()
        {
            FileTypeControlHost = new List<SaveasTypeInfo>();
            FileTypeControlHost.Add(new SaveasTypeInfo("默认保存格式", (int)Excel.XlFileFormat.xlWorkbookDefault, ".xlsx"));
            FileTypeControlHost.Add(new SaveasTypeInfo("Excel工作簿（启用宏）", (int)Excel.XlFileFormat.xlOpenXMLWorkbookMacroEnabled, ".xlsm"));
            FileTypeControlHost.Add(new SaveasTypeInfo("Excel二进制工作簿", (int)Excel.XlFileFormat.xlExcel12, ".xlsb"));
            FileTypeControlHost.Add(new SaveasTypeInfo("97-03 工作簿", (int)Excel.XlFileFormat.xlWorkbookNormal, ".xls"));
            FileTypeControlHost.Add(new SaveasTypeInfo("Excel XP/2003 XML电子表格", (int)Excel.XlFileFormat.xlXMLSpreadsheet, ".xml"));
            FileTypeControlHost.Add(new SaveasTypeInfo("Excel模板", (int)Excel.XlFileFormat.xlOpenXMLTemplate, ".xltx"));
            FileTypeControlHost.Add(new SaveasTypeInfo("启用宏的Excel模板", (int)Excel.XlFileFormat.xlOpenXMLTemplateMacroEnabled, ".xltm"));
            FileTypeControlHost.Add(new SaveasTypeInfo("基于Excel模板文件", (int)Excel.XlFileFormat.xlTemplate, ".xlt"));
            // This entry and the one at 29 pass integer literals rather than XlFileFormat members.
            // The number goes into FormatValue unchanged.
            FileTypeControlHost.Add(new SaveasTypeInfo("强制Unicode Text文本", -4158, ".txt"));
            // Extensions are not unique: ".txt" and ".csv" each appear twice, so an extension
            // alone cannot pick out one entry.
            FileTypeControlHost.Add(new SaveasTypeInfo("Unicode Text", (int)Excel.XlFileFormat.xlUnicodeText, ".txt"));
            FileTypeControlHost.Add(new SaveasTypeInfo("CSV", (int)Excel.XlFileFormat.xlCSV, ".csv"));
            FileTypeControlHost.Add(new SaveasTypeInfo("强制逗号分隔格式", 36, ".prn"));
            FileTypeControlHost.Add(new SaveasTypeInfo("DIF 文件", (int)Excel.XlFileFormat.xlDIF, ".dif"));
            FileTypeControlHost.Add(new SaveasTypeInfo("SYLK文件", (int)Excel.XlFileFormat.xlSYLK, ".slk"));
            FileTypeControlHost.Add(new SaveasTypeInfo("启用宏的Excel启动加载项", (int)Excel.XlFileFormat.xlOpenXMLAddIn, ".xlam"));
            FileTypeControlHost.Add(new SaveasTypeInfo("CSV(Windows)", (int)Excel.XlFileFormat.xlCSVWindows, ".csv"));
            FileTypeControlHost.Add(new SaveasTypeInfo("OpenDocument电子表格", (int)Excel.XlFileFormat.xlOpenDocumentSpreadsheet, ".ods"));

        }
        #endregion 
    }

    /// <summary>
    /// Excel保存文件格式信息
    /// </summary>
    public class SaveasTypeInfo
    {
        #region 构造函数
        /// <summary>
        /// Stores the three values as given, with no checks; null or empty names and extensions are
        /// kept.
        /// </summary>
        public SaveasTypeInfo(string showName, int formatValue, string extName)
        {
            this.ShowName = showName;
            this.FormatValue = formatValue;
            this.ExtName = extName;
        }
        #endregion

        #region 属性
        /// <summary>
        /// 显示名
        /// </summary>
        public string ShowName { get; set; }

        /// <summary>
        /// 保存类型参数
        /// </summary>
        public int FormatValue { get; set; }

        public string ExtName { get; set; }
        #endregion

        /// <summary>
        /// Returns the label as stored, so a null ShowName gives null text.
        /// </summary>
        public override string ToString()
        {
            return this.ShowName;
        }
    }
}
