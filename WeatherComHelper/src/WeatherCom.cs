/*
 * Holds one city's weather snapshot as plain settable properties: current readings, six forecast
 * days of temperatures, weather text and wind, six pairs of day and night image slots, and a set
 * of index texts. The constructor fills every image slot with the embedded placeholder and points
 * the image folder at a WeatherImag directory under the application base directory.
 * GetWeatherImagDay and GetWeatherImagNight turn numeric weather codes into PNG file paths inside
 * that folder and load them as new Bitmaps. If no matching file exists, they return the
 * placeholder. Callers fill the text properties and may store the returned images in the ImgD/ImgN
 * slots.
 */
using System;

using System.Drawing;


namespace WeatherComHelper
{
    /// <summary>
    /// 天气信息类
    /// </summary>
    public class WeatherCom : IDisposable
    {
        /// <summary>
        /// All twelve image slots start as the placeholder resource, so reading any of them before
        /// a caller assigns a real image never yields null.
        /// </summary>
        public WeatherCom()
        {
            ImgD1 = Properties.Resources.nothing;
            ImgD2 = Properties.Resources.nothing;
            ImgD3 = Properties.Resources.nothing;
            ImgD4 = Properties.Resources.nothing;
            ImgD5 = Properties.Resources.nothing;
            ImgD6 = Properties.Resources.nothing;
            ImgN1 = Properties.Resources.nothing;
            ImgN2 = Properties.Resources.nothing;
            ImgN3 = Properties.Resources.nothing;
            ImgN4 = Properties.Resources.nothing;
            ImgN5 = Properties.Resources.nothing;
            ImgN6 = Properties.Resources.nothing;
            // BaseDirectory normally ends with a separator, so the result holds a doubled
            // backslash, e.g. "C:\app\\WeatherImag". Windows path handling used by File.Exists and
            // Bitmap accepts this. The folder is not checked here; a missing folder only makes
            // every lookup fall back to the placeholder.
            WeatherImagPath = AppDomain.CurrentDomain.BaseDirectory + "\\WeatherImag";
        }


        #region 自定义属性

        //WeatherImagPath
        string xWeatherImagPath;
        /// <summary>
        /// Both image methods build paths as WeatherImagPath + "\\" + file name. A value set here
        /// should therefore have no trailing separator. Changing it redirects every later lookup
        /// but does not reload images already stored in the slots.
        /// </summary>
        public string WeatherImagPath
        {
            get { return xWeatherImagPath; }
            set { xWeatherImagPath = value; }
        }

        /// <summary>
        /// 白天天气图片
        /// </summary>
        /// <param name="number">天气类型编号</param>
        /// <returns></returns>
        public System.Drawing.Image GetWeatherImagDay(string number)
        {
            // A null code skips parsing and file access entirely and yields the placeholder, not
            // an exception.
            if (number==null)
            {
                return Properties.Resources.nothing;
            }

            // Parsing normalizes the code so padded or signed forms map to one file name: "01",
            // "+1" and "1" all become "1". Empty or non-numeric text throws FormatException. A
            // value beyond the int range throws OverflowException. The placeholder is returned
            // only for null.
            int n=int.Parse(number);
            // Example: with the default folder and code "07", the path ends in
            // "WeatherImag\7.png".
            string imgPath=WeatherImagPath+"\\"+ n.ToString()+".png";
            // The existence check keeps a missing file from reaching the Bitmap constructor, which
            // would throw. A file that exists but is not a valid image still throws there.
            if (System.IO.File.Exists(imgPath))
            {
                // Each call creates a new Bitmap that the caller owns and should dispose. GDI+
                // keeps the source file open while the Bitmap is alive, so the PNG cannot be
                // replaced or deleted until then.
                System.Drawing.Bitmap b = new System.Drawing.Bitmap(imgPath);
                return b;
            }

            return Properties.Resources.nothing;
        }

        /// <summary>
        /// 晚上天气图片
        /// </summary>
        /// <param name="nnumber">晚上天气类型编号</param>
        /// <param name="dNnumber">白天天气类型编号</param>
        /// <returns></returns>
        public System.Drawing.Image GetWeatherImagNight(string nnumber, string dNnumber)
        {
            // Empty defaults stand in for null codes, so the lookups below still run. With a null
            // night code the first candidate becomes "n.png"; with a null day code the fallback
            // becomes ".png". Either candidate is used only if such a file actually exists.
            string n = "";
            string dn = "";

            if (nnumber!=null)
            {
                // The same int.Parse normalization as the day method applies, so "099" becomes
                // "99" and takes the branch below. Non-numeric text throws before any file is
                // checked.
                n = int.Parse(nnumber).ToString();
            }
            if (dNnumber!=null)
            {
                dn = int.Parse(dNnumber).ToString();
            }

            string imgPath;
            // Night code 99 bypasses the night file set completely: the path is built straight
            // from the day code. Example: night "99", day "3" gives "3.png" and never looks for
            // "n99.png". The case-insensitive comparison has no effect on digit strings.
            if (n.Equals("99", StringComparison.OrdinalIgnoreCase))
            {
                imgPath = WeatherImagPath + "\\" + dn + ".png";
            }
            else
            {
                // Night images carry an "n" prefix: night "1" looks for "n1.png". If that file is
                // absent, the day code's plain file is tried instead. Example: night "1", day "2"
                // with no n1.png present ends at "2.png".
                imgPath = WeatherImagPath + "\\n" + n + ".png";
                if (!System.IO.File.Exists(imgPath))
                    imgPath = WeatherImagPath + "\\" + dn + ".png";
                
            }

            // This second check covers both branches. The final candidate, whether night file, day
            // fallback or the 99 shortcut, may still be missing.
            if (System.IO.File.Exists(imgPath))
            {
                System.Drawing.Bitmap b = new System.Drawing.Bitmap(imgPath);
                return b;
            }

            // Reached when no candidate file exists, so a night lookup never fails merely because
            // image files are missing.
            return Properties.Resources.nothing;
        }

        /// <summary>
        /// 气温
        /// </summary>
        string xTemp;
        /// <summary>
        /// Temp, and every other string property in this class, only stores whatever the caller
        /// assigns. Nothing here parses, trims, validates or derives these values, and each stays
        /// null until set.
        /// </summary>
        public string Temp
        {
            get { return xTemp; }
            set { xTemp = value; }
        }

        /// <summary>
        /// 风向
        /// </summary>
        string xWD;
        public string WD
        {
            get { return xWD; }
            set { xWD = value; }
        }

        /// <summary>
        /// 风力
        /// </summary>
        string xWS;
        public string WS
        {
            get { return xWS; }
            set { xWS = value; }
        }

        /// <summary>
        /// 湿度
        /// </summary>
        string xSD;
        public string SD
        {
            get { return xSD; }
            set { xSD = value; }
        }

        /// <summary>
        /// 级数
        /// </summary>
        string xWSE;
        public string WSE
        {
            get { return xWSE; }
            set { xWSE = value; }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        string xTime;
        public string Time
        {
            get { return xTime; }
            set { xTime = value; }
        }

        /// <summary>
        /// 有无雷达图
        /// </summary>
        string xIsRadar;
        public string IsRadar
        {
            get { return xIsRadar; }
            set { xIsRadar = value; }
        }

        /// <summary>
        /// 雷达图地址（base64字符串格式）
        /// </summary>
        string xRadar;
        /// <summary>
        /// The value is kept exactly as assigned; nothing in this class decodes it or turns it into
        /// an image.
        /// </summary>
        public string Radar
        {
            get { return xRadar; }
            set { xRadar = value; }
        }

        /// <summary>
        /// 城市
        /// </summary>
        string xCity;
        public string City
        {
            get { return xCity; }
            set { xCity = value; }
        }
        /// <summary>
        /// 城市，英文，用于当做天气数据编码数据
        /// </summary>
        string xCityEn;
        /// <summary>
        /// This is a separate field from City; setting one never updates the other.
        /// </summary>
        public string CityEn
        {
            get { return xCityEn; }
            set { xCityEn = value; }
        }

        /// <summary>
        /// 日期，年份
        /// </summary>
        string xDateY;
        public string DateY
        {
            get { return xDateY; }
            set { xDateY = value; }
        }

        /// <summary>
        /// 日期，天气
        /// </summary>
        string xDateShort;
        public string DateShort
        {
            get { return xDateShort; }
            set { xDateShort = value; }
        }

        /// <summary>
        /// 日期
        /// </summary>
        string xDate;
        /// <summary>
        /// Date, DateY and DateShort are independent strings. Nothing keeps them consistent with
        /// each other or with Week.
        /// </summary>
        public string Date
        {
            get { return xDate; }
            set { xDate = value; }
        }

        /// <summary>
        /// 星期
        /// </summary>
        string xWeek;
        public string Week
        {
            get { return xWeek; }
            set { xWeek = value; }
        }

        /// <summary>
        /// 发布时间
        /// </summary>
        string xFchh;
        public string Fchh
        {
            get { return xFchh; }
            set { xFchh = value; }
        }

        /// <summary>
        /// 城市编号
        /// </summary>
        string xCityid;
        public string Cityid
        {
            get { return xCityid; }
            set { xCityid = value; }
        }


        /// <summary>
        /// 第1天 气温区间
        /// </summary>
        string xTemp1;
        /// <summary>
        /// The forecast data uses fixed numbered slots, day 1 to day 6, rather than an array.
        /// Supporting another day means adding a field and property in each group. For images it
        /// also means another constructor line.
        /// </summary>
        public string Temp1
        {
            get { return xTemp1; }
            set { xTemp1 = value; }
        }

        /// <summary>
        /// 第2天 气温区间
        /// </summary>
        string xTemp2;
        public string Temp2
        {
            get { return xTemp2; }
            set { xTemp2 = value; }
        }

        /// <summary>
        /// 第3天 气温区间
        /// </summary>
        string xTemp3;
        public string Temp3
        {
            get { return xTemp3; }
            set { xTemp3 = value; }
        }

        /// <summary>
        /// 第4天 气温区间
        /// </summary>
        string xTemp4;
        public string Temp4
        {
            get { return xTemp4; }
            set { xTemp4 = value; }
        }

        /// <summary>
        /// 第5天 气温区间
        /// </summary>
        string xTemp5;
        public string Temp5
        {
            get { return xTemp5; }
            set { xTemp5 = value; }
        }

        /// <summary>
        /// 第6天 气温区间
        /// </summary>
        string xTemp6;
        public string Temp6
        {
            get { return xTemp6; }
            set { xTemp6 = value; }
        }


        /// <summary>
        /// 第1天
        /// </summary>
        string xTempF1;
        /// <summary>
        /// TempF1 to TempF6 are a second six-slot set alongside Temp1 to Temp6. Assigning one set
        /// does not affect the other.
        /// </summary>
        public string TempF1
        {
            get { return xTempF1; }
            set { xTempF1 = value; }
        }

        /// <summary>
        /// 第2天
        /// </summary>
        string xTempF2;
        public string TempF2
        {
            get { return xTempF2; }
            set { xTempF2 = value; }
        }

        /// <summary>
        /// 第3天
        /// </summary>
        string xTempF3;
        public string TempF3
        {
            get { return xTempF3; }
            set { xTempF3 = value; }
        }

        /// <summary>
        /// 第4天
        /// </summary>
        string xTempF4;
        public string TempF4
        {
            get { return xTempF4; }
            set { xTempF4 = value; }
        }

        /// <summary>
        ///  第5天
        /// </summary>
        string xTempF5;
        public string TempF5
        {
            get { return xTempF5; }
            set { xTempF5 = value; }
        }

        /// <summary>
        /// 第6天
        /// </summary>
        string xTempF6;
        public string TempF6
        {
            get { return xTempF6; }
            set { xTempF6 = value; }
        }


        /// <summary>
        /// 第1天
        /// </summary>
        string xWeather1;
        /// <summary>
        /// The weather texts are unrelated to the image slots: setting Weather1 neither loads nor
        /// changes ImgD1 or ImgN1.
        /// </summary>
        public string Weather1
        {
            get { return xWeather1; }
            set { xWeather1 = value; }
        }

        /// <summary>
        /// 第2天
        /// </summary>
        string xWeather2;
        public string Weather2
        {
            get { return xWeather2; }
            set { xWeather2 = value; }
        }

        /// <summary>
        /// 第3天
        /// </summary>
        string xWeather3;
        public string Weather3
        {
            get { return xWeather3; }
            set { xWeather3 = value; }
        }

        /// <summary>
        /// 第4天
        /// </summary>
        string xWeather4;
        public string Weather4
        {
            get { return xWeather4; }
            set { xWeather4 = value; }
        }

        /// <summary>
        /// 第5天
        /// </summary>
        string xWeather5;
        public string Weather5
        {
            get { return xWeather5; }
            set { xWeather5 = value; }
        }

        /// <summary>
        /// 第6天
        /// </summary>
        string xWeather6;
        public string Weather6
        {
            get { return xWeather6; }
            set { xWeather6 = value; }
        }


        #region 图片类型
        /// <summary>
        /// 白天图片类型1
        /// </summary>
        System.Drawing.Image xImgD1;
        /// <summary>
        /// The image setters only swap the reference; the previous image is not disposed here.
        /// Ownership of a Bitmap returned by the lookup methods stays with whoever called them,
        /// even after it is stored in a slot.
        /// </summary>
        public System.Drawing.Image ImgD1
        {
            get { return xImgD1; }
            set { xImgD1 = value; }
        }

        /// <summary>
        /// 晚上图片类型1
        /// </summary>
        System.Drawing.Image xImgN1;
        /// <summary>
        /// Day and night slots are interleaved by index (D1, N1, D2, N2 …) but are otherwise
        /// independent. Assigning null here replaces the placeholder set by the constructor.
        /// </summary>
        public System.Drawing.Image ImgN1
        {
            get { return xImgN1; }
            set { xImgN1 = value; }
        }

        /// <summary>
        /// 白天图片类型2
        /// </summary>
        System.Drawing.Image xImgD2;
        public System.Drawing.Image  ImgD2
        {
            get { return xImgD2; }
            set { xImgD2 = value; }
        }

        /// <summary>
        /// 晚上图片类型2
        /// </summary>
        System.Drawing.Image xImgN2;
        public System.Drawing.Image ImgN2
        {
            get { return xImgN2; }
            set { xImgN2 = value; }
        }

        /// <summary>
        /// 白天图片类型3
        /// </summary>
        System.Drawing.Image xImgD3;
        public System.Drawing.Image  ImgD3
        {
            get { return xImgD3; }
            set { xImgD3 = value; }
        }

        /// <summary>
        /// 晚上图片类型3
        /// </summary>
        System.Drawing.Image xImgN3;
        public System.Drawing.Image  ImgN3
        {
            get { return xImgN3; }
            set { xImgN3 = value; }
        }

        /// <summary>
        /// 白天图片类型4
        /// </summary>
        System.Drawing.Image xImgD4;
        public System.Drawing.Image  ImgD4
        {
            get { return xImgD4; }
            set { xImgD4 = value; }
        }

        /// <summary>
        /// 晚上图片类型4
        /// </summary>
        System.Drawing.Image xImgN4;
        public System.Drawing.Image  ImgN4
        {
            get { return xImgN4; }
            set { xImgN4 = value; }
        }

        /// <summary>
        /// 白天图片类型5
        /// </summary>
        System.Drawing.Image xImgD5;
        public System.Drawing.Image  ImgD5
        {
            get { return xImgD5; }
            set { xImgD5 = value; }
        }

        /// <summary>
        /// 晚上图片类型5
        /// </summary>
        System.Drawing.Image xImgN5;
        public System.Drawing.Image  ImgN5
        {
            get { return xImgN5; }
            set { xImgN5 = value; }
        }

        /// <summary>
        /// 白天图片类型6
        /// </summary>
        System.Drawing.Image xImgD6;
        public System.Drawing.Image  ImgD6
        {
            get { return xImgD6; }
            set { xImgD6 = value; }
        }

        /// <summary>
        /// 晚上图片类型6
        /// </summary>
        System.Drawing.Image xImgN6;
        /// <summary>
        /// This is the last of the twelve image slots. Together with the five pairs above, it gets
        /// a placeholder in the constructor.
        /// </summary>
        public System.Drawing.Image  ImgN6
        {
            get { return xImgN6; }
            set { xImgN6 = value; }
        }
        #endregion

        //单图
        string xImgSingle;
        /// <summary>
        /// Unlike the ImgD/ImgN slots, the single image is held as a string rather than an Image,
        /// so it gets no placeholder and starts as null.
        /// </summary>
        public string ImgSingle
        {
            get { return xImgSingle; }
            set { xImgSingle = value; }
        }

        string xImgTitleSingle;
        public string ImgTitleSingle
        {
            get { return xImgTitleSingle; }
            set { xImgTitleSingle = value; }
        }


        #region 图片文字
        /// <summary>
        /// The image captions are plain strings, independent of the Image slots with the same
        /// index; changing a caption never alters the matching image.
        /// </summary>
        string xImgTitleD1;
        public string ImgTitleD1
        {
            get { return xImgTitleD1; }
            set { xImgTitleD1 = value; }
        }

        string xImgTitleN1;
        public string ImgTitleN1
        {
            get { return xImgTitleN1; }
            set { xImgTitleN1 = value; }
        }

        string xImgTitleD2;
        public string ImgTitleD2
        {
            get { return xImgTitleD2; }
            set { xImgTitleD2 = value; }
        }

        string xImgTitleN2;
        public string ImgTitleN2
        {
            get { return xImgTitleN2; }
            set { xImgTitleN2 = value; }
        }

        string xImgTitleD3;
        public string ImgTitleD3
        {
            get { return xImgTitleD3; }
            set { xImgTitleD3 = value; }
        }

        string xImgTitleN3;
        public string ImgTitleN3
        {
            get { return xImgTitleN3; }
            set { xImgTitleN3 = value; }
        }

        string xImgTitleD4;
        public string ImgTitleD4
        {
            get { return xImgTitleD4; }
            set { xImgTitleD4 = value; }
        }

        string xImgTitleN4;
        public string ImgTitleN4
        {
            get { return xImgTitleN4; }
            set { xImgTitleN4 = value; }
        }

        string xImgTitleD5;
        public string ImgTitleD5
        {
            get { return xImgTitleD5; }
            set { xImgTitleD5 = value; }
        }

        string xImgTitleN5;
        public string ImgTitleN5
        {
            get { return xImgTitleN5; }
            set { xImgTitleN5 = value; }
        }

        string xImgTitleD6;
        public string ImgTitleD6
        {
            get { return xImgTitleD6; }
            set { xImgTitleD6 = value; }
        }

        string xImgTitleN6;
        public string ImgTitleN6
        {
            get { return xImgTitleN6; }
            set { xImgTitleN6 = value; }
        }
        #endregion

        //风向
        string xWind1;
        /// <summary>
        /// Wind1 to Wind6 follow the six-day slot pattern, while the Fx group below has only two
        /// slots. Code that loops over days cannot assume a sixth Fx value.
        /// </summary>
        public string Wind1
        {
            get { return xWind1; }
            set { xWind1 = value; }
        }

        string xWind2;
        public string Wind2
        {
            get { return xWind2; }
            set { xWind2 = value; }
        }

        string xWind3;
        public string Wind3
        {
            get { return xWind3; }
            set { xWind3 = value; }
        }

        string xWind4;
        public string Wind4
        {
            get { return xWind4; }
            set { xWind4 = value; }
        }

        string xWind5;
        public string Wind5
        {
            get { return xWind5; }
            set { xWind5 = value; }
        }

        string xWind6;
        public string Wind6
        {
            get { return xWind6; }
            set { xWind6 = value; }
        }

        //风力
        string xFx1;
        /// <summary>
        /// Only Fx1 and Fx2 exist, so wind force strings are stored for two entries while direction
        /// and level have six.
        /// </summary>
        public string Fx1
        {
            get { return xFx1; }
            set { xFx1 = value; }
        }

        string xFx2;
        public string Fx2
        {
            get { return xFx2; }
            set { xFx2 = value; }
        }

        //级数（区域）
        string xFl1;
        /// <summary>
        /// Fl1 to Fl6 are independent of WS and WSE, which hold the current values; setting a
        /// forecast slot changes neither.
        /// </summary>
        public string Fl1
        {
            get { return xFl1; }
            set { xFl1 = value; }
        }

        string xFl2;
        public string Fl2
        {
            get { return xFl2; }
            set { xFl2 = value; }
        }

        string xFl3;
        public string Fl3
        {
            get { return xFl3; }
            set { xFl3 = value; }
        }

        string xFl4;
        public string Fl4
        {
            get { return xFl4; }
            set { xFl4 = value; }
        }

        string xFl5;
        public string Fl5
        {
            get { return xFl5; }
            set { xFl5 = value; }
        }

        string xFl6;
        public string Fl6
        {
            get { return xFl6; }
            set { xFl6 = value; }
        }

        //Index
        string xIndex;//	"index": "冷",//	穿衣指数
        /// <summary>
        /// The trailing comments on these index fields give a JSON key and a sample value for each.
        /// This class itself reads no JSON and only holds the strings it is given.
        /// </summary>
        public string Index
        {
            get { return xIndex; }
            set { xIndex = value; }
        }

        /// <summary>
        /// The index pairs hold a short rating next to a longer descriptive text; nothing here
        /// keeps IndexD in step with Index.
        /// </summary>
        string xIndexD;//	"index_d": "较冷，建议着大衣、呢外套加毛衣、卫衣等服装。",
        public string IndexD
        {
            get { return xIndexD; }
            set { xIndexD = value; }
        }

        /// <summary>
        /// The 48-hour values are separate fields from the current ones, so a caller updating Index
        /// must set Index48 itself if both are shown.
        /// </summary>
        string xIndex48;//	"index48": "寒冷",
        public string Index48
        {
            get { return xIndex48; }
            set { xIndex48 = value; }
        }

        string xIndex48D;//	"index48_d": "较易感冒，外出易打寒噤。较冷，在户外，建议着大衣、呢外套加毛衣、卫衣等服装。",
        public string Index48D
        {
            get { return xIndex48D; }
            set { xIndex48D = value; }
        }

        string xIndexUv;//	"index_uv": "弱",	紫外线强度
        public string IndexUv
        {
            get { return xIndexUv; }
            set { xIndexUv = value; }
        }

        string xIndex48Uv;//	"index48_uv": "最弱",
        public string Index48Uv
        {
            get { return xIndex48Uv; }
            set { xIndex48Uv = value; }
        }

        string xIndexXc;//	"index_xc": "适宜",	洗车指数
        public string IndexXc
        {
            get { return xIndexXc; }
            set { xIndexXc = value; }
        }

        string xIndexTr;//	"index_tr": "适宜",	出行指数
        public string IndexTr
        {
            get { return xIndexTr; }
            set { xIndexTr = value; }
        }

        string xIndexCo;//	"index_co": "不适宜",	舒适度指数
        public string IndexCo
        {
            get { return xIndexCo; }
            set { xIndexCo = value; }
        }

        //St
        string xSt1;//	"st1": "16",	第一天实况相对湿度
        /// <summary>
        /// St1 to St6 are strings, so any value, including one that is not a plain number, is
        /// stored unchanged. Callers that need numbers must parse them themselves.
        /// </summary>
        public string St1
        {
            get { return xSt1; }
            set { xSt1 = value; }
        }

        string xSt2;//	"st2": "16",	第二天实况相对湿度
        public string St2
        {
            get { return xSt2; }
            set { xSt2 = value; }
        }

        string xSt3;//	"st3": "16",	第三天实况相对湿度
        public string St3
        {
            get { return xSt3; }
            set { xSt3 = value; }
        }

        string xSt4;//	"st4": "0",	第四天实况相对湿度
        public string St4
        {
            get { return xSt4; }
            set { xSt4 = value; }
        }

        string xSt5;//	"st5": "102.64.28",	第五天实况相对湿度
        public string St5
        {
            get { return xSt5; }
            set { xSt5 = value; }
        }

        string xSt6;//	"st6": "16",	第六天实况相对湿度
        public string St6
        {
            get { return xSt6; }
            set { xSt6 = value; }
        }

        /// <summary>
        /// The remaining index fields follow the same pattern: a raw string per index, with no
        /// range or allowed-value check.
        /// </summary>
        string xIndexCl;//	"index_cl": "较不适宜",	晨练指数
        public string IndexCl
        {
            get { return xIndexCl; }
            set { xIndexCl = value; }
        }

        string xIndexLs;//	"index_ls": "较不适宜",	晾晒指数
        public string IndexLs
        {
            get { return xIndexLs; }
            set { xIndexLs = value; }
        }

        string xIndexAg;//	"index_ag": "适宜",	过敏指数
        public string IndexAg
        {
            get { return xIndexAg; }
            set { xIndexAg = value; }
        }
        #endregion

        #region IDisposable 成员

        /// <summary>
        /// Dispose only calls GC.SuppressFinalize. The class declares no finalizer and releases
        /// none of the twelve image slots, so images created by the lookup methods must still be
        /// disposed by their owners.
        /// </summary>
        public void Dispose()
        {
            // Suppressing finalization here has no visible effect, because no finalizer is
            // declared on this type.
            System.GC.SuppressFinalize(this);
        }

        #endregion
    }

}
