/*
 * Holds the settings and results for merging worksheets, taken either from workbook files gathered
 * from a folder or from sheets of the active workbook. MergeSheetModel carries both settings
 * trees, and MergeSheetType tells which one applies. The constructors create every nested option
 * object and list, so a fresh model has no null branches. Each tree owns its own
 * MergeWorksheetOption instance, so changing one leaves the other untouched.
 */
using System;
using System.Collections.Generic;

using Excel = Microsoft.Office.Interop.Excel;
using System.IO;

namespace SymeLia.WpfApp.Common.MergeWorksheet {
    public class MergeSheetModel {
        public MergeSheetModel() {
            this.MergeSheet4Dir = new MergeSheet4Dir();
            this.MergeSheet4Workbook = new MergeSheet4Workbook();
        }

        public MergeSheetType MergeSheetType { get; set; }
        public MergeSheet4Dir MergeSheet4Dir { get; set; }
        public MergeSheet4Workbook MergeSheet4Workbook { get; set; }
    }

    public class MergeSheet4Dir {
        public MergeSheet4Dir() {
            MergeWorkbookInfos = new List<MergeWorkbookInfo>();
            this.MergeWorksheetOption = new MergeWorksheetOption();
            this.MergeWorkbookOption = new MergeWorkbookOption();
        }

        public Boolean IsTheEntireFolder { get; set; }
        public List<MergeWorkbookInfo> MergeWorkbookInfos { get; set; }
        public MergeWorksheetOption MergeWorksheetOption { get; set; }
        public MergeWorkbookOption MergeWorkbookOption { get; set; }
    }

    /// <summary>
    /// Folder search settings. Its strings Path, FileSuffix and SpecificCharacter start null, and
    /// its flags start false.
    /// </summary>
    public class MergeWorkbookOption {
        public String Path { get; set; }
        public Boolean IsContainChildDir { get; set; }
        public Boolean IgnoreHideFile { get; set; }
        public String FileSuffix { get; set; }
        public Boolean HasSpecificCharacter { get; set; }
        public String SpecificCharacter { get; set; }
        public Boolean OutputResult { get; set; }
    }

    public class MergeSheet4Workbook {
        public MergeSheet4Workbook() {
            MergeWorksheetInfos = new List<MergeWorksheetInfo>();
            this.MergeWorksheetOption = new MergeWorksheetOption();
        }

        public List<MergeWorksheetInfo> MergeWorksheetInfos { get; set; }
        public MergeWorksheetOption MergeWorksheetOption { get; set; }
        public MergeSheet4WorkbookType MergeSheet4WorkbookType { get; set; }
    }

    /// <summary>
    /// Row, column and formatting switches for either merge kind; a new instance leaves every count
    /// at 0 and every flag false.
    /// </summary>
    public class MergeWorksheetOption {
        public Int32 IgnoreHeadeLine { get; set; }
        public Int32 IgnoreFooterLine { get; set; }
        public Boolean FormulaConvertValue { get; set; }
        public Boolean IgnoreFormat { get; set; }
        public Boolean IgnoreRowHeightColumnWidth { get; set; }
        public Boolean IgnoreHandworkHideLine { get; set; }
        public Boolean IsAddDataSourceColumn { get; set; }
        public Boolean IgnoreHideWorksheet { get; set; }
        public Boolean FirstColumnHasBlankCell { get; set; }
        // side-by-side merge (Merge4Columns): rows to skip at the top, columns at the left and rows at the bottom of each sheet
        public Int32 StartHeadeLine { get; set; }
        public Int32 StartColumnIndex { get; set; }
        public Int32 EndFooterLine { get; set; }
        public Boolean KeepLinker { get; set; }
        public Boolean IgnoreHideColumn { get; set; }
        public Boolean Merge2NewWorkbook { get; set; }
    }

    public class MergeWorkbookInfo {
        public string FileName { get; set; }

        /// <summary>
        /// Returning the file name makes any control that shows the object through ToString list
        /// the name.
        /// </summary>
        public override string ToString() {
            return FileName;
        }
    }

    public class MergeWorksheetInfo {
        public MergeWorksheetInfo() { }

        public string WorksheetName { get; set; }

        /// <summary>
        /// Resolves the name against whichever workbook is active at call time, not when the entry
        /// was created.
        /// </summary>
        public Excel.Worksheet GetWorksheet() {
            return SymeLia.Common.Connect.ActiveWorkBook.Worksheets[WorksheetName];
        }

        public override string ToString() {
            return WorksheetName;
        }

        /// <summary>
        /// Returns false for null or an object of another type.
        /// </summary>
        public override bool Equals(object obj) {
            // Equality depends only on WorksheetName, compared case-sensitively. Two entries for
            // the same sheet therefore count as one in Contains, Remove or Distinct.
            var other = obj as MergeWorksheetInfo;
            return other != null && other.WorksheetName == WorksheetName;
        }

        public override int GetHashCode() {
            int hash = 17;
            // The hash derives from the name alone, matching Equals: 17*23 plus the name's hash
            // code.
            hash = hash * 23 + WorksheetName.GetHashCode();
            return hash;
        }
    }

    //合并信息
    public class WorkbookResultInfo {
        /// <summary>
        /// Worksheets starts empty, so per-sheet results can be added without a null check.
        /// </summary>
        public WorkbookResultInfo() {
            Worksheets = new List<WorksheetResultInfo>();
        }

        public string WorkbookName { get; set; }
        public bool WorkbookResult { get; set; }
        public List<WorksheetResultInfo> Worksheets { get; set; }
    }

    public class WorksheetResultInfo {
        public string WorksheetName { get; set; }
        public bool WorksheetResult { get; set; }
    }

    //合并工作表-配置信息
    public class MergeWorkSheetConfig {
       /// <summary>
       /// Key text, reached through the class without an instance.
       /// </summary>
       public  static string MergeWorkSheet_LastDir = "MergeWorkSheet_LastDir";
    }
}
