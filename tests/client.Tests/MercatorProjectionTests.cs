/*
 * Checks that the projection turns a longitude and latitude into pixel coordinates at zooms 18 and
 * 15, each within 0.01 of a reference value. It then checks that turning the zoom 15 pixel back
 * gives the starting point within 1e-6 degrees.
 */
using BMap;
using Xunit;

public class MercatorProjectionTests
{
    // Reference values of ../shared/bd09mc.md: one point in each latitude band used, and one west
    // and south of 0, 0.
    [Theory]
    [InlineData(116.404, 39.915, 12958175.00, 4825923.77, 1619771.88, 603240.47)]
    [InlineData(116.011013, 29.73062, 12914427.41, 3447586.26, 1614303.43, 430948.28)]
    [InlineData(-58.3816, -34.6037, -6499080.70, -4085664.80, -812385.09, -510708.10)]
    public void GivesTheMapsPixelsAndComesBack(double lng, double lat, double x18, double y18, double x15, double y15)
    {
        MercatorProjection projection = new MercatorProjection();

        Pixel at18 = projection.LngLatToPixel(new LngLat(lng, lat), 18);
        // Each zoom 15 value is its zoom 18 value divided by 8, e.g. 12958175.00 / 8 =
        // 1619771.875, so two levels also test the scaling by two per level.
        Pixel at15 = projection.LngLatToPixel(new LngLat(lng, lat), 15);
        Assert.Equal(x18, at18.X, 0.01);
        Assert.Equal(y18, at18.Y, 0.01);
        Assert.Equal(x15, at15.X, 0.01);
        Assert.Equal(y15, at15.Y, 0.01);

        LngLat back = projection.PixelToLngLat(at15, 15);
        Assert.Equal(lng, back.Lng, 1e-6);
        Assert.Equal(lat, back.Lat, 1e-6);
    }
}
