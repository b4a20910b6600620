// Stand-in for the outside web servers that the program calls, for runs and tests on this machine:
// the forecast and live pages of m.weather.com.cn and www.weather.com.cn, the locating script at
// 61.4.185.48:81, the signed open-data service at open.weather.com.cn and the month pages of
// baike.baidu.com.cn/daily-post. It is an HTTP proxy on 127.0.0.1 that forwards nothing: every
// answer is computed from the request and StubData.xml. Start: mono WeatherStub.exe PORT.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Xml.Linq;

namespace WeatherStub
{
    public class StubServer : IDisposable
    {
        /// <summary>
        /// 天气编号 00-31 的文字，53 另算
        /// </summary>
        private static readonly string[] WeatherNames =
        {
            "晴", "多云", "阴", "阵雨", "雷阵雨", "雷阵雨伴有冰雹", "雨夹雪", "小雨", "中雨", "大雨", "暴雨", "大暴雨",
            "特大暴雨", "阵雪", "小雪", "中雪", "大雪", "暴雪", "雾", "冻雨", "沙尘暴", "小到中雨", "中到大雨", "大到暴雨",
            "暴雨到大暴雨", "大暴雨到特大暴雨", "小到中雪", "中到大雪", "大到暴雪", "浮尘", "扬沙", "强沙尘暴"
        };
        private static readonly string[] Directions = { "无持续风向", "东北风", "东风", "东南风", "南风", "西南风", "西风", "西北风", "北风", "旋转风" };
        private static readonly string[] Forces = { "微风", "3-4级", "4-5级", "5-6级", "6-7级", "7-8级", "8-9级", "9-10级", "10-11级", "11-12级" };
        /// <summary>
        /// 开放平台的指数名称与中国天气网页面里对应的键
        /// </summary>
        private static readonly string[,] IndexNames =
        {
            { "穿衣指数", "index_d" }, { "紫外线强度指数", "index_uv" }, { "洗车指数", "index_xc" }, { "舒适度指数", "index_co" },
            { "晨练指数", "index_cl" }, { "晾晒指数", "index_ls" }, { "过敏指数", "index_ag" }
        };
        private static readonly CultureInfo China = new CultureInfo("zh-CN");

        /// <summary>
        /// 答复所依据的数据，运行中可以修改
        /// </summary>
        public XElement Data;
        private readonly TcpListener listener;

        public StubServer(int port, string dataPath)
        {
            Data = XElement.Load(dataPath);
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            listener.BeginAcceptTcpClient(OnAccept, null);
        }

        public static void Main(string[] args)
        {
            new StubServer(int.Parse(args[0]), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StubData.xml"));
            Console.WriteLine("stub proxy on 127.0.0.1:" + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Dispose()
        {
            listener.Stop();
        }

        private void OnAccept(IAsyncResult result)
        {
            TcpClient client;
            try
            {
                client = listener.EndAcceptTcpClient(result);
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            listener.BeginAcceptTcpClient(OnAccept, null);
            using (client)
            {
                NetworkStream stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                // 经代理的请求行带完整网址：GET http://host/path HTTP/1.1
                string requestLine = reader.ReadLine() ?? "";
                while (!string.IsNullOrEmpty(reader.ReadLine()))
                {
                }
                int status = 200;
                string contentType = "text/html; charset=utf-8";
                byte[] body;
                try
                {
                    body = Answer(new Uri(requestLine.Split(' ')[1]), ref contentType);
                }
                catch (KeyNotFoundException)
                {
                    status = 404;
                    body = Encoding.UTF8.GetBytes("not found");
                }
                catch (UnauthorizedAccessException)
                {
                    status = 403;
                    body = Encoding.UTF8.GetBytes("key error");
                }
                var head = Encoding.ASCII.GetBytes(string.Format("HTTP/1.1 {0} {1}\r\nContent-Type: {2}\r\nContent-Length: {3}\r\nConnection: close\r\n\r\n",
                    status, status == 200 ? "OK" : "Error", contentType, body.Length));
                byte[] reply = head.Concat(body).ToArray();
                stream.Write(reply, 0, reply.Length);
            }
        }

        private byte[] Answer(Uri url, ref string contentType)
        {
            string path = url.Authority + url.AbsolutePath;
            Match match;
            if ((match = Regex.Match(path, @"^m\.weather\.com\.cn/atad/(\d+)\.html$")).Success)
                return Encoding.UTF8.GetBytes(Forecast(Area(match.Groups[1].Value)));
            if ((match = Regex.Match(path, @"^www\.weather\.com\.cn/data/sk/(\d+)\.html$")).Success)
                return Encoding.UTF8.GetBytes(Now(Area(match.Groups[1].Value)));
            if (path == "61.4.185.48:81/g/")
            {
                contentType = "text/javascript";
                return Encoding.UTF8.GetBytes(string.Format("var ip=\"127.0.0.1\";var id={0};if(typeof(id_callback)!=\"undefined\"){{id_callback();}}",
                    (string)Data.Element("Locate").Attribute("Id")));
            }
            if (path == "open.weather.com.cn/data/")
                return Encoding.UTF8.GetBytes(OpenData(url));
            if ((match = Regex.Match(path, @"^baike\.baidu\.com\.cn/daily-post/(\d+)\.html$")).Success)
            {
                contentType = "text/html; charset=gb2312";
                return Encoding.GetEncoding("GB2312").GetBytes(History(int.Parse(match.Groups[1].Value)));
            }
            throw new KeyNotFoundException();
        }

        /// <summary>
        /// 数据里某个地区编码的 Area，没有时 KeyNotFoundException
        /// </summary>
        public XElement Area(string code)
        {
            return Data.Elements("Area").FirstOrDefault(area => (string)area.Attribute("Id") == code) ?? throw new KeyNotFoundException();
        }

        /// <summary>
        /// 中国天气网六天预报页
        /// </summary>
        private static string Forecast(XElement area)
        {
            var days = area.Elements("Day").ToList();
            var now = DateTime.Now;
            var info = new Dictionary<string, string>
            {
                { "city", (string)area.Attribute("City") },
                { "city_en", (string)area.Attribute("CityEn") },
                { "date_y", now.ToString("yyyy年M月d日") },
                { "date", now.ToString("yyyy-MM-dd") },
                { "week", China.DateTimeFormat.GetDayName(now.DayOfWeek) },
                { "fchh", now.Hour >= 18 ? "18" : now.Hour >= 11 ? "11" : "08" },
                { "cityid", (string)area.Attribute("Id") }
            };
            for (int i = 1; i <= 6; i++)
            {
                XElement day = days[i - 1];
                string weather = (string)day.Attribute("Weather"), night = (string)day.Attribute("Night");
                int high = (int)day.Attribute("High"), low = (int)day.Attribute("Low"), force = (int)day.Attribute("Force");
                info["temp" + i] = high + "℃~" + low + "℃";
                info["tempF" + i] = (high * 9 / 5 + 32) + "℉~" + (low * 9 / 5 + 32) + "℉";
                info["weather" + i] = weather == night ? Name(weather) : Name(weather) + "转" + Name(night);
                // 夜间天气与白天相同时，夜间图片编号为 99
                info["img" + (2 * i - 1)] = int.Parse(weather).ToString();
                info["img" + 2 * i] = weather == night ? "99" : int.Parse(night).ToString();
                info["img_title" + (2 * i - 1)] = Name(weather);
                info["img_title" + 2 * i] = Name(night);
                info["wind" + i] = force == 0 ? Forces[0] : Directions[(int)day.Attribute("Wind")] + Forces[force];
                info["fl" + i] = Forces[force];
            }
            info["img_single"] = info["img1"];
            info["img_title_single"] = info["img_title1"];
            info["fx1"] = info["fx2"] = Directions[(int)days[0].Attribute("Wind")];
            for (int i = 1; i <= 3; i++)
            {
                info["st" + (2 * i - 1)] = (string)days[i - 1].Attribute("High");
                info["st" + 2 * i] = (string)days[i - 1].Attribute("Low");
            }
            foreach (var index in Indexes(days[0], days[1]))
                info[index.Key] = index.Value;
            return "{\"weatherinfo\":" + Json(info) + "}";
        }

        /// <summary>
        /// 中国天气网实况页
        /// </summary>
        private static string Now(XElement area)
        {
            string radar = (string)area.Attribute("Radar");
            return "{\"weatherinfo\":" + Json(new Dictionary<string, string>
            {
                { "city", (string)area.Attribute("City") },
                { "cityid", (string)area.Attribute("Id") },
                { "temp", (string)area.Attribute("Temp") },
                { "WD", (string)area.Attribute("WD") },
                { "WS", (string)area.Attribute("WS") },
                { "SD", (string)area.Attribute("SD") },
                { "WSE", Digits((string)area.Attribute("WS")) },
                { "time", DateTime.Now.ToString("HH:mm") },
                { "isRadar", radar == "" ? "0" : "1" },
                { "Radar", radar }
            }) + "}";
        }

        /// <summary>
        /// 开放平台：先按注册的应用验证 key，再按 type 答复
        /// </summary>
        private string OpenData(Uri url)
        {
            var query = HttpUtility.ParseQueryString(url.Query);
            string appid = query["appid"] ?? "";
            XElement app = Data.Elements("App").FirstOrDefault(a => appid.Length == 6 && ((string)a.Attribute("Id")).StartsWith(appid));
            if (app == null)
                throw new UnauthorizedAccessException();
            // 签名的是去掉 key、带完整 appid 的同一网址
            string sent = url.OriginalString;
            string text = sent.Substring(0, sent.IndexOf("&key=")).Replace("&appid=" + appid, "&appid=" + (string)app.Attribute("Id"));
            var mac = new HMACSHA1(Encoding.UTF8.GetBytes((string)app.Attribute("Key")));
            if (Convert.ToBase64String(mac.ComputeHash(Encoding.UTF8.GetBytes(text))) != query["key"])
                throw new UnauthorizedAccessException();

            XElement area = Area(query["areaid"]);
            var days = area.Elements("Day").ToList();
            switch (query["type"])
            {
                case "forecast3d":
                    var f1 = days.Take(3).Select(day => Json(new Dictionary<string, string>
                    {
                        { "fa", (string)day.Attribute("Weather") }, { "fb", (string)day.Attribute("Night") },
                        { "fc", (string)day.Attribute("High") }, { "fd", (string)day.Attribute("Low") },
                        { "fe", (string)day.Attribute("Wind") }, { "ff", (string)day.Attribute("Wind") },
                        { "fg", (string)day.Attribute("Force") }, { "fh", (string)day.Attribute("Force") }
                    }));
                    return "{\"c\":" + Json(new Dictionary<string, string> { { "c1", query["areaid"] }, { "c5", (string)area.Attribute("City") } }) +
                           ",\"f\":{\"f1\":[" + string.Join(",", f1) + "],\"f0\":\"" + DateTime.Now.ToString("yyyyMMddHHmm") + "\"}}";
                case "observe":
                    return "{\"l\":" + Json(new Dictionary<string, string>
                    {
                        { "l1", (string)area.Attribute("Temp") },
                        { "l2", Digits((string)area.Attribute("SD")) },
                        { "l3", Digits((string)area.Attribute("WS")) },
                        { "l4", area.Attribute("WD") == null ? null : Array.IndexOf(Directions, (string)area.Attribute("WD")).ToString() },
                        { "l7", DateTime.Now.ToString("HH:mm") }
                    }) + "}";
                case "index":
                    var indexes = Indexes(days[0], days[1]);
                    var items = Enumerable.Range(0, IndexNames.GetLength(0)).Select(i => Json(new Dictionary<string, string>
                    {
                        { "i2", IndexNames[i, 0] }, { "i5", indexes[IndexNames[i, 1]] }
                    }));
                    return "{\"i\":[" + string.Join(",", items) + "]}";
            }
            throw new KeyNotFoundException();
        }

        /// <summary>
        /// 由今明两天的天气算出的指数，键同中国天气网
        /// </summary>
        private static Dictionary<string, string> Indexes(XElement today, XElement tomorrow)
        {
            string[] dress = Dress(today), dress48 = Dress(tomorrow);
            bool rain = Rainy(today);
            return new Dictionary<string, string>
            {
                { "index", dress[0] }, { "index_d", dress[1] },
                { "index48", dress48[0] }, { "index48_d", dress48[1] },
                { "index_uv", Ultraviolet(today) }, { "index48_uv", Ultraviolet(tomorrow) },
                { "index_xc", rain || Rainy(tomorrow) ? "不宜" : "适宜" },
                { "index_tr", rain ? "一般" : "适宜" },
                { "index_co", dress[0] == "舒适" ? "舒适" : "较不舒适" },
                { "index_cl", rain ? "较不宜" : "适宜" },
                { "index_ls", rain ? "不宜" : "适宜" },
                { "index_ag", Average(today) < 10 ? "极不易发" : "较易发" }
            };
        }

        /// <summary>
        /// 穿衣指数：等级与建议，按平均气温
        /// </summary>
        private static string[] Dress(XElement day)
        {
            int average = Average(day);
            if (average < 0)
                return new[] { "寒冷", "天气寒冷，建议着厚羽绒服、毛皮大衣加厚毛衣等隆冬服装。" };
            if (average < 10)
                return new[] { "冷", "天气冷，建议着棉服、羽绒服、皮夹克加羊毛衫等冬季服装。" };
            if (average < 18)
                return new[] { "较冷", "建议着大衣、呢外套加毛衣、卫衣等服装。" };
            if (average < 25)
                return new[] { "舒适", "建议着长袖T恤、衬衫加单裤等服装。" };
            return new[] { "炎热", "天气炎热，建议着短衫、短裙、短裤、薄型T恤衫等清凉夏季服装。" };
        }

        private static string Ultraviolet(XElement day)
        {
            string weather = (string)day.Attribute("Weather");
            return weather == "00" ? "中等" : weather == "01" ? "弱" : "最弱";
        }

        /// <summary>
        /// 白天有雨雪：编号 03-17、19、21-28
        /// </summary>
        private static bool Rainy(XElement day)
        {
            int n = int.Parse((string)day.Attribute("Weather"));
            return (n >= 3 && n <= 17) || n == 19 || (n >= 21 && n <= 28);
        }

        private static int Average(XElement day)
        {
            return ((int)day.Attribute("High") + (int)day.Attribute("Low")) / 2;
        }

        private static string Name(string code)
        {
            return code == "53" ? "霾" : WeatherNames[int.Parse(code)];
        }

        private static string Digits(string text)
        {
            return Regex.Match(text, @"\d+").Value;
        }

        /// <summary>
        /// 值为 null 的字段不写出
        /// </summary>
        private static string Json(Dictionary<string, string> values)
        {
            return "{" + string.Join(",", values.Where(v => v.Value != null).Select(v => "\"" + v.Key + "\":\"" + v.Value + "\"")) + "}";
        }

        /// <summary>
        /// 历史上的今天：一个月的页面，当月每天一个标题，其后是当天的事件，末尾是“返回页首”
        /// </summary>
        private string History(int month)
        {
            if (month < 1 || month > 12)
                throw new KeyNotFoundException();
            int year = DateTime.Now.Year;
            var page = new StringBuilder("<html><head><title>历史上的" + month + "月</title></head><body>\n");
            for (int day = 1; day <= DateTime.DaysInMonth(year, month); day++)
            {
                page.AppendFormat(China, "<h3>{0:M}</h3>\n<ul>\n", new DateTime(year, month, day));
                foreach (XElement item in Data.Elements("Event").Where(e => (int)e.Attribute("Month") == month && (int)e.Attribute("Day") == day))
                    page.AppendFormat("<li>{0}年 {1}</li>\n", (string)item.Attribute("Year"), item.Value);
                page.Append("</ul>\n");
            }
            page.Append("<a href=\"#top\">返回页首</a>\n</body></html>\n");
            return page.ToString();
        }
    }
}
