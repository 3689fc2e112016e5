/*
 * Turns cell contents into pictures on the sheet. For each cell of source with non-empty text, the
 * caller's makeImage builds a bitmap from the text and the cell's relative address. The bitmap is
 * saved to a uniquely named PNG in the temp folder and embedded at the top-left corner of the
 * offset cell. The picture is named after the source address, and the temp file is then deleted.
 * The returned count covers only pictures that were actually added.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;

namespace SymeLia.HomePageTab.Group.ExcelTaskPane
{
    /// <summary>
    /// 二维码/条形码窗格的输出：为区域中每个非空单元格的内容生成图片，放在其右侧 columnOffset 列的单元格上
    /// </summary>
    public static class CodePictures
    {
        /// <summary>
        /// makeImage(内容, 单元格地址) 返回图片（null 为不生成）；返回生成的图片个数
        /// </summary>
        public static int InsertPictures(Range source, Func<string, string, Bitmap> makeImage, int columnOffset, float width, float height)
        {
            int count = 0;
            Worksheet sheet = source.Worksheet;
            foreach (Range cell in source.Cells)
            {
                // Convert.ToString turns an empty cell's null Value2 into an empty string, so
                // blank cells are skipped.
                string text = Convert.ToString(cell.Value2);
                if (string.IsNullOrEmpty(text))
                {
                    continue;
                }
                // The relative address has no $ signs, e.g. "B3", which also names the shape
                // "Code_B3".
                string address = cell.get_Address(false, false);
                using (Bitmap bitmap = makeImage(text, address))
                {
                    if (bitmap == null)
                    {
                        continue;
                    }
                    string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
                    bitmap.Save(file, ImageFormat.Png);
                    try
                    {
                        // With columnOffset 1 and source cell A2, the picture's corner sits on B2.
                        Range target = cell.get_Offset(0, columnOffset);
                        // linkToFile false and saveWithDocument true embed the image in the
                        // workbook, so the picture no longer depends on the temp file once it is
                        // inserted.
                        Shape shape = sheet.Shapes.AddPicture(file, MsoTriState.msoFalse, MsoTriState.msoTrue,
                            (float)(double)target.Left, (float)(double)target.Top, width, height);
                        shape.Name = "Code_" + address;
                        count++;
                    }
                    finally
                    {
                        // Runs even when AddPicture throws, so no temp file is left behind for
                        // that cell.
                        File.Delete(file);
                    }
                }
            }
            return count;
        }
    }
}
