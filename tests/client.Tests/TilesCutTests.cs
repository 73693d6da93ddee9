/*
 * Tests the picture cutter. CutTiles writes 256-pixel PNG tiles of a picture placed at a centre,
 * one folder per zoom, named tileX_Y.png. The TilesCut page fills its fields from a map pick and
 * writes mapselect.html for choosing a centre. It also runs a cut on a worker that clears
 * Home.IsCut, writes index.html and saves the settings. Each test instance writes into its own
 * temp folder. Tests that build the page first call Config.Reset, because the page and the cut
 * share the saved settings.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BMap;
using client;
using Xunit;

public class TilesCutTests
{
    /// <summary>
    /// This is the same point as the first row of the projection reference values.
    /// </summary>
    private static readonly LngLat Center = new LngLat(116.404, 39.915);
    // A quote in the folder's name, as in a user's name, reaches the pages' script.
    private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "d'" + Path.GetRandomFileName())).FullName;

    /// <summary>
    /// A 600x400 picture, one colour a quadrant: red, green above blue, yellow.
    /// </summary>
    private string MakePicture()
    {
        string file = Path.Combine(this.folder, "picture.png");
        using (Bitmap picture = new Bitmap(600, 400))
        using (Graphics g = Graphics.FromImage(picture))
        {
            g.FillRectangle(Brushes.Red, 0, 0, 300, 200);
            g.FillRectangle(Brushes.Lime, 300, 0, 300, 200);
            g.FillRectangle(Brushes.Blue, 0, 200, 300, 200);
            g.FillRectangle(Brushes.Yellow, 300, 200, 300, 200);
            picture.Save(file, ImageFormat.Png);
        }
        return file;
    }

    private static T Field<T>(Control page, string name) where T : Control
    {
        // A name that matches no direct child gives null, and casting null to T succeeds, so a
        // wrong name only fails where the control is used.
        return (T)page.Controls[name];
    }

    /// <summary>
    /// Runs the action in a culture that writes decimals with a comma, here and on new threads.
    /// </summary>
    private static void InCommaCulture(Action action)
    {
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        // The culture is set both on this thread and as the default for new threads, so a cut on a
        // worker thread also writes decimals with a comma. The finally block clears the default
        // and restores this thread's culture even if the action throws.
        CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
        try
        {
            action();
        }
        finally
        {
            CultureInfo.DefaultThreadCurrentCulture = null;
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    private static Color ColorAt(string output, int zoom, double x, double y)
    {
        int tileX = (int)Math.Floor(x / 256);
        int tileY = (int)Math.Floor(y / 256);
        using (Bitmap tile = new Bitmap(Path.Combine(output, "tiles", zoom.ToString(), "tile" + tileX + "_" + tileY + ".png")))
        {
            // Tile Y grows northward while bitmap rows grow downward, so the row is counted from
            // the tile's top edge. For example, y = 600 gives tileY = 2 and row 3 * 256 - 600 =
            // 168.
            return tile.GetPixel((int)(x - tileX * 256), (int)((tileY + 1) * 256 - y));
        }
    }

    [Fact]
    public void CutsEveryTileThePictureCoversAtEachLevel()
    {
        // The picture is 600x400 and is cut for zooms 14 and 15, with progress text ignored; the
        // returned size must be the picture's own size.
        Size size = TilesCut.TilesCut.CutTiles(this.MakePicture(), this.folder, Center, 14, 15, 15, text => { });

        Assert.Equal(new Size(600, 400), size);
        MercatorProjection projection = new MercatorProjection();
        foreach (int zoom in new[] { 14, 15 })
        {
            // Relative to zoom 15, the picture spans size times 2^(zoom-15): 600x400 at 15 and
            // 300x200 at 14.
            double scale = Math.Pow(2, zoom - 15);
            Pixel center = projection.LngLatToPixel(Center, zoom);
            // The expected range covers every tile that the scaled box reaches into. For example,
            // a low edge at 700 gives tile 2, a high edge at 1000 gives ceil(3.9) - 1 = 3, and a
            // high edge at exactly 1024 also gives 3, since that edge only touches tile 4.
            int minX = (int)Math.Floor((center.X - 300 * scale) / 256);
            int maxX = (int)Math.Ceiling((center.X + 300 * scale) / 256) - 1;
            int minY = (int)Math.Floor((center.Y - 200 * scale) / 256);
            int maxY = (int)Math.Ceiling((center.Y + 200 * scale) / 256) - 1;
            var expected = from x in Enumerable.Range(minX, maxX - minX + 1)
                           from y in Enumerable.Range(minY, maxY - minY + 1)
                           select "tile" + x + "_" + y + ".png";
            string[] written = Directory.GetFiles(Path.Combine(this.folder, "tiles", zoom.ToString())).Select(Path.GetFileName).ToArray();
            Assert.Equal(expected.OrderBy(n => n), written.OrderBy(n => n));
        }

        // At its own level the picture keeps its pixels: 100 px west and north of its centre is red,
        // east and south is yellow; north of it nothing is drawn.
        Pixel at15 = projection.LngLatToPixel(Center, 15);
        // Adding 100 to Y moves north, because tile Y grows northward.
        Assert.Equal(Color.Red.ToArgb(), ColorAt(this.folder, 15, at15.X - 100, at15.Y + 100).ToArgb());
        Assert.Equal(Color.Yellow.ToArgb(), ColorAt(this.folder, 15, at15.X + 100, at15.Y - 100).ToArgb());
        // At zoom 14 the pixel is halved and the picture is 200 px tall, so 102 px north of its
        // centre lies 2 px past its top edge; only the alpha is checked, and it must be 0.
        Assert.Equal(0, ColorAt(this.folder, 14, at15.X / 2, at15.Y / 2 + 102).A);
    }

    [Fact]
    public void TakesTheMapsPickAndItsZoom()
    {
        Config.Reset();
        TilesCut.TilesCut page = new TilesCut.TilesCut(new ParamMain());

        // The map's zoom of 2 must show as 17 in numThisZoom, not be copied as 2.
        page.ShowLngLat("116.5", "39.9", 2);

        Assert.Equal("116.5", Field<TextBox>(page, "txtLng").Text);
        Assert.Equal("39.9", Field<TextBox>(page, "txtLat").Text);
        Assert.Equal(17, Field<NumericUpDown>(page, "numThisZoom").Value);
    }

    [Fact]
    public void WritesTheSelectPageAtTheTypedCentre()
    {
        Config.Reset();
        TilesCut.TilesCut page = new TilesCut.TilesCut(new ParamMain());
        string picture = this.MakePicture();
        Field<TextBox>(page, "txtImage").Text = picture;
        Field<TextBox>(page, "txtLng").Text = "116.404";
        Field<TextBox>(page, "txtLat").Text = "39.915";

        // btnSelect_Click is private, so it is called by reflection with a null sender. Under the
        // comma culture, the check below proves the coordinates are written with points, as
        // 116.404 and not 116,404.
        InCommaCulture(() => typeof(TilesCut.TilesCut).GetMethod("btnSelect_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { null, EventArgs.Empty }));

        string html = File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "mapselect.html");
        Assert.Contains("new BMap.Point(116.404, 39.915);", html);
        // The picture goes in as a file URI with its quote turned into %27. The folder name holds
        // a quote, and the URI sits inside a single-quoted script string.
        Assert.Contains("new BMap.Icon('" + new Uri(picture).AbsoluteUri.Replace("'", "%27") + "',", html);
    }

    [Fact]
    public void CutsOnTheWorkerAndWritesTheIndexPage()
    {
        InCommaCulture(this.CutOnTheWorker);
    }

    private void CutOnTheWorker()
    {
        Config.Reset();
        Home home = new Home();
        home.paramM.ThisForm = home;
        TilesCut.TilesCut page = new TilesCut.TilesCut(home.paramM);
        Field<TextBox>(page, "txtImage").Text = this.MakePicture();
        Field<TextBox>(page, "txtOutput").Text = this.folder;
        Field<TextBox>(page, "txtLng").Text = "116.404";
        Field<TextBox>(page, "txtLat").Text = "39.915";
        Field<NumericUpDown>(page, "numMinZoom").Value = 15;
        Field<NumericUpDown>(page, "numMaxZoom").Value = 15;
        // Reading Handle makes sure the page's window handle exists before the cut starts.
        IntPtr handle = page.Handle;

        page.StartCut();
        Assert.True(home.IsCut);
        // Messages are pumped for up to 60 seconds so the forms can handle them while the worker
        // runs; if time runs out, the next assertion fails with IsCut still set.
        DateTime end = DateTime.Now.AddSeconds(60);
        while (home.IsCut && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }

        Assert.False(home.IsCut);
        Assert.NotEmpty(Directory.GetFiles(Path.Combine(this.folder, "tiles", "15")));
        // The index must centre on the typed point at zoom 15, with the decimals written with
        // points even though the culture uses commas.
        string index = File.ReadAllText(Path.Combine(this.folder, "index.html"));
        Assert.Contains("new BMap.Point(116.404, 39.915);", index);
        Assert.Contains("map.centerAndZoom(point, 15);", index);
        Assert.Contains("thiszoom=15", File.ReadAllText(Config.Path));
        // Reopened, the page takes the settings that the cut saved.
        Assert.Equal("116.404", Field<TextBox>(new TilesCut.TilesCut(home.paramM), "txtLng").Text);
    }
}
