/*
 * A keypad calculator dialog shown over the Excel application window keeps the number being
 * entered as text in lblResult, always with a decimal point, such as "35." while no fractional
 * digits have been typed. Digit, dot, sign, backspace and memory buttons edit that text. Operator
 * buttons go through Operate to Compute, which loads the display into _leftValue or combines it
 * with the previously pressed operator, so 2 + 3 * 4 = gives 20 with no precedence. The handlers
 * share the string marker _lastTimePressText ("safe" during digit entry, "0" right after Compute)
 * and the count _haveComputeCt. _didClickButton is raised by a mouse-down or by the KeyPress
 * dispatcher, and a Click arriving without it is turned into Compute("=").
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
using LANLAVAN.Language;
using LANLAVAN.Model;
using SymeLia.Common.Units;
using LANLAVAN.Units;
using Microsoft.VisualBasic;
using Excel = Microsoft.Office.Interop.Excel;

#endregion

namespace LANLAVAN.Dlg.FormulaAndCalc
{
    public partial class FrmCalc : FrmBase
    {
        /// <summary>
        /// Running total. InitProperty sets it to an int 0 and Compute replaces it with doubles, so
        /// its arithmetic is resolved at run time.
        /// </summary>
        private dynamic _leftValue;

        /// <summary>
        /// Second operand, read from the display only when Compute combines two values.
        /// </summary>
        private dynamic _rightValue;

        /// <summary>
        /// True once the entry has a point typed, so AppendDigit appends digits after the point
        /// instead of inserting them before it.
        /// </summary>
        private bool _didLastTimeInputContainsDot;

        /// <summary>
        /// Raised on a mouse-down of a hooked control and around KeyPress dispatch, and lowered on
        /// mouse-up. Handlers that find it false run Compute("=") instead of their own action.
        /// </summary>
        private bool _didClickButton;

        /// <summary>
        /// 0 after InitProperty and 1 once a left value is loaded. It is briefly 2 while Compute
        /// combines, then returns to 1.
        /// </summary>
        private int _haveComputeCt;

        /// <summary>
        /// Marker of the last action. AppendDigit and cmdDot branch on "safe", and Compute, Square
        /// and Sign branch on "0". Any other value, such as "MR", "-", "CE" or "square", makes the
        /// next digit start a fresh entry.
        /// </summary>
        private string _lastTimePressText;

        /// <summary>
        /// Operator recorded by the last Compute call. It is applied when the next operand is
        /// combined.
        /// </summary>
        private string _lastTimeOperation;

        /// <summary>
        /// Decimal state used only by ResetValueFlags, RefreshButtonsState and EqualByCalcInfo. It
        /// is separate from the double fields above.
        /// </summary>
        private CalcInfo _calcInfo;

        /// <summary>
        /// Designer container, released in Dispose when it is not null.
        /// </summary>
        private IContainer components;

        #region ctor

        public FrmCalc()
        {
            // The display and the computation fields are set later by InitProperty in
            // FrmCalc_Load, not here.
            _calcInfo = new CalcInfo();
            this.InitializeComponent();
        }

        #endregion

        #region events

        /// <summary>
        /// Escape closes the form on key-down or system key-down. Returning false in every case
        /// lets all keys, Escape included, continue to normal processing such as KeyPress.
        /// </summary>
        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            const int WM_KEYDOWN = 0x0100;
            const int WM_SYSKEYDOWN = 0x0104;

            if ((msg.Msg == WM_KEYDOWN) | (msg.Msg == WM_SYSKEYDOWN))
            {
                switch (keyData)
                {
                    case Keys.Escape:
                        this.Close();
                        break;
                }
            }

            return false;
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 存储的数（MS 写入、MR 读出），显示格式同 lblResult
        /// </summary>
        private string _memoryValue = "0.";

        /// <summary>
        /// MS：记下当前显示的数（显示为错误提示时不记）
        /// </summary>
        private void cmdMemWriteIn_Click(object sender, EventArgs e)
        {
            // Without a preceding mouse-down the press acts as "=" and nothing is stored.
            if (!this._didClickButton)
            {
                this.cmdEqual.Focus();
                this.Compute("=");
                return;
            }
            // Compares the first two characters of the display with the localized text for this
            // key, so an error message shown there is not stored.
            if (Strings.Left(this.lblResult.Text, 2) != CommonHelper.GetValue("不正确的输入"))
            {
                this._memoryValue = this.lblResult.Text;
            }
        }

        /// <summary>
        /// MR：把存储的数放到显示中，作为当前输入的数（下一个数字重新开始输入）
        /// </summary>
        private void cmdMemRead_Click(object sender, EventArgs e)
        {
            if (!this._didClickButton)
            {
                this.cmdEqual.Focus();
                this.Compute("=");
                return;
            }
            // The dot flag is cleared and the marker is not "safe", so the next digit starts a new
            // entry. Because the marker is not "0", the next operator counts the recalled value as
            // an operand.
            this.lblResult.Text = this._memoryValue;
            this._didLastTimeInputContainsDot = false;
            this._lastTimePressText = "MR";
        }

        /// <summary>
        /// Resets every computation field and the display to "0.". _memoryValue and _calcInfo are
        /// kept. The "init" marker lets the next Compute count.
        /// </summary>
        private void InitProperty()
        {
            this._leftValue = 0;
            this._rightValue = 0;
            this._didLastTimeInputContainsDot = false;
            this._haveComputeCt = 0;
            this._lastTimePressText = "init";
            this._lastTimeOperation = string.Empty;
            this.lblResult.Text = "0.";
        }

        private void FrmCalc_Load(object sender, EventArgs e)
        {
            this.InitProperty();
            // Passes this form's handle and the Excel application's window handle to
            // KCommFunc.SetOwner.
            KCommFunc.SetOwner((int) this.Handle, ((Excel._Application) g_xlApp).Hwnd);

            // Only the form's direct children are hooked, so lblResult inside lblPanel gets no
            // handlers. Backspace, CE and C also get their own handlers in InitializeComponent,
            // which set the same flag.
            foreach (Control child in this.Controls)
            {
                child.MouseDown += this.Control_MouseDown;
                child.MouseUp += this.Control_MouseUp;
            }
        }

        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            this._didClickButton = true;
        }

        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            this._didClickButton = false;
        }

        private void cmdBackSpace_Click(object sender, EventArgs e)
        {
            ((Excel._Application) g_xlApp).EnableCancelKey = Excel.XlEnableCancelKey.xlErrorHandler;
            if (this._didClickButton)
            {
                // A display containing a full-width 。 is left unchanged, though the marker below
                // is still set.
                if (VBString.InStr(this.lblResult.Text, "。") == 0)
                {
                    if (Strings.Left(this.lblResult.Text, 2) !=
                        CommonHelper.GetValue("不正确的输入"))
                    {
                        // Negative entries: "-5." (length 3) becomes "0.", "-52." becomes "-5." by
                        // dropping the digit before the point, and "-5.25" becomes "-5.2".
                        if (Strings.Left(this.lblResult.Text, 1) == "-")
                        {
                            if (Strings.Right(this.lblResult.Text, 1) == ".")
                            {
                                if (Strings.Len(this.lblResult.Text) == 3)
                                {
                                    this.lblResult.Text = "0.";
                                    this._didLastTimeInputContainsDot = false;
                                }
                                else
                                {
                                    this.lblResult.Text = Strings.Left(this.lblResult.Text,
                                                                       Strings.Len(this.lblResult.Text) - 2) +
                                                          ".";
                                }
                            }
                            else
                            {
                                this.lblResult.Text = Strings.Left(this.lblResult.Text,
                                                                   Strings.Len(this.lblResult.Text) - 1);
                            }
                        }
                        else if (Strings.Right(this.lblResult.Text, 1) == ".")
                        {
                            if (Strings.Len(this.lblResult.Text) == 2)
                            {
                                this.lblResult.Text = "0.";
                                this._didLastTimeInputContainsDot = false;
                            }
                            else
                            {
                                this.lblResult.Text = Strings.Left(this.lblResult.Text,
                                                                   Strings.Len(this.lblResult.Text) - 2) +
                                                      ".";
                            }
                        }
                        else
                        {
                            this.lblResult.Text = Strings.Left(this.lblResult.Text,
                                                               Strings.Len(this.lblResult.Text) - 1);
                        }
                    }
                    else
                    {
                        // When an error message is shown, Backspace resets everything as C does.
                        this.InitProperty();
                    }
                }
                // "-" is neither "safe" nor "0", so the next digit starts a new entry and an
                // operator pressed next counts the edited display as an operand.
                this._lastTimePressText = "-";
            }
            else
            {
                this.cmdEqual.Focus();
                this.Compute("=");
            }
        }

        /// <summary>
        /// Trace of 3 + 4 =: "+" raises the count from 0 to 1 and loads 3. "=" raises it to 2,
        /// reads 4, applies the pending "+", shows "7." and returns the count to 1. On any
        /// exception the display shows an error message.
        /// </summary>
        private void Compute(string operation)
        {
            try
            {
                string result = this.lblResult.Text;
                // Consecutive Compute calls without new input do not count. Pressing + then *
                // keeps the count at 1, reloads the left value from the display and only replaces
                // the pending operator.
                if (this._lastTimePressText != "0")
                {
                    this._haveComputeCt = this._haveComputeCt + 1;
                }

                if (this._haveComputeCt == 1)
                {
                    this._leftValue = Convert.ToDouble(this.lblResult.Text);
                }
                else if (this._haveComputeCt == 2)
                {
                    this._rightValue = Convert.ToDouble(result);

                    switch (this._lastTimeOperation)
                    {
                        case "+":
                            this._leftValue = this._leftValue + this._rightValue;
                            break;
                        case "-":
                            this._leftValue = this._leftValue - this._rightValue;
                            break;
                        case "*":
                            this._leftValue = this._leftValue * this._rightValue;
                            break;
                        case "/":
                            // Double division by zero yields an infinity or NaN instead of
                            // throwing, so the catch does not run.
                            this._leftValue = this._leftValue / this._rightValue;
                            break;
                        // A pending "=" makes the new operand the result: after "7 =", typing 4
                        // then "=" shows "4.".
                        case "=":
                            this._leftValue = this._rightValue;
                            break;
                        default:
                            break;
                    }
                    this.lblResult.Text = this._leftValue.ToString();

                    // InStr is 1-based and returns 0 when no point is found.
                    int i1 = VBString.InStr(this.lblResult.Text, ".");

                    switch (i1)
                    {
                        // Whole results get the trailing point, for example "7" becomes "7.".
                        case 0:
                            this.lblResult.Text = this.lblResult.Text + ".";
                            break;
                        // ".5" becomes "0.5", and the dot flag is set.
                        case 1:
                            this.lblResult.Text = "0" + this.lblResult.Text;
                            this._didLastTimeInputContainsDot = true;
                            break;
                        // "-.5" becomes "-0.5". A plain "1.5" only sets the flag, and a point
                        // further right leaves the flag unchanged.
                        case 2:
                            if (VBString.Left(this.lblResult.Text, 1) == "-")
                            {
                                this.lblResult.Text = "-0" +
                                                      VBString.Mid(this.lblResult.Text, 2);
                            }
                            this._didLastTimeInputContainsDot = true;
                            break;
                    }

                    // The result becomes the left operand of the next step.
                    this._haveComputeCt = 1;
                }

                // "0" stops the next Compute from counting again until a digit or edit changes the
                // marker.
                this._lastTimePressText = "0";
                this._lastTimeOperation = operation;
            }
            catch
            {
                // Shows the text for this key followed by Information.Err().Description.
                this.lblResult.Text = CommonHelper.GetValue("错误的输入") + Information.Err().Description;
            }
        }

        private void FrmCalc_FormClosed(object sender, FormClosedEventArgs e)
        {
            ((Excel._Application) g_xlApp).ScreenUpdating = true;
            if (SpotLightInfo.IsOpen)
            {
                SpotLightSetLogic.LightenRowColumn();
                SpotLightSetLogic.SetTimer();
            }
        }

        private void cmdSquare_Click(object sender, EventArgs e)
        {
            try
            {
                ((Excel._Application) g_xlApp).EnableCancelKey = Excel.XlEnableCancelKey.xlErrorHandler;
                if (Strings.Left(this.lblResult.Text, 2) !=
                    CommonHelper.GetValue("不正确的输入"))
                {
                    // Squares only when the last action was not Compute, or when it was "=". Right
                    // after an operator button it does nothing.
                    if (this._lastTimePressText != "0" || this._lastTimeOperation == "=")
                    {
                        // For example "12." becomes "144." and gets its point appended. "1.5"
                        // becomes "2.25" and sets the dot flag.
                        this.lblResult.Text = (Convert.ToDouble(this.lblResult.Text)*
                                         Convert.ToDouble(this.lblResult.Text)).ToString();
                        if (VBString.InStr(this.lblResult.Text, ".") == 0)
                        {
                            this.lblResult.Text = this.lblResult.Text + ".";
                        }
                        else
                        {
                            this._didLastTimeInputContainsDot = true;
                        }

                        // The "square" marker makes the next digit start fresh and the next
                        // operator count the squared value.
                        this._lastTimePressText = "square";
                    }
                }
            }
            catch
            {
                this.lblResult.Text = CommonHelper.GetValue("不正确的输入",
                                                            new object[] {Information.Err().Description});
            }
        }

        private void ResetValueFlags()
        {
            // Clears both presence flags on _calcInfo but keeps its stored values.
            this._calcInfo.HasLeftValue = false;
            this._calcInfo.HasRightValue = false;
        }

        private void RefreshButtonsState()
        {
            // Enables the nine buttons when _calcInfo is not in error and disables them when it
            // is.
            if (this._calcInfo.IsError)
            {
                this.DisableRightButtons(false);
            }
            else
            {
                this.DisableRightButtons(true);
            }
        }

        /// <param name="enabled"></param>
        private void DisableRightButtons(bool enabled)
        {
            // The argument is written to Enabled as is, so true enables the buttons. Digits, CE,
            // C, Backspace, "=" and the memory buttons are not touched.
            this.cmdPlus.Enabled = enabled;
            this.cmdMinus.Enabled = enabled;
            this.cmdMlt.Enabled = enabled;
            this.cmdDivide.Enabled = enabled;
            this.cmdSign.Enabled = enabled;
            this.cmdDot.Enabled = enabled;
            this.cmdSquare.Enabled = enabled;
            this.cmdSqrt.Enabled = enabled;
            this.cmdPercent.Enabled = enabled;
        }

        /// <param name="digit"></param>
        private void InputDigit(int digit)
        {
            // Zero is appended only for a clicked press where the entry has a point typed or a
            // nonzero VB Val. For example "5." becomes "50.", while on "0." with no point typed
            // the press falls through to Compute("=").
            if (digit == 0)
            {
                if (this._didClickButton)
                {
                    if (this._didLastTimeInputContainsDot || VBConversion.Val(this.lblResult.Text) != 0d)
                    {
                        this.AppendDigit(digit);
                        return;
                    }
                }
                this.cmdEqual.Focus();
                this.Compute("=");
            }
            else
            {
                // Digits 1 to 9 are appended on a clicked press; otherwise they act as "=".
                if (this._didClickButton)
                {
                    this.AppendDigit(digit);
                }
                else
                {
                    this.cmdEqual.Focus();
                    this.Compute("=");
                }
            }
        }

        /// <param name="digit"></param>
        private void AppendDigit(int digit)
        {
            // Nothing is appended while an error message is shown.
            if (Strings.Left(this.lblResult.Text, 2) !=
                CommonHelper.GetValue("不正确的输入"))
            {
                // Any marker other than "safe" means the display holds a result or a recalled
                // value, so entry restarts from a bare ".".
                if (this._lastTimePressText != "safe")
                {
                    this.lblResult.Text = ".";
                    this._didLastTimeInputContainsDot = false;
                }

                // After a point has been typed, the digit goes at the end: "3.1" plus 4 gives
                // "3.14".
                if (this._didLastTimeInputContainsDot)
                {
                    this.lblResult.Text = this.lblResult.Text + digit.ToString();
                }
                else
                {
                    // Otherwise the digit is inserted before the point: "35." plus 7 gives "357.",
                    // and "." plus 7 gives "7.".
                    this.lblResult.Text =
                        Strings.Left(this.lblResult.Text,
                                     Strings.InStr(this.lblResult.Text, ".",
                                                   CompareMethod.Binary) - 1) + digit.ToString() +
                        ".";
                }
                this._lastTimePressText = "safe";
            }
        }

        /// <summary>
        /// Each digit button passes its own value to InputDigit.
        /// </summary>
        private void cmdNum0_Click(object sender, EventArgs e)
        {
            this.InputDigit(0);
        }

        private void cmdNum1_Click(object sender, EventArgs e)
        {
            this.InputDigit(1);
        }

        private void cmdNum2_Click(object sender, EventArgs e)
        {
            this.InputDigit(2);
        }

        private void cmdNum3_Click(object sender, EventArgs e)
        {
            this.InputDigit(3);
        }

        private void cmdNum4_Click(object sender, EventArgs e)
        {
            this.InputDigit(4);
        }

        private void cmdNum5_Click(object sender, EventArgs e)
        {
            this.InputDigit(5);
        }

        private void cmdNum6_Click(object sender, EventArgs e)
        {
            this.InputDigit(6);
        }

        private void cmdNum7_Click(object sender, EventArgs e)
        {
            this.InputDigit(7);
        }

        private void cmdNum8_Click(object sender, EventArgs e)
        {
            this.InputDigit(8);
        }

        private void cmdNum9_Click(object sender, EventArgs e)
        {
            this.InputDigit(9);
        }

        private void cmdSign_Click(object sender, EventArgs e)
        {
            if (Strings.Left(this.lblResult.Text, 2) !=
                CommonHelper.GetValue("不正确的输入"))
            {
                if (this._didClickButton)
                {
                    // Toggles the sign unless the last action was an operator other than "=".
                    // "-5." becomes "5.", and "0." never gets a minus.
                    if (this._lastTimePressText != "0" || this._lastTimeOperation == "=")
                    {
                        if (Strings.Left(this.lblResult.Text, 1) == "-")
                        {
                            this.lblResult.Text = Strings.Right(this.lblResult.Text,
                                                                Strings.Len(this.lblResult.Text) - 1);
                            return;
                        }
                        if (this.lblResult.Text != "0.")
                        {
                            this.lblResult.Text = "-" + this.lblResult.Text;
                        }
                    }
                    else
                    {
                        // Right after an operator, sign acts as CE. The flag is still raised, so
                        // that handler clears the entry and does not run "=".
                        this.cmdClsEntry_Click(null, null);
                    }
                }
                else
                {
                    // Unlike the other handlers, this moves focus to lblResult before running "=".
                    this.lblResult.Focus();
                    this.Compute("=");
                }
            }
        }

        private void cmdClsEntry_Click(object sender, EventArgs e)
        {
            if (this._didClickButton)
            {
                this.lblResult.Text = "0.";
                this._didLastTimeInputContainsDot = false;
                this._lastTimePressText = "CE";
                // A count of 1 makes the next Compute combine. For example 3 + 5 CE 4 = shows "7."
                // because 3 is still the left value with "+" pending.
                this._haveComputeCt = 1;
            }
            else
            {
                this.cmdEqual.Focus();
                this.Compute("=");
            }
        }

        private void cmdEqual_Click(object sender, EventArgs e)
        {
            this.Operate("=");
        }

        private void EqualByCalcInfo()
        {
            // With a right value present, the display is parsed by Convert.ToDecimal, which throws
            // on non-numeric text. CalcInfo.Equal's result becomes both the shown value and the
            // new left value.
            if (this._calcInfo.HasRightValue)
            {
                this._calcInfo.CurrentValue = Convert.ToDecimal(this.lblResult.Text);
                decimal result = this._calcInfo.Equal();
                this.lblResult.Text = result.ToString();
                this._calcInfo.CurrentValue = result;
                this._calcInfo.LeftValue = result;
                this._calcInfo.HasLeftValue = true;
                this._calcInfo.RightValue = 0;
                this._calcInfo.HasRightValue = false;
                this._calcInfo.CanAppend = false;
            }
            else
            {
                decimal value;
                // Unparseable display text returns early and leaves _calcInfo unchanged.
                if (!Decimal.TryParse(this.lblResult.Text, out value))
                {
                    return;
                }
                this._calcInfo.CurrentValue = value;
                // The display is rewritten in decimal formatting, for example "7." shows as "7".
                this.lblResult.Text = value.ToString();
                this._calcInfo.LeftValue = value;
                this._calcInfo.RightValue = 0;
                this._calcInfo.HasRightValue = false;
                this._calcInfo.CanAppend = false;
            }
        }


        /// <param name="operation"></param>
        private void Operate(string operation)
        {
            // Both branches call Compute. Only a clicked or keyed press records the requested
            // operator; otherwise "=" is recorded and focus moves to cmdEqual.
            if (this._didClickButton)
            {
                this.Compute(operation);
            }
            else
            {
                this.cmdEqual.Focus();
                this.Compute("=");
            }
        }

        /// <summary>
        /// Each operator button passes the symbol that Compute matches in its switch.
        /// </summary>
        private void cmdPlus_Click(object sender, EventArgs e)
        {
            this.Operate("+");
        }

        private void cmdMinus_Click(object sender, EventArgs e)
        {
            this.Operate("-");
        }

        private void cmdMlt_Click(object sender, EventArgs e)
        {
            this.Operate("*");
        }

        private void cmdDivide_Click(object sender, EventArgs e)
        {
            this.Operate("/");
        }

        private void cmdSqrt_Click(object sender, EventArgs e)
        {
            ((Excel._Application) g_xlApp).EnableCancelKey = Excel.XlEnableCancelKey.xlErrorHandler;

            try
            {
                // A negative display is replaced by the message for this key instead of taking a
                // root.
                if (Strings.Left(this.lblResult.Text, 1) != "-")
                {
                    // Here the two-character prefix and _lastTimeOperation are compared with
                    // string literals, not with values from GetValue.
                    if (Strings.Left(this.lblResult.Text, 2) != "对无效的进程进行操作" &&
                        (this._lastTimePressText != "0" || this._lastTimeOperation == "信息缺失"))
                    {
                        // For example "16." becomes "4." with its point appended. A non-square
                        // such as "2." keeps a fraction and sets the dot flag.
                        this.lblResult.Text = (Math.Sqrt(Convert.ToDouble(this.lblResult.Text))).ToString();
                        if (VBString.InStr(this.lblResult.Text, ".") == 0)
                        {
                            this.lblResult.Text = this.lblResult.Text + ".";
                        }
                        else
                        {
                            this._didLastTimeInputContainsDot = true;
                        }

                        this._lastTimePressText = "modern";
                    }
                }
                else
                {
                    this.lblResult.Text = CommonHelper.GetValue("生成非法的图案块。");
                }
            }
            catch
            {
                this.lblResult.Text = CommonHelper.GetValue("错误的输入",
                                                            new object[] {Information.Err().Description});
            }
        }

        private void cmdPercent_Click(object sender, EventArgs e)
        {
            ((Excel._Application) g_xlApp).EnableCancelKey = Excel.XlEnableCancelKey.xlErrorHandler;

            try
            {
                if (Strings.Left(this.lblResult.Text, 2) !=
                    CommonHelper.GetValue("不正确的输入"))
                {
                    // Runs whatever the last action was. For example "50." becomes "0.5" and sets
                    // the flag, and "200." becomes "2.".
                    this.lblResult.Text = (Convert.ToDouble(this.lblResult.Text)/100).ToString();
                    if (Strings.InStr(this.lblResult.Text, ".", CompareMethod.Binary) == 0)
                    {
                        this.lblResult.Text = this.lblResult.Text + ".";
                    }
                    else
                    {
                        this._didLastTimeInputContainsDot = true;
                    }
                    this._lastTimePressText = "ultra";
                }
            }
            catch
            {
                this.lblResult.Text = CommonHelper.GetValue("错误的输入",
                                                            new object[] {Information.Err().Description});
            }
        }

        private void cmdDot_Click(object sender, EventArgs e)
        {
            if (VBString.Left(this.lblResult.Text, 2) !=
                CommonHelper.GetValue("不正确的输入"))
            {
                if (this._didClickButton)
                {
                    // In the middle of an entry only the flag is set, so "35." stays and the next
                    // digit gives "35.7". Otherwise entry restarts at "0.". A repeated dot changes
                    // nothing.
                    if (this._lastTimePressText != "safe")
                    {
                        this.lblResult.Text = "0.";
                    }

                    this._didLastTimeInputContainsDot = true;
                    this._lastTimePressText = "safe";
                }
                else
                {
                    this.cmdEqual.Focus();
                    this.Compute("=");
                }
            }
        }

        private void FrmCalc_KeyPress(object sender, KeyPressEventArgs e)
        {
            ((Excel._Application) g_xlApp).EnableCancelKey = Excel.XlEnableCancelKey.xlErrorHandler;
            // Raised so the handlers called below take their own paths instead of running "=". It
            // is lowered again after the switch.
            this._didClickButton = true;
            int keyChar = e.KeyChar;
            // Cases are ASCII character codes: 8 is backspace, 37 is %, 42 to 47 are operators and
            // the point, 48 to 57 are digits and 61 is =. C, E, K, P and S in either case map to
            // clear, clear entry, root, square and sign. All other characters are ignored.
            switch (keyChar)
            {
                case 8:
                    this.cmdBackSpace_Click(null, null);
                    this.cmdBackSpace.Focus();
                    break;
                case 37:
                    this.cmdPercent_Click(null, null);
                    this.cmdPercent.Focus();
                    break;
                case 42:
                    this.cmdMlt_Click(null, null);
                    this.cmdMlt.Focus();
                    break;
                case 43:
                    this.cmdPlus_Click(null, null);
                    this.cmdPlus.Focus();
                    break;
                case 45:
                    this.cmdMinus_Click(null, null);
                    this.cmdMinus.Focus();
                    break;
                case 46:
                    this.cmdDot_Click(null, null);
                    this.cmdDot.Focus();
                    break;
                case 47:
                    this.cmdDivide_Click(null, null);
                    this.cmdDivide.Focus();
                    break;
                case 48:
                    this.cmdNum0_Click(null, null);
                    this.cmdNum0.Focus();
                    break;
                case 49:
                    this.cmdNum1_Click(null, null);
                    this.cmdNum1.Focus();
                    break;
                case 50:
                    this.cmdNum2_Click(null, null);
                    this.cmdNum2.Focus();
                    break;
                case 51:
                    this.cmdNum3_Click(null, null);
                    this.cmdNum3.Focus();
                    break;
                case 52:
                    this.cmdNum4_Click(null, null);
                    this.cmdNum4.Focus();
                    break;
                case 53:
                    this.cmdNum5_Click(null, null);
                    this.cmdNum5.Focus();
                    break;
                case 54:
                    this.cmdNum6_Click(null, null);
                    this.cmdNum6.Focus();
                    break;
                case 55:
                    this.cmdNum7_Click(null, null);
                    this.cmdNum7.Focus();
                    break;
                case 56:
                    this.cmdNum8_Click(null, null);
                    this.cmdNum8.Focus();
                    break;
                case 57:
                    this.cmdNum9_Click(null, null);
                    this.cmdNum9.Focus();
                    break;
                case 61:
                    this.cmdEqual_Click(null, null);
                    this.cmdEqual.Focus();
                    break;
                case 67:
                case 99:
                    this.cmdCls_Click(null, null);
                    this.cmdCls.Focus();
                    break;
                case 69:
                case 101:
                    this.cmdClsEntry_Click(null, null);
                    this.cmdClsEntry.Focus();
                    break;
                case 75:
                case 107:
                    this.cmdSqrt_Click(null, null);
                    this.cmdSqrt.Focus();
                    break;
                case 80:
                case 112:
                    this.cmdSquare_Click(null, null);
                    this.cmdSquare.Focus();
                    break;
                case 83:
                case 115:
                    this.cmdSign_Click(null, null);
                    this.cmdSign.Focus();
                    break;
            }
            this._didClickButton = false;
        }

        private void cmdCls_Click(object sender, EventArgs e)
        {
            // A full reset through InitProperty. The stored memory value survives.
            if (this._didClickButton)
            {
                this.InitProperty();
            }
            else
            {
                this.cmdEqual.Focus();
                this.Compute("=");
            }
        }

        private void cmdBackSpace_MouseDown(object sender, MouseEventArgs e)
        {
            // These per-button handlers run alongside the ones attached in FrmCalc_Load and set
            // the same flag.
            this._didClickButton = true;
        }

        private void cmdBackSpace_MouseUp(object sender, MouseEventArgs e)
        {
            this._didClickButton = false;
        }

        private void cmdCls_MouseDown(object sender, MouseEventArgs e)
        {
            this._didClickButton = true;
        }

        private void cmdCls_MouseUp(object sender, MouseEventArgs e)
        {
            this._didClickButton = false;
        }

        private void cmdClsEntry_MouseDown(object sender, MouseEventArgs e)
        {
            this._didClickButton = true;
        }

        private void cmdClsEntry_MouseUp(object sender, MouseEventArgs e)
        {
            this._didClickButton = false;
        }

        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the display and the button grid and attaches every button's Click. Only
        /// Backspace, CE and C get MouseDown and MouseUp here. The form's Load, FormClosed and
        /// KeyPress handlers are attached last, inside the suspended layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblPanel = new GroupBox();
            this.lblResult = new Label();
            this.cmdBackSpace = new Button();
            this.cmdClsEntry = new Button();
            this.cmdCls = new Button();
            this.cmdNum1 = new Button();
            this.cmdNum2 = new Button();
            this.cmdNum3 = new Button();
            this.cmdPlus = new Button();
            this.cmdSquare = new Button();
            this.cmdNum4 = new Button();
            this.cmdNum5 = new Button();
            this.cmdNum6 = new Button();
            this.cmdMinus = new Button();
            this.cmdSqrt = new Button();
            this.cmdNum7 = new Button();
            this.cmdNum8 = new Button();
            this.cmdNum9 = new Button();
            this.cmdMlt = new Button();
            this.cmdPercent = new Button();
            this.cmdSign = new Button();
            this.cmdNum0 = new Button();
            this.cmdDot = new Button();
            this.cmdDivide = new Button();
            this.cmdEqual = new Button();
            this.cmdMemWriteIn = new Button();
            this.cmdMemRead = new Button();
            this.cmdClose = new Button();
            this.lblPanel.SuspendLayout();
            this.SuspendLayout();
            this.lblPanel.Controls.Add(this.lblResult);
            this.lblPanel.Location = new Point(14, 3);
            this.lblPanel.Name = "lblPanel";
            this.lblPanel.Size = new Size(197, 55);
            this.lblPanel.TabIndex = 0;
            this.lblPanel.TabStop = false;
            this.lblResult.BackColor = SystemColors.ActiveCaptionText;
            this.lblResult.Font = new Font(
                "订单头",
                14.25f, FontStyle.Regular,
                GraphicsUnit.Point, ((byte) (0)));
            this.lblResult.ForeColor = Color.Lime;
            this.lblResult.Location = new Point(6, 17);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new Size(185, 28);
            this.lblResult.TabIndex = 0;
            this.lblResult.Text = "0.";
            this.lblResult.TextAlign = ContentAlignment.TopRight;
            this.cmdBackSpace.Font = new Font(
                "父列表",
                9f, FontStyle.Bold,
                GraphicsUnit.Point,
                ((byte) (134)));
            this.cmdBackSpace.Location = new Point(14, 64);
            this.cmdBackSpace.Name = "cmdBackSpace";
            this.cmdBackSpace.Size = new Size(80, 33);
            this.cmdBackSpace.TabIndex = 0;
            this.cmdBackSpace.Text = "Backspace";
            this.cmdBackSpace.UseVisualStyleBackColor = true;
            this.cmdBackSpace.Click += this.cmdBackSpace_Click;
            this.cmdBackSpace.MouseDown += this.cmdBackSpace_MouseDown;
            this.cmdBackSpace.MouseUp += this.cmdBackSpace_MouseUp;
            this.cmdClsEntry.Font = new Font(
                "父列表",
                9f, FontStyle.Bold,
                GraphicsUnit.Point,
                ((byte) (134)));
            this.cmdClsEntry.Location = new Point(103, 64);
            this.cmdClsEntry.Name = "cmdClsEntry";
            this.cmdClsEntry.Size = new Size(52, 33);
            this.cmdClsEntry.TabIndex = 1;
            this.cmdClsEntry.Text = "CE";
            this.cmdClsEntry.UseVisualStyleBackColor = true;
            this.cmdClsEntry.Click += this.cmdClsEntry_Click;
            this.cmdClsEntry.MouseDown += this.cmdClsEntry_MouseDown;
            this.cmdClsEntry.MouseUp += this.cmdClsEntry_MouseUp;
            this.cmdCls.Font = new Font(
                "父列表",
                9f, FontStyle.Bold,
                GraphicsUnit.Point,
                ((byte) (134)));
            this.cmdCls.Location = new Point(164, 64);
            this.cmdCls.Name = "cmdCls";
            this.cmdCls.Size = new Size(47, 33);
            this.cmdCls.TabIndex = 2;
            this.cmdCls.Text = "C";
            this.cmdCls.UseVisualStyleBackColor = true;
            this.cmdCls.Click += this.cmdCls_Click;
            this.cmdCls.MouseDown += this.cmdCls_MouseDown;
            this.cmdCls.MouseUp += this.cmdCls_MouseUp;
            this.cmdNum1.Font = new Font(
                "父列表",
                12f, FontStyle.Regular,
                GraphicsUnit.Point,
                ((byte) (134)));
            this.cmdNum1.Location = new Point(14, 109);
            this.cmdNum1.Name = "cmdNum1";
            this.cmdNum1.Size = new Size(34, 34);
            this.cmdNum1.TabIndex = 3;
            this.cmdNum1.Text = "1";
            this.cmdNum1.UseVisualStyleBackColor = true;
            this.cmdNum1.Click += this.cmdNum1_Click;
            this.cmdNum2.Font = new Font(
                "父列表",
                12f, FontStyle.Regular,
                GraphicsUnit.Point,
                ((byte) (134)));
            this.cmdNum2.Location = new Point(54, 109);
            this.cmdNum2.Name = "cmdNum2";
            this.cmdNum2.Size = new Size(34, 34);
            this.cmdNum2.TabIndex = 5;
            this.cmdNum2.Text = "2";
            this.cmdNum2.UseVisualStyleBackColor = true;
            this.cmdNum2.Click += this.cmdNum2_Click;
            this.cmdNum3.Font = new Font(
                "父列表",
                12f, FontStyle.Regular,
                GraphicsUnit.Point,
                ((byte) (134)));
            this.cmdNum3.Location = new Point(94, 109);
            this.cmdNum3.Name = "cmdNum3";
            this.cmdNum3.Size = new Size(34, 34);
            this.cmdNum3.TabIndex = 6;
            this.cmdNum3.Text = "3";
            this.cmdNum3.UseVisualStyleBackColor = true;
            this.cmdNum3.Click += this.cmdNum3_Click;
            this.cmdPlus.Font = new Font(
                "父列表",
                12f, FontStyle.Regular,
                GraphicsUnit.Point,
                ((byte) (134)));
            this.cmdPlus.Location = new Point(134, 109);
            this.cmdPlus.Name = "cmdPlus";
            this.cmdPlus.Size = new Size(34, 34);
            this.cmdPlus.TabIndex = 6;
            this.cmdPlus.Text = "+";
            this.cmdPlus.UseVisualStyleBackColor = true;
            this.cmdPlus.Click += this.cmdPlus_Click;
            this.cmdSquare.Font = new Font(
                "父列表",
                12f, FontStyle.Regular,
                GraphicsUnit.Point,
                ((byte) (134)));
            this.cmdSquare.Location = new Point(177, 109);
            this.cmdSquare.Name = "cmdSquare";
            this.cmdSquare.Size = new Size(34, 34);
            this.cmdSquare.TabIndex = 7;
            this.cmdSquare.Text = "x²";
            this.cmdSquare.UseVisualStyleBackColor = true;
            this.cmdSquare.Click += this.cmdSquare_Click;
            this.cmdNum4.Font = new Font(
                "父列表",
                12f, FontStyle.Regular,
                GraphicsUnit.Point,
                ((byte) (134)));
            this.cmdNum4.Location = new Point(14, 149);
            this.cmdNum4.Name = "cmdNum4";
            this.cmdNum4.Size = new Size(34, 34);
            this.cmdNum4.TabIndex = 8;
            this.cmdNum4.Text = "4";
            this.cmdNum4.UseVisualStyleBackColor = true;
            this.cmdNum4.Click += this.cmdNum4_Click;
            this.cmdNum5.Font = new Font(
                "父列表",
                12f, FontStyle.Regular,
                GraphicsUnit.Point,
                ((byte) (134)));
            this.cmdNum5.Location = new Point(54, 149);
            this.cmdNum5.Name = "cmdNum5";
            this.cmdNum5.Size = new Size(34, 34);
            this.cmdNum5.TabIndex = 9;
            this.cmdNum5.Text = "5";
            this.cmdNum5.UseVisualStyleBackColor = true;
            this.cmdNum5.Click += this.cmdNum5_Click;
            this.cmdNum6.Font = new Font(
                "父列表",
                12f, FontStyle.Regular,
                GraphicsUnit.Point,
                ((byte) (134)));
            this.cmdNum6.Location = new Point(94, 149);
            this.cmdNum6.Name = "cmdNum6";
            this.cmdNum6.Size = new Size(34, 34);
            this.cmdNum6.TabIndex = 10;
            this.cmdNum6.Text = "6";
            this.cmdNum6.UseVisualStyleBackColor = true;
            this.cmdNum6.Click += this.cmdNum6_Click;
            this.cmdMinus.Font = new Font(
                "父列表",
                12f, FontStyle.Regular,
                GraphicsUnit.Point,
                ((byte) (134)));
            this.cmdMinus.Location = new Point(134, 149);
            this.cmdMinus.Name = "cmdMinus";
            this.cmdMinus.Size = new Size(34, 34);
            this.cmdMinus.TabIndex = 11;
            this.cmdMinus.Text = "-";
            this.cmdMinus.UseVisualStyleBackColor = true;
            this.cmdMinus.Click += this.cmdMinus_Click;
            this.cmdSqrt.Font = new Font(
                "父列表",
                12f, FontStyle.Regular,
                GraphicsUnit.Point,
                ((byte) (134)));
            this.cmdSqrt.Location = new Point(177, 149);
            this.cmdSqrt.Name = "cmdSqrt";
            this.cmdSqrt.Size = new Size(34, 34);
            this.cmdSqrt.TabIndex = 12;
            this.cmdSqrt.Text = "√";
            this.cmdSqrt.UseVisualStyleBackColor = true;
            this.cmdSqrt.Click += this.cmdSqrt_Click;
            this.cmdNum7.Font = new Font(
                "父列表",
                12f, FontStyle.Regular,
                GraphicsUnit.Point,
                ((byte) (134)));
            this.cmdNum7.Location = new Point(14, 189);
            this.cmdNum7.Name = "cmdNum7";
            this.cmdNum7.Size = new Size(34, 34);
            this.cmdNum7.TabIndex = 13;
            this.cmdNum7.Text = "7";
            this.cmdNum7.UseVisualStyleBackColor = true;
            this.cmdNum7.Click += this.cmdNum7_Click;
            this.cmdNum8.Font = new Font(
                "父列表",
                12f, FontStyle.Regular,
                GraphicsUnit.Point,
                ((byte) (134)));
            this.cmdNum8.Location = new Point(54, 189);
            this.cmdNum8.Name = "cmdNum8";
            this.cmdNum8.Size = new Size(34, 34);
            this.cmdNum8.TabIndex = 14;
            this.cmdNum8.Text = "8";
            this.cmdNum8.UseVisualStyleBackColor = true;
            this.cmdNum8.Click += this.cmdNum8_Click;
            this.cmdNum9.Font = new Font(
                "父列表",
                12f, FontStyle.Regular,
                GraphicsUnit.Point,
                ((byte) (134)));
            this.cmdNum9.Location = new Point(94, 189);
            this.cmdNum9.Name = "cmdNum9";
            this.cmdNum9.Size = new Size(34, 34);
            this.cmdNum9.TabIndex = 15;
            this.cmdNum9.Text = "9";
            this.cmdNum9.UseVisualStyleBackColor = true;
            this.cmdNum9.Click += this.cmdNum9_Click;
            this.cmdMlt.Font = new Font(
                "父列表",
                12f, FontStyle.Regular,
                GraphicsUnit.Point,
                ((byte) (134)));
            this.cmdMlt.Location = new Point(134, 189);
            this.cmdMlt.Name = "cmdMlt";
            this.cmdMlt.Size = new Size(34, 34);
            this.cmdMlt.TabIndex = 16;
            this.cmdMlt.Text = "*";
            this.cmdMlt.UseVisualStyleBackColor = true;
            this.cmdMlt.Click += this.cmdMlt_Click;
            this.cmdPercent.Font = new Font(
                "父列表",
                12f, FontStyle.Regular,
                GraphicsUnit.Point,
                ((byte) (134)));
            this.cmdPercent.Location = new Point(177, 189);
            this.cmdPercent.Name = "cmdPercent";
            this.cmdPercent.Size = new Size(34, 34);
            this.cmdPercent.TabIndex = 17;
            this.cmdPercent.Text = "%";
            this.cmdPercent.UseVisualStyleBackColor = true;
            this.cmdPercent.Click += this.cmdPercent_Click;
            this.cmdSign.Font = new Font(
                "父列表",
                12f, FontStyle.Regular,
                GraphicsUnit.Point,
                ((byte) (134)));
            this.cmdSign.Location = new Point(14, 229);
            this.cmdSign.Name = "cmdSign";
            this.cmdSign.Size = new Size(34, 34);
            this.cmdSign.TabIndex = 18;
            this.cmdSign.Text = "+/-";
            this.cmdSign.UseVisualStyleBackColor = true;
            this.cmdSign.Click += this.cmdSign_Click;
            this.cmdNum0.Font = new Font(
                "父列表",
                12f, FontStyle.Regular,
                GraphicsUnit.Point,
                ((byte) (134)));
            this.cmdNum0.Location = new Point(54, 229);
            this.cmdNum0.Name = "cmdNum0";
            this.cmdNum0.Size = new Size(34, 34);
            this.cmdNum0.TabIndex = 19;
            this.cmdNum0.Text = "0";
            this.cmdNum0.UseVisualStyleBackColor = true;
            this.cmdNum0.Click += this.cmdNum0_Click;
            this.cmdDot.Font = new Font(
                "父列表",
                12f, FontStyle.Regular,
                GraphicsUnit.Point,
                ((byte) (134)));
            this.cmdDot.Location = new Point(94, 229);
            this.cmdDot.Name = "cmdDot";
            this.cmdDot.Size = new Size(34, 34);
            this.cmdDot.TabIndex = 20;
            this.cmdDot.Text = ".";
            this.cmdDot.UseVisualStyleBackColor = true;
            this.cmdDot.Click += this.cmdDot_Click;
            this.cmdDivide.Font = new Font(
                "父列表",
                12f, FontStyle.Regular,
                GraphicsUnit.Point,
                ((byte) (134)));
            this.cmdDivide.Location = new Point(134, 229);
            this.cmdDivide.Name = "cmdDivide";
            this.cmdDivide.Size = new Size(34, 34);
            this.cmdDivide.TabIndex = 21;
            this.cmdDivide.Text = "/";
            this.cmdDivide.UseVisualStyleBackColor = true;
            this.cmdDivide.Click += this.cmdDivide_Click;
            this.cmdEqual.Font = new Font(
                "父列表",
                12f, FontStyle.Regular,
                GraphicsUnit.Point,
                ((byte) (134)));
            this.cmdEqual.Location = new Point(177, 229);
            this.cmdEqual.Name = "cmdEqual";
            this.cmdEqual.Size = new Size(34, 34);
            this.cmdEqual.TabIndex = 22;
            this.cmdEqual.Text = "=";
            this.cmdEqual.UseVisualStyleBackColor = true;
            this.cmdEqual.Click += this.cmdEqual_Click;
            this.cmdMemWriteIn.Location = new Point(14, 278);
            this.cmdMemWriteIn.Name = "cmdMemWriteIn";
            this.cmdMemWriteIn.Size = new Size(60, 33);
            this.cmdMemWriteIn.TabIndex = 23;
            this.cmdMemWriteIn.Text = "MS";
            this.cmdMemWriteIn.UseVisualStyleBackColor = true;
            this.cmdMemWriteIn.Click += this.cmdMemWriteIn_Click;
            this.cmdMemRead.Location = new Point(83, 278);
            this.cmdMemRead.Name = "cmdMemRead";
            this.cmdMemRead.Size = new Size(60, 33);
            this.cmdMemRead.TabIndex = 24;
            this.cmdMemRead.Text = "MR";
            this.cmdMemRead.UseVisualStyleBackColor = true;
            this.cmdMemRead.Click += this.cmdMemRead_Click;
            this.cmdClose.Location = new Point(151, 278);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new Size(60, 33);
            this.cmdClose.TabIndex = 25;
            this.cmdClose.Text = "Close";
            this.cmdClose.UseVisualStyleBackColor = true;
            this.cmdClose.Click += this.cmdClose_Click;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(227, 323);
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.cmdMemRead);
            this.Controls.Add(this.cmdMemWriteIn);
            this.Controls.Add(this.cmdEqual);
            this.Controls.Add(this.cmdPercent);
            this.Controls.Add(this.cmdSqrt);
            this.Controls.Add(this.cmdSquare);
            this.Controls.Add(this.cmdDivide);
            this.Controls.Add(this.cmdMlt);
            this.Controls.Add(this.cmdMinus);
            this.Controls.Add(this.cmdPlus);
            this.Controls.Add(this.cmdDot);
            this.Controls.Add(this.cmdNum0);
            this.Controls.Add(this.cmdNum9);
            this.Controls.Add(this.cmdNum8);
            this.Controls.Add(this.cmdNum6);
            this.Controls.Add(this.cmdSign);
            this.Controls.Add(this.cmdNum5);
            this.Controls.Add(this.cmdNum7);
            this.Controls.Add(this.cmdNum3);
            this.Controls.Add(this.cmdNum4);
            this.Controls.Add(this.cmdNum2);
            this.Controls.Add(this.cmdNum1);
            this.Controls.Add(this.cmdCls);
            this.Controls.Add(this.cmdClsEntry);
            this.Controls.Add(this.cmdBackSpace);
            this.Controls.Add(this.lblPanel);
            this.Name = "FrmCalc";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Count";
            this.FormClosed += this.FrmCalc_FormClosed;
            this.Load += this.FrmCalc_Load;
            this.KeyPress += this.FrmCalc_KeyPress;
            this.lblPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// GroupBox framing lblResult, whose text every handler parses and rewrites as the
        /// calculator's working value.
        /// </summary>
        private GroupBox lblPanel;

        private Label lblResult;

        private Button cmdBackSpace;

        private Button cmdClsEntry;

        private Button cmdCls;

        private Button cmdNum1;

        private Button cmdNum2;

        private Button cmdNum3;

        private Button cmdPlus;

        private Button cmdSquare;

        private Button cmdNum4;

        private Button cmdNum5;

        private Button cmdNum6;

        private Button cmdMinus;

        private Button cmdSqrt;

        private Button cmdNum7;

        private Button cmdNum8;

        private Button cmdNum9;

        private Button cmdMlt;

        private Button cmdPercent;

        private Button cmdSign;

        private Button cmdNum0;

        private Button cmdDot;

        private Button cmdDivide;

        private Button cmdEqual;

        private Button cmdMemWriteIn;

        private Button cmdMemRead;

        private Button cmdClose;

        #endregion
    }
}
