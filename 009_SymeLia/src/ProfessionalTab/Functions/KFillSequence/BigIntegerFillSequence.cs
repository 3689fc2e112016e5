/*
 * Splits a cell's text into a text prefix and a trailing whole number held as a BigInteger, then
 * generates the next values of an arithmetic or geometric series from it. GetSplitData does the
 * split. ArithmeticProgression and GeometricProgression each return stopTimes new items that keep
 * the prefix and change only the number, and ToValue joins prefix and number back into cell text.
 * Using BigInteger lets digit runs longer than a long still count up.
 */
using System.Collections.Generic;
using System.Numerics;
using log4net;
using System;

namespace SymeLia.ProfessionalTab.Functions.KFillSequence
{
    public class BigIntegerFillSequence
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public BigIntegerFillSequence()
        {
            IsRight = false;
            IsPureNumber = false;
        }

        /// <summary>
        /// True once GetSplitData has produced a parsed split; the series methods always set it.
        /// </summary>
        public bool IsRight { get; set; }

        public string Prefix { get; set; }

        public BigInteger Suffix { get; set; }

        public string ToValue()
        {
            return string.Format("{0}{1}", Prefix, Suffix);
        }

        /// <summary>
        /// True only when the whole text parsed as a number with no prefix.
        /// </summary>
        public bool IsPureNumber { get; set; }

        public override string ToString()
        {
            // Diagnostic form such as "True:Item:12".
            return string.Format("{0}:{1}:{2}", IsRight, Prefix, Suffix);
        }

        public static BigIntegerFillSequence GetSplitData(string str)
        {
            BigIntegerFillSequence data = new BigIntegerFillSequence();
            int index = -1;
            // Scans from the end for the last non-digit, and everything after it is the numeric
            // suffix; for example, "Item12" gives index 3, prefix "Item" and suffix 12.
            for (int i = str.Length - 1; i >= 0; i--)
            {
                if (!Char.IsDigit(str[i]))
                {
                    index = i;
                    break;
                }
            }
            if (index != -1)
            {
                // If the text ends with a non-digit, the suffix is empty and parsing fails, so the
                // text is logged, IsRight stays false and no prefix is set.
                if (BigInteger.TryParse(str.Substring(index + 1), out BigInteger value))
                {
                    data.Prefix = str.Substring(0, index + 1);
                    data.IsRight = true;
                    data.Suffix = value;
                }
                else
                {
                    log.Error(str);
                }
            }
            else
            {
                // All digits or empty text gives an empty prefix. "007" gives suffix 7 with
                // IsPureNumber set, so ToValue later drops the leading zeros. Empty text fails to
                // parse and is only logged, leaving IsRight true and the suffix 0.
                data.Prefix = "";
                data.IsRight = true;
                if (BigInteger.TryParse(str, out BigInteger value))
                {
                    data.Suffix = value;
                    data.IsPureNumber = true;
                }
                else
                {
                    log.Error(str);
                }
            }
            return data;
        }

        public static List<BigIntegerFillSequence> ArithmeticProgression(BigIntegerFillSequence data, int stepLength, int stopTimes)
        {
            List<BigIntegerFillSequence> values = new List<BigIntegerFillSequence>();
            // Starts at i = 1, so the start value is not repeated: "Item12" with step 3 and
            // stopTimes 2 gives Item15 and Item18. A stopTimes of zero or less returns an empty
            // list.
            for (int i = 1; i <= stopTimes; i++)
            {
                BigIntegerFillSequence fillSequence = new BigIntegerFillSequence()
                {
                    IsRight = true,
                    Prefix = data.Prefix,
                    Suffix = data.Suffix + stepLength * i
                };
                values.Add(fillSequence);
            }
            return values;
        }

        public static List<BigIntegerFillSequence> GeometricProgression(BigIntegerFillSequence data, int stepLength, int stopTimes)
        {
            List<BigIntegerFillSequence> values = new List<BigIntegerFillSequence>();
            for (int i = 1; i <= stopTimes; i++)
            {
                // Each term multiplies the start by the step raised to the power i; suffix 5 with
                // step 2 gives 10, 20, 40.
                BigIntegerFillSequence fillSequence = new BigIntegerFillSequence()
                {
                    IsRight = true,
                    Prefix = data.Prefix,
                    Suffix = data.Suffix * BigInteger.Pow(stepLength, i)
                };
                values.Add(fillSequence);
            }
            return values;
        }
    }
}
