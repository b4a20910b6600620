/*
 * Tests TodayInHistory against the stub server's event data. The day list must hold one entry for
 * each event on today's month and day, written as the year, then 年, then the text. The month
 * dictionary must have one key for each day of the current month. Each test adds its own Event
 * element to the shared data for a chosen date and removes it in finally, because StubFixture and
 * its data last for the whole collection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using TodayInHistoryLibrary;
using Xunit;

namespace CNCalendarWeather.Tests
{
    [Collection("stub")]
    public class TodayInHistoryTests
    {
        private readonly StubFixture fixture;

        public TodayInHistoryTests(StubFixture fixture)
        {
            this.fixture = fixture;
            // Sets the current culture to zh-CN for each test, so the results do not depend on the
            // culture of the machine running them.
            CultureInfo.CurrentCulture = new CultureInfo("zh-CN");
        }

        /// <summary>
        /// An event of the test's own, in the stub's data for the given day.
        /// </summary>
        private XElement AddEvent(DateTime date, string year, string text)
        {
            var item = new XElement("Event", new XAttribute("Month", date.Month), new XAttribute("Day", date.Day), new XAttribute("Year", year), text);
            fixture.Stub.Data.Add(item);
            return item;
        }

        [Fact]
        public void TodayHistorySplitsTodaysEventsByYear()
        {
            DateTime today = DateTime.Now;
            XElement added = AddEvent(today, "2001", "甲·事件 （图）");
            try
            {
                // Counts today's events in the stub data, the added one included, so the expected
                // count follows whatever the data holds.
                int inData = fixture.Stub.Data.Elements("Event").Count(e => (int)e.Attribute("Month") == today.Month && (int)e.Attribute("Day") == today.Day);
                List<string> events = new TodayInHistory().TodayHistory;

                Assert.Equal(inData, events.Count);
                Assert.All(events, e => Assert.Matches(@"^\d{4}年\S+$", e));
                // The added event is appended last, so it comes last in the list. From 甲·事件 （图）,
                // the middle dot, the space and （图） are dropped, giving 2001年甲事件.
                Assert.Equal("2001年甲事件", events.Last());
            }
            finally
            {
                added.Remove();
            }
        }

        [Fact]
        public void ThisMonthHistoryHasEveryDayAndEndsTheLastAtTheTopLink()
        {
            DateTime today = DateTime.Now;
            int days = DateTime.DaysInMonth(today.Year, today.Month);
            // The event goes on the last day of the month, such as the 30th in April, so the final
            // day's list must still end with it.
            XElement added = AddEvent(new DateTime(today.Year, today.Month, days), "2003", "丙事件");
            try
            {
                var history = new TodayInHistory();
                Dictionary<string, List<string>> month = history.ThisMonthHistory;

                Assert.Equal(days, month.Count);
                // Keys are the month, 月, the day and 日, with no zero padding, such as 12月14日.
                // Today's entry must equal TodayHistory.
                Assert.Equal(history.TodayHistory, month[today.Month + "月" + today.Day + "日"]);
                Assert.Equal("2003年丙事件", month[today.Month + "月" + days + "日"].Last());
            }
            finally
            {
                added.Remove();
            }
        }
    }
}
