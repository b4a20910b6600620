/*
 * Holds static helpers that the windows share. These are the delegate types for their events, the
 * path of the province XML file and the INI config object. It also has registry Run-key helpers
 * for start-up, a wait for the desktop shell window, a ping check and a page fetch. RunWhenStart
 * and IsAutoStartup use the same Run key path and value name, so one reads what the other writes.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using ReadWriteIni;

namespace CNCalendarWeather
{
    /// <summary>
    /// 共享的东西
    /// </summary>
    public class Share
    {
        /// <summary>
        /// Carries one value, such as a color name or an opacity.
        /// </summary>
        public delegate void ObjDelegate(object obj);

        /// <summary>
        /// The XML file is expected beside the executable.
        /// </summary>
        public static string xmlPath = AppDomain.CurrentDomain.BaseDirectory + "provinceCityXml.xml";
        public delegate void CrossDelegate();

   

        #region foreground
        [DllImport("user32.dll")]
        private static extern IntPtr FindWindow(string lpClassName,
           string lpWindowName);
        [DllImport("user32.dll")]
        private static extern bool BringWindowToTop(IntPtr hWnd);

        [DllImport("User32.dll")]
        private static extern IntPtr SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();
        #endregion
        #region RunWhenStart
        /// <summary>
        /// RunWhenStart
        /// </summary>
        public static bool RunWhenStart(bool started, string exeName, string path)
        {
            // Opens the per-user Run key for writing and creates it under the machine hive only if
            // the user key is missing.
            var loca = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);
            if (loca == null)
            {
                loca = Registry.LocalMachine.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run");
            }
            if (started == true)
            {
                try
                {
                    loca.SetValue(exeName, path);
                    loca.Close();
                }
                catch(Exception)
                {
                    loca.Close();
                    return false;
                }
            }
            else
            {
                try
                {
                    // Any exception closes the key and returns false. For example, DeleteValue
                    // throws when no value with this name exists, so turning off start-up that was
                    // never on returns false.
                    loca.DeleteValue(exeName);
                    loca.Close();
                }
                catch (Exception)
                {
                    loca.Close();
                    return false;
                }
            }
            return true;
        }
        #endregion
     /// <summary>
     /// 是否进入桌面
     /// </summary>
        public static bool IsGoToDesktop()
        {
            // Polls with no sleep until an explorer process is listed, so the call blocks for as
            // long as there is none.
            Process[] processes;
            do
            {
                processes = Process.GetProcessesByName("explorer");
            }
            while (processes.Length <= 0);
            
                IntPtr desktopHandle = FindWindow("ApplicationManager_DesktopShellWindow", null);
                int i = 0;

                // Runs up to 50 passes 100 ms apart, about five seconds. If the window is found
                // but cannot be made foreground, the handle is reset to zero and looked up again.
                // Breaking at pass 50 leaves a zero handle, so the result is false.
                while (true)
                {
                    if (desktopHandle != IntPtr.Zero)
                    {
                        BringWindowToTop(desktopHandle);//将一个窗口置顶

                        SetForegroundWindow(desktopHandle);//激活一个窗口

                        if (GetForegroundWindow() == desktopHandle)
                            break;

                        desktopHandle = IntPtr.Zero;
                    }

                    i++;
                    if (i == 50)
                        break;

                    //如果窗口并没有加载完成，最多等待五秒
                    Thread.Sleep(100);
                    desktopHandle = FindWindow("ApplicationManager_DesktopShellWindow", null);

                }

                // True only when the window was found and confirmed as the foreground window.
                return desktopHandle == IntPtr.Zero ? false : true;
                
            
        }
        /// <summary>
        /// 检查程序是否开机自启动
        /// </summary>
        public static bool IsAutoStartup(string name)
        {
            bool result = false;
            // Returns true only for a non-empty value. Any exception, such as a null key when the
            // Run key is missing, gives false.
            RegistryKey loca = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);
            try{
                string pathValue = (string)loca.GetValue(name);
                loca.Close();
                result = string.IsNullOrEmpty(pathValue) ? false : true;
            }catch(Exception)
            {
            }

            return result;
        }

        //用Ping启动是否能上网
        public static bool MyPing(string[] urls, out int errorCount)
        {
            bool result = true;
            Ping p = new Ping();
            errorCount = 0;
            try
            {
                PingReply reply;
                for (int i = 0; i < urls.Length; i++)
                {
                    // Each host gets one 500 ms echo attempt, and each failure counts once.
                    reply = p.Send(urls[i],500);
                    if (reply.Status != IPStatus.Success)
                    {
                        result = false;
                        errorCount++;

                    }
                    Console.WriteLine("Ping " + urls[i] + "    " + reply.Status);
                }
            }
            catch
            {
                result = false;
                // Any exception marks every URL as failed. With three URLs and a throw on the
                // second, errorCount is 3 and not 1.
                errorCount = urls.Length;
            }

            p.Dispose();
            return result;
        }


        //获取网页源代码:
        public static ArrayList GetSource(string PageUrl)
        {
            // Returns the page as a list of lines, an empty list when there is no response stream,
            // and null on any failure; the finally block closes the response in every case.
            ArrayList alSource = new ArrayList();
            WebResponse response = null;
            try
            {
                //用指定的URI生成一个WebRequest类
                WebRequest request = WebRequest.Create(PageUrl);
                request.Timeout = 10000;  // 设置超时时间
                //得到的响应
                response = request.GetResponse();
                Stream mystream = response.GetResponseStream();
               //如果乱码 修改编码方式 GB2312 此处为修改区！！"GB2312"
                Encoding encode = Encoding.GetEncoding("GB2312");
                if (mystream != null)
                {
                    //从服务器上读取信息
                    StreamReader sr = new StreamReader(mystream, encode);

                    String line;
                    //读取网页的源代码
                    while ((line = sr.ReadLine()) != null)
                    {
                        alSource.Add(line);
                    }
                    mystream.Close();
                    sr.Close();

                }
                return alSource;
            }
            catch (Exception)
            {
                //响应异常的处理
                alSource = null;
                return null;
            }
            finally
            {
                if (response != null)
                    response.Close();
            }
        }

        /// <summary>
        /// Settings file beside the executable, created when Share is first used.
        /// </summary>
        public static IniFiles WIniFiles = new IniFiles(AppDomain.CurrentDomain.BaseDirectory + "NORVINOConfig.ini");
    }

}
