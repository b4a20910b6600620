/*
 * Tests the static helpers of Share: fetching a page as a list of lines, turning
 * start-with-Windows on and off through the current user's Run registry key, and pinging hosts
 * while counting failures. The GetSource tests join the "stub" collection, so StubFixture has
 * already sent every WebRequest through the in-process stub server before they run. The other
 * class needs no network beyond the loopback address.
 */
using System.Collections;
using System.Linq;
using System.Net;
using Microsoft.Win32;
using Xunit;

namespace CNCalendarWeather.Tests
{
    [Collection("stub")]
    public class ShareGetSourceTests
    {
        [Fact]
        public void GetSourceGivesThePagesLines()
        {
            // This request goes through the proxy that the fixture set, so the stub server answers
            // it from its own data.
            ArrayList lines = Share.GetSource("http://baike.baidu.com.cn/daily-post/12.html");

            Assert.Contains("<h3>12月14日</h3>", lines.Cast<string>());
            Assert.Equal("<a href=\"#top\">返回页首</a>", lines[lines.Count - 2]);
        }

        [Fact]
        public void GetSourceGivesNullWhenNothingAnswers()
        {
            // The fixture's proxy is saved here and put back in finally, because later tests in
            // the collection still need it.
            IWebProxy stub = WebRequest.DefaultWebProxy;
            // FreePort gives a port that has just been released, so nothing listens there and the
            // request cannot connect. GetSource is expected to return null instead of throwing.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", StubFixture.FreePort());
            try
            {
                Assert.Null(Share.GetSource("http://update.example/"));
            }
            finally
            {
                WebRequest.DefaultWebProxy = stub;
            }
        }
    }

    public class ShareTests
    {
        private const string RunKey = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";

        [Fact]
        public void RunWhenStartTurnsStartWithWindowsOnAndOff()
        {
            // the current user's Run key, as Windows has it
            Registry.CurrentUser.CreateSubKey(RunKey).Close();
            try
            {
                // Adding the value and then deleting it both return true, and IsAutoStartup must
                // follow each step.
                Assert.True(Share.RunWhenStart(true, "BrilaRixWeatherWPF", "/opt/CNCalendarWeather.exe"));
                Assert.True(Share.IsAutoStartup("BrilaRixWeatherWPF"));
                Assert.True(Share.RunWhenStart(false, "BrilaRixWeatherWPF", "/opt/CNCalendarWeather.exe"));
                Assert.False(Share.IsAutoStartup("BrilaRixWeatherWPF"));
                // nothing left to delete
                Assert.False(Share.RunWhenStart(false, "BrilaRixWeatherWPF", "/opt/CNCalendarWeather.exe"));
            }
            finally
            {
                // The value is removed even if an assertion fails partway through. The false
                // argument keeps DeleteValue from throwing when the value is already gone.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RunKey, true))
                {
                    key.DeleteValue("BrilaRixWeatherWPF", false);
                }
            }
        }

        [Fact]
        public void MyPingCountsTheHostsThatFail()
        {
            int errorCount;
            Assert.True(Share.MyPing(new[] { "127.0.0.1" }, out errorCount));
            Assert.Equal(0, errorCount);

            // an exception counts every host failed, the one that answered too; a null name throws
            // everywhere, while Mono resolves "" to this machine's own addresses and pings them
            Assert.False(Share.MyPing(new[] { "127.0.0.1", null }, out errorCount));
            // The count is 2, the length of the whole array, and not 1 for the single bad entry.
            Assert.Equal(2, errorCount);
        }
    }
}
