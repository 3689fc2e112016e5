/*
 * Rewrites each numeric cell in the current Excel selection as Chinese numerals, replacing the
 * stored number with text. Invoke passes the base check, hands Do to LastClickEvent.SetMethod,
 * then runs Do, which parses each non-empty cell and calls NumberToChinese. NumberToChinese adds 负
 * for negatives and converts the whole part with IntegerToChinese, which splits it into four-digit
 * groups and uses SectionToChinese for each. It then appends the fraction digits from
 * DecimalToChinese after 点.
 */
using SymeLia.Common;
using SymeLia.Common.IKActions;
using System;
using Microsoft.Office.Interop.Excel;
using System.Text;

namespace SymeLia.MainTab.KActions.CellAndRange
{
    /// <summary>
    /// 转换成中文数字的功能实现类
    /// </summary>
    [KActionUI(Ids = "number_2_chinese")]
    class Number2ChineseAction : KActionBase, IKAction
    {
        public override bool Invoke(ActionContext actionContext)
        {
            if (!base.Invoke(actionContext))
                return false;

            LastClickEvent.SetMethod(Do, actionContext);

            return Do();
        }

        private bool Do()
        {
            if (Connect.ExcelApp.Selection is Range)
            {
                foreach (Range c in Connect.ExcelApp.Selection)
                {
                    if (c.Value2 != null)
                    {
                        decimal num;
                        // The bound allows at most 16 integer digits, which is four groups of
                        // four, so bigUnits (four entries up to 兆) is never indexed past its end.
                        // Cells that fail parsing or exceed the bound are left unchanged.
                        if (decimal.TryParse(c.Value2.ToString(), out num) && Math.Abs(num) < 10000000000000000m)
                        {
                            c.Value = NumberToChinese(num);
                        }
                    }
                }
            }
            // Returns true even when the selection is not a Range or no cell was converted.
            return true;
        }

        #region NumberToChinese
        private static string NumberToChinese(decimal num)
        {
            string[] chineseDigits = { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
            string[] bigUnits = { "", "万", "亿", "兆" };
            string[] smallUnits = { "", "十", "百", "千" };
            // Negatives recurse on the absolute value, so -12 gives 负一十二.
            if (num < 0)
                return "负" + NumberToChinese(-num);

            // The cast truncates toward zero, and num - integerNum is the fraction: 3.25 splits
            // into 3 and 0.25, producing 三点二五.
            long integerNum = (long)num;
            string integerChinese = IntegerToChinese(integerNum, chineseDigits, bigUnits, smallUnits);

            string decimalChinese = DecimalToChinese(num - integerNum, chineseDigits);

            if (string.IsNullOrEmpty(decimalChinese))
                return integerChinese;

            return integerChinese + "点" + decimalChinese;

        }

        private static string IntegerToChinese(long num, string[] chineseDigits, string[] bigUnits, string[] smallUnits)
        {
            if (num == 0)
                return chineseDigits[0];

            StringBuilder chinese = new StringBuilder();
            int unitPos = 0;
            bool needZero = false;

            while (num > 0)
            {
                StringBuilder sectionChinese = new StringBuilder();
                // Groups are taken from the lowest four digits upward and each is prepended, with
                // unitPos selecting 万, 亿 or 兆 for higher groups. For example, 10005 gives 五 first,
                // then 一万 with 零 inserted between them, yielding 一万零五.
                long section = num % 10000;

                if (needZero && section != 0)
                    chinese.Insert(0, chineseDigits[0]);

                sectionChinese.Append(SectionToChinese((int)section, chineseDigits, smallUnits));

                if (section != 0)
                    sectionChinese.Append(bigUnits[unitPos]);

                chinese.Insert(0, sectionChinese);

                // A group below 1000, including an all-zero group, has a leading gap, so the next
                // nonzero higher group must be followed by 零.
                needZero = section < 1000;

                num /= 10000;
                unitPos++;
            }

            // A trailing 零 appears when low groups are all zero. For 10000, the empty low group
            // sets needZero, so 零 is inserted into an empty builder, giving 一万零 before it is
            // trimmed to 一万.
            return chinese.ToString().TrimEnd(chineseDigits[0].ToCharArray());
        }

        private static string SectionToChinese(int section, string[] chineseDigits, string[] smallUnits)
        {
            StringBuilder sectionChinese = new StringBuilder();
            int unitPos = 0;
            // needZero starts true, so trailing zeros in a group add nothing; only a zero below a
            // nonzero digit adds one 零, and runs of zeros collapse. Thus 1005 gives 一千零五, 10 gives
            // 一十, and 0 gives an empty string.
            bool needZero = true;

            while (section > 0)
            {
                int digit = section % 10;
                if (digit == 0)
                {
                    if (!needZero)
                    {
                        needZero = true;
                        sectionChinese.Insert(0, chineseDigits[0]);
                    }
                }
                else
                {
                    needZero = false;
                    sectionChinese.Insert(0, chineseDigits[digit] + smallUnits[unitPos]);
                }

                section /= 10;
                unitPos++;
            }

            return sectionChinese.ToString();
        }

        private static string DecimalToChinese(decimal num, string[] chineseDigits)
        {
            StringBuilder chinese = new StringBuilder();
            // Only the text after the decimal point is read, and each of its characters is mapped
            // to a digit. When the text has no point, an empty string is returned, so
            // NumberToChinese omits 点.
            string[] s = num.ToString().Split('.');

            if (s.Length > 1)
            {
                string temp = s[1];

                for (int i = 0; i < temp.Length; i++)
                {
                    char tempChar = temp[i];
                    chinese.Append(chineseDigits[tempChar - '0']);
                }

                return chinese.ToString();
            }
            return "";
        }
        #endregion

    }

}
