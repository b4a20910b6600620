/*
 * Downloads one month's history page over HTTP when constructed and slices its text into per-day
 * lists of year-prefixed events. The constructor computes month-day strings for today, tomorrow,
 * the month's first and last days and every day of the month, then fetches the page once into
 * MonthStrings. TodayHistory and ThisMonthHistory both go through InterceptString. That method
 * strips tags, uses GetValue to cut the text between one day's string and the next (or an
 * end-of-page marker after the last day), and splits the result at each four-digit year.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace TodayInHistoryLibrary
{
    public class TodayInHistory
    {

        private string m_Today;
        private string m_Tomorrow;
        private string m_ThisMonth;
        private string m_ThisFirstDay;
        private string m_ThisLastDay;
        private List<string> m_Days;
        /// <summary>
        /// Raw page source for the whole month, fetched once in the constructor and reused by both
        /// public properties.
        /// </summary>
        private string m_MonthStrings;
        public TodayInHistory()
        {
            var date = DateTime.Now;
            var firstDate = DateTime.Now.AddDays(-DateTime.Now.Day + 1);
            // Last day of this month: go one month ahead, then back by that date's day number. For
            // example, 15 March becomes 15 April, minus 15 days gives 31 March; 31 January becomes
            // 28 February, minus 28 gives 31 January.
            var lastDate = DateTime.Now.AddMonths(1).AddDays(-DateTime.Now.AddMonths(1).Day);
            ThisFirstDay = string.Format("{0:M}", firstDate);
            ThisLastDay = string.Format("{0:M}", lastDate);

            Today = string.Format("{0:M}", date);
            // On the month's last day, tomorrow is set to today. InterceptString then sees start
            // equal to ThisLastDay and ends the slice at the end-of-page marker instead of at a
            // next-month date.
            if (Today == ThisLastDay)
            {
                Tomorrow = Today;
            }
            else
            {
                Tomorrow = string.Format("{0:M}", date.AddDays(1));
            }

            ThisMonth = date.Month.ToString();
            List<string> days = new List<string>();
            // Walks from the first of the month up to, but not including, the first of the next
            // month, so Days gets one entry per calendar day, in order.
            for (DateTime dates = DateTime.Now.AddDays(1 - DateTime.Now.Day), endDate = dates.AddMonths(1); dates < endDate; dates = dates.AddDays(1))
            {
                days.Add(String.Format("{0:M}", dates));
            }
            Days = days;
            // This is a blocking network fetch inside the constructor; if it fails, MonthStrings
            // is empty and both public properties yield empty lists.
            MonthStrings = this.MonthStringsTemp;
        }
        /// <summary>  
        /// 今天  
        /// </summary>  
        private string Today
        {
            get { return m_Today; }
            set { m_Today = value; }
        }
        /// <summary>  
        /// 明天  
        /// </summary>  
        private string Tomorrow
        {
            get { return m_Tomorrow; }
            set { m_Tomorrow = value; }
        }
        /// <summary>  
        /// 当月  
        /// </summary>  
        private string ThisMonth
        {
            get { return m_ThisMonth; }
            set { m_ThisMonth = value; }
        }

        /// <summary>  
        /// 当月第一天  
        /// </summary>  
        private string ThisFirstDay
        {
            get { return m_ThisFirstDay; }
            set { m_ThisFirstDay = value; }
        }
        /// <summary>  
        /// 当月最后一天  
        /// </summary>  
        private string ThisLastDay
        {
            get { return m_ThisLastDay; }
            set { m_ThisLastDay = value; }
        }
        /// <summary>  
        /// 当月时间集合  
        /// </summary>  
        private List<string> Days
        {
            get { return m_Days; }
            set { m_Days = value; }
        }
        private string MonthStrings
        {
            get { return m_MonthStrings; }
            set { m_MonthStrings = value; }
        }
        /// <summary>  
        /// 历史也月份信息  
        /// </summary>  
        private string MonthStringsTemp
        {
            get
            {
                return GetHistory(ThisMonth);
            }
        }

        /// <summary>  
        /// 今天历史  
        /// </summary>  
        public List<string> TodayHistory
        {
            get
            {
                return InterceptString(MonthStrings, Today, Tomorrow);
            }
        }
        /// <summary>  
        /// 本月历史  
        /// </summary>  
        public Dictionary<string, List<string>> ThisMonthHistory
        {
            get
            {
                var dict = new Dictionary<string, List<string>>();
                for (int i = 0; i < Days.Count; i++)
                {
                    // Each day's section ends where the next day's string begins. The last day
                    // passes itself as the end, which InterceptString replaces with the
                    // end-of-page marker.
                    if (i + 1 < Days.Count)
                        dict[Days[i]] = InterceptString(MonthStrings, Days[i], Days[i + 1]);
                    else
                        dict[Days[i]] = InterceptString(MonthStrings, Days[i], Days[i]);
                }
                return dict;
            }
        }

        /// <summary>  
        /// 截取字符串方法  
        /// </summary>  
        /// <param name="str"></param>  
        /// <param name="start"></param>  
        /// <param name="end"></param>  
        /// <returns></returns>  
        private List<string> InterceptString(string str, string start, string end)
        {
            var text = StripHtml(str);
            string section = "";
            if (start != ThisLastDay)
                section = GetValue(text, start, end);
            //提取日历之后的开始  
            else
                section = GetValue(text, start, "返回页首");

            Regex rgx = new Regex(@"\s+");

            // Removes all whitespace, middle dots and the picture-label text before splitting, so
            // events come out as unspaced strings.
            string result = rgx.Replace(section, "")
            .Replace("·", "")
            .Replace("（图）", "");
            // Because the year pattern is a capture group, the split keeps the years. For example,
            // "x1900年A1901年B" gives [x, 1900年, A, 1901年, B]; odd indexes are years, and each is
            // joined with the text after it to give 1900年A and 1901年B. Text before the first year
            // is dropped.
            string[] lines = Regex.Split(result, "(\\d{4}年)", RegexOptions.IgnoreCase);
            var list = new List<string>();
            for (int i = 0; i < lines.Count(); i++)
            {
                try
                {
                    if (i % 2 != 0)
                        list.Add(lines[i] + lines[i + 1]);
                }
                catch (Exception)
                { }
            }
            return list;

        }
        /// <summary>  
        /// 获取历史数据  
        /// </summary>  
        /// <param name="month"></param>  
        /// <returns></returns>  
        private string GetHistory(string month)
        {
            var url = string.Format("http://baike.baidu.com.cn/daily-post/{0}.html", month);
            return GetSource(url);
        }

        /// <summary>  
        /// 将HTML源码的各种标记剔除掉  
        /// </summary>  
        private string StripHtml(string strHtml)
        {
            strHtml = Regex.Replace(strHtml, @"\r|\n|\t", "");// 去除不需要字符  
            // Runs after line breaks are removed, so the lazy pattern deletes each tag only up to
            // its first closing bracket.
            strHtml = Regex.Replace(strHtml, @"<.*?>", "");
            return strHtml;
        }
        /// <summary>  
        /// 截取s和e之间的文本  
        /// </summary>  
        public static string GetValue(string str, string s, string e)
        {
            // The lookbehind and lookahead keep both markers out of the result, and the lazy body
            // stops at the first end marker after the start. s and e are inserted into the pattern
            // as regex text, and no match returns an empty string.
            Regex rg = new Regex("(?<=(" + s + "))[.\\s\\S]*?(?=(" + e + "))", RegexOptions.Multiline | RegexOptions.Singleline);
            return rg.Match(str).Value;
        }
        /// <summary>  
        /// 获取源码  
        /// </summary>  
        public string GetSource(string PageUrl)
        {
            WebResponse wbRp = null;
            try
            {
                WebRequest wbRT = WebRequest.Create(PageUrl);//创建对象  
                // Ten-second limit for obtaining the response.
                wbRT.Timeout = 10000; //TimeOut10000毫秒  
                wbRp = wbRT.GetResponse();
                //获取被请求网页的响应流  
                Stream sm = wbRp.GetResponseStream();
                //编码，这里的编码要与被请求的网页编码一致（克隆时编码不一致导致克隆失败）  
                Encoding ec = Encoding.GetEncoding("GB2312");
                //初始化StreamReader类的新实例  
                StreamReader sr = new StreamReader(sm, ec);
                //将结果流读到编码尾  
                string PageContent = sr.ReadToEnd();
                sm.Close();
                sr.Close();
                return PageContent;//返回获取到的页面源代码  
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);//输出捕获的错误  
                // Any failure, including a timeout, is printed and turned into an empty string,
                // which later yields empty event lists.
                return "";
            }
            finally
            {
                // Closes the response whether reading succeeded or failed.
                if (wbRp != null)
                    wbRp.Close();
            }

        }

    }
}
