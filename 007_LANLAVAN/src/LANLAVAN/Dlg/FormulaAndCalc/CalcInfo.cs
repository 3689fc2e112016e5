/*
 * Keeps the state of a two-operand calculator between key presses and works out the result on
 * demand. Entered numbers go through CurrentValue, which fills the left operand first and then the
 * right one; OptType picks the operation. Equal reads these fields, stores any failure in IsError
 * and ErrorMsg, and clears CanAppend.
 */
using System;
using LANLAVAN.Language;

namespace LANLAVAN.Dlg.FormulaAndCalc
{
    /// <summary>
    /// 计算器的计算信息
    /// </summary>
    public class CalcInfo
    {
        private decimal leftValue;
        private decimal rightValue;
        private decimal currentValue;
        public bool IsError;
        public string ErrorMsg;
        private decimal result;

        /// <summary>
        /// Setting the left operand directly also marks it as present, so a later CurrentValue goes
        /// to the right operand.
        /// </summary>
        public decimal LeftValue
        {
            get { return leftValue; }
            set
            {
                leftValue = value;
                HasLeftValue = true;
            }
        }

        public bool HasLeftValue { get; set; }

        public bool HasRightValue { get; set; }

        public decimal RightValue
        {
            get { return rightValue; }
            set
            {
                rightValue = value;
                HasRightValue = true;
            }
        }

        public bool CanAppend { get; set; }

        /// <summary>
        /// For example, setting 3 and then 4 gives LeftValue 3 and RightValue 4; a third value only
        /// changes CurrentValue and leaves both operands as they are.
        /// </summary>
        public decimal CurrentValue
        {
            get { return currentValue; }
            set
            {
                currentValue = value;
                if (!HasLeftValue)
                {
                    HasLeftValue = true;
                    LeftValue = currentValue;
                    return;
                }
                if (!HasRightValue)
                {
                    HasRightValue = true;
                    RightValue = currentValue;
                }
            }
        }

        public OptType OptType { get; set; }

        /// <summary>
        /// 计算结果
        /// </summary>
        public decimal Equal()
        {
            // Result and error flag are reset on every call, so an OptType not handled below
            // returns zero with no error.
            result = decimal.Zero;
            IsError = false;
            switch (OptType)
            {
                case OptType.Add:
                    result = LeftValue + RightValue;
                    break;
                case OptType.Subtract:
                    result = LeftValue - RightValue;
                    break;
                case OptType.Multiply:
                    result = LeftValue * RightValue;
                    break;
                case OptType.Divide:
                    // With 0 / 0 the message is Undefined_result, and with 5 / 0 it is the divisor
                    // message; in both cases the result stays zero.
                    if (RightValue == decimal.Zero && LeftValue == decimal.Zero)
                    {
                        IsError = true;
                        ErrorMsg = LanguageHelper.GetValue("Undefined_result");
                    }
                    else if (RightValue == decimal.Zero)
                    {
                        IsError = true;
                        ErrorMsg = LanguageHelper.GetValue("Divisor_can_not_Be_zero");
                    }
                    if (!IsError)
                    {
                        result = LeftValue / RightValue;
                    }
                    break;
                // Sqr and SquareRoot are unary and read CurrentValue, not the two operands.
                case OptType.Sqr:
                    result = CurrentValue * CurrentValue;
                    break;
                case OptType.SquareRoot:
                    // Goes through double, so precision is limited; a negative CurrentValue is
                    // reported as an undefined result.
                    if (CurrentValue < decimal.Zero)
                    {
                        IsError = true;
                        ErrorMsg = LanguageHelper.GetValue("Undefined_result");
                    }
                    else
                    {
                        result = (decimal)Math.Sqrt((double)CurrentValue);
                    }
                    break;
            }
            // Clearing CanAppend after a result means the next digit input is not appended to the
            // value shown.
            CanAppend = false;
            return result;
        }
    }
}
