/*
 * Shows the settings window: it fills its controls from the INI config in Share.WIniFiles, and it
 * writes each change back at once. It also raises colorEvent, opacityEvent or updateWeather so the
 * owner can apply the change. SetWindow_OnLoaded first calls Ini, then reads the province names
 * from the XML file at Share.xmlPath. Choosing a province fills the city list, and choosing a city
 * fills the area list. Each list is set on the shared provinces object, which the combo boxes use
 * as DataContext. BtnSetWeather_OnClick saves the chosen province, city, area and area code.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using System.Xml.Linq;

namespace CNCalendarWeather
{
    /// <summary>
    /// SetWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SetWindow : Window
    {
        /// <summary>
        /// Shared model for the province, city and area lists and the header text; the selection
        /// handlers replace its lists rather than editing them.
        /// </summary>
        private readonly ProvincesCitys provinces =new ProvincesCitys(); 

        /// <summary>
        /// Both events are invoked without a null check, so a handler must be attached before the
        /// window loads, because loading already changes the color and opacity.
        /// </summary>
        public event Share.ObjDelegate colorEvent;
        public event Share.ObjDelegate opacityEvent;

        public SetWindow()
        {
           InitializeComponent();
        }

        private void Close_OnClick(object sender, RoutedEventArgs e)
        {
          
            base.Close();
        }


        /// <summary>
        /// 初始化
        /// </summary>
        private void Ini()
        {
            // Missing keys read as empty strings, so a fresh config shows the header with three
            // blanks.
            string province = Share.WIniFiles.ReadString("Weather", "CurrentProvince", "");
            string area = Share.WIniFiles.ReadString("Weather", "CurrentArea", "");
            string city = Share.WIniFiles.ReadString("Weather", "CurrentCity", "");
            // The box is checked only when a non-empty Run registry value with this name exists.
            ChkAutoRun.IsChecked =Share.IsAutoStartup("BrilaRixWeatherWPF");

            provinces.CurrentArea = string.Format("已定制：{0} {1} {2}", province, city, area);
            TxtBCurrentArea.Text = provinces.CurrentArea;

            // The stored text must parse as a double, for example "0.5". If the new value differs
            // from the slider's current one, the assignment fires SliderOpacity_ValueChanged,
            // which raises opacityEvent and rewrites the same key.
            SliderOpacity.Value = Convert.ToDouble(Share.WIniFiles.ReadString("Weather", "BackgroundOpacity", "0.5"));
            ChkLocation.IsChecked = Share.WIniFiles.ReadBool("Weather", "AutoLocation", false);
            RdoWeatherCom.IsChecked = Share.WIniFiles.ReadBool("Weather", "RdoWeatherCom", true);
            RdoBaiduApi.IsChecked = Share.WIniFiles.ReadBool("Weather", "RdoBaiduApi", false);

            // The stored value is the ToString text of a CmbColor item, not a bare color name.
            string backgroundColor = Share.WIniFiles.ReadString("Weather", "BackgroundColor", "System.Windows.Media.Color Black");

            // Every item whose text matches is selected in turn with no break, so the last match
            // wins. Selecting an item fires CmbColor_SelectionChanged, and if nothing matches the
            // selection stays as it was.
            foreach (object color in CmbColor.Items)
            {
                if (color.ToString() == backgroundColor)
                {
                    CmbColor.SelectedItem = color;
                }
            }
        }


        private void CmbColor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The text is split on spaces: "System.Windows.Media.Color Black" gives two parts, so
            // color is "Black". Any other part count leaves color null, and null is still passed
            // to colorEvent.
            var strings = CmbColor.SelectedValue.ToString().Split(' ');
            string color=null;
            if (strings.Count() == 2)
            {
                color = strings[1];
            }
            
            // The full text is saved, not the color name, so that Ini can match it against item
            // text later.
            Share.WIniFiles.WriteString("Weather", "BackgroundColor", CmbColor.SelectedValue.ToString());
            colorEvent(color);
        }

        private void SliderOpacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
    
            var db = SliderOpacity.Value;
            opacityEvent(db);

            Share.WIniFiles.WriteString("Weather","BackgroundOpacity",db.ToString());
        }

        private void SetWindow_OnLoaded(object sender, RoutedEventArgs e)
        {

            // Ini runs before the province list is built, so its control assignments only fire the
            // color and opacity handlers.
            Ini();
            // With XmlResolver set to null, no external DTDs or entities are fetched while
            // parsing.
            using (XmlReader reader = new XmlTextReader(Share.xmlPath) { XmlResolver = null })
            {


                var list = new List<ProvincesCitys.Provinces>();
                var xmldoc = new XmlDocument();
                xmldoc.Load(reader);

                // Each child element of each top-level node becomes a province, named by its
                // element name, not by an attribute. CmbPro_OnSelectionChanged relies on this when
                // it looks the province up with Descendants.
                var nodeList = xmldoc.ChildNodes;
                foreach (XmlNode node in nodeList)
                {
                    foreach (XmlNode node1 in node.ChildNodes)
                    {
                        list.Add(new ProvincesCitys.Provinces()
                        {
                            Name = node1.Name,
                     
                        });
                    }


                }
                provinces.ProvincesList = list;
            }



            CmbPro.DataContext = provinces;

            CmbPro.ItemsSource = provinces.ProvincesList;

            // Setting the index fires CmbPro_OnSelectionChanged, which fills the city list.
            CmbPro.SelectedIndex = 3;

            CmbCity.DataContext = provinces;

            CmbArea.DataContext = provinces;

        }

        private void CmbPro_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // The file is reloaded on every change. The Name attribute of each City element under
            // every element named after the province becomes a city.
            var doc = XDocument.Load(Share.xmlPath);

            var c = doc.Descendants(CmbPro.SelectedValue.ToString());

            var cc = c.Descendants("City").Select(pro => pro.Attribute("Name").Value);

            var list = new List<ProvincesCitys.Citys>();
            foreach (string s in cc)
            {
                list.Add(new ProvincesCitys.Citys()
                {
                    Name = s,

                });
            }
            provinces.CitysList = list;

        }

        private void SetWindow_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Pressing the left button anywhere on the window drags it.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }

        }

        private void CmbCity_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same province lookup as above. While no city is selected the Where matches nothing,
            // so AreasList becomes empty. Each CityArea gives its Name and its Id, which becomes
            // AreaCode.
            var doc = XDocument.Load(Share.xmlPath);
            var c = doc.Descendants(CmbPro.SelectedValue.ToString());
            var cc = c.Descendants("City").Where(pro => CmbCity.SelectedValue != null && pro.Attribute("Name").Value == CmbCity.SelectedValue.ToString());
            var array = cc.Descendants("CityArea").Select(pro => new ProvincesCitys.Areas()
                                                                           {
                                                                               Name = pro.Attribute("Name").Value,
                                                                               AreaCode = pro.Attribute("Id").Value
                                                                           });
            var list = new List<ProvincesCitys.Areas>();
            // Copying into a list runs the lazy query once, so the file is not queried again each
            // time the list is read.
            foreach (ProvincesCitys.Areas areas in array)
            {
                list.Add(new ProvincesCitys.Areas()
                         {
                             Name = areas.Name,
                             AreaCode = areas.AreaCode
                         });
                Debug.WriteLine(areas);
            }
            provinces.AreasList = list;
        }

        /// <summary>
        /// Raised after any change to the location, auto-location or source setting so the owner
        /// can refresh the forecast; it needs a subscriber.
        /// </summary>
        public event Share.CrossDelegate updateWeather;
        private void BtnSetWeather_OnClick(object sender, RoutedEventArgs e)
        {

            // Nothing is saved until a city and one of its areas are chosen.
            if (CmbCity.SelectedValue == null || CmbArea.SelectedValue == null) return;
            // The saved code is the area combo's SelectedValue, while the name comes from the
            // selected Areas item.
            Share.WIniFiles.WriteString("Weather", "CurrentAreaCode", CmbArea.SelectedValue.ToString());
            var areas = CmbArea.SelectedItem as ProvincesCitys.Areas;
            Share.WIniFiles.WriteString("Weather", "CurrentArea", areas.Name);
            Share.WIniFiles.WriteString("Weather", "CurrentCity", CmbCity.SelectedValue.ToString());
            Share.WIniFiles.WriteString("Weather", "CurrentProvince", CmbPro.SelectedValue.ToString());
            // A hand-picked area switches auto-location off, both on screen and in the config.
            ChkLocation.IsChecked = false;
            Share.WIniFiles.WriteBool("Weather", "AutoLocation", false);

            // Uses the same header format as Ini, so the text matches after a restart.
            provinces.CurrentArea = string.Format("已定制：{0} {1} {2}", CmbPro.SelectedValue.ToString(), CmbCity.SelectedValue.ToString(), areas.Name);
            TxtBCurrentArea.Text = provinces.CurrentArea;
            updateWeather();
        }


        private void ChkLocation_OnClick(object sender, RoutedEventArgs e)
        {
            // Comparing with == true maps an unset (null) state to false.
            Share.WIniFiles.WriteBool("Weather", "AutoLocation", ChkLocation.IsChecked == true);
            updateWeather();
        }


        private void ChkAutoRun_OnClick(object sender, RoutedEventArgs e)
        {
            // The Run entry points at the executing assembly's path. RunWhenStart's result is
            // ignored, so the box can disagree with the registry until the window is opened again.
            if (ChkAutoRun.IsChecked == true)
            {
                Share.RunWhenStart(true, "BrilaRixWeatherWPF", Assembly.GetExecutingAssembly().Location);
            }
            else
            {
                Share.RunWhenStart(false, "BrilaRixWeatherWPF", Assembly.GetExecutingAssembly().Location);
            }

        }

        private void RdoWeatherCom_OnChecked(object sender, RoutedEventArgs e)
        {
            // Both buttons' states are written, so the two config keys always match the pair on
            // screen.
            Share.WIniFiles.WriteBool("Weather", "RdoWeatherCom", RdoWeatherCom.IsChecked == true);
            Share.WIniFiles.WriteBool("Weather", "RdoBaiduApi", RdoBaiduApi.IsChecked == true); 
            updateWeather();
        }

        private void RdoBaiduApi_OnChecked(object sender, RoutedEventArgs e)
        {
            Share.WIniFiles.WriteBool("Weather", "RdoBaiduApi", RdoBaiduApi.IsChecked == true);
            Share.WIniFiles.WriteBool("Weather", "RdoWeatherCom", RdoWeatherCom.IsChecked == true); 
            updateWeather();
        }
    }
}
