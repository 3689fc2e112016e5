/*
 * Checks two KDatetime classes. The WebApi.Model one parses only its own text formats and throws
 * Exception for anything else. The KLocalhost one reads eight-digit dates. Both turn a DateTime
 * into the same long and back.
 */
using System;
using Xunit;

namespace SymeLia.Tests
{
    public class KDatetimeTests
    {
        [Fact]
        public void WebApiModel_ParsesItsOwnFormats_AndRejectsOthers()
        {
            var now = new DateTime(2026, 3, 9, 14, 5, 7, 123);
            Assert.Equal(now, SymeLia.WebApi.Model.KDatetime.String2DateTime(now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
            // DateTime2String's output is accepted by String2Date, which keeps only the date, so
            // 14:05:07.123 falls away.
            Assert.Equal(new DateTime(2026, 3, 9), SymeLia.WebApi.Model.KDatetime.String2Date(
                SymeLia.WebApi.Model.KDatetime.DateTime2String(now)));

            // A dashed date is not String2Date's format, and the exception's message names the
            // rejected text.
            var ex = Assert.Throws<Exception>(() => SymeLia.WebApi.Model.KDatetime.String2Date("2026-03-09"));
            Assert.Contains("2026-03-09", ex.Message);
            Assert.Throws<Exception>(() => SymeLia.WebApi.Model.KDatetime.String2DateTime("2026-03-09 14:05"));
            Assert.Throws<Exception>(() => SymeLia.WebApi.Model.KDatetime.String2Date(null));
        }

        [Fact]
        public void LongConversion_RoundTripsWholeMilliseconds()
        {
            var dt = new DateTime(2026, 12, 14, 8, 30, 15, 250);
            long ms = SymeLia.WebApi.Model.KDatetime.DateTimeConvertLong(dt);
            Assert.Equal(dt, SymeLia.WebApi.Model.KDatetime.LongConvertDateTime(ms));
            // Both classes give the same count for one DateTime, so a long written by either reads
            // back in the other.
            Assert.Equal(ms, LANLAVAN.Melretro.KLocalhost.KDatetime.DateTimeConvertLong(dt));
            Assert.Equal(dt, LANLAVAN.Melretro.KLocalhost.KDatetime.LongConvertDateTime(ms));
        }

        [Fact]
        public void Localhost_ParsingFollowsTheWritableFormat()
        {
            Assert.Equal(new DateTime(2026, 1, 2), LANLAVAN.Melretro.KLocalhost.KDatetime.String2Date("20260102"));
            Assert.Throws<Exception>(() => LANLAVAN.Melretro.KLocalhost.KDatetime.String2Date("2026012"));
            Assert.Throws<Exception>(() => LANLAVAN.Melretro.KLocalhost.KDatetime.String2DateTime(""));
        }
    }
}
