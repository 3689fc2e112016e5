/*
 * Adds the English ordinal suffix to an integer.
 */
namespace SymeLia.Common.CustomFunction
{
    /// <summary>
    /// 整数转换成英文序数（1 → 1st，2 → 2nd，11 → 11th）
    /// </summary>
    public static class Num2Ordinal
    {
        public static string GetValue(int num)
        {
            // 11、12、13 结尾的都用 th
            int lastTwo = System.Math.Abs(num % 100);
            // 112 has lastTwo 12, so it gives "112th". Abs is needed because C# % keeps the sign:
            // -21 % 100 is -21.
            if (lastTwo >= 11 && lastTwo <= 13)
            {
                return num + "th";
            }
            // 23 ends in 3 and gives "23rd"; -21 gives Abs(-1) = 1, so "-21st".
            switch (System.Math.Abs(num % 10))
            {
                case 1:
                    return num + "st";
                case 2:
                    return num + "nd";
                case 3:
                    return num + "rd";
                default:
                    return num + "th";
            }
        }
    }
}
