/*
 * Formats and parses dates as strings in the fixed patterns held by the two static fields, and
 * converts a DateTime to and from a millisecond count measured from 1970-01-01. That epoch is
 * passed through the current time zone's local conversion, so both conversion methods share the
 * same origin.
 */
using System;
using System.Globalization;

namespace LANLAVAN.Melretro.KLocalhost
{
    public static class KDatetime
    {
        /// <summary>
        /// Public and mutable: the parse methods read these at call time, but the default arguments
        /// below are constants and do not follow changes here.
        /// </summary>
        public static string DBDateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff";
        public static string DBDateFormat = "yyyyMMdd";
        public static string CreateNowDateTime(string format= "yyyy-MM-dd HH:mm:ss.fff")
        {
            string ret = DateTime.Now.ToString(format);
            return ret;
        }
        /// <summary>
        /// 日期转换成指定格式的字符串（年月日）
        /// </summary>
        /// <param name="dt">日期</param>
        /// <returns>日期字符串</returns>
        public static string DateTime2String(DateTime dt, string format= "yyyyMMdd")
        {            
            return dt.ToString(format);
        }

        /// <summary>
        /// 字符串转换成日期（年月日）
        /// </summary>
        /// <param name="content">日期字符串</param>
        /// <returns>数据库中的日期类型</returns>
        public static DateTime String2Date(string content)
        {
            DateTime dt;
            // Exact parse: input must match DBDateFormat character for character, or an exception
            // carrying the bad text is thrown.
            if (!DateTime.TryParseExact(content, DBDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
            {
                throw new Exception("日期格式出错。" + content);
            }

            return dt;
        }

        /// <summary>
        /// 字符串转换成日期（年月日时分秒毫秒）
        /// </summary>
        /// <param name="content">日期字符串</param>
        /// <returns>数据库中的日期类型</returns>
        public static DateTime String2DateTime(string content)
        {
            DateTime dt;
            if (!DateTime.TryParseExact(content, DBDateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
            {
                throw new Exception("日期格式出错。" + content);
            }

            return dt;
        }

        /// <summary>
        /// 将DateTime类型的时间转换成long类型的时间
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static long DateTimeConvertLong(DateTime dt)
        {
            DateTime timeStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // Elapsed ticks are 100 ns units; for example, 1.5 seconds gives 15000000 ticks.
            TimeSpan toNow = dt.Subtract(timeStart);
            long tp = toNow.Ticks;
            // Dropping the last four digits divides by 10000 and truncates, turning ticks into
            // milliseconds: 15000000 becomes 1500. With fewer than five digits nothing is left to
            // parse, and this throws.
            tp = long.Parse(tp.ToString().Substring(0, tp.ToString().Length - 4));
            return tp;
        }

        /// <summary>
        /// 将long类型的时间转换为DateTime类型。
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static DateTime LongConvertDateTime(long d)
        {
            DateTime timeStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // Appending four zeros multiplies by 10000, reversing the division above: 1500 ms
            // becomes 15000000 ticks.
            long lTime = long.Parse(d + "0000");
            TimeSpan toNow = new TimeSpan(lTime);
            return timeStart.Add(toNow);
        }
    }
}
