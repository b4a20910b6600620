/*
 * Tests WeatherHelper, which builds a WeatherCom record for an area code from the pages the stub
 * server returns. When no code is given, it finds the user's area first. It also exposes each page
 * as a key-value dictionary and offers static helpers for telling day from night and for reading a
 * Chinese date. The class joins the "stub" collection, so every request goes through StubFixture's
 * proxy. Each test sets zh-CN as the current culture, since expected strings such as the short
 * date use the Chinese form.
 */
using System;
using System.Globalization;
using WeatherComHelper;
using Xunit;

namespace CNCalendarWeather.Tests
{
    [Collection("stub")]
    public class WeatherHelperTests
    {
        public WeatherHelperTests()
        {
            CultureInfo.CurrentCulture = new CultureInfo("zh-CN");
        }

        [Fact]
        public void GetWeatherFillsTheRecordFromBothPages()
        {
            WeatherCom weather = new WeatherHelper().GetWeather("101010100");

            Assert.Equal("2", weather.Temp);
            Assert.Matches(@"^\d\d:\d\d$", weather.Time);
            Assert.Equal("JC_RADAR_AZ9010_JB", weather.Radar);
            Assert.Equal("北京", weather.City);
            // DateShort is today's month, 月, day and 日 with no padding, such as 12月14日.
            Assert.Equal(DateTime.Now.Month + "月" + DateTime.Now.Day + "日", weather.DateShort);
            Assert.Equal("晴转多云", weather.Weather1);
            // Unlike Temp1 in WeatherApi, this record puts the high first and uses no spaces.
            Assert.Equal("4℃~-7℃", weather.Temp1);
            Assert.Equal("极不易发", weather.IndexAg);
            // no WeatherImag folder beside the tests
            Assert.Equal(1, weather.ImgD1.Width);
            // With no icon files at hand, every day and night image falls back to the one-pixel
            // placeholder.
            Assert.Equal(1, weather.ImgN6.Width);
        }

        [Fact]
        public void UnknownAreaGivesAnEmptyRecord()
        {
            WeatherCom weather = new WeatherHelper().GetWeather("101999999");
            // An area the stub does not know gives a record instead of null, with its fields left
            // null.
            Assert.Null(weather.Temp);
            Assert.Null(weather.City);
        }

        [Fact]
        public void GetWeatherWithoutCodeLocatesTheUser()
        {
            var helper = new WeatherHelper();
            Assert.Equal("101020100", helper.LocateUser());
            Assert.Equal("上海", helper.GetWeather().City);
        }

        [Fact]
        public void DictionariesHoldThePagesPairs()
        {
            var helper = new WeatherHelper();
            var forecast = helper.GetWeatherDictionary("101280601");
            Assert.Equal("深圳", forecast["city"]);
            Assert.Equal("雷阵雨转小雨", forecast["weather3"]);
            Assert.Equal("建议着长袖T恤、衬衫加单裤等服装。", forecast["index_d"]);

            var now = helper.GetWeatherNowDictionary("101280601");
            Assert.Equal("66%", now["SD"]);
            // the value's own colon survives the split
            Assert.Matches(@"^\d\d:\d\d$", now["time"]);
        }

        [Fact]
        public void DayOrNightCountsSixToEighteenAsDay()
        {
            // Hours 6 through 18 count as day. The pairs 05:59/06:00 and 18:59/19:00 show that the
            // whole 18 o'clock hour is day. A null string gives false instead of throwing.
            Assert.False(WeatherHelper.DayOrNight("05:59"));
            Assert.True(WeatherHelper.DayOrNight("06:00"));
            Assert.True(WeatherHelper.DayOrNight("18:59"));
            Assert.False(WeatherHelper.DayOrNight("19:00"));
            Assert.False(WeatherHelper.DayOrNight((string)null));
            Assert.False(WeatherHelper.DayOrNight(new DateTime(2026, 12, 14, 5, 59, 0)));
            Assert.True(WeatherHelper.DayOrNight(new DateTime(2026, 12, 14, 18, 59, 0)));
        }

        [Fact]
        public void StringToTimeReadsTheChineseDate()
        {
            Assert.Equal(new DateTime(2026, 12, 14), WeatherHelper.StringToTime("2026年12月14日"));
            Assert.Equal(new DateTime(2024, 2, 29), WeatherHelper.StringToTime("2024年2月29日"));
            // February 30 does not exist, so the parse must throw FormatException instead of
            // rolling over into March.
            Assert.Throws<FormatException>(() => WeatherHelper.StringToTime("2026年2月30日"));
        }
    }
}
