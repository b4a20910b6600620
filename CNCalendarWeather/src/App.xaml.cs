/*
 * Starts the app: when Share.IsAutoStartup reports a launch under this name, Share.IsGoToDesktop
 * runs first; the main window is shown in every case.
 */
using System.Windows;

namespace CNCalendarWeather
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        private void App_OnStartup(object sender, StartupEventArgs e)
        {
            // 开机自启动时先等桌面出现，再打开主窗口
            if (Share.IsAutoStartup("BrilaRixWeatherWPF"))
            {
                Share.IsGoToDesktop();
            }
            new MainWindow().Show();
        }
    }
}
