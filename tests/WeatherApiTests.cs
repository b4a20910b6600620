/*
 * Tests WeatherApi.Weather.RefreshWeather for each WeatherType against the stub server, whose area
 * elements the tests edit in place to shape the replies. Forecast replies fill the city, weather,
 * temperature and wind properties. Observe replies fill the current readings, and index replies
 * fill IndexAll. Every edit to the shared stub data is undone in finally, because StubFixture
 * lasts for the whole collection and later tests expect the original values. The last test checks
 * that calls made while the stub holds a different key leave every property as the earlier refresh
 * set it.
 */
using System;
using System.Xml.Linq;
using Xunit;
using WeatherType = WeatherApi.Weather.WeatherType;

namespace CNCalendarWeather.Tests
{
    [Collection("stub")]
    public class WeatherApiTests
    {
        private readonly StubFixture fixture;

        public WeatherApiTests(StubFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ForecastJoinsDayAndNightAndTheTemperatures()
        {
            var weather = new WeatherApi.Weather();
            weather.RefreshWeather("101010100", WeatherType.forecast3d);

            Assert.Equal("北京", weather.City);
            Assert.Equal("晴转多云", weather.Weather1);
            Assert.Equal("多云", weather.Weather2);
            // Temp1 joins the low and the high as low ℃ ~ high ℃, for example -7℃ ~ 4℃.
            Assert.Equal("-7℃ ~ 4℃", weather.Temp1);
            Assert.Equal("北风", weather.Wind1);
            Assert.Equal("3-4级", weather.Fl1);
            Assert.Equal("微风", weather.Fl2);
        }

        [Fact]
        public void ForecastWithAnEmptyDayPartShowsTheNight()
        {
            // Blanking the day part's weather and high leaves only the night part. Weather1 and
            // Temp1 must then show the night values alone, with no join.
            XElement day = fixture.Stub.Area("101020100").Element("Day");
            day.SetAttributeValue("Weather", "");
            day.SetAttributeValue("High", "");
            try
            {
                var weather = new WeatherApi.Weather();
                weather.RefreshWeather("101020100", WeatherType.forecast3d);
                Assert.Equal("阴", weather.Weather1);
                Assert.Equal("6℃", weather.Temp1);
            }
            finally
            {
                // Puts back the values these attributes held in the stub data, so later tests see
                // them unchanged.
                day.SetAttributeValue("Weather", "07");
                day.SetAttributeValue("High", "11");
            }
        }

        [Fact]
        public void ObserveTranslatesTheWindDirection()
        {
            var weather = new WeatherApi.Weather();
            weather.RefreshWeather("101280601", WeatherType.observe);

            Assert.Equal("21", weather.Temp);
            Assert.Equal("66", weather.SD);
            Assert.Equal("东风", weather.WD);
            Assert.Equal("3", weather.WS);
            Assert.Matches(@"^\d\d:\d\d$", weather.Time);
        }

        [Fact]
        public void ForecastLongerThanTheFirstReadIsReadWhole()
        {
            XElement area = fixture.Stub.Area("101280101");
            // A 1300-character city name makes the reply too long to read in one pass. A shorter
            // City shows that only part of the reply was parsed.
            string city = new string('广', 1300);
            area.SetAttributeValue("City", city);
            try
            {
                var weather = new WeatherApi.Weather();
                weather.RefreshWeather("101280101", WeatherType.forecast3d);
                Assert.Equal(city, weather.City);
            }
            finally
            {
                area.SetAttributeValue("City", "广州");
            }
        }

        [Fact]
        public void RepliesWithoutTheWindDirectionGiveAnEmptyDirection()
        {
            XElement area = fixture.Stub.Area("101280101");
            XElement day = area.Element("Day");
            // Setting an attribute to null removes it, so the reply has no wind direction at all
            // rather than an empty one.
            area.SetAttributeValue("WD", null);
            day.SetAttributeValue("Wind", null);
            try
            {
                var weather = new WeatherApi.Weather();
                weather.RefreshWeather("101280101", WeatherType.observe);
                Assert.Equal("19", weather.Temp);
                Assert.Equal("", weather.WD);

                weather.RefreshWeather("101280101", WeatherType.forecast3d);
                Assert.Equal("多云", weather.Weather1);
                Assert.Equal("", weather.Wind1);
            }
            finally
            {
                area.SetAttributeValue("WD", "东南风");
                day.SetAttributeValue("Wind", "3");
            }
        }

        [Fact]
        public void IndexPutsEveryItemOnALineOfItsOwn()
        {
            var weather = new WeatherApi.Weather();
            weather.RefreshWeather("101010100", WeatherType.index);

            string[] lines = weather.IndexAll.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            // Splitting on NewLine with None keeps empty entries, so the seven items must give
            // exactly seven lines, with no trailing newline.
            Assert.Equal(7, lines.Length);
            Assert.Equal("穿衣指数:天气寒冷，建议着厚羽绒服、毛皮大衣加厚毛衣等隆冬服装。", lines[0]);
            Assert.Equal("过敏指数:极不易发", lines[6]);
        }

        [Fact]
        public void WrongKeyLeavesThePropertiesAsTheyWere()
        {
            var weather = new WeatherApi.Weather();
            // Every property is first filled from area 101010100, so the values after the second
            // round can be compared with these.
            foreach (WeatherType type in Enum.GetValues(typeof(WeatherType)))
                weather.RefreshWeather("101010100", type);

            XElement app = fixture.Stub.Data.Element("App");
            string key = (string)app.Attribute("Key");
            app.SetAttributeValue("Key", "ANOTHER_KEY");
            try
            {
                foreach (WeatherType type in Enum.GetValues(typeof(WeatherType)))
                    weather.RefreshWeather("101280601", type);
            }
            finally
            {
                app.SetAttributeValue("Key", key);
            }

            // These are still the first area's values, such as 北京, so the second round with the
            // different key changed nothing.
            Assert.Equal("北京", weather.City);
            Assert.Equal("晴转多云", weather.Weather1);
            Assert.Equal("2", weather.Temp);
            Assert.StartsWith("穿衣指数:天气寒冷", weather.IndexAll);
        }
    }
}
