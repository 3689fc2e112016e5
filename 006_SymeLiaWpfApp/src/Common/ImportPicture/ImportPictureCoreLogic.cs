/*
 * Lays a list of picture files out in a grid of Excel cells that starts at a chosen cell. Invoke
 * stores the settings and wraps the work in the Excel API start and end calls, logging any
 * exception rather than rethrowing it. The grid is walked twice. The first pass collects every
 * target cell so row heights and column widths are set in one call. The second pass adds each
 * picture and, if enabled, its mark. GetNextRange yields the cells from counters kept in fields,
 * so InitStartValue must reset them before each pass.
 */
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.WpfApp.Common.ImportPicture;
using log4net;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SymeLia.WpfApp.Common.ImportPicture
{
    public class ImportPictureCoreLogic
    {
        private static readonly ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private ImportPictureInfo m_importPictureInfo;
        /// <summary>
        /// m_currentIndex is the 1-based number of the next picture, m_currentLinePicture_Count
        /// counts pictures on the current grid row, and m_currentLineIndex is that row's row offset
        /// from ImportFirstRange.
        /// </summary>
        private int m_currentLinePicture_Count = 0;
        private int m_currentLineIndex = 0;
        private int m_currentIndex = 1;

        /// <summary>
        /// The last cell handed out, which the next column step starts from.
        /// </summary>
        private Range m_currentRange = null;

        public void Invoke(ImportPictureInfo importPicture)
        {
            m_importPictureInfo = importPicture;

            try
            {
                KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler);
                DoImport();
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
            }
            finally
            {
                // Runs on success and on failure, so the start call is always paired with this end
                // call.
                KApplication.RunExcelApiActionsEnd();
            }

        }

        private void DoImport()
        {
            PictureCommon pictureCommon = new PictureCommon(m_importPictureInfo.PictureOption);

            //设置当前行高，列宽
            SetCellsRowHeightColumwnWidth(pictureCommon);

            //做图片导入
            DoImportPictures(pictureCommon);
        }

        private void DoImportPictures(PictureCommon pictureCommon)
        {
            InitStartValue();

            foreach (var picture in m_importPictureInfo.Files)
            {
                var range = GetNextRange();
                if (range == null) return;
 
                // A mark is written only for pictures that AddPicture reports as added.
                if(pictureCommon.AddPicture(range, picture))
                {
                    if (m_importPictureInfo.MarkInfo.IsWriteMark)
                    {
                        pictureCommon.AddMark(range, picture, m_importPictureInfo.MarkInfo.MarkContent, m_importPictureInfo.MarkInfo.MarkPosition);
                    }
                }
            }
        }

        //设置行高列宽
        private void SetCellsRowHeightColumwnWidth(PictureCommon pictureCommon)
        {
            InitStartValue();

            List<Range> ranges = new List<Range>();
            foreach (var picture in m_importPictureInfo.Files)
            {
                var range = GetNextRange();
                // GetNextRange yields one cell per file, so this list ends up with one range per
                // file, in file order.
                if (range == null) break;
                ranges.Add(range);
            }

            pictureCommon.SetRowHeightColWidth(m_importPictureInfo.ImportFirstRange, m_importPictureInfo.Files, ranges);
        }

        private void InitStartValue()
        {
            m_currentIndex = 1;
            m_currentLinePicture_Count = 0;
            m_currentLineIndex = 0;
        }

        // 获取下一个待插入的单元格
        private Range GetNextRange()
        {
            if (m_currentIndex > m_importPictureInfo.Files.Count) return null;

            if (m_currentIndex == 1)
            {
                //设置第一张，即起始张
                m_currentLinePicture_Count = 1;
                m_currentRange = m_importPictureInfo.ImportFirstRange;
            }
            else if (m_importPictureInfo.TypoRule.PerLinePictureCount > m_currentLinePicture_Count)
            {
                //继续设置当前行 添加图片
                m_currentLinePicture_Count++;
                // Skips ColumnInterval empty columns to the right of the previous cell.
                m_currentRange = m_currentRange.Offset[0, m_importPictureInfo.TypoRule.ColumnInterval + 1];
            }
            else
            {
                //设置下一行
                m_currentLineIndex += m_importPictureInfo.TypoRule.RowInterval + 1;
                // Each new row is offset from ImportFirstRange, so it starts in the first column.
                // Example: PerLinePictureCount 2, ColumnInterval 1, RowInterval 0 and start B2
                // give B2, D2, B3, D3. A count of 0 or 1 puts one picture per row.
                m_currentRange = m_importPictureInfo.ImportFirstRange.Offset[m_currentLineIndex];
                m_currentLinePicture_Count = 1;
            }

            m_currentIndex++;
            return m_currentRange;
        }
    }
}
