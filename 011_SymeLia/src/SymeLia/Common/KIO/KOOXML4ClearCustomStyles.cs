/*
 * Strips an .xlsx or .xlsm workbook down to a minimal stylesheet in place, and returns false for
 * any other extension. Files over 5 MB are unzipped into a temporary folder beside the original.
 * Their xl/styles.xml is rewritten and the folder is zipped back over the same path. Smaller files
 * are edited through the Open XML SDK. Both routes share ResetToMinimalStyles, which replaces
 * fonts, fills, borders, styles and number formats. It keeps as many cell and differential formats
 * as before, so existing indexes stay valid.
 */
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.IO;
using System.Linq;

namespace SymeLia.Common.KIO
{
    public class KOOXML4ClearCustomStyles
    {
        private static readonly log4net.ILog s_log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// 清除自定义样式
        /// </summary>
        /// <param name="filePath">清除文件流路径</param>
        /// <returns></returns>
        public static bool RemoveCustomStyles(string filePath)
        {
            FileInfo fileInfo = new FileInfo(filePath);
            // The extension is lower-cased so that names such as "Book.XLSX" still match.
            string extension = fileInfo.Extension.ToLower();
            if (extension.Equals(".xlsm") || extension.Equals(".xlsx"))
            {
                // The limit is 5 * 1024 * 1024 = 5,242,880 bytes, and a file of exactly that size
                // takes the SDK branch below.
                if (fileInfo.Length > 1024 * 1024 * 5)//大于5M的文件使用直接解析文件
                {
                    // A GUID-named folder in the workbook's own directory cannot collide with an
                    // existing folder, but it needs write access there.
                    string tempFolder = System.IO.Path.Combine(fileInfo.DirectoryName, System.Guid.NewGuid().ToString());
                    // Passing true deletes the source workbook after extraction, so the file
                    // exists again only once the folder is zipped back to the same path.
                    KZipHelper.UnzipFile(filePath, tempFolder, true);
                    string filePath1 = System.IO.Path.Combine(tempFolder, "xl", "styles.xml");
                    // 样式部件以最小化样式重写（不删除：工作簿关系与内容类型仍指向它）
                    if (System.IO.File.Exists(filePath1))
                    {
                        // Read first, so the reset knows how many formats the cells refer to.
                        var stylesheet = new Stylesheet(System.Xml.Linq.XElement.Load(filePath1).ToString());
                        ResetToMinimalStyles(stylesheet);
                        // The edited stylesheet's OuterXml overwrites the extracted part before
                        // the folder is repacked.
                        System.IO.File.WriteAllText(filePath1, stylesheet.OuterXml);
                    }
                    // Passing true removes the temporary folder once the archive has been written.
                    KZipHelper.ZipFolder(tempFolder, filePath, true);
                }
                else
                {
                    // The document is opened for editing, and its changes are written back when
                    // the using block disposes it.
                    using (var spreadsheetDoc = SpreadsheetDocument.Open(filePath, true))
                    {
                        // 获取工作簿部分
                        var workbookPart = spreadsheetDoc.WorkbookPart;
                        if (workbookPart == null)
                        {
                            s_log.Error("WorkbookPart is null.");
                            return false;
                        }

                        // 清除工作簿中的自定义样式
                        RemoveCustomStylesFromStylesPart(workbookPart);

                        // 保存工作簿部分
                        workbookPart.Workbook.Save();
                    }
                }
                // This is also returned when the workbook has no styles part, because that case is
                // skipped without error.
                return true;
            }
            // For any other extension the file is left untouched.
            return false;
        }

        /// <summary>
        /// 从样式部分清除自定义样式
        /// </summary>
        /// <param name="workbookPart">工作簿部分</param>
        private static void RemoveCustomStylesFromStylesPart(WorkbookPart workbookPart)
        {
            var stylesPart = workbookPart.WorkbookStylesPart;
            // A workbook without a styles part is left as it is.
            if (stylesPart != null)
            {

                // 重置为最小化的样式
                var stylesheet = stylesPart.Stylesheet;
                ResetToMinimalStyles(stylesheet);

                // 保存更改
                stylesheet.Save();
            }
        }

        /// <summary>
        /// 重置样式表为最小化的样式
        /// </summary>
        /// <param name="stylesheet">样式表</param>
        private static void ResetToMinimalStyles(Stylesheet stylesheet)
        {
            // 1. 配置字体
            stylesheet.Fonts = new Fonts(new Font());
            // Count is an attribute, so it is set by hand to match the single child.
            stylesheet.Fonts.Count = 1;

            // 2. 配置填充 必要配置填充
            stylesheet.Fills = new Fills(
                new Fill(new PatternFill { PatternType = PatternValues.None }),
                new Fill(new PatternFill { PatternType = PatternValues.Gray125 })
            );
            // The first two fill slots hold the reserved None and Gray125 patterns.
            stylesheet.Fills.Count = 2;

            // 3. 配置边框
            stylesheet.Borders = new Borders(new Border());
            stylesheet.Borders.Count = 1;

            // 4. 配置单元格样式和样式格式
            stylesheet.CellStyleFormats = new CellStyleFormats(new CellFormat());
            stylesheet.CellStyleFormats.Count = 1;

            // Cells, rows and columns keep their style indexes, so each of the old formats becomes
            // a plain one and every index still points at a format.
            int cellFormatCount = Math.Max(1, stylesheet.CellFormats == null ? 0 : stylesheet.CellFormats.Elements<CellFormat>().Count());
            stylesheet.CellFormats = new CellFormats(Enumerable.Range(0, cellFormatCount).Select(i => new CellFormat()));
            stylesheet.CellFormats.Count = (uint)cellFormatCount;

            // FormatId 0 points at the single CellStyleFormats entry created above.
            var normalStyle = new CellStyle()
            {
                Name = "Normal",
                FormatId = 0,
                BuiltinId = 0
            };

            stylesheet.CellStyles = new CellStyles(normalStyle);
            stylesheet.CellStyles.Count = 1;

            // 5. 配置差异格式（条件格式仍按序号引用，所以保留同样多个空格式）
            int differentialFormatCount = stylesheet.DifferentialFormats == null ? 0 : stylesheet.DifferentialFormats.Elements<DifferentialFormat>().Count();
            stylesheet.DifferentialFormats = new DifferentialFormats(Enumerable.Range(0, differentialFormatCount).Select(i => new DifferentialFormat()));
            stylesheet.DifferentialFormats.Count = (uint)differentialFormatCount;

            // 6. 配置表格样式
            stylesheet.TableStyles = new TableStyles
            {
                Count = 0,
                DefaultTableStyle = "",
                DefaultPivotStyle = ""
            };

            // 7. 配置数字格式
            if (stylesheet.NumberingFormats != null)
            {
                // Custom number formats are dropped only when the element exists, and the new
                // empty cell formats reference none of them.
                stylesheet.NumberingFormats.RemoveAllChildren();
                stylesheet.NumberingFormats.Count = 0;
            }
        }

    }
}
