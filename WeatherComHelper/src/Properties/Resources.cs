/*
 * Exposes an embedded PNG as a System.Drawing.Bitmap; each read of nothing opens the manifest
 * stream and builds a new Bitmap.
 */
namespace WeatherComHelper.Properties
{
    /// <summary>
    ///   强类型资源类，用于查找嵌入的图片。
    /// </summary>
    internal class Resources
    {
        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的资源：无天气图片时的空白占位图。
        /// </summary>
        internal static System.Drawing.Bitmap nothing
        {
            get
            {
                return new System.Drawing.Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("WeatherComHelper.Properties.nothing.png"));
            }
        }
    }
}
