/*
 * Tests the IniFiles reader and writer against a temporary .ini file. Values written through one
 * instance must read back through a second instance. A missing file, section or key must give the
 * caller's default. A write must change only its own key and keep the other lines in their order.
 * xUnit builds a new class instance for each test, so each test gets its own path, and Dispose
 * deletes that file afterwards.
 */
using System;
using System.IO;
using ReadWriteIni;
using Xunit;

namespace CNCalendarWeather.Tests
{
    public class IniFilesTests : IDisposable
    {
        /// <summary>
        /// The GUID in the name keeps tests from sharing a file, so the default test starts with no
        /// file at that path.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");

        public void Dispose()
        {
            File.Delete(path);
        }

        [Fact]
        public void WrittenValuesReadBackThroughANewInstance()
        {
            var ini = new IniFiles(path);
            ini.WriteString("Weather", "CurrentCity", "广州");
            ini.WriteBool("Weather", "AutoLocation", true);
            ini.WriteBool("Weather", "RdoBaiduApi", false);

            // A new instance reads the file, so the checks do not rest on state kept by the first
            // instance.
            var again = new IniFiles(path);
            Assert.Equal("广州", again.ReadString("Weather", "CurrentCity", ""));
            Assert.True(again.ReadBool("Weather", "AutoLocation", false));
            Assert.False(again.ReadBool("Weather", "RdoBaiduApi", true));
        }

        [Fact]
        public void MissingFileSectionOrKeyGivesTheDefault()
        {
            var ini = new IniFiles(path);
            Assert.Equal("0.5", ini.ReadString("Weather", "BackgroundOpacity", "0.5"));
            Assert.True(ini.ReadBool("Weather", "RdoWeatherCom", true));

            ini.WriteString("Update", "Url", "http://update.example/");
            // After the write above, the file exists but has no Weather section, so this default
            // comes from a missing section. The next check covers a missing key in a section that
            // does exist.
            Assert.Equal("101010100", ini.ReadString("Weather", "CurrentAreaCode", "101010100"));
            Assert.Equal("", ini.ReadString("Update", "Version", ""));
        }

        [Fact]
        public void WriteKeepsTheOtherKeysAndSections()
        {
            File.WriteAllLines(path, new[] { "[Weather]", "CurrentCity=北京", "CurrentArea=海淀", "[Update]", "Url=http://update.example/" });
            var ini = new IniFiles(path);
            ini.WriteString("Weather", "CurrentCity", "上海");
            ini.WriteString("Weather", "CurrentAreaCode", "101020100");

            // The replaced value keeps its place. The new key goes at the end of its own section,
            // before [Update].
            Assert.Equal(new[] { "[Weather]", "CurrentCity=上海", "CurrentArea=海淀", "CurrentAreaCode=101020100", "[Update]", "Url=http://update.example/" },
                File.ReadAllLines(path));
        }
    }
}
