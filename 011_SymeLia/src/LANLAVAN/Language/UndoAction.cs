/*
 * Enumerates the undo kinds as integer codes from 0 to 44. All members but the last carry the
 * Undo_ prefix.
 */
namespace LANLAVAN.Language
{
    /// <summary>
    /// Every value is written out, so adding or moving a member does not renumber the others. A new
    /// member would take 45. Two members with the same value would compare equal and could not be
    /// told apart at run time.
    /// </summary>
    public enum UndoAction
    {
        Undo_Interval = 0,
        Undo_ShowSetting = 1,
        Undo_FromCurrentPostionStart = 2,
        Undo_ShowOrHide = 3,
        Undo_Text2Number = 4,
        Undo_Number2Text = 5,
        Undo_Formula2Number = 6,
        Undo_SplitRowOrColumn = 7,
        Undo_MergeRowAndColumn = 8,
        Undo_TwoDimensional2One = 9,
        Undo_DeleteBlankRowOrColumn = 10,
        Undo_CancelLinkHyperlink = 11,
        Undo_DeleteObjects = 12,
        Undo_HideNoSelectRegion = 13,
        Undo_HideSelectRegion = 14,
        Undo_CancelHideAllCells = 15,
        /// <summary>
        /// Members 16 to 43 put a btn segment after Undo_, keeping the names as they stand.
        /// </summary>
        Undo_btnRegionFill = 16,
        Undo_btnDateInput = 17,
        Undo_btnInsertBlankRowOrColumn = 18,
        Undo_btnTextHandle = 19,
        Undo_btnFreePaste = 20,
        Undo_btnExtractUniqueValue = 21,
        Undo_btnDeleteRepeatValue = 22,
        Undo_btnSameAndDifferentItems = 23,
        Undo_btnMultiRegionCopy = 24,
        Undo_btnLastCharSubscript = 25,
        Undo_btnLastCharUpper = 26,
        Undo_btnAdanceSubscript = 27,
        Undo_btnRounding = 28,
        Undo_btnMergeWorkbooks = 29,
        Undo_btnSplitWorkbook = 30,
        Undo_btnCreateFilesLinkList = 31,
        Undo_btnMergeSheets = 32,
        Undo_btnSplitSheet = 33,
        Undo_btnSelectAllSheets = 34,
        Undo_btnHideSelectSheet = 35,
        Undo_btnSortSheets = 36,
        Undo_btnBatRenameSheets = 37,
        Undo_btnCreateSheetsLinkList = 38,
        Undo_btnManagerComment = 39,
        Undo_btnTransformationRef = 40,
        Undo_btnCalc = 41,
        Undo_btnMergeSameCell = 42,
        Undo_btnUnMergeSameCell = 43,
        /// <summary>
        /// ScrollWindow is the only member without the Undo_ prefix, and it holds the last code.
        /// </summary>
        ScrollWindow = 44,
    }
}
