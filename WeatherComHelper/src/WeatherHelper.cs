/*
 * Fetches weather data for a city code from weather.com.cn, parses the returned JSON-like text
 * into string dictionaries, and copies those entries onto a WeatherCom object along with forecast
 * images loaded from a local folder. When no code is given, LocateUser first queries an IP lookup
 * service for one. Each request path runs the same way: LoadWeb downloads the text, newlines are
 * removed, and DealString splits it into key/value pairs. Network failures turn into empty strings
 * and so into empty dictionaries. The only shared state is the image folder path, which the image
 * loaders read on every call; set it before requesting weather.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Drawing;

namespace WeatherComHelper
{
    /// <summary>
    /// 获取中国天气网上的天气
    /// </summary>
    public class WeatherHelper : IDisposable
    {
        /// <summary>
        /// Backing field for WeatherImagPath, read on every image lookup.
        /// </summary>
        private string imagPath;   

        /// <summary>
        /// 构造函数
        /// </summary>
        public WeatherHelper()
        {
            // Defaults to a WeatherImagPath subfolder of the application base directory, joined
            // with a backslash, so images are looked up as "<folder>\<number>.png".
            WeatherImagPath = AppDomain.CurrentDomain.BaseDirectory + @"\WeatherImag";
        }

        /// <summary>
        /// 中文日期转换
        /// </summary>
        /// <param name="time">日期(yyyyMMdd)</param>
        /// <returns></returns>
        public static DateTime StringToTime(string time)
        {
            // Dates are parsed using the zh-cn culture's date format rather than the current
            // culture's.
            var dtFormat = new System.Globalization.CultureInfo("zh-cn", true).DateTimeFormat;

            // Throws FormatException if the text does not parse; inside DealWeather that exception
            // is swallowed by its catch.
            return DateTime.Parse(time, dtFormat);
        }

        /// <summary>
        /// 获取近期天气
        /// </summary>
        public WeatherCom GetWeather()
        {          
            // If location fails, LocateUser returns an empty string, so the requests go to a URL
            // with an empty code and yield empty dictionaries.
            return DealWeather(LocateUser());
        }

        /// <summary>
        /// 获取近期天气
        /// </summary>
        /// <param name="cityId">城市编码</param>
        /// <returns></returns>
        public WeatherCom GetWeather(string cityId)
        {
            // Skips the IP location lookup and uses the caller's code directly.
            return DealWeather(cityId);
        }

        /// <summary>
        /// 格式化天气数据
        /// </summary>
        /// <param name="cityId">城市编码</param>
        /// <returns></returns>
        private WeatherCom DealWeather(string cityId)
        {
            // Created before any request so that a WeatherCom is still returned, possibly
            // unfilled, when data is missing.
            WeatherCom comm = new WeatherCom();

            // Two separate downloads: the multi-day forecast here and the current conditions on
            // the next line; both happen outside the try, so exceptions raised while parsing them
            // reach the caller.
            var dic = GetWeatherDictionary(cityId);

            var dicNow = GetLocationWeatherNow(cityId);

            // Fields are copied in order, and the first missing key throws KeyNotFoundException,
            // leaving that field and every later one at its default. Because dicNow is read first,
            // a failed current-conditions request leaves even the forecast fields empty.
            try
            {
                comm.Temp = dicNow["temp"];
                comm.WD = dicNow["WD"];
                comm.WS = dicNow["WS"];
                comm.SD = dicNow["SD"];
                comm.WSE = dicNow["WSE"];
                comm.Time = dicNow["time"];
                comm.IsRadar = dicNow["isRadar"];
                comm.Radar = dicNow["Radar"];

                comm.City = dic["city"];
                comm.CityEn = dic["city_en"];
                comm.DateY = dic["date_y"];
                // "{0:M}" renders only the month and day, using the current culture's month-day
                // pattern.
                comm.DateShort = String.Format("{0:M}", StringToTime(dic["date_y"]));
                comm.Date = dic["date"];
                comm.Week = dic["week"];
                comm.Fchh = dic["fchh"];
                comm.Cityid = dic["cityid"];
                comm.Temp1 = dic["temp1"];
                comm.Temp2 = dic["temp2"];
                comm.Temp3 = dic["temp3"];
                comm.Temp4 = dic["temp4"];
                comm.Temp5 = dic["temp5"];
                comm.Temp6 = dic["temp6"];
                comm.TempF1 = dic["tempF1"];
                comm.TempF2 = dic["tempF2"];
                comm.TempF3 = dic["tempF3"];
                comm.TempF4 = dic["tempF4"];
                comm.TempF5 = dic["tempF5"];
                comm.TempF6 = dic["tempF6"];
                comm.Weather1 = dic["weather1"];
                comm.Weather2 = dic["weather2"];
                comm.Weather3 = dic["weather3"];
                comm.Weather4 = dic["weather4"];
                comm.Weather5 = dic["weather5"];
                comm.Weather6 = dic["weather6"];
                // Day images use the odd-numbered keys (img1, img3, ...), and each night image
                // uses the following even key, with the day number passed along as its fallback.
                comm.ImgD1 = GetWeatherImagDay(dic["img1"]);
                comm.ImgN1 = GetWeatherImagNight(dic["img2"], dic["img1"]);
                comm.ImgD2 = GetWeatherImagDay(dic["img3"]);
                comm.ImgN2 = GetWeatherImagNight(dic["img4"], dic["img3"]);
                comm.ImgD3 = GetWeatherImagDay(dic["img5"]);
                comm.ImgN3 = GetWeatherImagNight(dic["img6"], dic["img5"]);
                comm.ImgD4 = GetWeatherImagDay(dic["img7"]);
                comm.ImgN4 = GetWeatherImagNight(dic["img8"], dic["img7"]);
                comm.ImgD5 = GetWeatherImagDay(dic["img9"]);
                comm.ImgN5 = GetWeatherImagNight(dic["img10"], dic["img9"]);
                comm.ImgD6 = GetWeatherImagDay(dic["img11"]);
                comm.ImgN6 = GetWeatherImagNight(dic["img12"], dic["img11"]);
                comm.ImgSingle = dic["img_single"];
                comm.ImgTitleSingle = dic["img_title_single"];
                comm.ImgTitleD1 = dic["img_title1"];
                comm.ImgTitleN1 = dic["img_title2"];
                comm.ImgTitleD2 = dic["img_title3"];
                comm.ImgTitleN2 = dic["img_title4"];
                comm.ImgTitleD3 = dic["img_title5"];
                comm.ImgTitleN3 = dic["img_title6"];
                comm.ImgTitleD4 = dic["img_title7"];
                comm.ImgTitleN4 = dic["img_title8"];
                comm.ImgTitleD5 = dic["img_title9"];
                comm.ImgTitleN5 = dic["img_title10"];
                comm.ImgTitleD6 = dic["img_title11"];
                comm.ImgTitleN6 = dic["img_title12"];
                comm.Wind1 = dic["wind1"];
                comm.Wind2 = dic["wind2"];
                comm.Wind3 = dic["wind3"];
                comm.Wind4 = dic["wind4"];
                comm.Wind5 = dic["wind5"];
                comm.Wind6 = dic["wind6"];
                comm.Fx1 = dic["fx1"];
                comm.Fx2 = dic["fx2"];
                comm.Fl1 = dic["fl1"];
                comm.Fl2 = dic["fl2"];
                comm.Fl3 = dic["fl3"];
                comm.Fl4 = dic["fl4"];
                comm.Fl5 = dic["fl5"];
                comm.Fl6 = dic["fl6"];
                comm.Index = dic["index"];
                comm.IndexD = dic["index_d"];
                comm.Index48 = dic["index48"];
                comm.Index48D = dic["index48_d"];
                comm.IndexUv = dic["index_uv"];
                comm.Index48Uv = dic["index48_uv"];
                comm.IndexXc = dic["index_xc"];
                comm.IndexTr = dic["index_tr"];
                comm.IndexCo = dic["index_co"];
                comm.St1 = dic["st1"];
                comm.St2 = dic["st2"];
                comm.St3 = dic["st3"];
                comm.St4 = dic["st4"];
                comm.St5 = dic["st5"];
                comm.St6 = dic["st6"];
                comm.IndexCl = dic["index_cl"];
                comm.IndexLs = dic["index_ls"];
                comm.IndexAg = dic["index_ag"];
            }
            catch (Exception)
            {

            }

            // Returned whether or not all fields were filled.
            return comm;
        }

        /// <summary>
        /// 天气图片路径
        /// </summary>
        public string WeatherImagPath
        {
            // Changing this after construction affects only image loads made afterwards.
            get { return imagPath; }
            set { imagPath = value; }
        }

        /// <summary>
        /// 获取白昼图片
        /// </summary>
        /// <param name="number">白昼图片编号</param>
        /// <returns>图片</returns>
        private Image GetWeatherImagDay(string number)
        {
            // For example, number "2" gives "<folder>\2.png".
            string imagFile = WeatherImagPath + @"\" + number + ".png";
            if (File.Exists(imagFile))
            {
                // A Bitmap loaded from a file keeps that file locked until the image is disposed;
                // whoever holds the WeatherCom owns it.
                Bitmap bitmap = new Bitmap(imagFile);
                return bitmap;
            }
            else
            {
                // Embedded placeholder image used when no file exists for the number.
                return Properties.Resources.nothing;                
            }
        }

        /// <summary>
        /// 获取晚上图片
        /// </summary>
        /// <param name="nnumber">晚上图片编号</param>
        /// <param name="dNnumber">白昼图片编号</param>
        /// <returns></returns>
        private Image GetWeatherImagNight(string nnumber, string dNnumber)
        {
            string imagFile;

            // "99" skips the night lookup and goes straight to the day image. For example, nnumber
            // "1" with dNnumber "0" first tries "<folder>\n1.png" and, if that file is missing,
            // "<folder>\0.png".
            if (!nnumber.Equals("99", StringComparison.OrdinalIgnoreCase))
            {
                // In this verbatim string, \n is a backslash followed by the letter n, a filename
                // prefix for night images, not a newline.
                imagFile = WeatherImagPath + @"\n" + nnumber + ".png";
                if (!File.Exists(imagFile))
                    imagFile = WeatherImagPath + @"\" + dNnumber + ".png";
            }
            else
            {
                imagFile = WeatherImagPath + @"\" + dNnumber + ".png";
            }

            // The day fallback may also be missing, in which case the placeholder is returned.
            if (File.Exists(imagFile))
            {
                Bitmap bitmap = new Bitmap(imagFile);
                return bitmap;
            }
            else
            {
                return Properties.Resources.nothing;
            }
           
        }

        /// <summary>
        /// 处理获取的字符串
        /// </summary>
        /// <param name="str">读取的字符串</param>
        /// <returns>字典</returns>
        private Dictionary<string, string> DealString(string str)
        {
            // Strips braces, then quotes, then the "weatherinfo:" prefix. For example,
            // {"weatherinfo":{"city":"X","temp":"20"}} becomes weatherinfo:city:X,temp:20 after
            // the first three replacements, and city:X,temp:20 after the last. An empty input
            // yields an empty dictionary.
            string s = str.Replace(@"{", "").Replace(@"}", "").Replace("\"", "").Replace("weatherinfo:", "");
            Dictionary<string, string> dic = new Dictionary<string, string>();
            char[] cHou = { ',' };
            char[] cMao = { ':' };

            // A value that itself contains a comma is cut into pieces, and any piece without a
            // colon is dropped by the count checks below.
            string[] outArr = s.Split(cHou, StringSplitOptions.RemoveEmptyEntries);

            foreach (string x in outArr)
            {
                // Values containing one colon, such as times, split into three parts that are
                // rejoined: "time:10:30" gives key "time" with value "10:30". Pieces with no colon
                // or more than two colons are ignored.
                string[] strArr = x.Split(cMao);

                if (strArr.Count() == 2)
                {
                    // Add throws ArgumentException on a duplicate key, and nothing here catches
                    // it.
                    dic.Add(strArr[0], strArr[1]);
                }
                else if (strArr.Count() == 3)
                {
                    dic.Add(strArr[0], strArr[1] + @":" + strArr[2]);
                }
            }

            return dic;
        }

        /// <summary>
        /// 获取天气信息 （详细）
        /// </summary>
        /// <returns>天气字典</returns>
        public Dictionary<string, string> GetLocationWeather()
        {
            // Newlines are removed before parsing so they do not end up inside keys or values.
            string code = GetWeatherStrings(LocateUser()).Replace("\n", "");
            return DealString(code);
        }

        /// <summary>
        /// 获取天气信息 （近期）
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetLocationWeatherNow()
        {
            string code = GetWeatherNowStrings(LocateUser()).Replace("\n", "");
            return DealString(code);
        }

        /// <summary>
        /// 获取天气信息 （近期）
        /// </summary>
        /// <param name="code">城市编码</param>
        /// <returns></returns>
        public Dictionary<string, string> GetLocationWeatherNow(string code)
        {
            string strWeather = GetWeatherNowStrings(code).Replace("\n", "");
            return DealString(strWeather);
        }

        /// <summary>
        /// 获取指定地区天气
        /// </summary>
        /// <param name="code">地区编码</param>
        /// <returns></returns>
        public Dictionary<string, string> GetWeatherDictionary(string code)
        {
            string strWeather = GetWeatherStrings(code).Replace("\n", "");
            return DealString(strWeather);
        }

        /// <summary>
        /// 获取天气信息 （近期）
        /// </summary>
        /// <param name="code">城市编码</param>
        /// <returns>天气字典</returns>
        public Dictionary<string, string> GetWeatherNowDictionary(string code)
        {
            string strWeather = GetWeatherNowStrings(code).Replace("\n", "");
            return DealString(strWeather);
        }

        /// <summary>
        /// 获取指定地区天气
        /// </summary>
        /// <param name="code">地区编码</param>
        /// <returns>天气字符串</returns>
        public string GetWeatherStrings(string code)
        {
            // Multi-day forecast endpoint; its keys are the ones DealWeather reads from dic.
            return LoadWeb(@"http://m.weather.com.cn/atad/" + code + ".html");
        }

        /// <summary>
        /// 获取天气信息 （近期）
        /// </summary>
        /// <param name="code">城市编码</param>
        /// <returns>天气字符串</returns>
        public string GetWeatherNowStrings(string code)
        {
            // Current-conditions endpoint; its keys are the ones DealWeather reads from dicNow.
            return LoadWeb(@"http://www.weather.com.cn/data/sk/" + code + ".html");
        }

        /// <summary>
        /// 接收网页字符串
        /// </summary>
        /// <param name="url">网页网址</param>
        /// <returns>字符串</returns>
        private string LoadWeb(string url)
        {
            try
            {
                // Any exception, whether network, HTTP error or timeout, is printed to the console
                // and turned into an empty string, so callers see an empty dictionary rather than
                // an error.
                WebRequest wRequest = WebRequest.Create(url);
                // The body is always decoded as UTF-8, whatever the response headers declare.
                using (StreamReader sr = new StreamReader(wRequest.GetResponse().GetResponseStream(), Encoding.UTF8))
                {
                    return sr.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return string.Empty;
            }      
        }

        /// <summary>
        /// 定位用户位置
        /// </summary>
        /// <returns>定位成功 返回 省市地区区码</returns>
        public string LocateUser()
        {
            try
            {
                // The response is searched for "id=<digits>;". For example, text containing
                // "id=12345;" yields "12345". No match, or a failed download, gives an empty
                // string.
                string strUserID = LoadWeb("http://61.4.185.48:81/g/");
                Regex reg = new Regex("id=(\\d+);");
                Match match = reg.Match(strUserID);
                if (match.Success && match.Groups.Count > 1)
                {
                    return match.Groups[1].Value;
                }
                return string.Empty;

            }
            catch
            {
                return string.Empty;
            }
            
        }

        /// <summary>
        /// 检测当前时间 为白昼或夜晚
        /// </summary>
        /// <param name="datetime">时间</param>
        /// <returns>True 白昼 False 黑夜</returns>
        public static bool DayOrNight(string datetime)
        {
            // Hours 6 through 18 inclusive count as day, so 18:59 is day and 19:00 or 05:59 is
            // night. Convert.ToDateTime parses using the current culture and throws on text it
            // cannot read.
            if (Convert.ToDateTime(datetime).Hour >= 6 && Convert.ToDateTime(datetime).Hour <= 18)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 检测当前时间 为白昼或夜晚
        /// </summary>
        /// <param name="datetime">时间</param>
        /// <returns>True 白昼 False 黑夜</returns>
        public static bool DayOrNight(DateTime datetime)
        {
            // Same inclusive 6 to 18 hour range as the string overload.
            if (datetime.Hour >= 6 && datetime.Hour <= 18)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Nothing is released here. Images handed out in WeatherCom are not disposed by this
            // call.
            GC.SuppressFinalize(this);
        }
    }
}
