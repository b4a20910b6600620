/*
 * Queries a remote weather service and exposes the result as string properties. RefreshWeather
 * signs a request URL through GetSmartWeatherApi and GetSmartWeatherKeyCode, then reads the whole
 * response into the shared buff array. It hands a MemoryStream over those bytes to WeatherF,
 * WeatherI or WeatherL, according to the requested WeatherType. Those three parse the JSON with
 * the one serializer built in the constructor and copy fields into the properties, turning numeric
 * codes into Chinese text through the three lookup tables the constructor fills. A request that
 * fails, or JSON that cannot be deserialized, leaves the properties as they were, so values may
 * come from an earlier call.
 */
using BaiduWeatherApi;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Text;

namespace WeatherApi
{
    /// <summary>
    /// Each instance keeps its own buffer, serializer and lookup tables, and its properties show
    /// the most recent successful parse of each kind.
    /// </summary>
    public class Weather
    {
        /// <summary>
        /// 天气类型：
        /// 1-三天预报温度,天气状况,风，风力
        /// 2-实况 温度，风向，风力，实时湿度
        /// 3-全部指数，不含住分钟降水概率，今天、明天
        /// </summary>
        public enum WeatherType
        {
            /// <summary>
            /// The member goes into the URL through string.Format, which writes the member name, so
            /// forecast3d yields type=forecast3d rather than type=1.
            /// </summary>
            forecast3d = 1,
            observe = 2,
            index = 3
        }
        /// <summary>
        /// Placeholders {0} to {3} take the area id, the WeatherType name, a yyyyMMddHHmm timestamp
        /// and the app id. GetSmartWeatherApi formats this twice: once with the full app id for
        /// signing, and once with its first six characters for the request.
        /// </summary>
        private const string baseurl = "http://open.weather.com.cn/data/?areaid={0}&type={1}&date={2}&appid={3}";
        /// <summary>
        /// Must be at least six characters long, because GetSmartWeatherApi takes Substring(0, 6)
        /// of it and that call throws ArgumentOutOfRangeException on a shorter string.
        /// </summary>
        private const string Appid = "YOUR_APP_ID";
        /// <summary>
        /// Used only as the HMAC key in GetSmartWeatherKeyCode; it is never written into the URL
        /// itself.
        /// </summary>
        private const string Key = "YOUR_PRIVATE_KEY";
        /// <summary>
        /// Created once in the constructor for WeatherJson and reused by every parse method on this
        /// instance.
        /// </summary>
        private DataContractJsonSerializer ser;

        #region property
        /// <summary>
        /// Set by WeatherL from l1, copied as received with no unit or conversion.
        /// </summary>
        string _temp;
        /// <summary>
        /// 实况温度
        /// </summary>
        public string Temp { get { return _temp; } set { this._temp = value; } }
        /// <summary>
        /// Set by WeatherL by decoding l4 through WindInfoDir; an unknown or missing code gives an
        /// empty string.
        /// </summary>
        string _wd;
        /// <summary>
        /// 实况风向
        /// </summary>
        public string WD { get { return _wd; } set { this._wd = value; } }
        /// <summary>
        /// Set by WeatherL straight from l3, not decoded through WindInfo the way WeatherF decodes
        /// wind force.
        /// </summary>
        string _ws;
        /// <summary>
        /// 实况风力
        /// </summary>
        public string WS { get { return _ws; } set { this._ws = value; } }
        /// <summary>
        /// Set by WeatherL from l2 as received.
        /// </summary>
        string _sd;
        /// <summary>
        /// 实况湿度
        /// </summary>
        public string SD { get { return _sd; } set { this._sd = value; } }
        string _wse;
        public string WSE { get { return _wse; } set { this._wse = value; } }
        /// <summary>
        /// Set by WeatherL from l7 as received.
        /// </summary>
        string _time;
        /// <summary>
        /// 实况时间
        /// </summary>
        public string Time { get { return _time; } set { this._time = value; } }
        string _isRadar;
        /// <summary>
        /// 当前警报
        /// </summary>
        public string IsRadar { get { return _isRadar; } set { this._isRadar = value; } }
        string _radar;
        /// <summary>
        /// 实况雷达图地址
        /// </summary>
        public string Radar { get { return _radar; } set { this._radar = value; } }
        /// <summary>
        /// Set by WeatherF from c5, or to an empty string when c5 is null.
        /// </summary>
        string _city;
        /// <summary>
        /// 城市中文名
        /// </summary>
        public string City { get { return _city; } set { this._city = value; } }
        string _cityEn;
        /// <summary>
        /// 城市英文名
        /// </summary>
        public string CityEn { get { return _cityEn; } set { this._cityEn = value; } }
        string _dateY;
        /// <summary>
        /// 日期 2012年01月11日
        /// </summary>
        public string DateY { get { return _dateY; } set { this._dateY = value; } }
        string _dateShort;
        /// <summary>
        /// 短日期10月5号
        /// </summary>
        public string DateShort { get { return _dateShort; } set { this._dateShort = value; } }
        string _date;
        /// <summary>
        /// 日期 2012-01-11
        /// </summary>
        public string Date { get { return _date; } set { this._date = value; } }
        string _week;
        /// <summary>
        /// 星期
        /// </summary>
        public string Week { get { return _week; } set { this._week = value; } }
        string _fchh;
        /// <summary>
        /// 天气实况更新发布时间
        /// </summary>
        public string Fchh { get { return _fchh; } set { this._fchh = value; } }
        string _cityid;
        /// <summary>
        /// 城市代号，自己定义的一个字段
        /// </summary>
        public string Cityid { get { return _cityid; } set { this._cityid = value; } }
        /// <summary>
        /// WeatherF sets Temp1 to Temp3 from the first three forecast entries, formatted as in the
        /// temp1 step there, for example "8℃ ~ 15℃".
        /// </summary>
        string _temp1;
        /// <summary>
        /// 最低温度 ~ 最高温度
        /// </summary>
        public string Temp1 { get { return _temp1; } set { this._temp1 = value; } }
        string _temp2;

        public string Temp2 { get { return _temp2; } set { this._temp2 = value; } }
        string _temp3;

        public string Temp3 { get { return _temp3; } set { this._temp3 = value; } }
        string _temp4;

        public string Temp4 { get { return _temp4; } set { this._temp4 = value; } }
        string _temp5;

        public string Temp5 { get { return _temp5; } set { this._temp5 = value; } }
        string _temp6;

        public string Temp6 { get { return _temp6; } set { this._temp6 = value; } }
        string _tempF1;

        public string TempF1 { get { return _tempF1; } set { this._tempF1 = value; } }
        string _tempF2;

        public string TempF2 { get { return _tempF2; } set { this._tempF2 = value; } }
        string _tempF3;

        public string TempF3 { get { return _tempF3; } set { this._tempF3 = value; } }
        string _tempF4;

        public string TempF4 { get { return _tempF4; } set { this._tempF4 = value; } }
        string _tempF5;

        public string TempF5 { get { return _tempF5; } set { this._tempF5 = value; } }
        string _tempF6;

        public string TempF6 { get { return _tempF6; } set { this._tempF6 = value; } }
        /// <summary>
        /// WeatherF sets Weather1 to Weather3 to the decoded day descriptions, for example "晴转多云"
        /// when the codes differ.
        /// </summary>
        string _weather1;

        public string Weather1 { get { return _weather1; } set { this._weather1 = value; } }
        string _weather2;

        public string Weather2 { get { return _weather2; } set { this._weather2 = value; } }
        string _weather3;

        public string Weather3 { get { return _weather3; } set { this._weather3 = value; } }
        string _weather4;

        public string Weather4 { get { return _weather4; } set { this._weather4 = value; } }
        string _weather5;

        public string Weather5 { get { return _weather5; } set { this._weather5 = value; } }
        string _weather6;

        public string Weather6 { get { return _weather6; } set { this._weather6 = value; } }
        string _imgSingle;
        /// <summary> data/?type=index|forecast3d 当前天气图片地址 99图标 </summary>
        public string ImgSingle { get { return _imgSingle; } set { this._imgSingle = value; } }
        string _imgTitleSingle;
        /// <summary> data/?type=index|forecast3d 当前天气图片地址 99是标题 对应天气为： </summary>
        public string ImgTitleSingle { get { return _imgTitleSingle; } set { this._imgTitleSingle = value; } }
        string _imgTitleD1;

        public string ImgTitleD1 { get { return _imgTitleD1; } set { this._imgTitleD1 = value; } }
        string _imgTitleN1;
        /// <summary>
        /// 00晴，01多云，02阴，03阵雨，04雷阵雨，05雷阵雨伴有冰雹，
        ///06雨夹雪，07小雨，08中雨，09大雨，10暴雨，11大暴雨，12特大暴雨，
        ///13阵雪，14小雪，15中雪，16大雪，17暴雪，18雾，19冻雨，20沙尘暴，
        ///21小到中雨，22中到大雨，23大到暴雨，24暴雨到大暴雨，25大暴雨到特大暴雨，
        ///26小到中雪，27中到大雪，28大到暴雪，29浮尘，30扬沙，31强沙尘暴，53霾，99无
        /// </summary>
        public string ImgTitleN1 { get { return _imgTitleN1; } set { this._imgTitleN1 = value; } }
        string _imgTitleD2;

        public string ImgTitleD2 { get { return _imgTitleD2; } set { this._imgTitleD2 = value; } }
        string _imgTitleN2;

        public string ImgTitleN2 { get { return _imgTitleN2; } set { this._imgTitleN2 = value; } }
        string _imgTitleD3;

        public string ImgTitleD3 { get { return _imgTitleD3; } set { this._imgTitleD3 = value; } }
        string _imgTitleN3;

        public string ImgTitleN3 { get { return _imgTitleN3; } set { this._imgTitleN3 = value; } }
        string _imgTitleD4;

        public string ImgTitleD4 { get { return _imgTitleD4; } set { this._imgTitleD4 = value; } }
        string _imgTitleN4;

        public string ImgTitleN4 { get { return _imgTitleN4; } set { this._imgTitleN4 = value; } }
        string _imgTitleD5;

        public string ImgTitleD5 { get { return _imgTitleD5; } set { this._imgTitleD5 = value; } }
        string _imgTitleN5;

        public string ImgTitleN5 { get { return _imgTitleN5; } set { this._imgTitleN5 = value; } }
        string _imgTitleD6;

        public string ImgTitleD6 { get { return _imgTitleD6; } set { this._imgTitleD6 = value; } }
        string _imgTitleN6;

        public string ImgTitleN6 { get { return _imgTitleN6; } set { this._imgTitleN6 = value; } }
        /// <summary>
        /// WeatherF sets Wind1 to Wind3 from each entry's fe code, decoded through WindInfoDir.
        /// </summary>
        string _wind1;
        /// <summary>
        /// 风向
        /// </summary>
        public string Wind1 { get { return _wind1; } set { this._wind1 = value; } }
        string _wind2;
        public string Wind2 { get { return _wind2; } set { this._wind2 = value; } }
        string _wind3;
        public string Wind3 { get { return _wind3; } set { this._wind3 = value; } }
        string _wind4;

        public string Wind4 { get { return _wind4; } set { this._wind4 = value; } }
        string _wind5;

        public string Wind5 { get { return _wind5; } set { this._wind5 = value; } }
        string _wind6;

        public string Wind6 { get { return _wind6; } set { this._wind6 = value; } }
        string _fx1;

        public string Fx1 { get { return _fx1; } set { this._fx1 = value; } }
        string _fx2;

        public string Fx2 { get { return _fx2; } set { this._fx2 = value; } }
        /// <summary>
        /// WeatherF sets Fl1 to Fl3 from each entry's fg code, decoded through WindInfo into labels
        /// such as "3-4级".
        /// </summary>
        string _fl1;
        /// <summary>
        /// 风力
        /// 微风
        ///3-4级风力
        ///4-5级风力
        ///5-6级风力
        ///6-7级风力
        ///7-8级风力
        ///8-9级风力
        ///9-10级风力
        ///10-11级风力
        ///11-12级风力
        /// </summary>
        public string Fl1 { get { return _fl1; } set { this._fl1 = value; } }
        string _fl2;

        public string Fl2 { get { return _fl2; } set { this._fl2 = value; } }
        string _fl3;

        public string Fl3 { get { return _fl3; } set { this._fl3 = value; } }
        string _fl4;

        public string Fl4 { get { return _fl4; } set { this._fl4 = value; } }
        string _fl5;

        public string Fl5 { get { return _fl5; } set { this._fl5 = value; } }
        string _fl6;

        public string Fl6 { get { return _fl6; } set { this._fl6 = value; } }

        /// <summary>
        /// Set by WeatherI to one "name:value" line per index entry.
        /// </summary>
        string _indexAll;
        /// <summary>
        /// 指数全部
        /// </summary>
        public string IndexAll { get { return _indexAll; } set { this._indexAll = value; } }
        string _index;

        public string Index { get { return _index; } set { this._index = value; } }
        string _indexD;
        /// <summary>
        /// 穿衣指数 ！
        /// 
        /// </summary>
        public string IndexD { get { return _indexD; } set { this._indexD = value; } }
        string _index48;

        public string Index48 { get { return _index48; } set { this._index48 = value; } }
        string _index48D;

        public string Index48D { get { return _index48D; } set { this._index48D = value; } }
        string _indexUv;

        public string IndexUv { get { return _indexUv; } set { this._indexUv = value; } }
        string _index48Uv;

        public string Index48Uv { get { return _index48Uv; } set { this._index48Uv = value; } }
        string _indexXc;

        public string IndexXc { get { return _indexXc; } set { this._indexXc = value; } }
        string _indexTr;

        public string IndexTr { get { return _indexTr; } set { this._indexTr = value; } }
        string _indexCo;

        public string IndexCo { get { return _indexCo; } set { this._indexCo = value; } }

        string _st1;

        public string St1 { get { return _st1; } set { this._st1 = value; } }
        string _st2;

        public string St2 { get { return _st2; } set { this._st2 = value; } }
        string _st3;

        public string St3 { get { return _st3; } set { this._st3 = value; } }
        string _st4;

        public string St4 { get { return _st4; } set { this._st4 = value; } }
        string _st5;

        public string St5 { get { return _st5; } set { this._st5 = value; } }
        string _st6;

        public string St6 { get { return _st6; } set { this._st6 = value; } }
        string _indexCl;
        /// <summary>
        /// 晨练指数
        /// </summary>
        public string IndexCl { get { return _indexCl; } set { this._indexCl = value; } }
        string _indexLs;
        /// <summary>
        /// 露天
        /// </summary>
        public string IndexLs { get { return _indexLs; } set { this._indexLs = value; } }
        string _indexAg;

        public string IndexAg { get { return _indexAg; } set { this._indexAg = value; } }
        #endregion

        #region    private byte[] buff = new byte[5120];
        /// <summary>
        /// One buffer serves every refresh on this instance. Each call overwrites it from the
        /// start, growing it when a response is longer, and only the first realLen bytes count
        /// as the current response.
        /// </summary>
        private byte[] buff = new byte[5120];
        #endregion

        #region public Dictionary<string, string> weatherInfo = new Dictionary<string, string>();
        /// <summary>
        /// Maps two-character weather codes to text. Lookups are exact string matches, so a code
        /// sent as "1" finds nothing while "01" finds 多云. WeatherF uses this table for fa and fb.
        /// </summary>
        public Dictionary<string, string> weatherInfo = new Dictionary<string, string>();
        #endregion

        #region private Dictionary<string, string> WindInfo = new Dictionary<string, string>();
        /// <summary>
        /// Wind force codes "0" to "9" mapped to labels; WeatherF uses it for fg and fh.
        /// </summary>
        private Dictionary<string, string> WindInfo = new Dictionary<string, string>();
        #endregion

        #region private Dictionary<string, string> WindInfoDir = new Dictionary<string, string>();
        /// <summary>
        /// Wind direction codes "0" to "9" mapped to labels; WeatherF uses it for fe and ff, and
        /// WeatherL uses it for l4.
        /// </summary>
        private Dictionary<string, string> WindInfoDir = new Dictionary<string, string>();
        #endregion

        #region public Weather()
        /// <summary>
        /// Fills the three lookup tables. Dictionary.Add throws ArgumentException on a repeated
        /// key, so any added code must not duplicate an existing one.
        /// </summary>
        public Weather()
        {
            weatherInfo.Add("00", "晴");
            weatherInfo.Add("01", "多云");
            weatherInfo.Add("02", "阴");
            weatherInfo.Add("03", "阵雨");
            weatherInfo.Add("04", "雷阵雨");
            weatherInfo.Add("05", "雷阵雨伴有冰雹");
            weatherInfo.Add("06", "雨夹雪");
            weatherInfo.Add("07", "小雨");
            weatherInfo.Add("08", "中雨");
            weatherInfo.Add("09", "大雨");
            weatherInfo.Add("10", "暴雨");
            weatherInfo.Add("11", "大暴雨");
            weatherInfo.Add("12", "特大暴雨");
            weatherInfo.Add("13", "阵雪");
            weatherInfo.Add("14", "小雪");
            weatherInfo.Add("15", "中雪");
            weatherInfo.Add("16", "大雪");
            weatherInfo.Add("17", "暴雪");
            weatherInfo.Add("18", "雾");
            weatherInfo.Add("19", "冻雨");
            weatherInfo.Add("20", "沙尘暴");
            weatherInfo.Add("21", "小到中雨");
            weatherInfo.Add("22", "中到大雨");
            weatherInfo.Add("23", "大到暴雨");
            weatherInfo.Add("24", "暴雨到大暴雨");
            weatherInfo.Add("25", "大暴雨到特大暴雨");
            weatherInfo.Add("26", "小到中雪");
            weatherInfo.Add("27", "中到大雪");
            weatherInfo.Add("28", "大到暴雪");
            weatherInfo.Add("29", "浮尘");
            weatherInfo.Add("30", "扬沙");
            weatherInfo.Add("31", "强沙尘暴");
            weatherInfo.Add("53", "雾霾");
            weatherInfo.Add("99", "无");

            WindInfoDir.Add("0", "无持续风向");
            WindInfoDir.Add("1", "东北风");
            WindInfoDir.Add("2", "东风");
            WindInfoDir.Add("3", "东南风");
            WindInfoDir.Add("4", "南风");
            WindInfoDir.Add("5", "西南风");
            WindInfoDir.Add("6", "西风");
            WindInfoDir.Add("7", "西北风");
            WindInfoDir.Add("8", "北风");
            WindInfoDir.Add("9", "旋转风");

            WindInfo.Add("0", "微风");
            WindInfo.Add("1", "3-4级");
            WindInfo.Add("2", "4-5级");
            WindInfo.Add("3", "5-6级");
            WindInfo.Add("4", "6-7级");
            WindInfo.Add("5", "7-8级");
            WindInfo.Add("6", "8-9级");
            WindInfo.Add("7", "9-10级");
            WindInfo.Add("8", "10-11级");
            WindInfo.Add("9", "11-12级");

            // Built after the tables, once per instance; DataContractJsonSerializer can be reused
            // for any number of ReadObject calls.
            ser = new DataContractJsonSerializer(typeof(WeatherJson));
        }
        #endregion

        #region WeatherApi
        /// <summary>
        /// 刷新天气
        /// </summary>
        /// <param name="code"></param>
        /// <param name="type"></param>
        public void RefreshWeather(string code, WeatherType type)
        {
            // Local time truncated to the minute. The same string goes into both the signed text
            // and the sent URL, so the two agree.
            string url = GetSmartWeatherApi(baseurl, code, type, DateTime.Now.ToString("yyyyMMddHHmm"),
                            Appid, Key);
            // Byte count of the current response. It stays 0 when the request fails before any
            // read, which hands an empty stream to the parser.
            int realLen = 0;
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                // Ten seconds, expressed in milliseconds.
                req.Timeout = 10000;
                req.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 6.0; zh-CN; rv:1.8.1.4) Gecko/20070515 Firefox/2.0.0.4";
                // The using blocks close the response even when Read throws, and the catch then
                // keeps whatever realLen had already counted.
                using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
                using (Stream stream = resp.GetResponseStream())
                {
                    // The body may come in several chunks, so Read is called until the stream
                    // ends; a full buffer is doubled first.
                    int n;
                    // Example: with the 5120-byte buffer and a 7000-byte body, reads fill it to
                    // 5120, it grows to 10240, and reading stops with realLen at 7000. Resizing
                    // before the next Read keeps the count argument above zero; a zero count would
                    // also return 0 and end the loop early.
                    while ((n = stream.Read(buff, realLen, buff.Length - realLen)) > 0)
                        if ((realLen += n) == buff.Length)
                            Array.Resize(ref buff, buff.Length * 2);
                }
            }
            catch (System.Exception)
            {

            }
            // When the request throws, the stream holds no JSON or only the part read before. The
            // parser's exception is swallowed, so the properties keep their previous values.
            var mStream = new MemoryStream(buff, 0, realLen);
            // Each parser reads the stream once from position 0. A WeatherType value outside the
            // three members parses nothing.
            switch (type)
            {
                case WeatherType.forecast3d:
                    WeatherF(mStream);
                    break;
                case WeatherType.index:
                    WeatherI(mStream);
                    break;
                case WeatherType.observe:
                    WeatherL(mStream);
                    break;
            }
        }
        /// <summary>
        /// 生活指数
        /// </summary>
        /// <param name="mStream"></param>
        private void WeatherI(MemoryStream mStream)
        {
            WeatherJson weatherJson = null;
            // Only SerializationException is swallowed here; any other exception from this body
            // reaches the caller of RefreshWeather.
            try
            {
            
                // `as` yields null for a result of another type, and the method then returns
                // without touching IndexAll.
                weatherJson = ser.ReadObject(mStream) as WeatherJson;
                if (weatherJson == null)
                    return;
                var sb=new StringBuilder();
                foreach (var w in weatherJson.i)
                {
                    // Each entry becomes i2, a colon, then i5 followed by a newline. For example,
                    // entries (a,b) and (c,d) give "a:b\nc:d\n", and the TrimEnd below drops the
                    // final newline along with any trailing whitespace in the last i5.
                    sb.Append(string.Format("{0}:{1}", w.i2, w.i5 + Environment.NewLine)); 
                }
                IndexAll = sb.ToString().TrimEnd();
                // Also writes the same text to standard output.
                Console.WriteLine(IndexAll);
            }
            catch (SerializationException)
            {
            }

        }
 
        /// <summary>
        /// 实况天气
        /// </summary>
        /// <param name="mStream"></param>
        private void WeatherL(MemoryStream mStream)
        {
            WeatherJson weatherJson = null;
            try
            {
                weatherJson = ser.ReadObject(mStream) as WeatherJson;
                if (weatherJson == null)
                    return;
                Temp = weatherJson.l.l1;
                // The ?? guard avoids ContainsKey(null), which throws ArgumentNullException; a
                // null or unknown code becomes an empty string.
                WD = WindInfoDir.ContainsKey(weatherJson.l.l4 ?? string.Empty) ? WindInfoDir[weatherJson.l.l4] : string.Empty;
                WS = weatherJson.l.l3;
                SD = weatherJson.l.l2;
                Time = weatherJson.l.l7;
            }
            catch (SerializationException)
            {
            }
        }
        /// <summary>
        /// 3天天气预报
        /// </summary>
        /// <param name="mStream"></param>
        public void WeatherF(MemoryStream mStream)
        {
            WeatherJson weatherJson = null;
            try
            {
                // WeatherF is public, so a caller may pass any stream here, not only one built by
                // RefreshWeather.
                weatherJson = ser.ReadObject(mStream) as WeatherJson;
                if (weatherJson == null)
                    return;
                City = weatherJson.c.c5 ?? string.Empty;
                // Fills each entry's _des fields in place: weather codes through weatherInfo,
                // direction through WindInfoDir and force through WindInfo. Each null or unknown
                // code gives an empty string.
                foreach (WeatherF1 w in weatherJson.f.f1)
                {
                    w.fa_des = this.weatherInfo.ContainsKey(w.fa ?? string.Empty) ? this.weatherInfo[w.fa] : string.Empty;
                    w.fb_des = this.weatherInfo.ContainsKey(w.fb ?? string.Empty) ? this.weatherInfo[w.fb] : string.Empty;
                    w.fe_des = WindInfoDir .ContainsKey(w.fe ?? string.Empty)? WindInfoDir[w.fe] :string.Empty;
                    w.ff_des = WindInfoDir.ContainsKey(w.ff ?? string.Empty) ? WindInfoDir[w.ff] : string.Empty;
                    w.fg_des = WindInfo.ContainsKey(w.fg ?? string.Empty) ? WindInfo[w.fg] : string.Empty;
                    w.fh_des = WindInfo.ContainsKey(w.fh ?? string.Empty) ? WindInfo[w.fh] : string.Empty;
                }
            }
            catch (SerializationException)
            {
            }
            // This local hides the field of the same name; from here to the end, weatherInfo means
            // a map from day index to description text.
            var weatherInfo = new Dictionary<int, string>();
            var weatherInfo1 = new Dictionary<int, string>();
            var weatherInfo2 = new Dictionary<int, string>();
            var weatherInfo3 = new Dictionary<int, string>();
            try
            {
                // When deserialization failed, weatherJson is null here. The resulting exception is
                // caught below, and every forecast property keeps its old value.
                if (weatherJson.f.f1 == null)
                    return;
                // Builds one description, temperature, wind and force string per forecast entry,
                // keyed by the entry's position.
                for (int i = 0; i < weatherJson.f.f1.Count(); i++)
                {

                    // Same codes give a single description. Otherwise an empty first description
                    // falls back to the second; else both are joined with 转. For example, fa "00"
                    // and fb "01" give "晴转多云", while an unknown fa with fb "07" gives "小雨".
                    var weather1 = weatherJson.f.f1[i].fa == weatherJson.f.f1[i].fb ?
                        weatherJson.f.f1[i].fa_des : (weatherJson.f.f1[i].fa_des == "" ? weatherJson.f.f1[i].fb_des : weatherJson.f.f1[i].fa_des + "转" + weatherJson.f.f1[i].fb_des);
                    // An empty fc gives only fd, for example "8℃"; otherwise both are shown, for
                    // example fd "8" and fc "15" give "8℃ ~ 15℃". A null fc is not equal to "", so
                    // it takes the second form.
                    var temp1 = weatherJson.f.f1[i].fc == "" ? weatherJson.f.f1[i].fd + "℃" : weatherJson.f.f1[i].fd + "℃ ~ " + weatherJson.f.f1[i].fc + "℃";
                    // Only the fe and fg descriptions feed the per-day wind and force strings.
                    string wind1 = weatherJson.f.f1[i].fe_des;
                    string fl1 = weatherJson.f.f1[i].fg_des;

                    weatherInfo[i] = weather1;
                    weatherInfo1[i] = temp1;
                    weatherInfo2[i] = wind1;
                    weatherInfo3[i] = fl1;
                }
                // Only the first three entries reach the properties. Extra entries are dropped,
                // and a shorter list leaves later slots empty: two entries set Weather3, Temp3,
                // Wind3 and Fl3 to empty strings.
                Weather1 = weatherInfo.ContainsKey(0) ? weatherInfo[0] : string.Empty;
                Weather2 = weatherInfo.ContainsKey(1) ? weatherInfo[1] : string.Empty;
                Weather3 = weatherInfo.ContainsKey(2) ? weatherInfo[2] : string.Empty;

                Temp1 = weatherInfo1.ContainsKey(0) ? weatherInfo1[0] : string.Empty;
                Temp2 = weatherInfo1.ContainsKey(1) ? weatherInfo1[1] : string.Empty;
                Temp3 = weatherInfo1.ContainsKey(2) ? weatherInfo1[2] : string.Empty;
                Wind1 = weatherInfo2.ContainsKey(0) ? weatherInfo2[0] : string.Empty;
                Wind2 = weatherInfo2.ContainsKey(1) ? weatherInfo2[1] : string.Empty;
                Wind3 = weatherInfo2.ContainsKey(2) ? weatherInfo2[2] : string.Empty;
                Fl1 = weatherInfo3.ContainsKey(0) ? weatherInfo3[0] : string.Empty;
                Fl2 = weatherInfo3.ContainsKey(1) ? weatherInfo3[1] : string.Empty;
                Fl3 = weatherInfo3.ContainsKey(2) ? weatherInfo3[2] : string.Empty;
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// 获得URL
        /// </summary>
        /// <param name="_baseUrl"></param>
        /// <param name="_areaId"></param>
        /// <param name="_type"></param>
        /// <param name="_date"></param>
        /// <param name="_appID"></param>
        /// <param name="_privateKey"></param>
        /// <returns></returns>
        private string GetSmartWeatherApi(string _baseUrl, string _areaId, WeatherType _type, string _date, string _appID, string _privateKey)
        {
            // Text that gets signed: the base URL filled in with the full app id.
            var publickey = string.Format(_baseUrl, _areaId, _type, _date, _appID);
            // The sent URL carries only the first six characters of the app id. For example, app
            // id "ABCDEFGH" puts appid=ABCDEF in the query, while the signature covers
            // appid=ABCDEFGH.
            var url = string.Format(_baseUrl, _areaId, _type, _date, _appID.Substring(0, 6));
            // The signature is appended last as the key parameter.
            url = string.Format("{0}&key={1}", url, GetSmartWeatherKeyCode(publickey, _privateKey));
            return url;
        }
        /// <summary>
        /// 生成keycode
        /// </summary>
        /// <param name="_publicKey"></param>
        /// <param name="_privateKey"></param>
        /// <returns></returns>
        private string GetSmartWeatherKeyCode(string _publicKey, string _privateKey)
        {
            // HMAC.Create() returns the platform's default HMAC implementation. The key is the
            // UTF-8 private key, and the message is the UTF-8 signed URL.
            var mac = HMAC.Create();
            byte[] textBytes = Encoding.UTF8.GetBytes(_publicKey);
            byte[] keyBytes = Encoding.UTF8.GetBytes(_privateKey);
            mac.Key = keyBytes;
            byte[] hash = mac.ComputeHash(textBytes);
            // Base64 output can contain '+', '/' and '=', which UrlEncode escapes so the value
            // survives intact as a query parameter.
            string result = Convert.ToBase64String(hash);
            result = System.Web.HttpUtility.UrlEncode(result);
            return result;
        }
        #endregion
    }
}
