/*
 * Stores twelve WPF image sources as six numbered pairs, one day image (D) and one night image (N)
 * per pair, each exposed through a plain read/write property. Callers fill and read the slots in
 * any order, and the class itself never picks between day and night.
 */
using System;
using System.Windows.Media;


namespace CNCalendarWeather
{
    /// <summary>
    /// 气象刷子
    /// 包含了6组白天与夜晚的气象图案
    /// </summary>
    public class WeatherBrush : IDisposable
    {
        /// <summary>
        /// Each backing field starts as null and stays null until its matching property is set, so
        /// readers must expect null for any unfilled pair.
        /// </summary>
        ImageSource _imgd1, _imgn1, _imgd2, _imgn2, _imgd3, _imgn3, _imgd4, _imgn4;
        ImageSource _imgd5, _imgn5, _imgd6, _imgn6;

        /// <summary>
        /// Every setter stores the given reference as is, without validation, so null or the same
        /// image in several slots is accepted.
        /// </summary>
        public ImageSource ImgD1
        {
            get { return this._imgd1; }
            set { this._imgd1 = value; }
        }

        public ImageSource ImgN1
        {
            get { return this._imgn1; }
            set { this._imgn1 = value; }
        }

        public ImageSource ImgD2
        {
            get { return this._imgd2; }
            set { this._imgd2 = value; }
        }

        public ImageSource ImgN2
        {
            get { return this._imgn2; }
            set { this._imgn2 = value; }
        }

        public ImageSource ImgD3
        {
            get { return this._imgd3; }
            set { this._imgd3 = value; }
        }

        public ImageSource ImgN3
        {
            get { return this._imgn3; }
            set { this._imgn3 = value; }
        }

        public ImageSource ImgD4
        {
            get { return this._imgd4; }
            set { this._imgd4 = value; }
        }

        public ImageSource ImgN4
        {
            get { return this._imgn4; }
            set { this._imgn4 = value; }
        }

        public ImageSource ImgD5
        {
            get { return this._imgd5; }
            set { this._imgd5 = value; }
        }

        public ImageSource ImgN5
        {
            get { return this._imgn5; }
            set { this._imgn5 = value; }
        }

        public ImageSource ImgD6
        {
            get { return this._imgd6; }
            set { this._imgd6 = value; }
        }

        public ImageSource ImgN6
        {
            get { return this._imgn6; }
            set { this._imgn6 = value; }
        }

        #region IDisposable Members

        /// <summary>
        /// Only tells the garbage collector to skip finalization for this object; the twelve image
        /// fields keep their values after the call.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #endregion

    }

}
