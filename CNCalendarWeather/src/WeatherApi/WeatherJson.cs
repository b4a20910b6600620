using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BaiduWeatherApi
{
    /// <summary>
    /// 开放平台三种数据共用的 JSON 结构：forecast3d 填 c 与 f，observe 填 l，index 填 i
    /// </summary>
    [DataContract]
    public class WeatherJson
    {
        /// <summary>
        /// 城市
        /// </summary>
        [DataMember]
        public WeatherC c { get; set; }
        /// <summary>
        /// 预报
        /// </summary>
        [DataMember]
        public WeatherF f { get; set; }
        /// <summary>
        /// 实况
        /// </summary>
        [DataMember]
        public WeatherL l { get; set; }
        /// <summary>
        /// 指数
        /// </summary>
        [DataMember]
        public List<WeatherI> i { get; set; }
    }

    [DataContract]
    public class WeatherC
    {
        /// <summary>
        /// 城市中文名
        /// </summary>
        [DataMember]
        public string c5 { get; set; }
    }

    [DataContract]
    public class WeatherF
    {
        /// <summary>
        /// 逐日预报
        /// </summary>
        [DataMember]
        public List<WeatherF1> f1 { get; set; }
    }

    /// <summary>
    /// 一天的预报：fa/fb 白天/夜间天气编号，fc/fd 最高/最低温度，fe/ff 白天/夜间风向编号，fg/fh 白天/夜间风力编号；
    /// _des 是客户端写回的中文描述，不来自 JSON
    /// </summary>
    [DataContract]
    public class WeatherF1
    {
        [DataMember]
        public string fa { get; set; }
        [DataMember]
        public string fb { get; set; }
        [DataMember]
        public string fc { get; set; }
        [DataMember]
        public string fd { get; set; }
        [DataMember]
        public string fe { get; set; }
        [DataMember]
        public string ff { get; set; }
        [DataMember]
        public string fg { get; set; }
        [DataMember]
        public string fh { get; set; }

        public string fa_des { get; set; }
        public string fb_des { get; set; }
        public string fe_des { get; set; }
        public string ff_des { get; set; }
        public string fg_des { get; set; }
        public string fh_des { get; set; }
    }

    /// <summary>
    /// 实况：l1 温度，l2 湿度，l3 风力，l4 风向编号，l7 时间
    /// </summary>
    [DataContract]
    public class WeatherL
    {
        [DataMember]
        public string l1 { get; set; }
        [DataMember]
        public string l2 { get; set; }
        [DataMember]
        public string l3 { get; set; }
        [DataMember]
        public string l4 { get; set; }
        [DataMember]
        public string l7 { get; set; }
    }

    /// <summary>
    /// 指数：i2 指数名称，i5 建议
    /// </summary>
    [DataContract]
    public class WeatherI
    {
        [DataMember]
        public string i2 { get; set; }
        [DataMember]
        public string i5 { get; set; }
    }
}
