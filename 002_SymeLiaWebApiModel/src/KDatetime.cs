/*
 * Formats and parses dates in two fixed text layouts, and converts DateTime values to and from a
 * millisecond count since the epoch taken in local time.
 */
using System;
using System.Globalization;

namespace SymeLia.WebApi.Model
{
    public static class KDatetime
    {
        public static string DBDateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff";
        public static string DBDateFormat = "yyyyMMdd";

        public static string CreateNowDateTime(string format = "yyyy-MM-dd HH:mm:ss.fff")
            => System.DateTime.Now.ToString(format);

        public static string DateTime2String(DateTime dt, string format = "yyyyMMdd")
            => dt.ToString(format);

        /// <summary>
        /// Parsing is exact and culture-invariant; a mismatched or null string makes TryParseExact
        /// return false, which becomes a plain Exception carrying the input.
        /// </summary>
        public static DateTime String2Date(string content)
        {
            DateTime result;
            var ret = DateTime.TryParseExact(content, DBDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out result);

            if (!ret)
                throw new Exception("日期格式出错。" + content);

            return result;
        }
        public static DateTime String2DateTime(string content)
        {
            DateTime result;
            var ret = DateTime.TryParseExact(content, DBDateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out result);

            if (!ret)
                throw new Exception("日期格式出错。" + content);

            return result;
        }

        /// <summary>
        /// 日期时间变为长整数
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static long DateTimeConvertLong(DateTime dt)
        {
            // Both conversions measure from the same local-time epoch, so a value round-trips on
            // one machine.
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)); 
            System.TimeSpan toNow = dt.Subtract(startTime);
            long ticks = toNow.Ticks;
            // Dropping the last four digits divides the ticks by 10,000, truncating to
            // milliseconds: 1 s is 10000000 ticks, giving 1000. A span under 10,000 ticks leaves
            // too few digits, and the call throws.
            ticks = long.Parse(ticks.ToString().Substring(0, ticks.ToString().Length - 4));
            return ticks;
        }

        /// <summary>
        /// 长整数变日期时间
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static DateTime LongConvertDateTime(long d)
        { 
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)); 
            // Appending 0000 multiplies by 10,000 again, so 1000 becomes 10000000 ticks, one
            // second; sub-millisecond detail cut off earlier does not come back.
            long lTime = long.Parse(d + "0000"); 
            System.TimeSpan toNow = new TimeSpan(lTime);
            System.DateTime dt= startTime.Add(toNow);
            return dt;
        }
    }
}
