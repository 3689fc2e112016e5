/*
 * Maps each resource member to an image file name through its PathName attribute. The enum value
 * itself is only a sequential code, running from 0 to 143 with no gaps. Names are relative file
 * names, mostly png with some gif, jpg and bmp, and two of them sit under a refedit subfolder. A
 * file name is not a unique key: several members name the same file, and every member from 133
 * upward names default.png.
 */
namespace SymeLia.Common.KResources
{
    /// <summary>
    /// Every value is written out, so inserting a member would not renumber the rest. Two members
    /// with the same value would compare equal and could not be told apart at run time.
    /// </summary>
    public enum ResourcePathNameDict
    {
        /// <summary>
        /// Member names mostly repeat the file name without its extension, for example about for
        /// about.png.
        /// </summary>
        [PathName("about.png")]
        about = 0,
        /// <summary>
        /// The t09 series mixes formats: t09_3 and t09_1 are jpg, while t09_2 is gif.
        /// </summary>
        [PathName("t09_3.jpg")]
        t09_3 = 1,
        [PathName("t09_2.gif")]
        t09_2 = 2,
        [PathName("t09_1.jpg")]
        t09_1 = 3,
        /// <summary>
        /// GroupUpdate names the gif. The png with the same base name belongs to GroupUpdate1 at
        /// 65.
        /// </summary>
        [PathName("GroupUpdate.gif")]
        GroupUpdate = 4,
        [PathName("t40_022.gif")]
        t40_022 = 5,
        /// <summary>
        /// Call names the gif, while Call.png is reached through Call1 at 33.
        /// </summary>
        [PathName("Call.gif")]
        Call = 6,
        /// <summary>
        /// first_row_next_col and first_col_next_row at 14 are separate gif files.
        /// </summary>
        [PathName("first_row_next_col.gif")]
        first_row_next_col = 7,
        [PathName("t072_1.gif")]
        t072_1 = 8,
        /// <summary>
        /// The split_row_col series runs from 1 to 4, all gif, spread over the values 9, 15, 19 and
        /// 21.
        /// </summary>
        [PathName("split_row_col_4.gif")]
        split_row_col_4 = 9,
        [PathName("undo.gif")]
        undo = 10,
        [PathName("t40_4.jpg")]
        t40_4 = 11,
        /// <summary>
        /// The member Help names Help2.gif, not Help.gif. Help.png belongs to Help1 at 66, and no
        /// member names Help.gif.
        /// </summary>
        [PathName("Help2.gif")]
        Help = 12,
        [PathName("t40_3.jpg")]
        t40_3 = 13,
        [PathName("first_col_next_row.gif")]
        first_col_next_row = 14,
        [PathName("split_row_col_3.gif")]
        split_row_col_3 = 15,
        [PathName("ViewOnlineConnection.gif")]
        ViewOnlineConnection = 16,
        [PathName("active.png")]
        active = 17,
        [PathName("cancel.png")]
        cancel = 18,
        [PathName("split_row_col_2.gif")]
        split_row_col_2 = 19,
        [PathName("t40_1.jpg")]
        t40_1 = 20,
        [PathName("split_row_col_1.gif")]
        split_row_col_1 = 21,
        /// <summary>
        /// merge_to_first_row and merge_to_first_col at 23 are both gif files.
        /// </summary>
        [PathName("merge_to_first_row.gif")]
        merge_to_first_row = 22,
        [PathName("merge_to_first_col.gif")]
        merge_to_first_col = 23,
        [PathName("row.gif")]
        row = 24,
        [PathName("col.gif")]
        col = 25,
        [PathName("qrcode.jpg")]
        qrcode = 26,
        /// <summary>
        /// The hyphen in active-content.png cannot appear in a C# identifier, so the member name
        /// uses an underscore instead.
        /// </summary>
        [PathName("active-content.png")]
        active_content = 27,
        [PathName("mnuSpecialTool.png")]
        mnuSpecialTool = 28,
        /// <summary>
        /// From here on, png icons whose files carry btn or mnu prefixes make up most of the
        /// members.
        /// </summary>
        [PathName("btnExtractUniqueValue.png")]
        btnExtractUniqueValue = 29,
        [PathName("BlogCategories.png")]
        BlogCategories = 30,
        [PathName("btnAbout.png")]
        btnAbout = 31,
        [PathName("btnCalc.png")]
        btnCalc = 32,
        [PathName("Call.png")]
        Call1 = 33,
        [PathName("btnDeleteBlankRowOrColumn.png")]
        btnDeleteBlankRowOrColumn = 34,
        [PathName("btnGoto4Content.png")]
        btnGoto4Content = 35,
        [PathName("btnGotoFormat.png")]
        btnGotoFormat = 36,
        [PathName("btnNumber2Text.png")]
        btnNumber2Text = 37,
        [PathName("btnShowOrHide.png")]
        btnShowOrHide = 38,
        [PathName("btnFeedbackAndSuggestion.png")]
        btnFeedbackAndSuggestion = 39,
        [PathName("btnText2Number.png")]
        btnText2Number = 40,
        [PathName("btnFormMaxOrMin.png")]
        btnFormMaxOrMin = 41,
        [PathName("ControlsGallery.png")]
        ControlsGallery = 42,
        [PathName("btnCreateSheetsLinkList.png")]
        btnCreateSheetsLinkList = 43,
        [PathName("btnTwoDimensional2One.png")]
        btnTwoDimensional2One = 44,
        /// <summary>
        /// btnSplitSheet_speedversion and btnSplitSheet at 46 name different files.
        /// </summary>
        [PathName("btnSplitSheet_speedversion.png")]
        btnSplitSheet_speedversion = 45,
        [PathName("btnSplitSheet.png")]
        btnSplitSheet = 46,
        [PathName("btnSplitWorkbook.png")]
        btnSplitWorkbook = 47,
        [PathName("btnSelectAllSheets.png")]
        btnSelectAllSheets = 48,
        [PathName("mnuNumberCompare.png")]
        mnuNumberCompare = 49,
        [PathName("mnuGoto.png")]
        mnuGoto = 50,
        [PathName("btnHideNoSelectRegion.png")]
        btnHideNoSelectRegion = 51,
        [PathName("DeclineInvitation.png")]
        DeclineInvitation = 52,
        [PathName("btnCreateFilesLinkList.png")]
        btnCreateFilesLinkList = 53,
        [PathName("btnAdanceSubscript.png")]
        btnAdanceSubscript = 54,
        [PathName("btnSplitRowOrColumn.png")]
        btnSplitRowOrColumn = 55,
        [PathName("btnHideSelectRegion.png")]
        btnHideSelectRegion = 56,
        [PathName("FileCreateDocumentWorkspace.png")]
        FileCreateDocumentWorkspace = 57,
        [PathName("btnBatPrinter.png")]
        btnBatPrinter = 58,
        /// <summary>
        /// mnuWorkbookManger.png is named again by btnMergeWorkbooks at 128, so both show one
        /// image.
        /// </summary>
        [PathName("mnuWorkbookManger.png")]
        mnuWorkbookManger = 59,
        [PathName("btnRegionFill.png")]
        btnRegionFill = 60,
        [PathName("mnuSettingUpperSubscript.png")]
        mnuSettingUpperSubscript = 61,
        [PathName("FunctionsFinancialInsertGallery.png")]
        FunctionsFinancialInsertGallery = 62,
        [PathName("btnNext.png")]
        btnNext = 63,
        [PathName("btnPrevious.png")]
        btnPrevious = 64,
        /// <summary>
        /// This is the second member for the GroupUpdate base name, here the png version.
        /// </summary>
        [PathName("GroupUpdate.png")]
        GroupUpdate1 = 65,
        [PathName("Help.png")]
        Help1 = 66,
        [PathName("btnReadHelpFile.png")]
        btnReadHelpFile = 67,
        [PathName("btnCancelHyperlink.png")]
        btnCancelHyperlink = 68,
        [PathName("btnOnlineHelp.png")]
        btnOnlineHelp = 69,
        [PathName("btnGotoLast.png")]
        btnGotoLast = 70,
        [PathName("btnMergeSheets.png")]
        btnMergeSheets = 71,
        [PathName("btnRepeat.png")]
        btnRepeat = 72,
        [PathName("btnMergeSameCell.png")]
        btnMergeSameCell = 73,
        [PathName("btnUnMergeSameCell.png")]
        btnUnMergeSameCell = 74,
        [PathName("MovieFromFileInsert.png")]
        MovieFromFileInsert = 75,
        [PathName("btnBatRenameSheets.png")]
        btnBatRenameSheets = 76,
        [PathName("mnuWorksheetManager.png")]
        mnuWorksheetManager = 77,
        [PathName("btnTransformationRef.png")]
        btnTransformationRef = 78,
        [PathName("btnDeleteObjects.png")]
        btnDeleteObjects = 79,
        [PathName("btnFreePaste.png")]
        btnFreePaste = 80,
        [PathName("btnUndo.png")]
        btnUndo = 81,
        [PathName("mnuAdancePrinter.png")]
        mnuAdancePrinter = 82,
        [PathName("btnDeleteRepeatValue.png")]
        btnDeleteRepeatValue = 83,
        [PathName("btnSameAndDifferentItems.png")]
        btnSameAndDifferentItems = 84,
        [PathName("btnMergeRowAndColumn.png")]
        btnMergeRowAndColumn = 85,
        [PathName("ReviewCompareSpecificVersion.png")]
        ReviewCompareSpecificVersion = 86,
        [PathName("mnuTransform.png")]
        mnuTransform = 87,
        [PathName("btnManagerComment.png")]
        btnManagerComment = 88,
        [PathName("btnCrackSelectSheetProtect.png")]
        btnCrackSelectSheetProtect = 89,
        [PathName("btnCancelHideAllCells.png")]
        btnCancelHideAllCells = 90,
        [PathName("btnFormula2Number.png")]
        btnFormula2Number = 91,
        [PathName("btnFromCurrentPostionStart.png")]
        btnFromCurrentPostionStart = 92,
        [PathName("btnSortSheets.png")]
        btnSortSheets = 93,
        [PathName("btnRemember.png")]
        btnRemember = 94,
        [PathName("btnLastCharSubscript.png")]
        btnLastCharSubscript = 95,
        [PathName("btnLastCharUpper.png")]
        btnLastCharUpper = 96,
        [PathName("btnInsertBlankRowOrColumn.png")]
        btnInsertBlankRowOrColumn = 97,
        [PathName("btnMultiRegionCopy.png")]
        btnMultiRegionCopy = 98,
        [PathName("btnReverseSelect.png")]
        btnReverseSelect = 99,
        [PathName("btnShowSetting.png")]
        btnShowSetting = 100,
        [PathName("btnShowSheets.png")]
        btnShowSheets = 101,
        [PathName("btnTextHandle.png")]
        btnTextHandle = 102,
        [PathName("btnExportPic.png")]
        btnExportPic = 103,
        [PathName("btnDateInput.png")]
        btnDateInput = 104,
        [PathName("btnInterval.png")]
        btnInterval = 105,
        [PathName("ViewPageBreakPreviewView.png")]
        ViewPageBreakPreviewView = 106,
        [PathName("mnuHideRegion.png")]
        mnuHideRegion = 107,
        /// <summary>
        /// mnuFastInput.png is named again by mnuBatOpt at 129.
        /// </summary>
        [PathName("mnuFastInput.png")]
        mnuFastInput = 108,
        [PathName("AppShare.png")]
        AppShare = 109,
        [PathName("AutoSigWebInsertHyperlink.png")]
        AutoSigWebInsertHyperlink = 110,
        /// <summary>
        /// The doubled backslash is the C# escape for one separator, so the name is the relative
        /// path refedit\RefEdit0.bmp. Only these two members use a subfolder or a bmp file.
        /// </summary>
        [PathName("refedit\\RefEdit0.bmp")]
        RefEdit0 = 111,
        [PathName("refedit\\RefEdit1.bmp")]
        RefEdit1 = 112,
        /// <summary>
        /// Later members use lowercase p_ and cell_ prefixes alongside the btn ones.
        /// </summary>
        [PathName("formula_helper.png")]
        formula_helper = 113,
        [PathName("p_find_replace.png")]
        p_find_replace = 114,
        [PathName("p_cells_security.png")]
        p_cells_security = 115,
        [PathName("cell_Encryption.png")]
        cell_Encryption = 116,
        [PathName("cell_Decrypt.png")]
        cell_Decrypt = 117,
        /// <summary>
        /// btnQRCode and btnPic_QRCode name two different files, and the next two members both name
        /// btnPic_QRCode.png.
        /// </summary>
        [PathName("btnQRCode.png")]
        btnQRCode = 118,
        [PathName("btnPic_QRCode.png")]
        btnPic_QRCode = 119,
        /// <summary>
        /// btn_bat_Pic_QRCode reuses btnPic_QRCode.png, so the two members cannot be told apart by
        /// file name.
        /// </summary>
        [PathName("btnPic_QRCode.png")]
        btn_bat_Pic_QRCode = 120,
        [PathName("btnPic_BarCode.png")]
        btnPic_BarCode = 121,
        /// <summary>
        /// Bar codes follow the same pairing: btn_bat_Pic_BarCode reuses btnPic_BarCode.png.
        /// </summary>
        [PathName("btnPic_BarCode.png")]
        btn_bat_Pic_BarCode = 122,
        [PathName("btnBarCode.png")]
        btnBarCode = 123,
        [PathName("p_convert_format.png")]
        p_convert_format = 124,
        /// <summary>
        /// Official_Accounts is a jpg, while Official_Accounts_entry at 126 is a png.
        /// </summary>
        [PathName("Official_Accounts.jpg")]
        Official_Accounts = 125,
        [PathName("Official_Accounts_entry.png")]
        Official_Accounts_entry = 126,
        [PathName("btnRounding.png")]
        btnRounding = 127,
        /// <summary>
        /// btnMergeWorkbooks takes the file of mnuWorkbookManger at 59 rather than a file of its
        /// own name.
        /// </summary>
        [PathName("mnuWorkbookManger.png")]
        btnMergeWorkbooks = 128,
        /// <summary>
        /// mnuBatOpt takes the file of mnuFastInput at 108.
        /// </summary>
        [PathName("mnuFastInput.png")]
        mnuBatOpt = 129,
        [PathName("btnHideSelectSheet.png")]
        btnHideSelectSheet = 130,
        [PathName("btnCancelSelectSheetProtect.png")]
        btnCancelSelectSheetProtect = 131,
        /// <summary>
        /// bang at 132 is the last member with an image file of its own.
        /// </summary>
        [PathName("bang.png")]
        bang = 132,
        /// <summary>
        /// 默认图标：空白占位图。没有图片的控件（Ribbon4Icon 取不到时）和下面几个固定图标都用它。
        /// </summary>
        [PathName("default.png")]
        默认图标 = 133,
        /// <summary>
        /// Values 134 to 139 name the same default.png as 默认图标, so each one renders the same
        /// placeholder image.
        /// </summary>
        [PathName("default.png")]
        专业版_帮助主按钮 = 134,
        [PathName("default.png")]
        专业版_激活惊叹 = 135,
        [PathName("default.png")]
        专业版_激活 = 136,
        [PathName("default.png")]
        专业版_检查更新惊叹 = 137,
        [PathName("default.png")]
        专业版_检查更新 = 138,
        [PathName("default.png")]
        专业版_Share_App_图片 = 139,
        /// <summary>
        /// WPF 窗口和控件上的提示、选区按钮图标（没有单独的图片，用占位图）
        /// </summary>
        [PathName("default.png")]
        ToolTip = 140,
        /// <summary>
        /// AppointCellRegion, TuXiangXuanZeHeQueDing01 and ChangeNumberSymbol follow ToolTip and
        /// also name default.png.
        /// </summary>
        [PathName("default.png")]
        AppointCellRegion = 141,
        [PathName("default.png")]
        TuXiangXuanZeHeQueDing01 = 142,
        /// <summary>
        /// ChangeNumberSymbol holds the highest value, 143. A new member would take 144 to keep the
        /// sequence free of gaps.
        /// </summary>
        [PathName("default.png")]
        ChangeNumberSymbol = 143,
    }
}
