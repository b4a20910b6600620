/*
 * Runs the weather window. On load it applies the saved background colour and opacity, refreshes
 * the weather and checks for an update. RefreshWeather reads the location and source settings from
 * the shared INI file and pings the weather hosts. It then fills the text blocks through
 * ShowWeather, either from WeatherHelper, converting its System.Drawing images, or from the reused
 * WeatherApi.Weather object. The settings window calls back through three events wired to the
 * colour, opacity and refresh methods.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WeatherComHelper;

namespace CNCalendarWeather
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// 两个天气来源的主机，一个也 Ping 不通时视为断网
        /// </summary>
        private static readonly string[] WeatherHosts = { "m.weather.com.cn", "www.weather.com.cn", "open.weather.com.cn" };

        /// <summary>
        /// Keeps the converted day and night images of six days from the last WeatherHelper
        /// refresh.
        /// </summary>
        private readonly WeatherBrush weatherBrush = new WeatherBrush();
        /// <summary>
        /// One instance is reused; each of its three RefreshWeather calls fills part of the values
        /// read back afterwards.
        /// </summary>
        private readonly WeatherApi.Weather apiWeather = new WeatherApi.Weather();

        public MainWindow()
        {
            InitializeComponent();
        }

        private void MainWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            // 与设置窗口存的格式相同，如 "System.Windows.Media.Color Black"
            SetBackgroundColor(Share.WIniFiles.ReadString("Weather", "BackgroundColor", "System.Windows.Media.Color Black").Split(' ').Last());
            // The colour is applied before the opacity; each of the two setters keeps the other's
            // effect, because both build on the current brush.
            SetBackgroundOpacity(Convert.ToDouble(Share.WIniFiles.ReadString("Weather", "BackgroundOpacity", "0.5")));
            RefreshWeather();
            CheckUpdate();
        }

        /// <summary>
        /// 背景色，颜色名如 Black；设置窗口给出无法识别的颜色时为 null
        /// </summary>
        private void SetBackgroundColor(object color)
        {
            if (color == null)
                return;
            // The new brush takes over the current brush's opacity, so changing colour keeps the
            // chosen transparency; the text may be a colour name or a hex value.
            Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color.ToString())) { Opacity = Background.Opacity };
        }

        /// <summary>
        /// 背景透明度
        /// </summary>
        private void SetBackgroundOpacity(object opacity)
        {
            // 默认的背景画刷已冻结，改透明度要用它的副本
            var brush = Background.Clone();
            // This unboxing cast needs a boxed double; a boxed int or a string would throw
            // InvalidCastException.
            brush.Opacity = (double)opacity;
            Background = brush;
        }

        /// <summary>
        /// 刷新天气
        /// </summary>
        private void RefreshWeather()
        {
            // The area text is set before the network check, so it shows even when offline.
            TxtBArea.Text = string.Format("{0} {1} {2}", Share.WIniFiles.ReadString("Weather", "CurrentProvince", ""),
                Share.WIniFiles.ReadString("Weather", "CurrentCity", ""), Share.WIniFiles.ReadString("Weather", "CurrentArea", ""));
            int errorCount;
            Share.MyPing(WeatherHosts, out errorCount);
            // The window only treats itself as offline when the error count equals the number of
            // hosts, here three.
            if (errorCount == WeatherHosts.Length)
            {
                TxtBCity.Text = "网络未连接";
                return;
            }

            var helper = new WeatherHelper();
            // With auto location the code comes from LocateUser; otherwise the stored code is
            // used, with a fixed fallback.
            string code = Share.WIniFiles.ReadBool("Weather", "AutoLocation", false)
                ? helper.LocateUser()
                : Share.WIniFiles.ReadString("Weather", "CurrentAreaCode", "101010100");
            // The stored flag defaults to true, so WeatherHelper is used until the settings choose
            // the other source.
            if (Share.WIniFiles.ReadBool("Weather", "RdoWeatherCom", true))
            {
                WeatherCom weather = helper.GetWeather(code);
                // All twelve images, day and night for six days, are converted on every refresh.
                weatherBrush.ImgD1 = ToImageSource(weather.ImgD1);
                weatherBrush.ImgN1 = ToImageSource(weather.ImgN1);
                weatherBrush.ImgD2 = ToImageSource(weather.ImgD2);
                weatherBrush.ImgN2 = ToImageSource(weather.ImgN2);
                weatherBrush.ImgD3 = ToImageSource(weather.ImgD3);
                weatherBrush.ImgN3 = ToImageSource(weather.ImgN3);
                weatherBrush.ImgD4 = ToImageSource(weather.ImgD4);
                weatherBrush.ImgN4 = ToImageSource(weather.ImgN4);
                weatherBrush.ImgD5 = ToImageSource(weather.ImgD5);
                weatherBrush.ImgN5 = ToImageSource(weather.ImgN5);
                weatherBrush.ImgD6 = ToImageSource(weather.ImgD6);
                weatherBrush.ImgN6 = ToImageSource(weather.ImgN6);
                // The first day's daytime image is used when DayOrNight returns true, and its
                // night image otherwise.
                ImgWeather.Source = WeatherHelper.DayOrNight(DateTime.Now) ? weatherBrush.ImgD1 : weatherBrush.ImgN1;
                // Direction and force are joined without a space for the live wind text.
                ShowWeather(weather.City, weather.Weather1, weather.Temp1, weather.Wind1,
                    weather.Temp, weather.SD, weather.WD + weather.WS, weather.Time, weather.IndexD);
            }
            else
            {
                apiWeather.RefreshWeather(code, WeatherApi.Weather.WeatherType.forecast3d);
                apiWeather.RefreshWeather(code, WeatherApi.Weather.WeatherType.observe);
                apiWeather.RefreshWeather(code, WeatherApi.Weather.WeatherType.index);
                // This source supplies no images, so the image is cleared rather than left from an
                // earlier refresh.
                ImgWeather.Source = null;
                ShowWeather(apiWeather.City, apiWeather.Weather1, apiWeather.Temp1, apiWeather.Wind1 + " " + apiWeather.Fl1,
                    apiWeather.Temp, apiWeather.SD, apiWeather.WD + apiWeather.WS, apiWeather.Time, apiWeather.IndexAll);
            }
        }

        /// <summary>
        /// 显示今天的天气与实况
        /// </summary>
        private void ShowWeather(string city, string weather, string temp, string wind, string liveTemp, string humidity, string liveWind, string time, string index)
        {
            TxtBCity.Text = city;
            TxtBWeather.Text = weather;
            TxtBTemp.Text = temp;
            TxtBWind.Text = wind;
            // Example: "25", "60%", "东风3级", "14:00" give "实况 25℃ 湿度60% 东风3级 14:00".
            TxtBNow.Text = string.Format("实况 {0}℃ 湿度{1} {2} {3}", liveTemp, humidity, liveWind, time);
            TxtBIndex.Text = index;
        }

        /// <summary>
        /// System.Drawing 的图片转为 WPF 的图片源
        /// </summary>
        private static ImageSource ToImageSource(System.Drawing.Image image)
        {
            var stream = new MemoryStream();
            // Save leaves the stream at its end, so the position is reset before the bitmap reads
            // it.
            image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            stream.Position = 0;
            var bitmap = new BitmapImage();
            bitmap.BeginInit();
            // OnLoad decodes the whole image at EndInit, so the bitmap no longer needs the stream
            // afterwards.
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.StreamSource = stream;
            bitmap.EndInit();
            return bitmap;
        }

        /// <summary>
        /// 检查更新：页面第一行为新版本号，第二行为下载地址，其余为更新说明
        /// </summary>
        private void CheckUpdate()
        {
            // The update page comes back as a list of lines; a null result or a short page ends
            // the check silently.
            ArrayList lines = Share.GetSource(Share.WIniFiles.ReadString("Update", "Url", "http://update.example/"));
            Version version;
            // Version.TryParse needs at least major.minor, so a first line such as "2" is
            // rejected.
            if (lines == null || lines.Count < 2 || !Version.TryParse(lines[0].ToString(), out version))
                return;
            if (version > Assembly.GetExecutingAssembly().GetName().Version)
            {
                // With exactly two lines the range is empty and the notes text is "".
                new UpdateWindow(lines[0].ToString(), lines[1].ToString(),
                    string.Join(Environment.NewLine, lines.GetRange(2, lines.Count - 2).ToArray())).Show();
            }
        }

        private void BtnSet_OnClick(object sender, RoutedEventArgs e)
        {
            // 设置窗口在 Loaded 时就会触发这三个事件，所以要在 Show 之前订阅
            var setWindow = new SetWindow();
            setWindow.colorEvent += SetBackgroundColor;
            setWindow.opacityEvent += SetBackgroundOpacity;
            setWindow.updateWeather += RefreshWeather;
            setWindow.Show();
        }

        private void BtnAbout_OnClick(object sender, RoutedEventArgs e)
        {
            new AboutWindow().Show();
        }

        private void BtnRefresh_OnClick(object sender, RoutedEventArgs e)
        {
            RefreshWeather();
        }

        private void Close_OnClick(object sender, RoutedEventArgs e)
        {
            base.Close();
        }

        private void MainWindow_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, hence the check.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
    }
}
