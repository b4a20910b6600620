/*
 * Console sample that prints the today-in-history items, then three days of forecast and the live
 * conditions of one area code, all taken from one WeatherHelper.GetWeather call.
 */
using System;
using System.Text;
using TodayInHistoryLibrary;
using WeatherComHelper;

namespace Example
{
    /// <summary>
    /// 例子：历史上的今天，与一个地区的天气预报和实况
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // The first argument is taken as the area code; without one, a fixed code is used.
            string code = args.Length > 0 ? args[0] : "101010100";
            // 中文输出，不依赖系统是否装有 zh_CN 的 locale
            Console.OutputEncoding = new UTF8Encoding(false);

            Console.WriteLine("历史上的今天：");
            foreach (string item in new TodayInHistory().TodayHistory)
            {
                Console.WriteLine(item);
            }

            // The same WeatherCom object supplies both the forecast and the live lines below.
            WeatherCom weather = new WeatherHelper().GetWeather(code);
            Console.WriteLine("{0} {1} {2}", weather.City, weather.DateY, weather.Week);
            Console.WriteLine("今天 {0} {1} {2}", weather.Weather1, weather.Temp1, weather.Wind1);
            Console.WriteLine("明天 {0} {1} {2}", weather.Weather2, weather.Temp2, weather.Wind2);
            Console.WriteLine("后天 {0} {1} {2}", weather.Weather3, weather.Temp3, weather.Wind3);
            // Direction and force are printed back to back, as in the window's live text.
            Console.WriteLine("实况 {0}℃ 湿度{1} {2}{3} {4}", weather.Temp, weather.SD, weather.WD, weather.WS, weather.Time);
        }
    }
}
