/*
 * Holds the province, city and area lists and the current area text as bindable properties. Every
 * setter stores the value and then raises PropertyChanged with the property's name, so bound
 * dropdowns and text reload.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace CNCalendarWeather
{
    /// <summary>
    /// 省、市、地区列表，设置窗口的下拉框绑定到这里
    /// </summary>
    public class ProvincesCitys : INotifyPropertyChanged
    {
        /// <summary>
        /// Item types for the three lists; only areas carry a code.
        /// </summary>
        public class Provinces
        {
            public string Name { get; set; }
        }

        public class Citys
        {
            public string Name { get; set; }
        }

        public class Areas
        {
            public string Name { get; set; }
            /// <summary>
            /// 中国天气网地区编码
            /// </summary>
            public string AreaCode { get; set; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        List<Provinces> _provincesList;
        public List<Provinces> ProvincesList
        {
            get { return _provincesList; }
            // The string must match the property name for bindings to update, and the event is
            // raised even when the same list is set again.
            set { _provincesList = value; OnPropertyChanged("ProvincesList"); }
        }

        List<Citys> _citysList;
        public List<Citys> CitysList
        {
            get { return _citysList; }
            set { _citysList = value; OnPropertyChanged("CitysList"); }
        }

        List<Areas> _areasList;
        public List<Areas> AreasList
        {
            get { return _areasList; }
            set { _areasList = value; OnPropertyChanged("AreasList"); }
        }

        string _currentArea;
        /// <summary>
        /// 已定制的地区文字
        /// </summary>
        public string CurrentArea
        {
            get { return _currentArea; }
            set { _currentArea = value; OnPropertyChanged("CurrentArea"); }
        }

        private void OnPropertyChanged(string name)
        {
            // Copying the handler first keeps a subscriber removed on another thread between the
            // check and the call from causing a null call.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(name));
        }
    }
}
