/*
 * Checks that ribbon ids map to the expected action classes, and that the cell and text dialogs
 * behind them change the sheet as expected. Each test runs inside WithAddIn. WithAddIn builds a
 * new ExcelStandIn Application with one workbook, connects a fresh ComConnect and stores it in
 * s_addin for Click. It then runs the body and disconnects the add-in in a finally block. Dialog
 * tests construct the form themselves and reach its private controls and handlers by name through
 * AddInHost's Field and Call. They then read cell values, formats, merge areas or the undo entry
 * back from the Application.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Application = ExcelStandIn.Application;
using Extensibility;
using LANLAVAN.Dlg.CellAndRange;
using SymeLia.ActionContainer;
using Xunit;
using static SymeLia.Tests.AddInHost;

namespace SymeLia.Tests
{
    /// <summary>
    /// Ribbon ids of the cells and text dialogs: each id opens its dialog or worker; the dialog's run path on the stand-in.
    /// </summary>
    public class CellTextStartersTests
    {
        /// <summary>
        /// The add-in connected by the latest WithAddIn call. It is replaced on every run, so Click
        /// and the direct Undo call only reach the add-in of the test that is running.
        /// </summary>
        private static SymeLia32.ComConnect s_addin;

        private static void Click(string id)
        {
            // Sends the id through the add-in's button callback wrapped in a RibbonControl, so the
            // add-in looks up and runs the action for that id.
            s_addin.onButtonAction(new ExcelStandIn.RibbonControl(id));
        }

        private static void WithAddIn(Action<Application> test)
        {
            // The Application gets a workbook before the add-in connects, so ActiveSheet, Range
            // and Select in the body have a sheet to act on.
            var app = new Application();
            app.Workbooks.Add();
            // Assigned to both the local and the static field: the finally block disconnects this
            // instance even if the body replaces nothing, and Click sees the same one.
            var addin = s_addin = new SymeLia32.ComConnect();
            Array custom = new object[0];
            // Connects in after-startup mode with an empty custom array, the same call sequence
            // the other test classes use.
            addin.OnConnection(app, ext_ConnectMode.ext_cm_AfterStartup, new StartPathTests.AddInInst(), ref custom);
            try
            {
                test(app);
            }
            finally
            {
                // Shutdown runs in finally, so a failed assertion still unloads the add-in before
                // the next test builds a new one.
                addin.OnBeginShutdown(ref custom);
                addin.OnDisconnection(ext_DisconnectMode.ext_dm_UserClosed, ref custom);
            }
        }

        private static void ActionIs(string id, string name)
        {
            // Compares only the simple type name of the instance KActionContainer returns for the
            // id, so the namespace of the action class does not matter.
            Assert.Equal(name, KActionContainer.GetActionInstance(id).GetType().Name);
        }

        [Fact]
        public void InsertBlankRows_BetweenEveryTwoRowsOfTheRange()
        {
            // Worked example: A1:A5 holds 1 to 5, with an interval of 2 and one blank row each
            // time. The result is 1, 2, blank, 3, 4, blank, 5. No blank follows 5, because fewer
            // than two rows remain after the second gap.
            WithAddIn(app =>
            {
                ActionIs("btnInsertBlankRowOrColumn", "InsertBlankRowOrColumnAction");
                for (int i = 1; i <= 5; i++)
                {
                    app.Range["A" + i].Value2 = i;
                }
                app.Range["A1:A5"].Select();
                using (var form = new FrmBlankRowOrCol())
                {
                    Field<NumericUpDown>(form, "numInvert").Value = 2;
                    Field<NumericUpDown>(form, "numRowCount").Value = 1;
                    Call(form, "btnDoIt_Click");
                }
                // Numbers come back as doubles (1.0, not 1), which is why the expected array uses
                // double literals.
                Assert.Equal(new object[] { 1.0, 2.0, null, 3.0, 4.0, null, 5.0 }, new object[] {
                    app.Range["A1"].Value2, app.Range["A2"].Value2, app.Range["A3"].Value2, app.Range["A4"].Value2,
                    app.Range["A5"].Value2, app.Range["A6"].Value2, app.Range["A7"].Value2 });
            });
        }
        [Fact]
        public void SplitColumn_IntoRowsOfThree()
        {
            // Seven values split into rows of three starting at C1 give 1 2 3 / 4 5 6 / 7. So C2
            // holds 4, C3 holds 7 and D3 stays empty.
            WithAddIn(app =>
            {
                ActionIs("btnSplitRowOrColumn", "SplitRowOrColumnAction");
                for (int i = 1; i <= 7; i++)
                {
                    app.Range["A" + i].Value2 = i;
                }
                app.Range["A1:A7"].Select();
                using (var form = new FrmSplitRowOrColumn())
                {
                    // The load handler fills the destination box from the selection; with A1:A7
                    // selected it proposes $C$1.
                    Call(form, "FrmSplitRowOrColumn_Load");
                    Assert.Equal("$C$1", Field<LANLAVAN.CustomControls.KRefEdit>(form, "refDest").Text);
                    // setting the count keeps it and switches from 转置 to the group view
                    Field<RadioButton>(form, "rbnSpecView2").Checked = true;
                    Field<NumericUpDown>(form, "numCutSource").Value = 3;
                    Assert.True(Field<RadioButton>(form, "rbnSpecView3").Checked);
                    Assert.Equal(3, Field<NumericUpDown>(form, "numCutSource").Value);
                    // The count of 3 must still be set when OK runs, which the two asserts above
                    // confirm after the view switch.
                    Call(form, "btnOK_Click");
                }
                Assert.Equal(new object[] { 1.0, 2.0, 3.0, 4.0, 7.0, null }, new object[] {
                    app.Range["C1"].Value2, app.Range["D1"].Value2, app.Range["E1"].Value2, app.Range["C2"].Value2,
                    app.Range["C3"].Value2, app.Range["D3"].Value2 });
            });
        }

        [Fact]
        public void Rounding_RoundsConstantsUp_LeavesFormulasAndText()
        {
            // Only the numeric constant is rounded. Rounding 1.234 up to one decimal gives 1.3.
            // The text in A2 and the formula in A3 must come through unchanged.
            WithAddIn(app =>
            {
                ActionIs("btnRounding", "RoundingAction");
                app.Range["A1"].Value2 = 1.234;
                app.Range["A2"].Value2 = "n/a";
                app.Range["A3"].Formula = "=A1*2";
                app.Range["A1:A3"].Select();
                using (var form = new FrmRounding())
                {
                    Call(form, "FrmRounding_Load");
                    Field<RadioButton>(form, "rbnRoundUp").Checked = true;
                    Field<NumericUpDown>(form, "numericUpDown1").Value = 1;
                    // The preview grid shows each change as "before → after". Its first row
                    // reflects the current direction and digit count before OK is pressed.
                    Assert.Equal("1.234 → 1.3", Field<DataGridView>(form, "dataGridView1").Rows[0].Cells[0].Value);
                    Call(form, "btnOK_Click");
                }
                // Compared to 10 decimal places, because the rounded double need not equal the
                // literal 1.3 bit for bit.
                Assert.Equal(1.3, (double)app.Range["A1"].Value2, 10);
                Assert.Equal("n/a", (string)app.Range["A2"].Value2);
                Assert.Equal("=A1*2", (string)app.Range["A3"].Formula);
            });
        }
        [Fact]
        public void DateInput_WritesTheCalendarDateWithTheChosenFormat_Undoable()
        {
            WithAddIn(app =>
            {
                ActionIs("btnDateInput", "DateInputAction");
                // blank targets inside the used range: no "overwrite?" question
                app.Range["A1"].Value2 = "x";
                app.Range["C4"].Value2 = "x";
                app.Range["B2:B3"].Select();
                using (var form = new FrmDateInputAndSet())
                {
                    Call(form, "FrmDateInput_Load");
                    // Index 5 is chosen before the date and then re-chosen after index 4. Each
                    // index change makes the form rebuild the preview text for the current date.
                    Field<RadioButton>(form, "RadioButton1").Checked = true;
                    Field<ComboBox>(form, "ComboBox1").SelectedIndex = 5;
                    Field<MonthCalendar>(form, "MonthCalendar1").SetDate(new DateTime(2024, 3, 5));
                    Field<ComboBox>(form, "ComboBox1").SelectedIndex = 4; // yyyy"年"m"月"d"日"
                    Assert.Equal("2024年3月5日", Field<TextBox>(form, "TextBox1").Text);
                    Field<ComboBox>(form, "ComboBox1").SelectedIndex = 5;
                    Call(form, "Button3_Click");
                }
                // 45356 is the Excel date serial of 5 March 2024 (days counted from 30 December
                // 1899). B3 therefore holds a real date value, not text.
                Assert.Equal(45356.0, (double)app.Range["B3"].Value2);
                // The cell's displayed text shows that format index 5 writes a year-month-day
                // format with dashes.
                Assert.Equal("2024-03-05", (string)app.Range["B2"].Text);
                // The date write registers an undo entry whose procedure ends in UndoRangeInfo,
                // the same undo path Text2Number uses.
                Assert.EndsWith("!UndoRangeInfo", app.UndoEntry.Procedure);
                // FormatDate maps a number format to a .NET date format string. It drops the
                // [DBNum1] prefix, lowers YYYY and DD to yyyy and dd while keeping MM, and turns h
                // into H.
                Assert.Equal("yyyy-MM-dd", SymeLia.Common.Units.KCommFunc.FormatDate("[DBNum1]YYYY-MM-DD"));
                Assert.Equal("H:mm:ss", SymeLia.Common.Units.KCommFunc.FormatDate("h:mm:ss"));
            });
        }
        [Fact]
        public void FreePaste_ValuesOnly_LeavesTheTargetFormat()
        {
            // Three pastes follow. First only the value goes over, so C1 gets 5 without A1's bold.
            // Then the default options carry formulas and formats. Last, the dialog is opened on a
            // protected sheet.
            WithAddIn(app =>
            {
                ActionIs("btnFreePaste", "FreePasteAction");
                app.Range["A1"].Value2 = 5;
                app.Range["A1"].Font.Bold = true;
                // The copy must happen before the form loads, since the paste works from the range
                // on the clipboard at OK time.
                app.Range["A1"].Copy();
                app.Range["C1"].Select();
                using (var form = new FrmFreePaste())
                {
                    Call(form, "Form_FreePaste_Load");
                    foreach (var name in new[] { "chkFormulaFilter", "chkFontFilter", "chkBackgroundFilter", "chkWithValidation", "chkWithComment" })
                    {
                        Field<CheckBox>(form, name).Checked = false;
                    }
                    Call(form, "btnOK_Click");
                }
                Assert.Equal(5.0, (double)app.Range["C1"].Value2);
                Assert.False((bool)app.Range["C1"].Font.Bold);

                app.Range["A2"].Formula = "=A1*2";
                app.Range["A1:A2"].Copy();
                app.Range["C1"].Select();
                using (var form = new FrmFreePaste())
                {
                    Call(form, "Form_FreePaste_Load");
                    Call(form, "btnOK_Click"); // the defaults: formulas, formats, validation, comments
                }
                // =A1*2 copied from A2 to C2 moves two columns right, so its relative reference
                // becomes C1.
                Assert.Equal("=C1*2", (string)app.Range["C2"].Formula);
                Assert.True((bool)app.Range["C1"].Font.Bold);

                // opened on a protected sheet: switching back to "choose contents" does not throw
                app.ActiveSheet.Protect();
                using (var form = new FrmFreePaste())
                {
                    Call(form, "Form_FreePaste_Load");
                    // Format is chosen first so the following switch back to choose-all actually
                    // changes the radio state and runs its handler on the protected sheet.
                    Field<RadioButton>(form, "rdoFormat").Checked = true;
                    Field<RadioButton>(form, "rdoChooseAll").Checked = true;
                    Assert.True(Field<RadioButton>(form, "rdoChooseAll").Checked);
                }
            });
        }

        [Fact]
        public void SameAndDifferentItems_ListsThem_AndMarksTheDifferentOnes()
        {
            // Compares {a, b, c} with {b, c, d}. Common items are b and c, a is only in the first
            // range and d only in the second.
            WithAddIn(app =>
            {
                ActionIs("btnSameAndDifferentItems", "SameAndDifferentItemsAction");
                app.Range["A1:A3"].Value2 = new object[,] { { "a" }, { "b" }, { "c" } };
                app.Range["C1:C3"].Value2 = new object[,] { { "b" }, { "c" }, { "d" } };
                using (var form = new FrmRepeatItemAndNoRepeatItem())
                {
                    Call(form, "FrmRepeatItemAndNoRepeatItem_Load");
                    Field<LANLAVAN.CustomControls.KRefEdit>(form, "refRangeOne").Text = "A1:A3";
                    Field<LANLAVAN.CustomControls.KRefEdit>(form, "refRangeTwo").Text = "C1:C3";
                    Call(form, "btnOK_Click");
                    Assert.Equal(new object[] { "b", "c" }, Field<ListBox>(form, "lstSameItem").Items.Cast<object>());
                    Assert.Equal(new object[] { "a" }, Field<ListBox>(form, "lstRangeOneUnique").Items.Cast<object>());
                    Assert.Equal(new object[] { "d" }, Field<ListBox>(form, "lstlstRangeTowUnique").Items.Cast<object>());
                    // Marks each item that is in only one range: a in A1 and d in C3 turn yellow,
                    // while common items such as b in A2 keep their fill.
                    Call(form, "cmdIdentificateDifferentItem_Click");
                    // The answer must be queued before the export handler runs, since the handler
                    // reads it from the InputBox during the call.
                    app.Answers.Enqueue("E1"); // the range the user gives Excel's InputBox (Type:=8)
                    Call(form, "cmdExportSameItem_Click");
                }
                Assert.Equal(new object[] { "b", "c" }, new object[] { app.Range["E1"].Value2, app.Range["E2"].Value2 });
                // Interior.Color holds an OLE color value, so the expected yellow is converted
                // with ToOle before comparing.
                int yellow = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Yellow);
                Assert.Equal(yellow, (int)app.Range["A1"].Interior.Color);
                Assert.Equal(yellow, (int)app.Range["C3"].Interior.Color);
                Assert.NotEqual(yellow, (int)app.Range["A2"].Interior.Color);
            });
        }
        [Fact]
        public void TransformQuote_MakesReferencesAbsolute_NotInsideText()
        {
            // Converting A1:A2 makes every cell reference absolute: A1 and A$1 both become $A$1.
            // The "B2" inside the string literal is left alone.
            WithAddIn(app =>
            {
                ActionIs("btnTransformationRef", "TransformationRefAction");
                app.Range["A1"].Value2 = 1;
                app.Range["A2"].Formula = "=A1*2+SUM(A1:A$1)&\"B2\"";
                using (var form = new LANLAVAN.Dlg.FormulaAndCalc.FrmTransformQuote())
                {
                    Field<LANLAVAN.CustomControls.KRefEdit>(form, "refRange").Text = "A1:A2";
                    Call(form, "btnOK_Click");
                }
                Assert.Equal("=$A$1*2+SUM($A$1:$A$1)&\"B2\"", (string)app.Range["A2"].Formula);
                // With 3 as the mode, $A$1 becomes $A1 and B2 becomes $B2. Both come out with the
                // column fixed and the row relative.
                Assert.Equal("=$A1+LOG10($B2)", LANLAVAN.Dlg.FormulaAndCalc.FrmTransformQuote.ConvertReference("=$A$1+LOG10(B2)", 3));
            });
        }
        [Fact]
        public void Calc_AddsOnTheKeypad_AndRecallsTheStoredNumber()
        {
            // The key sequence computes 12 + 3 = 15 and stores it in memory. Cls then clears the
            // display to 0 and MemRead brings back 15.
            WithAddIn(app =>
            {
                ActionIs("btnCalc", "CalcAction");
                using (var form = new LANLAVAN.Dlg.FormulaAndCalc.FrmCalc())
                {
                    Call(form, "FrmCalc_Load");
                    // the keypad handlers act only while a mouse button is down on them
                    form.GetType().GetField("_didClickButton", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, true);
                    foreach (var key in new[] { "cmdNum1", "cmdNum2", "cmdPlus", "cmdNum3", "cmdEqual", "cmdMemWriteIn", "cmdCls", "cmdMemRead" })
                    {
                        Call(form, key + "_Click");
                        if (key == "cmdEqual")
                        {
                            Assert.Equal("15.", Field<Label>(form, "lblResult").Text);
                        }
                        if (key == "cmdCls")
                        {
                            Assert.Equal("0.", Field<Label>(form, "lblResult").Text);
                        }
                    }
                    Assert.Equal("15.", Field<Label>(form, "lblResult").Text);
                }
            });
        }
        [Fact]
        public void Text2Number_ConvertsTextNumbers_NotWordsOrFormulas()
        {
            // Only A1:A3 is set to text format. A4 holds a value typed with a leading apostrophe
            // in a General cell, so one selection covers both kinds of text.
            WithAddIn(app =>
            {
                app.Range["A1:A3"].NumberFormat = "@";
                app.Range["A1"].Value2 = " 1,234.5 ";
                app.Range["A2"].Value2 = "12abc";
                app.Range["A3"].Formula = "=\"7\"";
                app.Range["A4"].Value2 = "'0012";
                app.Range["A1:A4"].Select();
                Click("btnText2Number");
                // " 1,234.5 " is trimmed, the thousands separator is dropped, and the value
                // becomes 1234.5. The cell's text format is replaced by General.
                Assert.Equal(1234.5, (double)app.Range["A1"].Value2);
                Assert.Equal("General", (string)app.Range["A1"].NumberFormat);
                Assert.Equal("12abc", (string)app.Range["A2"].Value2);
                Assert.Equal("=\"7\"", (string)app.Range["A3"].Formula);
                Assert.EndsWith("!UndoRangeInfo", app.UndoEntry.Procedure);

                // Undo is keyed by "RangeInfo", the same name the undo entry's procedure ends
                // with. It restores the old values and number format of the converted cells.
                s_addin.Undo("RangeInfo");
                Assert.Equal(" 1,234.5 ", (string)app.Range["A1"].Value2);
                Assert.Equal("@", (string)app.Range["A1"].NumberFormat);
                Assert.Equal("=\"7\"", (string)app.Range["A3"].Formula);
                Assert.Equal("0012", (string)app.Range["A4"].Value2); // a text in a General cell stays text
            });
        }

        [Fact]
        public void MergeSameCell_MergesRunsPerColumn_ThenUnmergeFillsThemBack()
        {
            WithAddIn(app =>
            {
                // Column A holds x, x, y, y and column B holds 1, 2, 2, 2. Runs are found per
                // column, so equal values only merge with their vertical neighbours.
                app.Range["A1:B4"].Value2 = new object[,] { { "x", 1 }, { "x", 2 }, { "y", 2 }, { "y", 2 } };
                app.Range["A1:B4"].Select();
                Click("btnMergeSameCell");
                Assert.Equal("$A$1:$A$2", app.Range["A2"].MergeArea.get_Address());
                Assert.Equal("$A$3:$A$4", app.Range["A3"].MergeArea.get_Address());
                // B2:B4 merges its three 2s, while B1 has no equal neighbour and stays a single
                // cell.
                Assert.Equal("$B$2:$B$4", app.Range["B4"].MergeArea.get_Address());
                Assert.Equal("$B$1", app.Range["B1"].MergeArea.get_Address());
                // After merging, only the top-left cell of each area keeps its value; A2 is
                // emptied.
                Assert.Null(app.Range["A2"].Value2);

                // Unmerging writes each area's value back into every cell it covered, so A2 gets x
                // again and B4 gets 2.
                Click("btnUnMergeSameCell");
                Assert.False((bool)app.Range["A1"].MergeCells);
                Assert.Equal("x", (string)app.Range["A2"].Value2);
                Assert.Equal(2.0, (double)app.Range["B4"].Value2);
            });
        }
        [Fact]
        public void LastCharSubscript_AndTheSubscriptEditorSetsSuperscript()
        {
            WithAddIn(app =>
            {
                app.Range["A1"].Value2 = "H2";
                app.Range["A2"].Value2 = "x2y";
                app.Range["A1"].Select();
                // Only the last character of "H2" becomes subscript: Characters is 1-based, so
                // character 2 is the 2 and character 1, the H, is untouched.
                Click("btnLastCharSubscript");
                Assert.True((bool)app.Range["A1"].Characters[2, 1].Font.Subscript);
                Assert.False((bool)app.Range["A1"].Characters[1, 1].Font.Subscript);

                ActionIs("btnAdanceSubscript", "AdanceSubscriptAction");
                app.Range["A2"].Select();
                bool converted = false;
                using (var command = new LANLAVAN.Dlg.FrmAdvancedSubOrSuperScript())
                {
                    // LoadData reads the selected A2 and returns true. converted stays false for
                    // the plain text "x2y".
                    Assert.True(command.LoadData(ref converted));
                }
                Assert.False(converted);
                using (var form = new FrmSetSubscript())
                {
                    Call(form, "FrmSetSubscript_Load");
                    // RichTextBox.Select is 0-based, so start 1 with length 1 picks the "2" in
                    // "x2y". In the cell that is Characters[2, 1], as checked below.
                    Field<RichTextBox>(form, "rtbText").Select(1, 1);
                    Call(form, "btnSuperscript_Click");
                    Call(form, "btnOK_Click");
                }
                Assert.True((bool)app.Range["A2"].Characters[2, 1].Font.Superscript);
                Assert.False((bool)app.Range["A2"].Characters[3, 1].Font.Superscript);
            });
        }
    }
}
