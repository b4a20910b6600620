using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using WeatherComHelper;
using Xunit;

namespace CNCalendarWeather.Tests
{
    /// <summary>
    /// The record's icon look-ups. Each icon is made at the very path the code builds,
    /// "folder\name.png", with a width of its own; the placeholder is one pixel wide.
    /// </summary>
    public class WeatherComTests : IDisposable
    {
        private readonly WeatherCom weather = new WeatherCom { WeatherImagPath = Path.Combine(Path.GetTempPath(), "WeatherImag" + Guid.NewGuid().ToString("N")) };
        private readonly List<string> icons = new List<string>();

        private void Icon(string name, int width)
        {
            string file = weather.WeatherImagPath + "\\" + name + ".png";
            using (var bitmap = new Bitmap(width, 1))
            {
                bitmap.Save(file, ImageFormat.Png);
            }
            icons.Add(file);
        }

        public void Dispose()
        {
            icons.ForEach(File.Delete);
        }

        [Fact]
        public void TwoDigitCodeFindsItsOneDigitFile()
        {
            Icon("1", 11);
            Icon("n2", 22);
            Assert.Equal(11, weather.GetWeatherImagDay("01").Width);
            Assert.Equal(22, weather.GetWeatherImagNight("02", "01").Width);
        }

        [Fact]
        public void NightIconFallsBackToTheDayIcon()
        {
            Icon("2", 12);
            Icon("n99", 99);
            // 99 takes the day icon, even where an n99 file exists
            Assert.Equal(12, weather.GetWeatherImagNight("99", "02").Width);
            // no n7 file
            Assert.Equal(12, weather.GetWeatherImagNight("07", "02").Width);
        }

        [Fact]
        public void NullOrUnknownCodeGivesThePlaceholder()
        {
            Assert.Equal(1, weather.GetWeatherImagDay(null).Width);
            Assert.Equal(1, weather.GetWeatherImagDay("45").Width);
            Assert.Equal(1, weather.GetWeatherImagNight(null, null).Width);
            Assert.Equal(1, weather.GetWeatherImagNight("45", "46").Width);
        }
    }
}
