/*
 * Lays out copies of an Excel template range as a grid of labels on a new worksheet, one label per
 * row of a source data block, and fills each copy from the rules read out of the template cells.
 * DoTypo gathers the template range, rules, source data and page settings into fields, runs the
 * licence check and the column check, then calls DoCore, which dispatches on the output model. For
 * work cards, OutputWorkCard walks the grid: FillTemplate2NewRange copies the template into the
 * slot computed by GetTargeRowOrCol, and FillTargetRange writes text, barcode, QR or picture
 * content from the current data row. InputSourceDB.CurrentIsUseing is the shared cursor: it counts
 * the labels placed, picks the data row, and drives InsertHPageBreaks. Problems recorded along the
 * way are written by WriterResult to one more new sheet at the end.
 */
namespace SymeLia.ProfessionalTab.Functions.PrintLabel
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Reflection;
    using System.IO;
    using System.Text;
    using SymeLia.Common;
    using SymeLia.Common.Authority;
    using SymeLia.Common.KExtensions;
    using SymeLia.Common.KIO;
    using SymeLia.Common.Units;
    using SymeLia.ProfessionalTab.Group.PrintLabel.PrintLabelOption;
    using LANLAVAN.Melretro.KLocalhost;
    using SymeLia.ProfessionalTab.Group.ExcelTaskPane.QRCode;
    using log4net;
    using log4net.Util;
    using Microsoft.Office.Interop.Excel;
    using Microsoft.VisualBasic.ApplicationServices;
    using ZXing;
    using File = System.IO.File;

    /// <summary>
    /// State lives in instance fields that DoTypo sets and the private helpers read, so the helpers
    /// only make sense while a DoTypo call is running.
    /// </summary>
    public class PrintLabelImpl
    {
        #region attributions

        private static readonly ILog s_log =
            LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Label cap passed to the licence check in HasPermissioinOrLimit and shown in the message
        /// it builds.
        /// </summary>
        private static int s_community_max_limit = 10;

        private InputDataAndTemplet m_inputDataAndTempletTableModel;
        private OutputRules m_outputRules;
        private TypoPageSet m_typoPageSet;

        private Worksheet m_targetWorksheet;
        /// <summary>
        /// Source data plus the CurrentIsUseing cursor; null when the source workbook is not open,
        /// which makes DoTypo return false.
        /// </summary>
        private InputSourceDB m_outputSourceDb;
        private Range m_templateRange;
        private RangeInfo m_templateRangeInfo;
        private Application m_app;
        /// <summary>
        /// Rows for the result sheet; DoTypo creates a fresh list each run, and only
        /// FillTargetRange adds to it, for picture files that do not exist.
        /// </summary>
        private List<OutputLabelResult> m_outputLabelResult;
        private OutputModel m_outputModel;
        /// <summary>
        /// Template row heights from top to bottom, filled by InitSelectRangeRowHeight and read by
        /// position for each target range.
        /// </summary>
        private readonly List<double> m_rowHeights = new List<double>();
        /// <summary>
        /// Created by InitCircleOuput only when the circle output option is not Single; otherwise
        /// it stays null.
        /// </summary>
        private CircleOutput m_circleOutput;
        /// <summary>
        /// Template column widths, captured on the first SetColumnWidth call and reused for every
        /// later label.
        /// </summary>
        private List<double> m_columns = null;

        #endregion

        #region contructs

        public PrintLabelImpl()
        {
            this.Debug = false;
        }

        #endregion

        #region properties

        /// <summary>
        /// When true, logs source and target addresses and skips the Excel API start/end bracket,
        /// the progress form and the final message box.
        /// </summary>
        public bool Debug { get; set; }

        #endregion

        #region interface

        /// <summary>
        /// Returns false when the source workbook cannot be found, the licence check refuses, or a
        /// rule names a missing column. Otherwise it returns true even if DoCore threw, because
        /// that exception is only logged.
        /// </summary>
        public bool DoTypo(Application app,
            InputDataAndTemplet inputDataAndTempletTableModel,
            TypoPageSet printPageSet, OutputRules outputRules = null)
        {
            m_outputLabelResult = new List<OutputLabelResult>();
            m_app = app;
            m_typoPageSet = printPageSet;
            // Must come first, because GetCopyRange finds the sheet through app.ActiveWorkbook.
            inputDataAndTempletTableModel.TemplateActiveWindow.Activate();
            TemplateTable templateTable = inputDataAndTempletTableModel.TemplateTable;
            m_templateRange = this.GetCopyRange(m_app, templateTable.WorksheetName, templateTable.SelectRangeAddress);
            m_templateRangeInfo = m_templateRange.GetRangeInfo();
            // Rules passed in by the caller are used as given; otherwise they are parsed from the
            // template cells' formulas and keyed by 1-based cell position.
            m_outputRules = outputRules ?? this.GetRules(m_templateRange);
            m_inputDataAndTempletTableModel = inputDataAndTempletTableModel;
            m_outputSourceDb = this.GetSourceDB(inputDataAndTempletTableModel.DataSource);
            if (m_outputSourceDb == null)
            {
                return false;
            }
            // InitOutputModel reads m_outputRules and the circle option, so it must run after both
            // are set.
            InitOutputModel();
            InitCircleOuput();

            // Needs m_outputSourceDb for its row count, so it runs after the source lookup.
            if (!HasPermissioinOrLimit())
            {
                return false;
            }

            if (!CheckCloumns())
            {
                return false;
            }

            if (this.Debug)
            {
                s_log.Info("源区域：" + m_templateRange.Parent.Name + "!" +
                           m_templateRange.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing]);
            }
            
            try
            {
                if (!this.Debug)
                {
                    // Start and End bracket all Excel calls made by DoCore. The finally block runs
                    // End and shows the done message even when DoCore throws.
                    KApplication.RunExcelApiActionsStart(XlEnableCancelKey.xlErrorHandler, false, false, false, m_app);
                }
                DoCore(app);
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
            }
            finally
            {
                if (!this.Debug)
                {
                    KApplication.RunExcelApiActionsEnd(true, true, true, m_app);
                    MessageBoxExt.Show("标签已生成，请检查后再打印！");
                }
            }
            // Runs after the finally block, so the result sheet is written once the Excel API
            // bracket is closed.
            WriterResult();
            return true;
        }

        private void InitCircleOuput()
        {
            if (m_inputDataAndTempletTableModel.CircleOutput.OutputOptionType == OutputOptionType.Single)
            {
                return;
            }
            m_circleOutput = new CircleOutput();
        }

        /// <summary>
        /// A Single option gives the work-card model and any other option gives storage. Any
        /// total-details rule in the map then switches to expressage and ends the scan, whatever
        /// the option.
        /// </summary>
        private void InitOutputModel()
        {
            if (m_inputDataAndTempletTableModel.CircleOutput.OutputOptionType == OutputOptionType.Single)
            {
                m_outputModel = OutputModel.WorkCard_Scene;
            }
            else
            {
                m_outputModel = OutputModel.Storage_Scenc;
            }

            foreach (var num in m_outputRules.OutputRuleDict.Keys)
            {
                if (m_outputRules.OutputRuleDict[num].OutputRuleType == OutputRuleType.TotalDetailsRule)
                {
                    m_outputModel = OutputModel.Expressage_scenc;
                    return;
                }
            }
        }

        /// <summary>
        /// Refreshes the auth info, then lets IsLimitUseFunction weigh the cap against the number
        /// of source rows; its answer is returned as the permission.
        /// </summary>
        private bool HasPermissioinOrLimit()
        {
            string msg = string.Format("您现在是易用宝社区版用户，仅能生成 {0} 个标签。\n\r\n\r如需使用本功能的完整版，请激活为商业版。", s_community_max_limit);

            IAuthInfo authInfo = AuthManager.GetAuthInfo();
            authInfo.Update();
            return authInfo.IsLimitUseFunction(s_community_max_limit, m_outputSourceDb.DataBlockInfo.RowCount, msg);
        }

        /// <summary>
        /// Collects every field name a rule needs that is not among the source columns. Common,
        /// picture, barcode and total-details rules add one name each; a custom QR rule adds each
        /// column in PrefixAndFieldNames; any other QR rule adds each entry in Fields. On any miss
        /// it shows one error listing template address and name for each, and returns false.
        /// </summary>
        private bool CheckCloumns()
        {
            List<ColumNameInfo> results = new List<ColumNameInfo>();
            foreach (var key in this.m_outputRules.OutputRuleDict.Keys)
            {
                if (this.m_outputRules.OutputRuleDict[key].OutputRuleType == OutputRuleType.CommonRule ||
                    this.m_outputRules.OutputRuleDict[key].OutputRuleType == OutputRuleType.PictureRule ||
                    this.m_outputRules.OutputRuleDict[key].OutputRuleType == OutputRuleType.BarCodeRule ||
                    this.m_outputRules.OutputRuleDict[key].OutputRuleType == OutputRuleType.TotalDetailsRule)
                {
                    IsExistColname(results, this.m_outputRules.OutputRuleDict[key].OuputRule.OutputFieldName, key);
                }
                else if (this.m_outputRules.OutputRuleDict[key].OutputRuleType == OutputRuleType.QrCodeRule)
                {
                    QrCodeOutputRule qrRule = (QrCodeOutputRule) this.m_outputRules.OutputRuleDict[key].OuputRule;
                    if (qrRule.IsQrCustom)
                    {
                        foreach (var prefixAndFieldName in qrRule.PrefixAndFieldNames)
                        {
                            IsExistColname(results, prefixAndFieldName.ColumnName, key);
                        }
                    }
                    else
                    {
                        foreach (var columName in qrRule.Fields)
                        {
                            IsExistColname(results, columName, key);
                        }
                    }
                }
            }

            if (results.Count != 0)
            {
                List<string> resultStrings = new List<string>();
                foreach (var result in results)
                {
                    // Cells with a single index counts through the template range row by row, so
                    // the rule key maps back to its template cell; for example, key 5 in a range
                    // of 2 rows by 3 columns is the second cell of row 2.
                    resultStrings.Add(m_templateRange.Cells[result.Index, Type.Missing].Address + " : " + result.ColumnName);
                }

                string resultString = string.Join("\n\r", resultStrings);
                MessageBoxExt.Show("模板中指定的列名不存在于数据源区域中，请重新设置检查！\n\r\n\r" + resultString, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds a record only when the name is absent; a missing name used by several rules gives
        /// one record per use.
        /// </summary>
        private void IsExistColname(List<ColumNameInfo> results, string colName, int index)
        {
            if (!m_outputSourceDb.DataBlockInfo.ColumNames.Contains(colName))
            {
                results.Add(new ColumNameInfo()
                {
                    Index = index,
                    ColumnName = colName,
                    IsExist = false,
                });
            }
        }

        #region wirteResult

        /// <summary>
        /// Index holds the rule key, which is the template cell position.
        /// </summary>
        private class ColumNameInfo
        {
            public int Index { get; set; }
            public string ColumnName { get; set; }
            public bool IsExist { get; set; }
        }

        /// <summary>
        /// Skipped when there are no records, so no extra sheet is added. Row 1 gets four headers
        /// (field name, row number, result, note), and the records follow from row 2 in the order
        /// they were added.
        /// </summary>
        private void WriterResult()
        {
            if (m_outputLabelResult.Count == 0)
            {
                return;
            }
            Worksheet resultSheet = AddNewSheet(m_app);

            resultSheet.Cells[1, 1].Value = "列名";
            resultSheet.Cells[1, 2].Value = "行号";
            resultSheet.Cells[1, 3].Value = "结果";
            resultSheet.Cells[1, 4].Value = "说明";

            var index = 2;
            foreach (var result in m_outputLabelResult)
            {
                var subIndex = 0;
                resultSheet.Cells[index, ++subIndex].Value = result.FieldName;
                resultSheet.Cells[index, ++subIndex].Value = result.RowIndex;
                resultSheet.Cells[index, ++subIndex].Value = result.Result;
                resultSheet.Cells[index, ++subIndex].Value = result.Note;
                index++;
            }
        }

        #endregion

        /// <summary>
        /// For work cards the result is rows times columns of the source, so 10 rows and 4 columns
        /// give 40. Any other model throws here, and DoTypo catches and logs it.
        /// </summary>
        private int GetLabelCount()
        {
            if (m_outputModel == OutputModel.WorkCard_Scene)
            {
                return m_outputSourceDb.DataBlockInfo.RowCount*m_outputSourceDb.DataBlockInfo.ColumNames.Count;
            }
            throw new Exception("GetLabelCount");
        }

        /// <summary>
        /// Read once per DoCore so that SetColumnWidthAndRowHeight can give each copy the
        /// template's row heights.
        /// </summary>
        private void InitSelectRangeRowHeight()
        {
            foreach (Range row in m_templateRange.Rows)
            {
                m_rowHeights.Add(row.RowHeight);
            }
        }

        private void StartProgressForm()
        {
            if (!this.Debug)
            {
                KProgress.InitialProgressNotForm("生成标签功能", "正在运行中, 请稍候...", GetLabelCount());
            }
        }

        private void CloseProgressForm()
        {
            if (!this.Debug)
            {
                KProgress.CloseNotFormProgess();
            }
        }

        #endregion

        /// <summary>
        /// Sheets.Add makes the new sheet active, and GetTargetRange builds its ranges through
        /// m_app.Cells, which points at the active sheet.
        /// </summary>
        private void DoCore(Application app)
        {
            m_targetWorksheet = AddNewSheet(app);
            InitSelectRangeRowHeight();
            StartProgressForm();
            switch (m_outputModel)
            {
                case OutputModel.WorkCard_Scene:
                    OutputWorkCard();
                    break;
                case OutputModel.Storage_Scenc:
                    OutputStorage();
                    break;
                case OutputModel.Expressage_scenc:
                    OutputExpressage();
                    break;
            }
            CloseProgressForm();
        }

        private void OutputExpressage()
        {
        }

        private void OutputStorage()
        {
        }

        /// <summary>
        /// Lays out labels OneLineLabelCount wide, with the number of label rows rounded up. For
        /// example, 10 data rows at 3 per line give 4 label rows, and the last holds one label
        /// because the inner loop stops once CurrentIsUseing reaches RowCount. Row heights are set
        /// only for the first label in each label row, and column widths only in the first label
        /// row. A false from KProgress.Update stops the whole layout.
        /// </summary>
        private void OutputWorkCard()
        {
            // OutputModel.WorkCard_Scene
            int total = (int) Math.Ceiling(m_outputSourceDb.DataBlockInfo.RowCount*1.0/m_typoPageSet.OneLineLabelCount);

            for (int rowIndex = 0; rowIndex < total; rowIndex++)
            {
                for (int i = 0; i < m_typoPageSet.OneLineLabelCount; i++)
                {
                    if (m_outputSourceDb.CurrentIsUseing >= m_outputSourceDb.DataBlockInfo.RowCount)
                    {
                        break;
                    }
                    bool isSetRowHeight = i == 0;
                    bool isSetColumnWidth = rowIndex == 0;
                    Range sourceRange1 = FillTemplate2NewRange(rowIndex, i, isSetRowHeight, isSetColumnWidth);
                    if (!Debug && !KProgress.Update())
                    {
                        return;
                    }
                    // Runs after each label, when CurrentIsUseing already counts that label.
                    InsertHPageBreaks(sourceRange1);
                }
            }
        }

        /// <summary>
        /// Turns the slot's grid row and column into a Range on the active sheet.
        /// </summary>
        private Range GetTargetRange(int bigRowIndex, int bigColIndex)
        {
            RangeInfo rangeInfo = GetTargeRowOrCol(bigRowIndex, bigColIndex);

            return m_app.Range[m_app.Cells[rangeInfo.StartCell.RowIndex, rangeInfo.StartCell.ColIndex],
                m_app.Cells[rangeInfo.EndCell.RowIndex, rangeInfo.EndCell.ColIndex]];
        }

        /// <summary>
        /// Maps a grid slot to cell bounds. Columns always include a one-column gap per slot; rows
        /// include a one-row gap only when DirectionInterval is non-zero. Example: template A1:C3
        /// with both intervals set, slot row 1 col 1 starts at row 1+3+1=5 and column 1+3+1=5 and
        /// ends at 3+3+1=7, giving E5:G7. Column 4 and row 4 are the spacers that get the interval
        /// sizes.
        /// </summary>
        private RangeInfo GetTargeRowOrCol(int row, int col)
        {
            RangeInfo rangeInfo = new RangeInfo();
            if (m_typoPageSet.AcrossInterval != 0)
            {
                // Spacer column width is set in row 1 of the active sheet; slot column 0 gives
                // offset 0 and is skipped.
                int acrossOffset = col*(m_templateRangeInfo.ColumnCount + 1);
                if (acrossOffset != 0)
                {
                    m_app.Cells[1, acrossOffset].ColumnWidth = m_typoPageSet.AcrossInterval;
                }
            }

            if (m_typoPageSet.DirectionInterval != 0)
            {
                int directionOffset = row*(m_templateRangeInfo.RowCount + 1);
                if (directionOffset != 0)
                {
                    Range rowRange = m_app.Cells[directionOffset, 1];
                    // The spacer height is not changed on a row that carries a manual or automatic
                    // page break.
                    if (!HasPageBreak(rowRange))
                    {
                        rowRange.RowHeight = m_typoPageSet.DirectionInterval;
                    }
                }
            }

            if (m_typoPageSet.DirectionInterval == 0)
            {
                rangeInfo.StartCell.RowIndex = m_templateRangeInfo.StartCell.RowIndex + row*m_templateRangeInfo.RowCount;
            }
            else
            {
                rangeInfo.StartCell.RowIndex = m_templateRangeInfo.StartCell.RowIndex + row*m_templateRangeInfo.RowCount + row;
            }

            rangeInfo.StartCell.ColIndex = m_templateRangeInfo.StartCell.ColIndex + col*m_templateRangeInfo.ColumnCount +
                                           col;


            if (m_typoPageSet.DirectionInterval == 0)
            {
                rangeInfo.EndCell.RowIndex = m_templateRangeInfo.EndCell.RowIndex + row*m_templateRangeInfo.RowCount;
            }
            else
            {
                rangeInfo.EndCell.RowIndex = m_templateRangeInfo.EndCell.RowIndex + row*m_templateRangeInfo.RowCount + row;
            }
            rangeInfo.EndCell.ColIndex = m_templateRangeInfo.EndCell.ColIndex + col*m_templateRangeInfo.ColumnCount + col;

            return rangeInfo;
        }

        /// <summary>
        /// Treats manual and automatic breaks alike; an error while reading PageBreak is logged and
        /// counts as no break.
        /// </summary>
        private bool HasPageBreak(Range range)
        {
            try
            {
                if (range.PageBreak == (int)XlPageBreak.xlPageBreakManual)
                {
                    return true;
                }
                if (range.PageBreak == (int)XlPageBreak.xlPageBreakAutomatic)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Appends after the last sheet of the active workbook; used both for the label sheet and
        /// for the result sheet.
        /// </summary>
        private Worksheet AddNewSheet(Application app)
        {
            object lastSheet = app.ActiveWorkbook.Sheets[app.ActiveWorkbook.Sheets.Count];
            return app.ActiveWorkbook.Sheets.Add(After: lastSheet);
        }

        /// <summary>
        /// Moves the cursor forward first, so this label reads data row CurrentIsUseing, counting
        /// from 1. Fill errors are logged and the range is still returned, so page breaks are still
        /// checked for it.
        /// </summary>
        private Range FillTemplate2NewRange(int rowIndex, int colIndex, bool isSetRowHeight, bool isSetColumnWidth)
        {
            m_outputSourceDb.CurrentIsUseing++;
            Range targetRange = GetTargetRange(rowIndex, colIndex);
            if (this.Debug)
            {
                s_log.Info("目标区域：" + targetRange.Parent.Name + '!' + targetRange.Address[Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing]);
            }
            // In value mode, widths and heights come from the cached template sizes, then only the
            // template's values are written into the target.
            if (m_typoPageSet.IgnoreFormat)
            {
                //直接拷贝值，不拷贝格式
                SetColumnWidthAndRowHeight(isSetRowHeight, isSetColumnWidth, targetRange, true);
                targetRange.Value = m_templateRange.Value;
            }
            else
            {
                // The copy must come before SetColumnWidthAndRowHeight, because in this mode it
                // pastes from the clipboard.
                m_templateRange.Copy();
                SetColumnWidthAndRowHeight(isSetRowHeight, isSetColumnWidth, targetRange, false);
                // Selecting first makes the sheet's Paste put the clipboard content at the target.
                targetRange.Select();
                targetRange.Parent.Paste();
                Connect.ExcelApp.CutCopyMode = XlCutCopyMode.xlCut;
                // Processes pending messages before the clipboard is cleared.
                new WindowsFormsApplicationBase().DoEvents();
                System.Windows.Forms.Clipboard.Clear();
            }

            try
            {
                FillTargetRange(targetRange);
            }
            catch (Exception ex)
            {
                s_log.Error("填充数据出错！");
                s_log.Error(ex);
            }
            return targetRange;
        }

        /// <summary>
        /// In format mode, the first label row pastes only column widths and later rows paste
        /// everything. In value mode, widths come from the cache either way. Row heights are copied
        /// by position when isSetRowHeight is true.
        /// </summary>
        private void SetColumnWidthAndRowHeight(bool isSetRowHeight, bool isSetColumnWidth, Range targetRange,
                                                bool ignoreFormat)
        {
            if (isSetColumnWidth)
            {
                if (ignoreFormat)
                {
                    SetColumnWidth(targetRange);
                }
                else
                {
                    targetRange.PasteSpecial(XlPasteType.xlPasteColumnWidths, XlPasteSpecialOperation.xlPasteSpecialOperationNone,SkipBlanks:false,Transpose:false);
                }
            }
            else
            {
                if (ignoreFormat)
                {
                    SetColumnWidth(targetRange);
                }
                else
                {
                    targetRange.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone,SkipBlanks:false,Transpose:false);
                }
            }
            if (isSetRowHeight)
            {
                int i = 0;
                foreach (Range mRow in targetRange.Rows)
                {
                    // The target has the same number of rows as the template, so the index matches
                    // m_rowHeights.
                    mRow.RowHeight = this.m_rowHeights[i++];
                }
            }
        }

        /// <summary>
        /// Fills the width cache from the template on first use, then copies the widths by position
        /// into the target's columns.
        /// </summary>
        private void SetColumnWidth(Range targetRange)
        {
            if (m_columns==null)
            {
                m_columns = new List<double>();
                foreach (Range item in m_templateRange.Columns)
                {
                    m_columns.Add(item.ColumnWidth);
                }
            }

            int j = 0;
            foreach (Range item in targetRange.Columns)
            {
                item.ColumnWidth = this.m_columns[j++];
            }
        }

        /// <summary>
        /// A null cell or one with an empty formula counts as no data; a constant shows up as a
        /// non-empty formula.
        /// </summary>
        private bool CheckSourceCellOrFormulaValueIsNull(Range dataCell)
        {
            return dataCell == null ||
                   String.IsNullOrEmpty(dataCell.Formula);
        }

        /// <summary>
        /// cellIndex counts Cells in the same order as GetRules, and the target has the template's
        /// shape, so each key reaches the same position. Cells with no rule keep what was copied
        /// from the template.
        /// </summary>
        private void FillTargetRange(Range range)
        {
            int cellIndex = 0;
            foreach (Range cell in range.Cells)
            {
                cellIndex++;

                // 匹配到 数据规则
                if (this.m_outputRules.OutputRuleDict.ContainsKey(cellIndex))
                {
                    OutputRule outputRule = this.m_outputRules.OutputRuleDict[cellIndex];
                    OutputRuleType outputRuleType = outputRule.OutputRuleType;

                    switch (outputRuleType)
                    {
                        case OutputRuleType.CommonRule:
                            Range sourceDataCell = this.m_outputSourceDb.GetCell4ColumnName(outputRule.OuputRule.OutputFieldName);
                            if (CheckSourceCellOrFormulaValueIsNull(sourceDataCell))
                            {
                                cell.Value = string.Empty;
                                break;
                            }
                            // Writes the source value's text form, not its number or date type.
                            cell.Value = sourceDataCell.Value.ToString();
                            break;
                        case OutputRuleType.BarCodeRule:
                            Range sourceDataCell1 = this.m_outputSourceDb.GetCell4ColumnName(outputRule.OuputRule.OutputFieldName);
                            if (CheckSourceCellOrFormulaValueIsNull(sourceDataCell1))
                            {
                                cell.Value = string.Empty;
                                break;
                            }
                            BarCodeOutputRule barCodeOutputRule = (BarCodeOutputRule)outputRule.OuputRule;
                            // The picture is placed over the cell, then the text is cleared so the
                            // rule formula does not show under it.
                            this.AddBarCodePicture(cell, barCodeOutputRule, sourceDataCell1.Value.ToString());
                            cell.Value = string.Empty;
                            break;
                        case OutputRuleType.QrCodeRule:
                            QrCodeOutputRule qrCodeOutputRule = (QrCodeOutputRule)outputRule.OuputRule;
                            AddQrCodePicture(cell, qrCodeOutputRule);
                            cell.Value = string.Empty;
                            break;
                        case OutputRuleType.PictureRule:
                            Range sourceDataCell2 = this.m_outputSourceDb.GetCell4ColumnName(outputRule.OuputRule.OutputFieldName);
                            if (CheckSourceCellOrFormulaValueIsNull(sourceDataCell2))
                            {
                                cell.Value = string.Empty;
                                break;
                            }
                            string fileName = sourceDataCell2.Value.ToString();
                            // For a missing file, a record is added whose RowIndex is
                            // CurrentIsUseing plus HeaderLine; for example, the third label with
                            // one header line reports 4. The cell keeps what was copied from the
                            // template.
                            if (!File.Exists(fileName))
                            {
                                OutputLabelResult outputLabelResult = new OutputLabelResult();
                                outputLabelResult.FieldName = outputRule.OuputRule.OutputFieldName;
                                outputLabelResult.Result = false;
                                outputLabelResult.RowIndex = this.m_outputSourceDb.CurrentIsUseing + m_inputDataAndTempletTableModel.DataSource.HeaderLine;
                                outputLabelResult.Note = fileName + " 文件不存在！";
                                m_outputLabelResult.Add(outputLabelResult);
                            }
                            else
                            {
                                this.AddPicture(cell, (string) fileName);
                                cell.Value = string.Empty;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Passes isDeleteFile as false, so the user's own image file is left on disk.
        /// </summary>
        private void AddPicture(Range cell, string dataCellValue)
        {
            System.Drawing.Bitmap bitmap = null;
            AddPicture(cell, dataCellValue.ToString(), bitmap, false, false);
        }

        /// <summary>
        /// Returns false, and clears the cell, when any source field is empty, and also when
        /// generation or insertion throws (that error is logged).
        /// </summary>
        private bool AddQrCodePicture(Range cell, QrCodeOutputRule qrCodeOutputRule)
        {
            try
            {
                string qrText;
                if (qrCodeOutputRule.IsQrCustom)
                {
                    StringBuilder qrTextBuider = new StringBuilder();

                    foreach (var prefixAndFieldName in qrCodeOutputRule.PrefixAndFieldNames)
                    {
                        // Custom text is each prefix followed by its value, then the suffix:
                        // prefixes "A:" and "B:" with values 1 and 2 and suffix ";" give
                        // "A:1B:2;". The other branch joins the values with IntervalSpace, so 1
                        // and 2 with "," give "1,2".
                        qrTextBuider.Append(prefixAndFieldName.Prefix);
                        Range sourceDataCell =
                            this.m_outputSourceDb.GetCell4ColumnName(prefixAndFieldName.ColumnName);
                        if (CheckSourceCellOrFormulaValueIsNull(sourceDataCell))
                        {
                            cell.Value = string.Empty;
                            return false;
                        }
                        qrTextBuider.Append(sourceDataCell.Value.ToString());
                    }
                    qrTextBuider.Append(qrCodeOutputRule.SuffixString);
                    qrText = qrTextBuider.ToString();
                }
                else
                {
                    List<string> list = new List<string>();
                    foreach (var columName in qrCodeOutputRule.Fields)
                    {
                        Range sourceDataCell =
                                this.m_outputSourceDb.GetCell4ColumnName(columName);
                        if (CheckSourceCellOrFormulaValueIsNull(sourceDataCell))
                        {
                            cell.Value = string.Empty;
                            return false;
                        }
                        list.Add(sourceDataCell.Value.ToString());
                    }
                    qrText = string.Join(qrCodeOutputRule.IntervalSpace, list);
                }


                GmamaladzeQRCoder gmamaladzeQrCoder = new GmamaladzeQRCoder();
               
                // The code is written to a random temp PNG, inserted as a square picture and then
                // deleted.
                string fileName = KFile.GetTempPathRandomFile(".png");
                Bitmap bitmap = null;
                gmamaladzeQrCoder.GenerateQR(qrText, QrCodeOutputOption.EdgeTransparentSize, QrCodeOutputOption.Size, QrCodeOutputOption.BackgroundColor, QrCodeOutputOption.ForegroundColor, fileName, QrCodeOutputOption.CorrectionLever, ref bitmap);
                AddPicture(cell, fileName, bitmap,true,true);
                return true;
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Uses MergeArea so that a merged label cell sizes its picture to the whole merge; the
        /// cast drops fractions.
        /// </summary>
        private int GetCellWidth(Range range)
        {
            return (int)range.MergeArea.Width;
        }

        private int GetCellHeight(Range range)
        {
            return (int)range.MergeArea.Height;
        }

        /// <summary>
        /// Sizes the barcode to the cell's merge area and inserts its temp PNG; errors are logged
        /// and the caller still clears the cell.
        /// </summary>
        private void AddBarCodePicture(Range cell, BarCodeOutputRule barCodeOputRule, string targetValue)
        {
            try
            {
                BarcodeFormat barcodeFormat = barCodeOputRule.BarcodeFormat;
                string fileName = KFile.GetTempPathRandomFile(".png");
                Bitmap bitmap = null;
                ZxingBarCode.CreateBarCode(targetValue, fileName, GetCellWidth(cell), GetCellHeight(cell),
                    BarCodeOutputOption.ShowData, BarCodeOutputOption.FontSize, barcodeFormat,
                    BarCodeOutputOption.CheckValidation, BarCodeOutputOption.Direction,
                    cell.Address, ref bitmap);
                AddPicture(cell, fileName,bitmap);
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
            }
        }

        /// <summary>
        /// The bitmap is disposed first because only the file is inserted. A QR picture is a square
        /// with side min(height, width) at the cell's top-left. A barcode is inset by
        /// EdgeShrinkSize: with width 100 and shrink 2 it starts at left+2 and is 98 wide. Deletion
        /// is tried even if the insert failed, and both failures are only logged.
        /// </summary>
        private void AddPicture(Range cell, string tmpFile, System.Drawing.Bitmap bitmap, bool isDeleteFile = true, bool isQrCode=false)
        {
            if (bitmap != null)
            {
                bitmap.Dispose();
            }
            int height = GetCellHeight(cell);
            int width = GetCellWidth(cell);

            float minWidthHeight = Math.Min(height, width); 
            try
            {
                // LinkToFile false and SaveWithDocument true embed the image, so deleting the temp
                // file afterwards does not break the picture.
                Shape shape = m_targetWorksheet.Shapes.AddPicture(
                    tmpFile,
                    Microsoft.Office.Core.MsoTriState.msoFalse
                    , Microsoft.Office.Core.MsoTriState.msoTrue,
                    isQrCode ?cell.Left: cell.Left + BarCodeOutputOption.EdgeShrinkSize,
                    isQrCode ? cell.Top : cell.Top + BarCodeOutputOption.EdgeShrinkSize,
                    isQrCode ? minWidthHeight : width - BarCodeOutputOption.EdgeShrinkSize,
                    isQrCode ? minWidthHeight : height - BarCodeOutputOption.EdgeShrinkSize);
                // When Connect.IsExcel returns false, Top is assigned again after insertion.
                if (!Connect.IsExcel())
                {
                    shape.Top = isQrCode ? cell.Top : cell.Top + BarCodeOutputOption.EdgeShrinkSize;
                }
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
            }

            try
            {
                if (isDeleteFile)
                {
                    File.Delete(tmpFile);
                }

            }
            catch (Exception ex)
            {
                s_log.Error(ex);
            }
        }

        /// <summary>
        /// Adds a horizontal page break below the range just filled whenever the label count
        /// reaches a multiple of PerPageOfLabelCount; with 6, breaks follow the 6th and the 12th
        /// label. Returns whether a break was added.
        /// </summary>
        private bool InsertHPageBreaks(Range range)
        {
            if (m_outputSourceDb.CurrentIsUseing != 0 && m_outputSourceDb.CurrentIsUseing%m_typoPageSet.PerPageOfLabelCount == 0)
            {
                RangeInfo pRangeInfo2 = range.GetRangeInfo();
                object cell = m_app.Cells[pRangeInfo2.EndCell.RowIndex + 1, 1];
                m_app.ActiveWindow.SelectedSheets.HPageBreaks.Add(cell);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Workbooks[name] throws COMException when that workbook is not open, which gives null
        /// here. Otherwise it stores the workbook on the data source, reads the block info and
        /// resolves the source range by sheet and address.
        /// </summary>
        private InputSourceDB GetSourceDB(DataSource dataSource)
        {
            InputSourceDB sdb = new InputSourceDB(dataSource);
            DataSourceWorkbook sourceWorkbook = dataSource.SourceWorkbook;
            Workbook currentWorkbook;
            try
            {
                currentWorkbook = this.m_app.Workbooks[sourceWorkbook.WorkbookName];
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                return null;
            }
            if (currentWorkbook == null) return null;
            dataSource.Workbook = currentWorkbook;
            sdb.DataBlockInfo = dataSource.GetBlockDataInfo(currentWorkbook);
            sdb.SourceRange = currentWorkbook.Sheets[sourceWorkbook.WorksheetName].Range[sourceWorkbook.SelectRangeAddress];
            return sdb;
        }

        /// <summary>
        /// Selecting the sheet makes the unqualified app.Range[address] resolve on it.
        /// </summary>
        public Range GetCopyRange(Application app, string worksheetName, string address)
        {
            app.ActiveWorkbook.Worksheets[worksheetName].Select();
            return app.Range[address];
        }

        /// <summary>
        /// Builds the rule map keyed by 1-based cell position in the template. The checks run in a
        /// fixed order, so a formula that matches more than one rule takes the first one: barcode,
        /// custom QR, QR, picture, total details, then common. Cells that match no rule are left
        /// out.
        /// </summary>
        public OutputRules GetRules(Range range)
        {
            OutputRules outputRuleInfo = new OutputRules();
            int cellIndex = 0;
            foreach (Range cell in range.Cells)
            {
                cellIndex++;

                // Uses the formula text, trimmed, so empty or blank cells are skipped.
                string str = cell.Formula.ToString().Trim();

                if (!string.IsNullOrEmpty(str))
                {
                    OutputRule outputRule = new OutputRule();

                    if (BarCodeOutputRule.IsRule(str))
                    {
                        BarCodeOutputRule barCodeOutputRule = BarCodeOutputRule.AddBarCodeRule(str);
                        outputRule.OutputRuleType = OutputRuleType.BarCodeRule;
                        outputRule.OuputRule = barCodeOutputRule;
                    }
                    else if (QrCodeOutputRule.IsCustomRule(str))
                    {
                        QrCodeOutputRule qrCodeOutputRule = QrCodeOutputRule.AddCustomQRCodeRule(str);
                        outputRule.OutputRuleType = OutputRuleType.QrCodeRule;
                        outputRule.OuputRule = qrCodeOutputRule;
                    }
                    else if (QrCodeOutputRule.IsRule(str))
                    {
                        QrCodeOutputRule qrCodeOutputRule = QrCodeOutputRule.AddQRCodeRule(str);
                        outputRule.OutputRuleType = OutputRuleType.QrCodeRule;
                        outputRule.OuputRule = qrCodeOutputRule;
                    }
                    else if (PictureOutputRule.IsRule(str))
                    {
                        PictureOutputRule pictureOutputRule = PictureOutputRule.AddPictureOutputRule(str);
                        outputRule.OutputRuleType = OutputRuleType.PictureRule;
                        outputRule.OuputRule = pictureOutputRule;
                    }
                    else if (TotalDetailsInputputRule.IsRule(str))
                    {
                        TotalDetailsInputputRule totalDetailsInputputRule = TotalDetailsInputputRule.Add(str);
                        outputRule.OutputRuleType = OutputRuleType.TotalDetailsRule;
                        outputRule.OuputRule = totalDetailsInputputRule;
                    }
                    else if (CommonInputOuputRule.IsRule(str))
                    {
                        CommonInputOuputRule commonInputOuputRule = CommonInputOuputRule.AddCommonInputOuputRule(str);
                        outputRule.OutputRuleType = OutputRuleType.CommonRule;
                        outputRule.OuputRule = commonInputOuputRule;
                    }

                    if (outputRule.OutputRuleType != OutputRuleType.Unknow)
                    {
                        outputRuleInfo.OutputRuleDict.Add(cellIndex, outputRule);
                    }
                }
            }

            return outputRuleInfo;
        }

        #region InputSoureDB

        /// <summary>
        /// Source range, block info and the label cursor; each cell lookup rescans the source rows
        /// from the top.
        /// </summary>
        private class InputSourceDB
        {
            public InputSourceDB(DataSource inputSourceDB)
            {
                CurrentIsUseing = 0;
                this.m_dataSource = inputSourceDB;
            }

            public Range SourceRange { get; set; }

            /// <summary>
            /// Number of labels placed so far; it is also the 1-based data row for the label being
            /// filled.
            /// </summary>
            public int CurrentIsUseing { get; set; }

            public DataRegionInfo DataBlockInfo { get; set; }

            private DataSource m_dataSource;

            /// <summary>
            /// Position of the name in ColumNames; when the name is absent the index equals the
            /// list's count.
            /// </summary>
            public Range GetCell4ColumnName(string colname)
            {
                int colnameIndex = 0;
                foreach (var item in DataBlockInfo.ColumNames)
                {
                    if (item == colname)
                    {
                        break;
                    }
                    colnameIndex++;
                }
                return GetCell(this.CurrentIsUseing, colnameIndex);
            }

            /// <summary>
            /// Column count of the source sheet's used range, passed to IsRowEmptry.
            /// </summary>
            public int GetLastColIndex()
            {
                return SourceRange.Parent.UsedRange.Columns.Count;
            }

            /// <summary>
            /// Counts the rows of SourceRange from 1, skipping empty rows and, when
            /// IgnoringHiddenLine is set, hidden rows, until the count reaches rowIndex plus
            /// HeaderLine. With HeaderLine 1 and rowIndex 1 that is the second counted row. It
            /// returns the colIndex-th cell of that row, counting from 0, or null when no such row
            /// or cell is found.
            /// </summary>
            private Range GetCell(int rowIndex, int colIndex)
            {
                int rowIndex1 = 1;
                rowIndex = rowIndex + this.m_dataSource.HeaderLine;
                int lastColIndex = GetLastColIndex();
                foreach (Range range in SourceRange.Rows)
                {
                    if (this.m_dataSource.IsRowEmptry(lastColIndex, range))
                    {
                        continue;
                    }

                    if (this.m_dataSource.IgnoringHiddenLine && range.Hidden)
                    {
                        continue;
                    }

                    if (rowIndex1 == rowIndex)
                    {
                        int i = 0;
                        foreach (Range range1 in range.Cells)
                        {
                            if (i == colIndex)
                            {
                                return range1;
                            }
                            i++;
                        }
                    }
                    rowIndex1++;
                }
                return null;
            }
        }

        /// <summary>
        /// RowCount sets the label count and the value weighed by the licence check; ColumNames is
        /// used for the column check and for cell lookups by name.
        /// </summary>
        public class DataRegionInfo
        {
            public DataRegionInfo()
            {
                ColumNames = new List<string>();
            }

            public int RowCount { get; set; }

            public List<string> ColumNames { get; set; }
        }

        #endregion
    }
}
