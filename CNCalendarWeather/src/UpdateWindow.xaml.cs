/*
 * Shows an update notice. The constructor stores the new version, the update URL and the
 * description. Loading fades the window in and fills the version and description text. The update
 * button opens the URL and closes the window, and the close and delay buttons only close it.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace CNCalendarWeather
{
    /// <summary>
    /// UpdateWindow.xaml 的交互逻辑
    /// </summary>
    public partial class UpdateWindow : Window
    {
        public UpdateWindow(string newVersion, string updateUrl, string description)
        {
            InitializeComponent();

            NewVersion = newVersion;
            Description = description;
            UpdateUrl = updateUrl;
        }

        private string NewVersion { get; set; }
        private string Description { get; set; }
        private string UpdateUrl { get; set; }


        void jianbian()
        {
            var storyboard = new Storyboard();
            // A fresh GUID key means repeated calls never collide in Resources.
            Resources.Add(Guid.NewGuid().ToString(), storyboard);

            var doubleAnimation = new DoubleAnimation();
            Storyboard.SetTarget(doubleAnimation, this);
            // Animates the window's Opacity from 0 to 1 over one second.
            Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath(OpacityProperty));
            doubleAnimation.From = 0;
            doubleAnimation.To = 1;
            storyboard.Duration = new Duration(TimeSpan.FromSeconds(1));
            storyboard.Children.Add(doubleAnimation);
            storyboard.Begin();
        }

        private void SetWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            jianbian();

            TxtBVersion.Text = string.Format("天气预报工具有新版：{0}", NewVersion);
            RichTxtDescription.AppendText(Description);
        }

        private void SetWindow_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        private void Close_OnClick(object sender, RoutedEventArgs e)
        {
            base.Close();
        }

        private void BtnUpdate_OnClick(object sender, RoutedEventArgs e)
        {
            // Hands the update URL to Process.Start, then closes the notice.
            Process.Start(UpdateUrl);
            base.Close();
        }

        private void BtnDelay_OnClick(object sender, RoutedEventArgs e)
        {
            base.Close();
        }
    }
}
