/*
 * Plain data holders for splitting worksheet data by key values. SplitSheetDataModel gathers the
 * source range, header size, keys and output options for one split. Its constructor creates
 * CurrentWorkbookInfo, whose own constructor starts an empty sheet list, while the other list
 * properties stay null until assigned. SplitColumnItem, SplitWorksheetInfo and SplitKeyInfo
 * override ToString for display, and the column and key types define value equality so they behave
 * as values in lists and hash-based collections.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common.Units;
using LANLAVAN.Language;

namespace SymeLia.WpfApp.FrontEnd.SplitWorkSheet
{
	public class SplitSheetDataModel
	{
		public SplitSheetDataModel()
		{
			CurrentWorkbookInfo = new CurrentWorkbookInfo();
		}

		public Range TargetDataSource { get; set; }
		public int HeaderLineCount { get; set; }
		public List<SplitKeyInfo> WaitSplitItems { get; set; }

		public SplitOptionEnum SplitOption { get; set; }
		public bool FormulaConvertValue { get; set; }
		public bool IgnoreFormat { get; set; }
		public bool IsIgnoreComment { get; set; }
		public string SelectDirPath { get; set; }
		public bool IsAddFormula2Buttom { get; set; }
		public List<string> Columns { get; set; }
		public string Formula { get; set; }
		public bool IsDeleteColumn { get; set; }
		public List<string> DeleteColumns { get; set; }
		public bool IsAddIndexColumn { get; set; }
		public bool IsPersistWorksheet { get; set; }
		public string NewTableName { get; set; }
		public string SuffixName { get; set; }
		public bool IsWorkbook { get; set; }
		public CurrentWorkbookInfo CurrentWorkbookInfo { get; set; }
		public bool IsBasedOnCurrentWorksheet { get; set; }
	}

	public class CurrentWorkbookInfo
	{
		public CurrentWorkbookInfo()
		{
			SplitWorksheetInfos = new List<SplitWorksheetInfo>();
		}
		public List<SplitWorksheetInfo> SplitWorksheetInfos { get; set; }
		public int FirstFieldColumnIndex {get; set; }
		public int SecondFieldColumnIndex { get; set; }
		public int TableHeadLineCount { get; set; }
		public int TableFooterLineCount { get; set; }

	}
	public class SplitColumnItem
	{
		public int RowIndex { get; set; }
		public int ColIndex { get; set; }
		public string ColName { get; set; }
		public override string ToString()
		{
			// Shows 无 (none) when there is no column name; otherwise it fills the localized
			// txtchange_col_index template with the index and the name.
			if (string.IsNullOrEmpty(ColName))
			{
				return "无";
			}
			return String.Format(LanguageHelper.GetValue("txtchange_col_index"), ColIndex, ColName);
		}
		public override bool Equals(object obj)
		{
			// Requires the exact same runtime type and compares only RowIndex and ColIndex;
			// ColName is ignored.
			if (obj == null || this.GetType() != obj.GetType())
			{
				return false;
			}
			SplitColumnItem another = (SplitColumnItem)obj;
			return this.RowIndex == another.RowIndex &&
					this.ColIndex == another.ColIndex;
		}

		public override int GetHashCode()
		{
			// Uses the same two fields as Equals, and unchecked lets the multiplication wrap. Row
			// 2, column 3 gives 794 ^ 3 = 793.
			return unchecked(this.RowIndex * 397) ^ this.ColIndex;
		}
	}
	public class SplitWorksheetInfo
	{
		public object Worksheet { get; set; }
		public override string ToString()
		{
			// The worksheet is held as object, so Name is bound at run time through dynamic.
			return ((dynamic)Worksheet).Name;
		}
	}

	public class SplitKeyInfo
	{
		public SplitKeyInfo(string firstField, string secondField)
		{
			this.FirstField = firstField;
			this.SecondField = secondField;
		}
		/// <summary>
		/// SecondField stays null for a single-field key.
		/// </summary>
		public SplitKeyInfo(string firstField)
		{
			this.FirstField = firstField;
		}
		public string FirstField { get; set; }
		public string SecondField { get; set; }

		public override string ToString()
		{
			// A key of A alone prints A; A with B prints A-B.
			if (string.IsNullOrEmpty(SecondField))
			{
				return FirstField;
			}
			return String.Format("{0}-{1}", FirstField, SecondField);
		}

		public override bool Equals(object obj)
		{
			SplitKeyInfo another = obj as SplitKeyInfo;
			if (another == null)
			{
				return false;
			}
			// String == compares ordinally, so a null SecondField and an empty one are not equal
			// here.
			return another.FirstField == this.FirstField &&
					this.SecondField == another.SecondField;
		}

		public override int GetHashCode()
		{
			int hash = 17;
			// FirstField must be non-null, since its hash is taken directly. An empty SecondField
			// is skipped, so it hashes the same as null.
			hash = hash * 23 + this.FirstField.GetHashCode();
			if (!string.IsNullOrEmpty(this.SecondField))
				hash = hash * 23 + this.SecondField.GetHashCode();
			return hash;
		}
	}
}
