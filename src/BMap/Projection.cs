namespace BMap
{
    /// <summary>
    /// 投影转换类
    /// </summary>
    public abstract class Projection
    {
        /// <summary>
        /// <para>构造函数</para>
        /// </summary>
        protected Projection()
        {
        }

        /// <summary>
        /// 将经纬坐标根据传入的缩放等级转换为像素值
        /// </summary>
        /// <param name="lngLat">经纬坐标</param>
        /// <param name="zoom">缩放等级</param>
        /// <returns>转换后的像素值</returns>
        public abstract Pixel LngLatToPixel(LngLat lngLat, double zoom);

        /// <summary>
        /// 将坐标根据传入的缩放等级转换为经纬坐标
        /// </summary>
        /// <param name="pixel">像素值</param>
        /// <param name="zoom">缩放等级</param>
        /// <returns>转换后的经纬坐标</returns>
        public abstract LngLat PixelToLngLat(Pixel pixel, double zoom);
    }
}
