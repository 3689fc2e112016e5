using System;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml;

namespace SymeLia.ProfessionalTab.Group.FindReplace
{
    /// <summary>
    /// Rebuilds cells through StartElement, Text and EndElement, and separately does in-place text
    /// replacement through ProcessElement.
    /// </summary>
    internal class SheetDataSaxHandler
    {
        private readonly Worksheet _worksheet;
        private Cell _currentCell;

        public SheetDataSaxHandler(Worksheet worksheet)
        {
            _worksheet = worksheet;
        }

        public void ProcessElement(OpenXmlElement element,string findStr,string replace)
        {
            // A null or empty search string is skipped. Cells with no CellValue are left
            // untouched.
            if (!string.IsNullOrEmpty(findStr) && element is Cell cellElement && cellElement.CellValue != null && cellElement.CellValue.Text.Contains(findStr))
            {
                // A null replacement is treated as empty, so matches are deleted.
                cellElement.CellValue.Text = cellElement.CellValue.Text.Replace(findStr, replace ?? string.Empty);
                // After replacement the value is stored as a literal string, even if the cell was
                // numeric.
                cellElement.DataType = new EnumValue<CellValues>(CellValues.String); // 如果原来是字符串类型
            }
        }
        public void StartElement(OpenXmlElement element)
        {
            // 处理开始元素
            if (element is Cell)
            {
                // Only the reference is copied into the new cell; a later Text call supplies the
                // value.
                _currentCell = new Cell();
                _currentCell.CellReference = ((Cell)element).CellReference;
            }
        }

       
        public void EndElement(OpenXmlElement element)
        {
            // 处理结束元素
            if (element is Cell)
            {
                // Appends to the worksheet, not to its SheetData.
                _worksheet.AppendChild(_currentCell);
                _currentCell = null;
            }
        }

         
        public void Text(string text)
        {
            // 处理文本节点
            if (_currentCell != null)
            {
                _currentCell.CellValue = new CellValue(text);
            }
        }

    
        public void Comment(string text)
        {
            // 处理注释
        }
    }	
}
