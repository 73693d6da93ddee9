/*
 * Generates three standalone HTML pages that show a Baidu map. WriteIndexPage puts a map at the
 * stored center and zoom into the output directory, with a tile layer of local PNG files, and then
 * opens it. WriteSelectPage writes a coordinate-picking page into the application base directory.
 * On that page a draggable marker can send its position and a zoom offset to the hosting object
 * through window.external. WriteErrorPage writes a fixed error page. Only WriteIndexPage reads the
 * constructor-set fields, and each method overwrites its target file on every call.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using BMap;

namespace MapPages
{
    internal class MapPageWriter
    {
        /// <summary>
        /// Written into the index page's BMap.Point with invariant-culture formatting. A comma
        /// decimal separator therefore never reaches the script.
        /// </summary>
        private LngLat center;
        private string name;
        private int width;
        /// <summary>
        /// Initial zoom passed to centerAndZoom on the index page. After that, the tile layer
        /// requests tiles for whatever zoom the viewer reaches.
        /// </summary>
        private int zoom;
        /// <summary>
        /// Folder that receives index.html. The page's tile URLs are relative, so the tile images
        /// are looked up in a tiles subfolder beside it.
        /// </summary>
        private string outputDirectory;
        private int height;

        /// <summary>
        /// Only stores the values; nothing is validated here, and problems surface only when
        /// WriteIndexPage uses them.
        /// </summary>
        public MapPageWriter(string outputDirectory, LngLat center, int zoom, int width, int height)
        {
            this.outputDirectory = outputDirectory;
            this.center = center;
            this.zoom = zoom;
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Chains to the five-argument constructor for the shared fields, then also stores name.
        /// </summary>
        public MapPageWriter(string outputDirectory, LngLat center, int zoom, int width, int height, string name) : this(outputDirectory, center, zoom, width, height)
        {
            this.name = name;
        }

        /// <summary>
        /// Leaves every field at its default. This suits callers of WriteSelectPage and
        /// WriteErrorPage, which read no fields.
        /// </summary>
        public MapPageWriter()
        {
        }

        /// <summary>
        /// Creates or overwrites index.html and writes the whole page line by line. The writer is
        /// closed before Process.Start, so the file is complete when it is opened.
        /// </summary>
        public void WriteIndexPage()
        {
            var streamWriter = File.CreateText(outputDirectory + "/index.html");
            streamWriter.WriteLine("<!DOCTYPE html>");
            streamWriter.WriteLine("<html>");
            streamWriter.WriteLine("<head>");
            streamWriter.WriteLine("<title>自定义地图类型</title>");
            streamWriter.WriteLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
            streamWriter.WriteLine("<style>");
            streamWriter.WriteLine("html,body,#div_gis {width: 100%;height: 100%; overflow:hidden; font-size:12px; margin:0;font-family:'微软雅黑';}");
            streamWriter.WriteLine(".BMap_cpyCtrl{display:none; }");
            streamWriter.WriteLine(".anchorBL{display:none; }");
            streamWriter.WriteLine("</style>");
            streamWriter.WriteLine("<script type='text/javascript' src='http://api.map.baidu.com/api?v=2.0&ak=YOUR_BAIDU_MAP_AK'></script>");
            streamWriter.WriteLine("</head>");
            streamWriter.WriteLine("<body><div id='div_gis' ></div></body></html>");
            streamWriter.WriteLine("<script type='text/javascript'>");
            streamWriter.WriteLine("var map = new BMap.Map('div_gis');");
            streamWriter.WriteLine("map.enableContinuousZoom();");
            streamWriter.WriteLine("map.enableScrollWheelZoom(true);");
            streamWriter.WriteLine("map.enableScrollWheelZoom();");
            // Invariant culture keeps the decimal point. For example, a longitude of 116.5 becomes
            // "116.5" rather than "116,5", which the script would read as two separate arguments.
            streamWriter.WriteLine(string.Concat("var point = new BMap.Point(",center.Lng.ToString(CultureInfo.InvariantCulture),", ",center.Lat.ToString(CultureInfo.InvariantCulture),");"));
            streamWriter.WriteLine(string.Concat("map.centerAndZoom(point, ", zoom,");"));
            // getTilesUrl maps each tile coordinate and zoom to a relative path. For example, tile
            // x=3, y=5 at zoom 12 loads tiles/12/tile3_5.png.
            streamWriter.WriteLine("var tileLayer = new BMap.TileLayer({isTransparentPng: true});");
            streamWriter.WriteLine("tileLayer.getTilesUrl = function(tileCoord, zoom) {");
            streamWriter.WriteLine("var x = tileCoord.x;");
            streamWriter.WriteLine("var y = tileCoord.y;");
            streamWriter.WriteLine("return 'tiles/' + zoom + '/tile' + x + '_' + y + '.png';");
            streamWriter.WriteLine("}");
            streamWriter.WriteLine("map.addTileLayer(tileLayer);");
            streamWriter.WriteLine("</script>");
            streamWriter.Close();
            Process.Start(outputDirectory + "/index.html");
        }

        /// <summary>
        /// Writes mapselect.html into the application base directory. Only lng and lat are checked.
        /// level serves as the initial zoom and as the starting text of both labels.
        /// </summary>
        public void WriteSelectPage(string lng, string lat, string iconUrl, string iconWidth, string iconHeight, string level)
        {
            // Parsing only validates the text as a script number, in the invariant culture; text
            // that fails is blanked so the default below replaces it.
            try
            {
                double.Parse(lng, NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            catch
            {
                lng = "";
            }
            try
            {
                double.Parse(lat, NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            catch
            {
                lat = "";
            }
            // Blanked or literal "0" values fall back to the default point. For example, lng "abc"
            // fails parsing, becomes "", and is then replaced by 116.011013. Only the exact text
            // "0" is replaced, so "0.0" passes through unchanged.
            if (lng == "" || lng == "0")
            {
                lng = "116.011013";
            }
            if (lat == "" || lat == "0")
            {
                lat = "29.73062";
            }
            // The page is written to the base directory rather than outputDirectory, so each call
            // replaces the previous mapselect.html.
            var streamWriter = File.CreateText(AppDomain.CurrentDomain.BaseDirectory + "mapselect.html");
            streamWriter.WriteLine("<!DOCTYPE html>");
            streamWriter.WriteLine("<html xmlns='http://www.w3.org/1999/xhtml'>");
            streamWriter.WriteLine("<head>");
            streamWriter.WriteLine("<title>拾取坐标</title>");
            streamWriter.WriteLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
            streamWriter.WriteLine("<style>");
            streamWriter.WriteLine("html,body,#div_gis {width: 100%;height: 100%; overflow:hidden; font-size:12px; margin:0;font-family:'微软雅黑';}");
            streamWriter.WriteLine(".BMap_cpyCtrl{display:none; }");
            streamWriter.WriteLine(".anchorBL{display:none; }");
            streamWriter.WriteLine("</style>");
            streamWriter.WriteLine("<script type='text/javascript' src='http://api.map.baidu.com/api?v=2.0&ak=YOUR_BAIDU_MAP_AK'></script>");
            // lblthislevel keeps the initial level. lblzoom is refreshed by the zoomend handler,
            // and SendPoints later subtracts the first from the second.
            streamWriter.WriteLine("</head><body><div style=' position:absolute; left:5px; top:5px; height:40px; width:180px; background-color:#fff; border:1px solid #ccc; line-height:40px; z-index:99;'>&nbsp;&nbsp;定位级别：<label id='lblthislevel'>" + level + "</label>&nbsp;&nbsp;当前级别：<label id='lblzoom'>" + level + "</label></div>");
            streamWriter.WriteLine("<div id='div_gis' ></div></body></html>");
            streamWriter.WriteLine("<script type='text/javascript'>");
            // iconWidth, iconHeight and level go into the script unchecked, so they must be numeric
            // text; a single quote in iconUrl is written as %27 to keep the string literal whole.
            streamWriter.WriteLine("var iconWidth = " + iconWidth + ", iconHeight = " + iconHeight + ",autoValue=50;");
            streamWriter.WriteLine("var map = new BMap.Map('div_gis');");
            // lng and lat are inserted as the original text, so the caller's precision is kept
            // exactly.
            streamWriter.WriteLine("var point = new BMap.Point(" + lng + ", " + lat + ");");
            streamWriter.WriteLine("map.centerAndZoom(point, " + level + ");");
            streamWriter.WriteLine("map.enableContinuousZoom();");
            streamWriter.WriteLine("map.enableScrollWheelZoom(true);");
            streamWriter.WriteLine("map.enableScrollWheelZoom();");
            streamWriter.WriteLine("map.addEventListener('zoomend', function(){document.getElementById('lblzoom').innerHTML=map.getZoom();});");
            // The marker is global so that AddMarker can remove an earlier marker and the menu
            // handlers can show or hide the current one.
            streamWriter.WriteLine("var marker = null;");
            streamWriter.WriteLine("function AddMarker() {");
            // If either side is below 20, both become 20. For example, a 16x32 icon is drawn at
            // 20x20.
            streamWriter.WriteLine("if (iconWidth < 20 || iconHeight < 20) {iconWidth = 20;iconHeight = 20; }");
            streamWriter.WriteLine("if (marker != null) { map.removeOverlay(marker); marker = null; }");
            streamWriter.WriteLine("var icons = new BMap.Icon('" + iconUrl.Replace("'", "%27") + "', new BMap.Size(iconWidth, iconHeight));");
            streamWriter.WriteLine("icons.setImageSize({ width: iconWidth, height: iconHeight });");
            streamWriter.WriteLine("marker = new BMap.Marker(point, { icon: icons });");
            streamWriter.WriteLine("marker.enableDragging();");
            streamWriter.WriteLine("map.addOverlay(marker);");
            // Two menus are created. The marker's menu offers show, hide and submit, and the map's
            // menu adds zoom in and zoom out.
            streamWriter.WriteLine("var markerMenu = new BMap.ContextMenu();");
            streamWriter.WriteLine("markerMenu.addItem(new BMap.MenuItem('显示图片', ImgMax));");
            streamWriter.WriteLine("markerMenu.addItem(new BMap.MenuItem('隐藏图片', ImgMin));");
            streamWriter.WriteLine("markerMenu.addItem(new BMap.MenuItem('提交坐标', SendPoints));");
            streamWriter.WriteLine("var markerMenu1 = new BMap.ContextMenu();");
            streamWriter.WriteLine("markerMenu1.addItem(new BMap.MenuItem('显示图片', ImgMax));");
            streamWriter.WriteLine("markerMenu1.addItem(new BMap.MenuItem('隐藏图片', ImgMin));");
            streamWriter.WriteLine("markerMenu1.addItem(new BMap.MenuItem('放大级别', function(){SetZoom(1);}));");
            streamWriter.WriteLine("markerMenu1.addItem(new BMap.MenuItem('缩小级别', function(){SetZoom(-1);}));");
            streamWriter.WriteLine("markerMenu1.addItem(new BMap.MenuItem('提交坐标', SendPoints));");
            // AddMarker runs once when the script loads, so the marker appears at the start point
            // immediately.
            streamWriter.WriteLine("marker.addContextMenu(markerMenu);map.addContextMenu(markerMenu1);}AddMarker();");
            streamWriter.WriteLine("function ImgMax() {marker.show();}");
            streamWriter.WriteLine("function ImgMin() {marker.hide();}");
            // Moves the zoom by the given step relative to the current zoom, e.g. +1 or -1 from
            // the menu.
            streamWriter.WriteLine("function SetZoom(zoom){map.setZoom(map.getZoom()+zoom);}");
            streamWriter.WriteLine("function SendPoints() {");
            // Offset between the current zoom and the initial level. For example, with an initial
            // level of 12 and a current zoom of 14, levelZoom is 2.
            streamWriter.WriteLine("var levelZoom=parseInt(document.getElementById('lblzoom').innerHTML)-parseInt(document.getElementById('lblthislevel').innerHTML);");
            streamWriter.WriteLine("if (confirm('是否确定提交当前中心点坐标？')) {");
            // Sends the marker's current position, which can differ from the start point after
            // dragging. The hosting object exposed as window.external must provide ShowLngLat
            // accepting two strings and a number.
            streamWriter.WriteLine("window.external.ShowLngLat(marker.getPosition().lng.toString(),marker.getPosition().lat.toString(),levelZoom);}}");
            streamWriter.WriteLine("</script>");
            streamWriter.Close();
        }

        /// <summary>
        /// Writes a fixed page to ERROR.html in the base directory, taking no input. Its background
        /// image 404.png is a relative path, so it is looked up beside that file.
        /// </summary>
        public void WriteErrorPage()
        {
            var streamWriter = File.CreateText(AppDomain.CurrentDomain.BaseDirectory + "ERROR.html");
            streamWriter.WriteLine("<!DOCTYPE html>");
            streamWriter.WriteLine("<html xmlns='http://www.w3.org/1999/xhtml'>");
            streamWriter.WriteLine("<head>");
            streamWriter.WriteLine("<title>ERRPR</title>");
            streamWriter.WriteLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
            streamWriter.WriteLine("<style>");
            streamWriter.WriteLine("h2{font-weight:normal;}");
            streamWriter.WriteLine(".error{ background:url(404.png) no-repeat; width:490px; text-align:center; margin:0 auto; margin-top:75px;padding-top:65px;}");
            streamWriter.WriteLine(".error h2{font-size:22px; padding-left:154px;}");
            streamWriter.WriteLine(".error p{padding-left:154px; line-height:35px;color:#717678;}");
            streamWriter.WriteLine(".reindex{padding-left:154px;}");
            streamWriter.WriteLine(".reindex a{width:115px; height:35px; font-size:14px; font-weight:bold; color:#fff; background:#3c95c8; display:block; line-height:35px; text-align:center;border-radius: 3px; margin-top:20px;}");
            streamWriter.WriteLine("</style>");
            streamWriter.WriteLine("</head>");
            streamWriter.WriteLine("<body style='background:#edf6fa; text-align:center;'>");
            streamWriter.WriteLine("<div class='error'>");
            streamWriter.WriteLine("<h2>非常遗憾，您访问的页面不存在！</h2>");
            streamWriter.WriteLine("<p>看到这个提示，就自认倒霉吧!</p>");
            streamWriter.WriteLine("</div>");
            streamWriter.WriteLine("</body>");
            streamWriter.WriteLine("</html>");
            streamWriter.Close();
        }
    }
}
