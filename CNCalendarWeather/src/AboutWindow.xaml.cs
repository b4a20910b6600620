/*
 * Code-behind for the about window: each button either closes it or passes a web address to
 * Process.Start and then closes, and holding the left mouse button lets the user drag the window.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace CNCalendarWeather
{
    public partial class AboutWindow
    {
        public AboutWindow()
        {
            this.InitializeComponent();

        }
        #region About

        /// <summary>
        /// 关闭按钮
        /// </summary>
        private void Close_OnClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }


        private void BtnBlog_OnClick(object sender, RoutedEventArgs e)
        {
            Process.Start("http://blog.example/");
            // The window closes only after the start call returns.
            this.Close();
        }

        private void BtnMyQuickStart_OnClick(object sender, RoutedEventArgs e)
        {
            Process.Start("http://quickstart.example/");
            this.Close();
        }

        private void AboutWindow_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // WPF's DragMove throws unless the left button is down, so other buttons are ignored
            // here.
            if (e.LeftButton==MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }
        #endregion
    }
}
