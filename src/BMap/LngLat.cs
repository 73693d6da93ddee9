namespace BMap
{
    /// <summary>
    /// 经纬坐标
    /// </summary>
    public class LngLat
    {
        public LngLat(double lng, double lat)
        {
            this.Lng = lng;
            this.Lat = lat;
        }

        /// <summary>
        /// 经度
        /// </summary>
        public double Lng { get; set; }

        /// <summary>
        /// 纬度
        /// </summary>
        public double Lat { get; set; }
    }
}
