/*
 * Edits and measures the text in Excel cells for a dialog form. Option buttons record the user's
 * choice in plain fields. The operation radios show one of five option panels and set nSubject,
 * the sub-option radios set nDelType, and the space radios set m_deleteSpaceOption. ChangeCase and
 * ToggleCase each pass a string transform to ChangeTexts, which reads each area of a range as one
 * block, rewrites its text cells, keeps formulas and writes the block back between KApplication's
 * start and end calls. The position and count drop-downs are filled on first open from the longest
 * text in the selection, and InitializeOldComponent builds a five-panel layout and wires the
 * option and button handlers of the Handler region to its controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SymeLia.Common;
using SymeLia.Common.KExtensions;
using SymeLia.Common.Units;
using LANLAVAN.Units;
using Microsoft.VisualBasic;
using Excel = Microsoft.Office.Interop.Excel;

namespace LANLAVAN.Dlg.CellAndRange
{
	public partial class FrmTextManager : FrmBase
	{
		#region Constructor
		public FrmTextManager()
		{
			InitializeComponent();
		}
		#endregion

		#region Private members
		//程序集（模块级）变量
		private static log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Operation group chosen last, set by the rdoSub* handlers: 1 standard, 2 prefix/suffix, 3
		/// capitalize, 4 alter, 5 extract. It stays 0 until one of those handlers runs.
		/// </summary>
		private int nSubject = 0;
		/// <summary>
		/// Sub-option code whose meaning depends on the group in nSubject; the same number means
		/// different things in different panels. For example, 1 comes from optStdExtra in panel one
		/// but from optSubPlaceDelAll in panel five.
		/// </summary>
		private int nDelType = 0;
		/// <summary>
		/// Holds the last pattern that IsValRegexp compiled; a failed compile leaves the previous
		/// value in place.
		/// </summary>
		private Regex reg;
		/// <summary>
		/// Static, so one value is shared by every instance of this form.
		/// </summary>
		private static string strBuffer = string.Empty;
		#endregion
		
		#region Handler
		//关闭程序
		private void CancelTheDialog(object eventSender, EventArgs eventArgs)
		{
				// In the layout below this handler is attached to btnCancel, whose caption is 确定,
				// so that button closes the form without running any operation.
				this.Close();
		}

		//用对话框选项
		private void BtnPickupSource_Click(object eventSender, EventArgs eventArgs)
		{
			// The form is passed as the owner of the input box. A null result leaves the current
			// selection as it is; any other range becomes Excel's selection.
			Excel.Range rngTarget = KCommFunc.GetRangeFromInputBox(this, "");
			if(rngTarget != null) 
			{
				rngTarget.Select();
			}
		}

		/// <summary>
		/// Shows only panel one and marks the standard-processing group. It is wired to
		/// CheckedChanged, which fires both when this radio gains its check and when it loses it.
		/// Only the panel switch is guarded by Checked, so nSubject is set on both events.
		/// </summary>
		private void OnRdoSubProcessStd(object eventSender, EventArgs eventArgs)
		{
			if (this.rdoSubProcessStd.Checked)
			{
				pnlProcessSubOne.Visible = true;
				pnlProcessSubTwo.Visible = false;
				pnlProcessSubThree.Visible = false;
				pnlProcessSubFour.Visible = false;
				pnlProcessSubFive.Visible = false;
			}
			nSubject = 1;
		}

		/// <summary>
		/// Shows only panel two and marks the prefix/suffix group. It also empties the prefix
		/// combo, the stop-delimiter combo (which lives in panel three) and the prefix text box, so
		/// each switch to this group starts from blank inputs.
		/// </summary>
		private void OnRdoSubPrefixSuffix(object eventSender, EventArgs eventArgs)
		{
			if (this.rdoSubPrefixSuffix.Checked)
			{
				pnlProcessSubOne.Visible = false;
				pnlProcessSubTwo.Visible = true;
				pnlProcessSubThree.Visible = false;
				pnlProcessSubFour.Visible = false;
				pnlProcessSubFive.Visible = false;
			}
			nSubject = 2;
			cmbSubPrefix.Items.Clear();
			txtsSubStopDelimiterOptions.Items.Clear();
			txtSubPrefix.Text = string.Empty;
		}

		/// <summary>
		/// Shows only panel three and marks the capitalize group. It empties both combos of panel
		/// three and the prefix combo of panel two.
		/// </summary>
		private void OnRdoSubCapitalize(object eventSender, EventArgs eventArgs)
		{
			if (this.rdoSubCapitalize.Checked)
			{
				pnlProcessSubOne.Visible = false;
				pnlProcessSubTwo.Visible = false;
				pnlProcessSubThree.Visible = true;
				pnlProcessSubFour.Visible = false;
				pnlProcessSubFive.Visible = false;
			}
			nSubject = 3;
			cmbSubPrefix.Items.Clear();
			txtsSubStopDelimiterOptions.Items.Clear();
			txtsSubCapitalizeOptions.Items.Clear();
		}

		/// <summary>
		/// Shows panel five, the space options, and marks group 4. It seeds nDelType from whichever
		/// space radio is already checked, because a radio that is already checked raises no
		/// CheckedChanged event. The codes 1 to 4 match the ones that the four radios' own handlers
		/// set, so nDelType agrees whichever path set it. If none is checked, nDelType keeps its
		/// earlier value.
		/// </summary>
		private void OnRdoSubAlter(object eventSender, EventArgs eventArgs)
		{
			if (this.rdoSubAlter.Checked)
			{
				pnlProcessSubOne.Visible = false;
				pnlProcessSubTwo.Visible = false;
				pnlProcessSubThree.Visible = false;
				pnlProcessSubFour.Visible = false;
				pnlProcessSubFive.Visible = true;
				if (optSubPlaceDelAll.Checked) nDelType = 1;
				else if (optClearExtraSpaceTrailing.Checked) nDelType = 2;
				else if (optDeleteExtrasSpaceLeading.Checked) nDelType = 3;
				else if (optClearSpacesExtra.Checked) nDelType = 4;
			}
			nSubject = 4;
		}

		/// <summary>
		/// Shows panel four and marks group 5. The extract radio maps to panel four and the alter
		/// radio maps to panel five, so panel numbers and nSubject values do not line up. Like
		/// OnRdoSubAlter, it seeds nDelType from the radio that is already checked, using the codes
		/// 1 to 8 that each radio's own handler would set.
		/// </summary>
		private void OnRdoSubExtract(object eventSender, EventArgs eventArgs)
		{
			if(this.rdoSubExtract.Checked)
			{
				pnlProcessSubOne.Visible = false;
				pnlProcessSubTwo.Visible = false;
				pnlProcessSubThree.Visible = false;
				pnlProcessSubFour.Visible = true;
				pnlProcessSubFive.Visible = false;
				if (optSubAlterSubTargetAll.Checked) nDelType = 1;
				else if (optSubAlterSubTargetNone.Checked) nDelType = 2;
				else if (optSubAlterSubCaseLower.Checked) nDelType = 3;
				else if (optSubAlterSubCaseNone.Checked) nDelType = 4;
				else if (optSubAlterSubCaseUpper.Checked) nDelType = 5;
				else if (optSubAlterAddTargetNone.Checked) nDelType = 6;
				else if (optSubAlterAddCaseNone.Checked) nDelType = 7;
				else if (optSubAlterSubCaseChange.Checked) nDelType = 8;
			}
			nSubject = 5;
		}

		/// <summary>
		/// Returns the longest text length in a range by letting Excel evaluate an array formula.
		/// For area A1:B3 the string "MAX(LEN(A1:B3))" is evaluated. The address carries no sheet
		/// name, so it resolves against the active sheet.
		/// </summary>
		public int iGetMaxLen(Excel.Range rngM)
		{
			int nLen;
			int nMax = 0;
			int nResult = 0;
			// With xlErrorHandler, pressing Esc or Ctrl+Break raises a trappable error in the
			// running code instead of halting it.
			g_xlApp.EnableCancelKey = Excel.XlEnableCancelKey.xlErrorHandler;
			if (rngM.Areas.Count == 1)
			{
				nResult = Convert.ToInt32(g_xlApp.Evaluate("MAX(LEN(" + rngM.get_Address(false, false, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing) + "))"));
			}
			else
			{
				// A formula is built for each area separately because the address of a single area
				// is a plain block reference. The largest result wins: areas whose longest texts
				// are 3 and 7 give 7.
				foreach (Excel.Range rngArea in rngM.Areas)
				{
					nLen = Convert.ToInt32(g_xlApp.Evaluate("MAX(LEN(" + rngArea.get_Address(false, false, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing) + "))"));
					if (nLen > nMax)
					{
						nMax = nLen;
					}
				}
				nResult = nMax;
			}
			return nResult;
		}

		/// <summary>
		/// True when the range is null, when a single cell's value is empty or only whitespace, or
		/// when every cell of a multi-cell range is empty.
		/// </summary>
		public bool SelectionIsBlank(Excel.Range rngSource)
		{
			bool bBlank = false;
			if (rngSource == null)
			{
				bBlank = true;
			}
			else if (rngSource.Count == 1)
			{
				// For a single cell, Value is a scalar. Trimming makes a cell holding only spaces
				// count as blank.
				string strValue = KCommFunc.ExcelValueToString(rngSource.get_Value(Type.Missing));
				if (string.IsNullOrEmpty(strValue.Trim()))
				{
					bBlank = true;
				}
			}
			else if (HasBlankCells(rngSource) && rngSource.SpecialCells(Excel.XlCellType.xlCellTypeBlanks, Type.Missing).get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing) == rngSource.get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing))
			{
				// xlCellTypeBlanks picks only empty cells, so a whitespace-only cell is not blank
				// on this path, unlike the single-cell case. The range is blank only when the
				// blank subset has the same address as the whole range. For A1:B2 with only B1
				// filled, the blank subset's address differs from "$A$1:$B$2", so the result is
				// false.
				bBlank = true;
			}
			return bBlank;
		}

		/// <summary>
		/// SpecialCells throws when no cell of the requested kind exists. The catch turns that into
		/// false, so a range with no empty cells returns false instead of throwing.
		/// </summary>
		private bool HasBlankCells(Excel.Range rngSource)
		{
			Excel.Range rngBlank = null;
			try
			{
				rngBlank = rngSource.SpecialCells(Excel.XlCellType.xlCellTypeBlanks, Type.Missing);
				if (rngBlank != null)
				{
					return true;
				}
			}
			catch
			{
				return false;
			}
			return rngBlank != null;
		}

		/// <summary>
		/// Same pattern as HasBlankCells, applied to visible cells. A range with every cell hidden
		/// makes SpecialCells throw, and the catch returns false.
		/// </summary>
		private bool HasVisibleCells(Excel.Range rngSource)
		{
			Excel.Range rngVisible = null;
			try
			{
				rngVisible = rngSource.SpecialCells(Excel.XlCellType.xlCellTypeVisible, Type.Missing);
				if (rngVisible != null)
				{
					return true;
				}
				return false;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Attached to optStdExtra (两端空格) in panel one; code 1.
		/// </summary>
		private void OnOptClearSpacesExtra(object eventSender, EventArgs eventArgs)
		{
			nDelType = 1;
		}

		/// <summary>
		/// Attached to optStdLeading (前置空格) in panel one; code 2.
		/// </summary>
		private void OnOptDeleteExtrasSpaceLeading(object eventSender, EventArgs eventArgs)
		{
			nDelType = 2;
		}

		/// <summary>
		/// Attached to optStdTrailing (后置空格) in panel one; code 3.
		/// </summary>
		private void OnOptClearExtraSpaceTrailing(object eventSender, EventArgs eventArgs)
		{
				nDelType = 3;
		}

		/// <summary>
		/// Attached to optStdAll (内部空格) in panel one; code 4.
		/// </summary>
		private void OnOptDeleteSpaceExtraAll(object eventSender, EventArgs eventArgs)
		{
				nDelType = 4;
		}

		/// <summary>
		/// Attached to optStdOther in panel one; code 5. Handler names here do not follow the
		/// button they serve, so the layout below is the place to check which code a button sets.
		/// </summary>
		private void OnOptSubAlterAddCaseLower(object eventSender, EventArgs eventArgs)
		{
			nDelType = 5;
		}

		/// <summary>
		/// Attached to optSubAlterAddTargetNone in panel four; code 6, the same code
		/// OnRdoSubExtract seeds for that radio.
		/// </summary>
		private void OnOptSubAlterAddCaseUpper(object eventSender, EventArgs eventArgs)
		{
				nDelType = 6;
		}

		/// <summary>
		/// Attached to optSubAlterAddCaseNone in panel four; code 7.
		/// </summary>
		private void OnOptSubAlterAddCaseChange(object eventSender, EventArgs eventArgs)
		{
				nDelType = 7;
		}

		/// <summary>
		/// Attached to optSubAlterSubTargetAll in panel four; code 1.
		/// </summary>
		private void OnChkSubExtractNumberCaseOk(object eventSender, EventArgs eventArgs)
		{
			nDelType = 1;
		}

		/// <summary>
		/// Attached to optSubAlterSubTargetNone in panel four; code 2.
		/// </summary>
		private void OnChkSubExtractTextCaseOk(object eventSender, EventArgs eventArgs)
		{
			nDelType = 2;
		}

		/// <summary>
		/// Attached to optSubAlterSubCaseLower in panel four; code 3.
		/// </summary>
		private void OnOptSubExtractAllCaseOk(object eventSender, EventArgs eventArgs)
		{
			nDelType = 3;
		}

		/// <summary>
		/// Attached to optSubAlterSubCaseNone in panel four; code 4.
		/// </summary>
		private void OnOptSubExtractOthersCaseOk(object eventSender, EventArgs eventArgs)
		{
				nDelType = 4;
		}

		/// <summary>
		/// Swaps the case of ASCII letters only, by shifting each character code by 32. For
		/// example, "aB1" becomes "Ab1". Characters outside the codes 65–90 and 97–122, such as
		/// digits, punctuation and CJK text, are copied unchanged, and an empty string returns an
		/// empty string.
		/// </summary>
		private string GetChangeCase(string txtValue)
		{
			int n = 0;
			int ascN = 0;
			string txtChange = string.Empty;

			// Positions 1 through Length are passed, taking one character each time.
			for (n = 1; n <= txtValue.Length; n++)
			{
				string txtChar = VBString.Mid(txtValue, n, 1);
				ascN = Strings.Asc(txtChar);

				if (ascN >= 97 && ascN <= 122)
				{
					// ASC(a) .. ASC(z)
					txtChange = txtChange + Strings.Chr(ascN - 32);
				}
				else if (ascN >= 65 && ascN <= 90)
				{
					// ASC(A) .. ASC(Z)
					txtChange = txtChange + Strings.Chr(ascN + 32);
				}
				else
				{
					txtChange = txtChange + txtChar;
				}
			}
			return txtChange;
		}

		/// <summary>
		/// Returns whether the pattern compiles, and keeps the compiled Regex in reg as a side
		/// effect. A null pattern raises ArgumentNullException, which derives from
		/// ArgumentException, so it also returns false.
		/// </summary>
		private bool IsValRegexp(string txtStr)
		{
			try
			{
				reg = new Regex(txtStr);
			}
			catch (ArgumentException)
			{
				return false;
			}
			return true;
		} 

		/// <summary>
		/// Attached to optClearSpacesExtra in panel five; code 4, matching what OnRdoSubAlter
		/// seeds.
		/// </summary>
		private void OnOptSubPlaceBothEnds(object eventSender, EventArgs eventArgs)
		{
			nDelType = 4;
		}

		/// <summary>
		/// Attached to optSubPlaceDelAll in panel five; code 1.
		/// </summary>
		private void OnOptSubExtractNumberCaseOk(object eventSender, EventArgs eventArgs)
		{
			nDelType = 1;
		}

		/// <summary>
		/// Attached to optClearExtraSpaceTrailing in panel five; code 2.
		/// </summary>
		private void OnOptSubExtractTextCaseOk(object eventSender, EventArgs eventArgs)
		{
			nDelType = 2;
		}

		/// <summary>
		/// Attached to optDeleteExtrasSpaceLeading in panel five; code 3.
		/// </summary>
		private void OnOptSubPlaceLeading(object eventSender, EventArgs eventArgs)
		{
			nDelType = 3;
		}

		/// <summary>
		/// Attached to optSubAlterSubCaseUpper in panel four; code 5.
		/// </summary>
		private void OnOptSubAlterAddCaseOk(object eventSender, EventArgs eventArgs)
		{
			nDelType = 5;
		}

		/// <summary>
		/// Attached to optSubAlterSubCaseChange in panel four; code 8.
		/// </summary>
		private void OnOptCapitalizeFirstValue(object eventSender, EventArgs eventArgs)
		{
			nDelType = 8;
		}
		#endregion

		#region 新版界面
		/// <summary>
		/// Instance alias for the static class logger.
		/// </summary>
		private readonly log4net.ILog s_log = logger;
		/// <summary>
		/// Set only by CreateRegEx; a failed compile leaves the previous Regex in place.
		/// </summary>
		private Regex m_RegEx;

		/// <summary>
		/// 以 strPattern 建立 m_RegEx；模式无效时记日志并返回 false
		/// </summary>
		private bool CreateRegEx(string strPattern)
		{
			try
			{
				// A null pattern throws ArgumentNullException, which the ArgumentException catch
				// also handles, so it is logged and false is returned.
				m_RegEx = new Regex(strPattern);
				return true;
			}
			catch (ArgumentException ex)
			{
				s_log.Error(ex);
				return false;
			}
		}

		/// <summary>
		/// 全部大写、全部小写或单词首字母大写（按 m_changeTheCaseOption）
		/// </summary>
		public void ChangeCase(Excel.Range rngSource)
		{
			// Any option other than All_caps or All_lowercase falls through to ProperCase.
			// ProperCase capitalizes the first letter of each word and lowers the rest, so "hello
			// WORLD" becomes "Hello World".
			VbStrConv conv = m_changeTheCaseOption == ChangeTheCaseOption.All_caps ? VbStrConv.Uppercase
				: m_changeTheCaseOption == ChangeTheCaseOption.All_lowercase ? VbStrConv.Lowercase : VbStrConv.ProperCase;
			ChangeTexts(rngSource, txt => Strings.StrConv(txt, conv));
		}

		/// <summary>
		/// 大小写互换
		/// </summary>
		public void ToggleCase(Excel.Range rngSource)
		{
			// Uses the ASCII-only swap in GetChangeCase, so "Excel 2" becomes "eXCEL 2".
			ChangeTexts(rngSource, GetChangeCase);
		}

		/// <summary>
		/// 把区域各块中的文本值逐个换成 change 的结果；数字、空单元格、错误值和公式不变
		/// </summary>
		private void ChangeTexts(Excel.Range rngSource, Func<string, string> change)
		{
			// Paired with RunExcelApiActionsEnd in the finally block, so the end call runs even
			// when an area fails.
			KApplication.RunExcelApiActionsStart(Excel.XlEnableCancelKey.xlErrorHandler);
			try
			{
				foreach (Excel.Range rng in rngSource.Areas)
				{
					// A multi-cell area's Value is a two-dimensional object array; a single cell
					// gives a scalar, and the cast below yields null in that case.
					object value = rng.Value;
					object[,] values = value as object[,];
					// Formula comes back in the same shape as Value, with each cell's formula or
					// constant as text. That lets the loop tell formula cells apart by their
					// leading "=".
					object[,] formulas = rng.Formula as object[,];
					if (values == null)
					{
						// A single cell is changed only when it holds text and has no formula;
						// numbers, empties and errors are skipped.
						if (value is string && !(bool)rng.HasFormula)
						{
							rng.Value = change((string)value);
						}
						continue;
					}
					for (int i = values.GetLowerBound(0); i <= values.GetUpperBound(0); i++)
					{
						for (int j = values.GetLowerBound(1); j <= values.GetUpperBound(1); j++)
						{
							// Writing the array back replaces every cell in the block, so without
							// this step a formula cell would be overwritten by its current result.
							// Putting the formula text into the array makes Excel enter it as a
							// formula again.
							if (((string)formulas[i, j]).StartsWith("="))
							{
								values[i, j] = formulas[i, j];
							}
							else if (values[i, j] is string)
							{
								values[i, j] = change((string)values[i, j]);
							}
						}
					}
					// One write per area, not one per cell.
					rng.Value = values;
				}
			}
			catch (Exception ex)
			{
				// Any failure is logged and swallowed. Areas written before the failure stay
				// changed, and later areas are left untouched.
				s_log.Error(ex);
			}
			finally
			{
				KApplication.RunExcelApiActionsEnd();
			}
		}

		/// <summary>
		/// 选中区域（与已用区域相交）中最长文本的长度
		/// </summary>
		private int SelectionMaxLen()
		{
			// A selection that is not a range, such as a shape, gives null and a result of 0.
			Excel.Range rng = g_xlApp.Selection as Excel.Range;
			// Intersecting with the used range keeps a whole-column selection to the cells in use.
			// No overlap makes Intersect return null, which also gives 0.
			rng = rng == null ? null : g_xlApp.Intersect(rng, Connect.ExcelApp.GetActiveSheet().UsedRange);
			int maxLen = 0;
			if (rng != null)
			{
				foreach (Excel.Range area in rng.Areas)
				{
					object value = area.Value;
					// A multi-cell area enumerates every element of its array. A single cell's
					// scalar is wrapped in a one-element array so the same loop handles it.
					foreach (object v in (System.Collections.IEnumerable)(value as object[,]) ?? new[] { value })
					{
						// Each value's length is measured after conversion to string. For an area
						// holding "ab" and "xyz", the result is 3.
						maxLen = Math.Max(maxLen, KCommFunc.ExcelValueToString(v).Length);
					}
				}
			}
			return maxLen;
		}

		// 插入位置：0 开头，1 末尾，n（≥2）第 n-1 个字符之后
		private void cbxPosizition_DropDown(object sender, EventArgs e)
		{
			// The list is built only on the first open. Later changes to the selection do not
			// refresh it until the items are cleared.
			if (cbxPosizition.Items.Count == 0)
			{
				cbxPosizition.Items.AddRange(new object[] { "开头", "末尾" });
				// With a longest text of 4, the items are 开头, 末尾 and "after character" 1, 2, 3,
				// which is five items in all. The loop condition calls SelectionMaxLen on every
				// pass, so the selection is re-read each time.
				for (int n = 1; n < SelectionMaxLen(); n++)
				{
					cbxPosizition.Items.Add("第" + n + "个字符之后");
				}
			}
		}

		// 删除位置：0 从开头，1 从末尾，n（≥2）从第 n 个字符起
		private void cmbDeletePosition_DropDown(object sender, EventArgs e)
		{
			if (cmbDeletePosition.Items.Count == 0)
			{
				cmbDeletePosition.Items.AddRange(new object[] { "从开头", "从末尾" });
				// With a longest text of 4, this adds entries for characters 2 to 4, which sit at
				// indexes 2 to 4 after the two fixed items.
				for (int n = 2; n <= SelectionMaxLen(); n++)
				{
					cmbDeletePosition.Items.Add("从第" + n + "个字符起");
				}
			}
		}

		private void cmbCharCount_DropDown(object sender, EventArgs e)
		{
			// Built only once. Item index i stands for i+1 characters, each followed by the
			// localized "cells_count" text. A longest text of 0 leaves the list empty.
			if (cmbCharCount.Items.Count == 0)
			{
				for (int n = 1; n <= SelectionMaxLen(); n++)
				{
					cmbCharCount.Items.Add(n + Language.LanguageHelper.GetValue("cells_count"));
				}
			}
		}

		private void radExcessSpace_CheckedChanged(object sender, EventArgs e)
		{
			// Records the space-deletion mode for later use; the three handlers below do the same
			// for their own modes.
			m_deleteSpaceOption = DeleteSpaceOption.Excess_space;
		}

		private void radLeadingSpace_CheckedChanged(object sender, EventArgs e)
		{
			m_deleteSpaceOption = DeleteSpaceOption.The_leading_space;
		}

		private void radTailSpace_CheckedChanged(object sender, EventArgs e)
		{
			m_deleteSpaceOption = DeleteSpaceOption.Tail_space;
		}

		private void radAllSpace_CheckedChanged(object sender, EventArgs e)
		{
			m_deleteSpaceOption = DeleteSpaceOption.All_space;
		}
		#endregion

		#region Dispose

		/// <summary>
		/// components is disposed only on an explicit dispose, not during finalization; the base
		/// class always runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
				if (disposing)
				{
						if(components != null)
						{
								components.Dispose();
						}
				}
				base.Dispose(disposing);
		}
		#endregion

		#region Designer
		// 旧版界面的布局，不再调用（新版界面见 FrmTextManager.Designer.cs）
		private void InitializeOldComponent()
		{
			// Every control is created before any property is set, so the Controls.Add calls below
			// can refer to controls not yet configured.
			this.pnlProcessSubOne = new Panel();
			this.optStdAll = new RadioButton();
			this.optStdOther = new RadioButton();
			this.optStdLeading = new RadioButton();
			this.optStdTrailing = new RadioButton();
			this.optStdExtra = new RadioButton();
			this.pnlSubjectType = new Panel();
			this.rdoSubAlter = new RadioButton();
			this.rdoSubCapitalize = new RadioButton();
			this.rdoSubExtract = new RadioButton();
			this.rdoSubPrefixSuffix = new RadioButton();
			this.rdoSubProcessStd = new RadioButton();
			this.lblSubTitle = new Label();
			this.btnProcess = new Button();
			this.btnPickupSource = new Button();
			this.btnCancel = new Button();
			this.labFrameProcessType = new LANLAVAN.CustomControls.KLabel();
			this.labFrameProcessSubGroup = new LANLAVAN.CustomControls.KLabel();
			this.pnlProcessSubTwo = new Panel();
			this.chkSubPrefix = new CheckBox();
			this.txtSubPrefix = new TextBox();
			this.cmbSubPrefix = new ComboBox();
			this.labSubPrefixInput = new Label();
			this.labSubPrefixAdd = new Label();
			this.pnlProcessSubThree = new Panel();
			this.txtsSubCapitalizeOptions = new ComboBox();
			this.txtsSubStopDelimiterOptions = new ComboBox();
			this.chkSubStopDelimiter = new CheckBox();
			this.lblSubCapitalizeOptions = new Label();
			this.lblSubStopDelimiterOption = new Label();
			this.pnlProcessSubFive = new Panel();
			this.optClearSpacesExtra = new RadioButton();
			this.optClearExtraSpaceTrailing = new RadioButton();
			this.optDeleteExtrasSpaceLeading = new RadioButton();
			this.optSubPlaceDelAll = new RadioButton();
			this.pnlProcessSubFour = new Panel();
			this.optSubAlterAddTargetNone = new RadioButton();
			this.optSubAlterSubCaseNone = new RadioButton();
			this.optSubAlterSubTargetNone = new RadioButton();
			this.optSubAlterAddCaseNone = new RadioButton();
			this.optSubAlterSubCaseUpper = new RadioButton();
			this.optSubAlterSubCaseLower = new RadioButton();
			this.optSubAlterSubTargetAll = new RadioButton();
			this.optSubAlterSubCaseChange = new RadioButton();
			// Layout is suspended on each container until the ResumeLayout calls at the end, so
			// positions are applied in one pass.
			this.pnlProcessSubOne.SuspendLayout();
			this.pnlSubjectType.SuspendLayout();
			this.pnlProcessSubTwo.SuspendLayout();
			this.pnlProcessSubThree.SuspendLayout();
			this.pnlProcessSubFive.SuspendLayout();
			this.pnlProcessSubFour.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlProcessSubOne
			// 
			this.pnlProcessSubOne.Controls.Add(this.optStdAll);
			this.pnlProcessSubOne.Controls.Add(this.optStdOther);
			this.pnlProcessSubOne.Controls.Add(this.optStdLeading);
			this.pnlProcessSubOne.Controls.Add(this.optStdTrailing);
			this.pnlProcessSubOne.Controls.Add(this.optStdExtra);
			// Panel one sits inside the 340-pixel-wide client area. Panels two, three and five are
			// placed at x 349 and panel four at x 631.
			this.pnlProcessSubOne.Location = new Point(46, 171);
			this.pnlProcessSubOne.Name = "pnlProcessSubOne";
			this.pnlProcessSubOne.Size = new Size(267, 101);
			this.pnlProcessSubOne.TabIndex = 6;
			// 
			// optStdAll
			// 
			this.optStdAll.AutoSize = true;
			this.optStdAll.Location = new Point(150, 33);
			this.optStdAll.Name = "optStdAll";
			this.optStdAll.Size = new Size(113, 16);
			this.optStdAll.TabIndex = 11;
			this.optStdAll.Text = "内部空格(&G)";
			this.optStdAll.UseVisualStyleBackColor = true;
			// Each option radio is wired to a handler that writes a fixed nDelType code; for this
			// radio the code is 4.
			this.optStdAll.CheckedChanged += new EventHandler(this.OnOptDeleteSpaceExtraAll);
			// 
			// optStdOther
			// 
			this.optStdOther.AutoSize = true;
			this.optStdOther.Location = new Point(3, 63);
			this.optStdOther.Name = "optStdOther";
			this.optStdOther.Size = new Size(101, 16);
			this.optStdOther.TabIndex = 9;
			this.optStdOther.Text = "两端及内部空格及其它(&H)";
			this.optStdOther.UseVisualStyleBackColor = true;
			this.optStdOther.CheckedChanged += new EventHandler(this.OnOptSubAlterAddCaseLower);
			// 
			// optStdLeading
			// 
			this.optStdLeading.AutoSize = true;
			this.optStdLeading.Location = new Point(150, 3);
			this.optStdLeading.Name = "optStdLeading";
			this.optStdLeading.Size = new Size(89, 16);
			this.optStdLeading.TabIndex = 10;
			this.optStdLeading.Text = "前置空格(&B)";
			this.optStdLeading.UseVisualStyleBackColor = true;
			this.optStdLeading.CheckedChanged += new EventHandler(this.OnOptDeleteExtrasSpaceLeading);
			// 
			// optStdTrailing
			// 
			this.optStdTrailing.AutoSize = true;
			this.optStdTrailing.Location = new Point(3, 33);
			this.optStdTrailing.Name = "optStdTrailing";
			this.optStdTrailing.Size = new Size(125, 16);
			this.optStdTrailing.TabIndex = 8;
			this.optStdTrailing.Text = "后置空格(&E)";
			this.optStdTrailing.UseVisualStyleBackColor = true;
			this.optStdTrailing.CheckedChanged += new EventHandler(this.OnOptClearExtraSpaceTrailing);
			// 
			// optStdExtra
			// 
			this.optStdExtra.AutoSize = true;
			// Checked is set before the handler is attached, so construction raises no
			// CheckedChanged event. nDelType therefore stays 0 until the user changes an option.
			this.optStdExtra.Checked = true;
			this.optStdExtra.Location = new Point(3, 3);
			this.optStdExtra.Name = "optStdExtra";
			this.optStdExtra.Size = new Size(89, 16);
			this.optStdExtra.TabIndex = 7;
			this.optStdExtra.TabStop = true;
			this.optStdExtra.Text = "两端空格(&F)";
			this.optStdExtra.UseVisualStyleBackColor = true;
			this.optStdExtra.CheckedChanged += new EventHandler(this.OnOptClearSpacesExtra);
			// 
			// pnlSubjectType
			// 
			this.pnlSubjectType.Controls.Add(this.rdoSubAlter);
			this.pnlSubjectType.Controls.Add(this.rdoSubCapitalize);
			this.pnlSubjectType.Controls.Add(this.rdoSubExtract);
			this.pnlSubjectType.Controls.Add(this.rdoSubPrefixSuffix);
			this.pnlSubjectType.Controls.Add(this.rdoSubProcessStd);
			this.pnlSubjectType.Location = new Point(46, 43);
			this.pnlSubjectType.Name = "pnlSubjectType";
			this.pnlSubjectType.Size = new Size(269, 98);
			this.pnlSubjectType.TabIndex = 0;
			// 
			// rdoSubAlter
			// 
			this.rdoSubAlter.AutoSize = true;
			this.rdoSubAlter.Location = new Point(152, 5);
			this.rdoSubAlter.Name = "rdoSubAlter";
			this.rdoSubAlter.Size = new Size(89, 16);
			this.rdoSubAlter.TabIndex = 4;
			this.rdoSubAlter.Text = "内容编辑(&T)";
			this.rdoSubAlter.UseVisualStyleBackColor = true;
			this.rdoSubAlter.CheckedChanged += new EventHandler(this.OnRdoSubAlter);
			// 
			// rdoSubCapitalize
			// 
			this.rdoSubCapitalize.AutoSize = true;
			this.rdoSubCapitalize.Location = new Point(5, 67);
			this.rdoSubCapitalize.Name = "rdoSubCapitalize";
			this.rdoSubCapitalize.Size = new Size(83, 16);
			this.rdoSubCapitalize.TabIndex = 3;
			this.rdoSubCapitalize.Text = "首字母大(&C)";
			this.rdoSubCapitalize.UseVisualStyleBackColor = true;
			this.rdoSubCapitalize.CheckedChanged += new EventHandler(this.OnRdoSubCapitalize);
			// 
			// rdoSubExtract
			// 
			this.rdoSubExtract.AutoSize = true;
			this.rdoSubExtract.Location = new Point(152, 36);
			this.rdoSubExtract.Name = "rdoSubExtract";
			this.rdoSubExtract.Size = new Size(113, 16);
			this.rdoSubExtract.TabIndex = 5;
			this.rdoSubExtract.Text = "截取内容(&E)";
			this.rdoSubExtract.UseVisualStyleBackColor = true;
			this.rdoSubExtract.CheckedChanged += new EventHandler(this.OnRdoSubExtract);
			// 
			// rdoSubPrefixSuffix
			// 
			this.rdoSubPrefixSuffix.AutoSize = true;
			this.rdoSubPrefixSuffix.Location = new Point(5, 36);
			this.rdoSubPrefixSuffix.Name = "rdoSubPrefixSuffix";
			this.rdoSubPrefixSuffix.Size = new Size(89, 16);
			this.rdoSubPrefixSuffix.TabIndex = 2;
			this.rdoSubPrefixSuffix.Text = "前缀、后缀添加(&P)";
			this.rdoSubPrefixSuffix.UseVisualStyleBackColor = true;
			this.rdoSubPrefixSuffix.CheckedChanged += new EventHandler(this.OnRdoSubPrefixSuffix);
			// 
			// rdoSubProcessStd
			// 
			this.rdoSubProcessStd.AutoSize = true;
			// Checked is set before OnRdoSubProcessStd is attached, so the handler does not run at
			// construction. nSubject stays 0, and no panel is hidden by this code.
			this.rdoSubProcessStd.Checked = true;
			this.rdoSubProcessStd.Location = new Point(5, 5);
			this.rdoSubProcessStd.Name = "rdoSubProcessStd";
			this.rdoSubProcessStd.Size = new Size(101, 16);
			this.rdoSubProcessStd.TabIndex = 1;
			this.rdoSubProcessStd.TabStop = true;
			this.rdoSubProcessStd.Text = "规范处理(&F)";
			this.rdoSubProcessStd.UseVisualStyleBackColor = true;
			this.rdoSubProcessStd.CheckedChanged += new EventHandler(this.OnRdoSubProcessStd);
			// 
			// lblSubTitle
			// 
			this.lblSubTitle.AutoSize = true;
			this.lblSubTitle.Location = new Point(28, 295);
			this.lblSubTitle.Name = "lblSubTitle";
			this.lblSubTitle.Size = new Size(257, 12);
			this.lblSubTitle.TabIndex = 17;
			this.lblSubTitle.Text = "（处理选项，有破坏值的修改功能，操作前，尽量做备份）";
			// 
			// btnProcess
			// 
			this.btnProcess.Location = new Point(136, 322);
			this.btnProcess.Name = "btnProcess";
			this.btnProcess.Size = new Size(80, 23);
			this.btnProcess.TabIndex = 13;
			this.btnProcess.Text = "选择区域(&R)";
			this.btnProcess.UseVisualStyleBackColor = true;
			// 
			// btnPickupSource
			// 
			this.btnPickupSource.Location = new Point(30, 322);
			this.btnPickupSource.Name = "btnPickupSource";
			this.btnPickupSource.Size = new Size(88, 23);
			this.btnPickupSource.TabIndex = 12;
			this.btnPickupSource.Text = "对话框选项(&H)";
			this.btnPickupSource.UseVisualStyleBackColor = true;
			// Opens the range input box; the picked range becomes the selection.
			this.btnPickupSource.Click += new EventHandler(this.BtnPickupSource_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new Point(234, 322);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(80, 23);
			this.btnCancel.TabIndex = 14;
			this.btnCancel.Text = "确定(&O)";
			this.btnCancel.UseVisualStyleBackColor = true;
			// The button captioned 确定 only closes the dialog.
			this.btnCancel.Click += new EventHandler(this.CancelTheDialog);
			// 
			// labFrameProcessType
			// 
			this.labFrameProcessType.Caption = "操作分类";
			this.labFrameProcessType.Location = new Point(28, 150);
			this.labFrameProcessType.Name = "labFrameProcessType";
			this.labFrameProcessType.Size = new Size(285, 15);
			this.labFrameProcessType.TabIndex = 4;
			this.labFrameProcessType.TabStop = false;
			// 
			// labFrameProcessSubGroup
			// 
			this.labFrameProcessSubGroup.Caption = "操作分类";
			this.labFrameProcessSubGroup.Location = new Point(28, 22);
			this.labFrameProcessSubGroup.Name = "labFrameProcessSubGroup";
			this.labFrameProcessSubGroup.Size = new Size(287, 15);
			this.labFrameProcessSubGroup.TabIndex = 5;
			this.labFrameProcessSubGroup.TabStop = false;
			// 
			// pnlProcessSubTwo
			// 
			this.pnlProcessSubTwo.Controls.Add(this.chkSubPrefix);
			this.pnlProcessSubTwo.Controls.Add(this.txtSubPrefix);
			this.pnlProcessSubTwo.Controls.Add(this.cmbSubPrefix);
			this.pnlProcessSubTwo.Controls.Add(this.labSubPrefixInput);
			this.pnlProcessSubTwo.Controls.Add(this.labSubPrefixAdd);
			this.pnlProcessSubTwo.Location = new Point(349, 9);
			this.pnlProcessSubTwo.Name = "pnlProcessSubTwo";
			this.pnlProcessSubTwo.Size = new Size(265, 101);
			this.pnlProcessSubTwo.TabIndex = 6;
			// 
			// chkSubPrefix
			// 
			this.chkSubPrefix.AutoSize = true;
			this.chkSubPrefix.Location = new Point(109, 63);
			this.chkSubPrefix.Name = "chkSubPrefix";
			this.chkSubPrefix.Size = new Size(138, 16);
			this.chkSubPrefix.TabIndex = 3;
			this.chkSubPrefix.Text = "前缀:+ ----> {+前缀}";
			this.chkSubPrefix.UseVisualStyleBackColor = true;
			// 
			// txtSubPrefix
			// 
			this.txtSubPrefix.Location = new Point(142, 31);
			this.txtSubPrefix.Name = "txtSubPrefix";
			this.txtSubPrefix.Size = new Size(114, 21);
			this.txtSubPrefix.TabIndex = 2;
			// 
			// cmbSubPrefix
			// 
			this.cmbSubPrefix.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbSubPrefix.FormattingEnabled = true;
			this.cmbSubPrefix.Location = new Point(13, 31);
			this.cmbSubPrefix.Name = "cmbSubPrefix";
			this.cmbSubPrefix.Size = new Size(114, 20);
			this.cmbSubPrefix.TabIndex = 1;
			// 
			// labSubPrefixInput
			// 
			this.labSubPrefixInput.AutoSize = true;
			this.labSubPrefixInput.Location = new Point(140, 16);
			this.labSubPrefixInput.Name = "labSubPrefixInput";
			this.labSubPrefixInput.Size = new Size(83, 12);
			this.labSubPrefixInput.TabIndex = 0;
			this.labSubPrefixInput.Text = "输入/请选择";
			// 
			// labSubPrefixAdd
			// 
			this.labSubPrefixAdd.AutoSize = true;
			this.labSubPrefixAdd.Location = new Point(13, 16);
			this.labSubPrefixAdd.Name = "labSubPrefixAdd";
			this.labSubPrefixAdd.Size = new Size(71, 12);
			this.labSubPrefixAdd.TabIndex = 0;
			this.labSubPrefixAdd.Text = "添加前缀：";
			// 
			// pnlProcessSubThree
			// 
			this.pnlProcessSubThree.Controls.Add(this.txtsSubCapitalizeOptions);
			this.pnlProcessSubThree.Controls.Add(this.txtsSubStopDelimiterOptions);
			this.pnlProcessSubThree.Controls.Add(this.chkSubStopDelimiter);
			this.pnlProcessSubThree.Controls.Add(this.lblSubCapitalizeOptions);
			this.pnlProcessSubThree.Controls.Add(this.lblSubStopDelimiterOption);
			this.pnlProcessSubThree.Location = new Point(349, 116);
			this.pnlProcessSubThree.Name = "pnlProcessSubThree";
			this.pnlProcessSubThree.Size = new Size(265, 101);
			this.pnlProcessSubThree.TabIndex = 6;
			// 
			// txtsSubCapitalizeOptions
			// 
			this.txtsSubCapitalizeOptions.DropDownStyle = ComboBoxStyle.DropDownList;
			this.txtsSubCapitalizeOptions.FormattingEnabled = true;
			this.txtsSubCapitalizeOptions.Location = new Point(145, 31);
			this.txtsSubCapitalizeOptions.Name = "txtsSubCapitalizeOptions";
			this.txtsSubCapitalizeOptions.Size = new Size(114, 20);
			this.txtsSubCapitalizeOptions.TabIndex = 2;
			// 
			// txtsSubStopDelimiterOptions
			// 
			this.txtsSubStopDelimiterOptions.DropDownStyle = ComboBoxStyle.DropDownList;
			this.txtsSubStopDelimiterOptions.FormattingEnabled = true;
			this.txtsSubStopDelimiterOptions.Location = new Point(13, 31);
			this.txtsSubStopDelimiterOptions.Name = "txtsSubStopDelimiterOptions";
			this.txtsSubStopDelimiterOptions.Size = new Size(114, 20);
			this.txtsSubStopDelimiterOptions.TabIndex = 1;
			// 
			// chkSubStopDelimiter
			// 
			this.chkSubStopDelimiter.AutoSize = true;
			this.chkSubStopDelimiter.Location = new Point(111, 66);
			this.chkSubStopDelimiter.Name = "chkSubStopDelimiter";
			this.chkSubStopDelimiter.Size = new Size(138, 16);
			this.chkSubStopDelimiter.TabIndex = 3;
			this.chkSubStopDelimiter.Text = "前缀:+ ----> {+前缀}";
			this.chkSubStopDelimiter.UseVisualStyleBackColor = true;
			// 
			// lblSubCapitalizeOptions
			// 
			this.lblSubCapitalizeOptions.AutoSize = true;
			this.lblSubCapitalizeOptions.Location = new Point(143, 16);
			this.lblSubCapitalizeOptions.Name = "lblSubCapitalizeOptions";
			this.lblSubCapitalizeOptions.Size = new Size(71, 12);
			this.lblSubCapitalizeOptions.TabIndex = 4;
			this.lblSubCapitalizeOptions.Text = "大写选项：";
			// 
			// lblSubStopDelimiterOption
			// 
			this.lblSubStopDelimiterOption.AutoSize = true;
			this.lblSubStopDelimiterOption.Location = new Point(13, 16);
			this.lblSubStopDelimiterOption.Name = "lblSubStopDelimiterOption";
			this.lblSubStopDelimiterOption.Size = new Size(71, 12);
			this.lblSubStopDelimiterOption.TabIndex = 5;
			this.lblSubStopDelimiterOption.Text = "停止字符：";
			// 
			// pnlProcessSubFive
			// 
			this.pnlProcessSubFive.Controls.Add(this.optClearSpacesExtra);
			this.pnlProcessSubFive.Controls.Add(this.optClearExtraSpaceTrailing);
			this.pnlProcessSubFive.Controls.Add(this.optDeleteExtrasSpaceLeading);
			this.pnlProcessSubFive.Controls.Add(this.optSubPlaceDelAll);
			this.pnlProcessSubFive.Location = new Point(349, 226);
			this.pnlProcessSubFive.Name = "pnlProcessSubFive";
			this.pnlProcessSubFive.Size = new Size(265, 101);
			this.pnlProcessSubFive.TabIndex = 6;
			// 
			// optClearSpacesExtra
			// 
			this.optClearSpacesExtra.AutoSize = true;
			this.optClearSpacesExtra.Location = new Point(151, 58);
			this.optClearSpacesExtra.Name = "optClearSpacesExtra";
			this.optClearSpacesExtra.Size = new Size(89, 16);
			this.optClearSpacesExtra.TabIndex = 3;
			this.optClearSpacesExtra.Text = "两端空格(&F)";
			this.optClearSpacesExtra.UseVisualStyleBackColor = true;
			// Sets code 4, matching what OnRdoSubAlter seeds for this radio.
			this.optClearSpacesExtra.CheckedChanged += new EventHandler(this.OnOptSubPlaceBothEnds);
			// 
			// optClearExtraSpaceTrailing
			// 
			this.optClearExtraSpaceTrailing.AutoSize = true;
			this.optClearExtraSpaceTrailing.Location = new Point(151, 22);
			this.optClearExtraSpaceTrailing.Name = "optClearExtraSpaceTrailing";
			this.optClearExtraSpaceTrailing.Size = new Size(89, 16);
			this.optClearExtraSpaceTrailing.TabIndex = 2;
			this.optClearExtraSpaceTrailing.Text = "后置空格(&E)";
			this.optClearExtraSpaceTrailing.UseVisualStyleBackColor = true;
			this.optClearExtraSpaceTrailing.CheckedChanged += new EventHandler(this.OnOptSubExtractTextCaseOk);
			// 
			// optDeleteExtrasSpaceLeading
			// 
			this.optDeleteExtrasSpaceLeading.AutoSize = true;
			this.optDeleteExtrasSpaceLeading.Location = new Point(22, 58);
			this.optDeleteExtrasSpaceLeading.Name = "optDeleteExtrasSpaceLeading";
			this.optDeleteExtrasSpaceLeading.Size = new Size(89, 16);
			this.optDeleteExtrasSpaceLeading.TabIndex = 1;
			this.optDeleteExtrasSpaceLeading.Text = "前置空格(&B)";
			this.optDeleteExtrasSpaceLeading.UseVisualStyleBackColor = true;
			this.optDeleteExtrasSpaceLeading.CheckedChanged += new EventHandler(this.OnOptSubPlaceLeading);
			// 
			// optSubPlaceDelAll
			// 
			this.optSubPlaceDelAll.AutoSize = true;
			// Default option of panel five. It is checked before its handler is attached, so no
			// event fires for it at construction.
			this.optSubPlaceDelAll.Checked = true;
			this.optSubPlaceDelAll.Location = new Point(22, 20);
			this.optSubPlaceDelAll.Name = "optSubPlaceDelAll";
			this.optSubPlaceDelAll.Size = new Size(89, 16);
			this.optSubPlaceDelAll.TabIndex = 0;
			this.optSubPlaceDelAll.TabStop = true;
			this.optSubPlaceDelAll.Text = "内部空格(&G)";
			this.optSubPlaceDelAll.UseVisualStyleBackColor = true;
			// Sets code 1.
			this.optSubPlaceDelAll.CheckedChanged += new EventHandler(this.OnOptSubExtractNumberCaseOk);
			// 
			// pnlProcessSubFour
			// 
			this.pnlProcessSubFour.Controls.Add(this.optSubAlterSubCaseChange);
			this.pnlProcessSubFour.Controls.Add(this.optSubAlterAddTargetNone);
			this.pnlProcessSubFour.Controls.Add(this.optSubAlterSubCaseNone);
			this.pnlProcessSubFour.Controls.Add(this.optSubAlterSubTargetNone);
			this.pnlProcessSubFour.Controls.Add(this.optSubAlterAddCaseNone);
			this.pnlProcessSubFour.Controls.Add(this.optSubAlterSubCaseUpper);
			this.pnlProcessSubFour.Controls.Add(this.optSubAlterSubCaseLower);
			this.pnlProcessSubFour.Controls.Add(this.optSubAlterSubTargetAll);
			this.pnlProcessSubFour.Location = new Point(631, 9);
			this.pnlProcessSubFour.Name = "pnlProcessSubFour";
			this.pnlProcessSubFour.Size = new Size(269, 101);
			this.pnlProcessSubFour.TabIndex = 6;
			// 
			// optSubAlterAddTargetNone
			// 
			this.optSubAlterAddTargetNone.AutoSize = true;
			this.optSubAlterAddTargetNone.Location = new Point(115, 55);
			this.optSubAlterAddTargetNone.Name = "optSubAlterAddTargetNone";
			this.optSubAlterAddTargetNone.Size = new Size(149, 16);
			this.optSubAlterAddTargetNone.TabIndex = 6;
			this.optSubAlterAddTargetNone.Text = "配上源文字、仅目标文字";
			this.optSubAlterAddTargetNone.UseVisualStyleBackColor = true;
			// Sets code 6.
			this.optSubAlterAddTargetNone.CheckedChanged += new EventHandler(this.OnOptSubAlterAddCaseUpper);
			// 
			// optSubAlterSubCaseNone
			// 
			this.optSubAlterSubCaseNone.AutoSize = true;
			this.optSubAlterSubCaseNone.Location = new Point(115, 30);
			this.optSubAlterSubCaseNone.Name = "optSubAlterSubCaseNone";
			this.optSubAlterSubCaseNone.Size = new Size(89, 16);
			this.optSubAlterSubCaseNone.TabIndex = 5;
			this.optSubAlterSubCaseNone.Text = "原始大小写";
			this.optSubAlterSubCaseNone.UseVisualStyleBackColor = true;
			this.optSubAlterSubCaseNone.CheckedChanged += new EventHandler(this.OnOptSubExtractOthersCaseOk);
			// 
			// optSubAlterSubTargetNone
			// 
			this.optSubAlterSubTargetNone.AutoSize = true;
			this.optSubAlterSubTargetNone.Location = new Point(115, 5);
			this.optSubAlterSubTargetNone.Name = "optSubAlterSubTargetNone";
			this.optSubAlterSubTargetNone.Size = new Size(101, 16);
			this.optSubAlterSubTargetNone.TabIndex = 4;
			this.optSubAlterSubTargetNone.Text = "配上源文字、含";
			this.optSubAlterSubTargetNone.UseVisualStyleBackColor = true;
			this.optSubAlterSubTargetNone.CheckedChanged += new EventHandler(this.OnChkSubExtractTextCaseOk);
			// 
			// optSubAlterAddCaseNone
			// 
			this.optSubAlterAddCaseNone.AutoSize = true;
			this.optSubAlterAddCaseNone.Location = new Point(4, 80);
			this.optSubAlterAddCaseNone.Name = "optSubAlterAddCaseNone";
			this.optSubAlterAddCaseNone.Size = new Size(89, 16);
			this.optSubAlterAddCaseNone.TabIndex = 3;
			this.optSubAlterAddCaseNone.Text = "原始大小写";
			this.optSubAlterAddCaseNone.UseVisualStyleBackColor = true;
			this.optSubAlterAddCaseNone.CheckedChanged += new EventHandler(this.OnOptSubAlterAddCaseChange);
			// 
			// optSubAlterSubCaseUpper
			// 
			this.optSubAlterSubCaseUpper.AutoSize = true;
			this.optSubAlterSubCaseUpper.Location = new Point(4, 55);
			this.optSubAlterSubCaseUpper.Name = "optSubAlterSubCaseUpper";
			this.optSubAlterSubCaseUpper.Size = new Size(101, 16);
			this.optSubAlterSubCaseUpper.TabIndex = 2;
			this.optSubAlterSubCaseUpper.Text = "转换成大写(&N)";
			this.optSubAlterSubCaseUpper.UseVisualStyleBackColor = true;
			this.optSubAlterSubCaseUpper.CheckedChanged += new EventHandler(this.OnOptSubAlterAddCaseOk);
			// 
			// optSubAlterSubCaseLower
			// 
			this.optSubAlterSubCaseLower.AutoSize = true;
			this.optSubAlterSubCaseLower.Location = new Point(4, 30);
			this.optSubAlterSubCaseLower.Name = "optSubAlterSubCaseLower";
			this.optSubAlterSubCaseLower.Size = new Size(89, 16);
			this.optSubAlterSubCaseLower.TabIndex = 1;
			this.optSubAlterSubCaseLower.Text = "转换成小写";
			this.optSubAlterSubCaseLower.UseVisualStyleBackColor = true;
			this.optSubAlterSubCaseLower.CheckedChanged += new EventHandler(this.OnOptSubExtractAllCaseOk);
			// 
			// optSubAlterSubTargetAll
			// 
			this.optSubAlterSubTargetAll.AutoSize = true;
			// Default option of panel four. As with the other defaults, it is checked before its
			// handler is attached, so no event fires for it at construction.
			this.optSubAlterSubTargetAll.Checked = true;
			this.optSubAlterSubTargetAll.Location = new Point(4, 5);
			this.optSubAlterSubTargetAll.Name = "optSubAlterSubTargetAll";
			this.optSubAlterSubTargetAll.Size = new Size(101, 16);
			this.optSubAlterSubTargetAll.TabIndex = 0;
			this.optSubAlterSubTargetAll.TabStop = true;
			this.optSubAlterSubTargetAll.Text = "删除所有字列";
			this.optSubAlterSubTargetAll.UseVisualStyleBackColor = true;
			this.optSubAlterSubTargetAll.CheckedChanged += new EventHandler(this.OnChkSubExtractNumberCaseOk);
			// 
			// optSubAlterSubCaseChange
			// 
			this.optSubAlterSubCaseChange.AutoSize = true;
			this.optSubAlterSubCaseChange.Location = new Point(115, 80);
			this.optSubAlterSubCaseChange.Name = "optSubAlterSubCaseChange";
			this.optSubAlterSubCaseChange.Size = new Size(77, 16);
			this.optSubAlterSubCaseChange.TabIndex = 7;
			this.optSubAlterSubCaseChange.Text = "大小写互换";
			this.optSubAlterSubCaseChange.UseVisualStyleBackColor = true;
			// Sets code 8, the highest code any panel uses.
			this.optSubAlterSubCaseChange.CheckedChanged += new EventHandler(this.OnOptCapitalizeFirstValue);
			// 
			// FrmTextManager
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			// Client area of 340 by 359 pixels.
			this.ClientSize = new Size(340, 359);
			this.Controls.Add(this.pnlProcessSubThree);
			this.Controls.Add(this.pnlProcessSubFour);
			this.Controls.Add(this.pnlProcessSubFive);
			this.Controls.Add(this.pnlProcessSubTwo);
			this.Controls.Add(this.pnlProcessSubOne);
			this.Controls.Add(this.pnlSubjectType);
			this.Controls.Add(this.lblSubTitle);
			this.Controls.Add(this.btnProcess);
			this.Controls.Add(this.btnPickupSource);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.labFrameProcessType);
			this.Controls.Add(this.labFrameProcessSubGroup);
			this.Name = "FrmTextManager";
			this.Text = "FrmTextManager";
			// Each container resumes without an immediate layout and then lays out explicitly,
			// inner panels first and the form last.
			this.pnlProcessSubOne.ResumeLayout(false);
			this.pnlProcessSubOne.PerformLayout();
			this.pnlSubjectType.ResumeLayout(false);
			this.pnlSubjectType.PerformLayout();
			this.pnlProcessSubTwo.ResumeLayout(false);
			this.pnlProcessSubTwo.PerformLayout();
			this.pnlProcessSubThree.ResumeLayout(false);
			this.pnlProcessSubThree.PerformLayout();
			this.pnlProcessSubFive.ResumeLayout(false);
			this.pnlProcessSubFive.PerformLayout();
			this.pnlProcessSubFour.ResumeLayout(false);
			this.pnlProcessSubFour.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Stays null unless a designer adds components; Dispose checks for null before disposing
		/// it.
		/// </summary>
		private IContainer components = null;
		private Button btnProcess;
		private Button btnCancel;
		private LANLAVAN.CustomControls.KLabel labFrameProcessType;
		private LANLAVAN.CustomControls.KLabel labFrameProcessSubGroup;
		private Button btnPickupSource;
		private Label lblSubTitle;
		private Panel pnlSubjectType;
		private RadioButton rdoSubAlter;
		private RadioButton rdoSubCapitalize;
		private RadioButton rdoSubExtract;
		private RadioButton rdoSubPrefixSuffix;
		private RadioButton rdoSubProcessStd;
		private Panel pnlProcessSubOne;
		private RadioButton optStdAll;
		private RadioButton optStdOther;
		private RadioButton optStdLeading;
		private RadioButton optStdTrailing;
		private RadioButton optStdExtra;
		private Panel pnlProcessSubTwo;
		private CheckBox chkSubPrefix;
		private TextBox txtSubPrefix;
		private ComboBox cmbSubPrefix;
		private Label labSubPrefixInput;
		private Label labSubPrefixAdd;
		private Panel pnlProcessSubThree;
		private CheckBox chkSubStopDelimiter;
		private Label lblSubCapitalizeOptions;
		private Label lblSubStopDelimiterOption;
		private ComboBox txtsSubStopDelimiterOptions;
		private ComboBox txtsSubCapitalizeOptions;
		private Panel pnlProcessSubFive;
		private RadioButton optClearSpacesExtra;
		private RadioButton optClearExtraSpaceTrailing;
		private RadioButton optDeleteExtrasSpaceLeading;
		private RadioButton optSubPlaceDelAll;
		private Panel pnlProcessSubFour;
		private RadioButton optSubAlterSubCaseNone;
		private RadioButton optSubAlterSubTargetNone;
		private RadioButton optSubAlterAddCaseNone;
		private RadioButton optSubAlterSubCaseUpper;
		private RadioButton optSubAlterSubCaseLower;
		private RadioButton optSubAlterSubTargetAll;
		private RadioButton optSubAlterAddTargetNone;
		private RadioButton optSubAlterSubCaseChange;
		#endregion
	}
}
