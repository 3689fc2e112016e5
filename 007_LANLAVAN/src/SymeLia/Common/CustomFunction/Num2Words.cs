/*
 * Spells a decimal number in English words. A negative sign becomes "minus", the integer part is
 * read in three-digit groups with scale words, and any fraction is read digit by digit after
 * "point". NumberToWords splits the value, IntegerToWords walks the groups from lowest to highest,
 * and HundredsToWords spells a single group below 1000.
 */
using System.Text;

namespace SymeLia.Common.CustomFunction
{
    /// <summary>
    /// 数字转换成英文单词（如 123.45 → one hundred twenty-three point four five）
    /// </summary>
    public static class Num2Words
    {
        private static readonly string[] s_ones = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine",
            "ten", "eleven", "twelve", "thirteen", "fourteen", "fifteen", "sixteen", "seventeen", "eighteen", "nineteen" };
        private static readonly string[] s_tens = { "", "", "twenty", "thirty", "forty", "fifty", "sixty", "seventy", "eighty", "ninety" };
        /// <summary>
        /// The ten scales reach octillion; decimal.MaxValue has 29 digits, so its top group "79"
        /// sits at index 9, and no decimal runs past the array.
        /// </summary>
        private static readonly string[] s_scales = { "", "thousand", "million", "billion", "trillion", "quadrillion",
            "quintillion", "sextillion", "septillion", "octillion" };

        public static string NumberToWords(decimal num)
        {
            if (num < 0)
            {
                // Negating a decimal cannot overflow, because its range is symmetric.
                return "minus " + NumberToWords(-num);
            }

            // 整数部分按三位一组读，小数部分逐位读
            decimal integer = decimal.Truncate(num);
            string words = IntegerToWords(integer);

            // For 123.45 the fraction is 0.45, shown as "0.45" with a dot regardless of culture. A
            // whole number such as 7m leaves "0" with no dot and returns just the words.
            string fraction = (num - integer).ToString(System.Globalization.CultureInfo.InvariantCulture);
            int dot = fraction.IndexOf('.');
            if (dot < 0)
            {
                return words;
            }
            StringBuilder sb = new StringBuilder(words).Append(" point");
            // Trailing zeros that come from the decimal's scale are dropped: 1.50 yields "one
            // point five".
            foreach (char digit in fraction.Substring(dot + 1).TrimEnd('0'))
            {
                // Subtracting '0' turns the digit character into its index in s_ones.
                sb.Append(' ').Append(s_ones[digit - '0']);
            }
            return sb.ToString();
        }

        private static string IntegerToWords(decimal num)
        {
            if (num == 0)
            {
                return s_ones[0];
            }
            string words = string.Empty;
            // 1,002,003 gives groups 3, then 2 (thousand), then 1 (million), prepended to "one
            // million two thousand three". Zero groups are skipped, so 1,000,000 reads "one
            // million".
            for (int scale = 0; num > 0; scale++)
            {
                int group = (int)(num % 1000);
                num = decimal.Truncate(num / 1000);
                if (group == 0)
                {
                    continue;
                }
                string part = HundredsToWords(group);
                if (scale > 0)
                {
                    part += " " + s_scales[scale];
                }
                words = words.Length == 0 ? part : part + " " + words;
            }
            return words;
        }

        private static string HundredsToWords(int num)
        {
            StringBuilder sb = new StringBuilder();
            // 305 gives "three hundred five", with no "and"; a group of zero returns empty, but
            // callers never pass one.
            if (num >= 100)
            {
                sb.Append(s_ones[num / 100]).Append(" hundred");
                num %= 100;
                if (num > 0)
                {
                    sb.Append(' ');
                }
            }
            // Tens take a hyphen ("forty-two"); numbers below 20 come straight from s_ones
            // ("fifteen").
            if (num >= 20)
            {
                sb.Append(s_tens[num / 10]);
                if (num % 10 > 0)
                {
                    sb.Append('-').Append(s_ones[num % 10]);
                }
            }
            else if (num > 0)
            {
                sb.Append(s_ones[num]);
            }
            return sb.ToString();
        }
    }
}
