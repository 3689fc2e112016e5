/*
 * Finds and replaces text inside worksheet cells, and rebuilds cells from streamed element events.
 * ProcessElement reads a cell's value, looks up shared-string indexes in the workbook's shared
 * string table, and rewrites matching cells as plain strings. For each cell, StartElement, Text
 * and EndElement must be called in that order. StartElement creates a copy holding only the
 * reference, Text sets its value, and EndElement appends it to the matching row and then clears
 * it.
 */
using System;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml;

namespace SymeLia.ProfessionalTab.Group.FindReplace
{
    internal class SheetDataSaxHandler
    {
        private readonly Worksheet _worksheet;
        /// <summary>
        /// The cell being built between StartElement and EndElement; it is null outside that span.
        /// </summary>
        private Cell _currentCell;

        public SheetDataSaxHandler(Worksheet worksheet)
        {
            _worksheet = worksheet;
        }

        public void ProcessElement(OpenXmlElement element,string findStr,string replace)
        {
            if (!string.IsNullOrEmpty(findStr) && element is Cell cellElement && cellElement.CellValue != null)
            {
                string text = cellElement.CellValue.Text;
                if (cellElement.DataType != null && cellElement.DataType.Value == CellValues.SharedString)
                {
                    text = GetSharedStringText(text);
                }
                if (text == null || !text.Contains(findStr))
                {
                    return;
                }
                // Every occurrence is replaced, for example text "a-b-a" with find "a" and a null
                // replace gives "-b-". The value now holds the text itself, so the type is
                // switched to String and the value is no longer read as a shared-string index.
                cellElement.CellValue.Text = text.Replace(findStr, replace ?? string.Empty);
                cellElement.DataType = new EnumValue<CellValues>(CellValues.String); // 如果原来是字符串类型
            }
        }

        private string GetSharedStringText(string index)
        {
            var table = _worksheet.WorksheetPart?.GetParentParts().OfType<WorkbookPart>().FirstOrDefault()?.SharedStringTablePart?.SharedStringTable;
            // A missing table or a non-numeric or negative index gives null, and ProcessElement
            // then leaves the cell unchanged.
            if (table == null || !int.TryParse(index, out int i) || i < 0)
            {
                return null;
            }
            // An index past the end of the table also gives null through ElementAtOrDefault.
            return table.Elements<SharedStringItem>().ElementAtOrDefault(i)?.InnerText;
        }
        public void StartElement(OpenXmlElement element)
        {
            // 处理开始元素
            if (element is Cell)
            {
                _currentCell = new Cell();
                _currentCell.CellReference = ((Cell)element).CellReference;
            }
        }

       
        public void EndElement(OpenXmlElement element)
        {
            // 处理结束元素
            if (element is Cell)
            {
                // Appends to the matching row of the worksheet's SheetData.
                var sheetData = _worksheet.GetFirstChild<SheetData>() ?? _worksheet.AppendChild(new SheetData());
                var rowIndex = (element.Parent as Row)?.RowIndex;
                // When the parent row has no RowIndex, nothing matches, so a new row without an
                // index is appended.
                var row = sheetData.Elements<Row>().FirstOrDefault(r => rowIndex != null && r.RowIndex != null && r.RowIndex.Value == rowIndex.Value);
                if (row == null)
                {
                    row = sheetData.AppendChild(new Row { RowIndex = rowIndex });
                }
                row.AppendChild(_currentCell);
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
