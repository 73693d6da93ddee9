/*
 * Holds a map-plane pixel position as two mutable double coordinates set by the constructor.
 */
namespace BMap
{
    /// <summary>
    /// 像素坐标，y 向北增大
    /// </summary>
    public class Pixel
    {
        public Pixel(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }
    }
}
