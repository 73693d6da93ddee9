/*
 * Cuts one picture into 256×256 transparent PNG tiles for each level from a minimum to a maximum.
 * The picture is placed by a center point and by the level at which it shows at its own pixel
 * size. Inputs come from the CutConfig section of config.ini and from the map-select page, which
 * calls ShowLngLat through ObjectForScripting. btnCut_Click validates the inputs, then StartCut
 * saves the settings, sets IsCut and starts a thread running CutData. CutData cuts the tiles,
 * writes the preview page and reports progress through Invoke.
 */
namespace TilesCut
{
    using BMap;
    using client;
    using MapPages;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// 切图页面：把一张图片按地图级别切成 256×256 的透明瓦片
    /// </summary>
    [ComVisible(true)]
    public class TilesCut : Form
    {
        public TilesCut(ParamMain paramM)
        {
            this.InitializeComponent();
            this.paramM = paramM;
            // Lets the page in webBrowser call this form's public methods, such as ShowLngLat;
            // this needs the class to be ComVisible.
            this.webBrowser.ObjectForScripting = this;
            // 空值保留控件的默认值
            string lng = ReadConfig("lng");
            string lat = ReadConfig("lat");
            if (lng != "")
            {
                this.txtLng.Text = lng;
            }
            if (lat != "")
            {
                this.txtLat.Text = lat;
            }
            // A missing or non-numeric value leaves the designer defaults of 12, 16 and 15; a
            // number outside 3 to 19 is clamped.
            LoadZoom(this.numMinZoom, "minzoom");
            LoadZoom(this.numMaxZoom, "maxzoom");
            LoadZoom(this.numThisZoom, "thiszoom");
        }

        private static string ConfigPath
        {
            get { return publicfunction.GetPath + "config.ini"; }
        }

        private static string ReadConfig(string key)
        {
            return OperateIniFile.ReadIniData("CutConfig", key, "", ConfigPath).Trim();
        }

        private static void LoadZoom(NumericUpDown num, string key)
        {
            int zoom;
            if (int.TryParse(ReadConfig(key), out zoom))
            {
                SetZoom(num, zoom);
            }
        }

        /// <summary>
        /// 级别限制在地图的 3 到 19 级之内
        /// </summary>
        private static void SetZoom(NumericUpDown num, decimal zoom)
        {
            // NumericUpDown throws if Value is set outside Minimum..Maximum, so the value is
            // clamped first: 22 becomes 19 and 1 becomes 3.
            num.Value = Math.Max(num.Minimum, Math.Min(num.Maximum, zoom));
        }

        /// <summary>
        /// 地图选点页面（mapselect.html）通过 window.external 回传图片中心点与缩放的级别数
        /// </summary>
        public void ShowLngLat(string lng, string lat, int levelZoom)
        {
            // The texts are kept as given and are only parsed in btnCut_Click; with numThisZoom at
            // 15, a levelZoom of 2 gives 17, and a sum above 19 or below 3 is clamped.
            this.txtLng.Text = lng;
            this.txtLat.Text = lat;
            // 选点时图片保持像素大小，地图放大几级，原图级别就相应移动几级
            SetZoom(this.numThisZoom, this.numThisZoom.Value + levelZoom);
        }

        /// <summary>
        /// 按各级别切图，瓦片写到 output/tiles/级别/tile{x}_{y}.png，返回图片原始大小
        /// </summary>
        public static Size CutTiles(string image, string output, LngLat center, int minZoom, int maxZoom, int thisZoom, Action<string> progress)
        {
            MercatorProjection projection = new MercatorProjection();
            // The picture is loaded once for all levels and disposed on return, after its Size has
            // been read.
            using (Bitmap picture = new Bitmap(image))
            {
                for (int zoom = minZoom; zoom <= maxZoom; zoom++)
                {
                    progress("正在切第 " + zoom + " 级瓦片（" + (zoom - minZoom + 1) + "/" + (maxZoom - minZoom + 1) + "）……");
                    // At thisZoom the picture keeps its pixel size, and each level up doubles it:
                    // with thisZoom 15, a 1000×800 picture becomes 4000×3200 at level 17 and
                    // 250×200 at level 13.
                    double scale = Math.Pow(2, zoom - thisZoom);
                    double width = picture.Width * scale;
                    double height = picture.Height * scale;
                    // 像素 y 向北增大，图片左上角为 (left, top)
                    Pixel pixel = projection.LngLatToPixel(center, zoom);
                    double left = pixel.X - width / 2;
                    double top = pixel.Y + height / 2;
                    string folder = Path.Combine(Path.Combine(output, "tiles"), zoom.ToString());
                    Directory.CreateDirectory(folder);
                    // Only tiles that overlap the picture are made: left 1000 and width 600 give
                    // minX 3 (floor of 3.9) and maxX 6 (ceiling of 6.25, minus one).
                    int minX = (int)Math.Floor(left / 256);
                    int maxX = (int)Math.Ceiling((left + width) / 256) - 1;
                    // Rows are bounded by the south edge, top - height: top 5000 and height 300
                    // give minY 18 and maxY 19.
                    int minY = (int)Math.Floor((top - height) / 256);
                    int maxY = (int)Math.Ceiling(top / 256) - 1;
                    for (int x = minX; x <= maxX; x++)
                    {
                        for (int y = minY; y <= maxY; y++)
                        {
                            // A new 32bpp ARGB bitmap starts fully transparent, so the parts of a
                            // tile outside the picture stay clear.
                            using (Bitmap tile = new Bitmap(256, 256, PixelFormat.Format32bppArgb))
                            {
                                // The whole scaled picture is drawn offset by the tile's origin
                                // and clipped to 256×256; with top 5000 and y 19, its north edge
                                // lands on row 120.
                                using (Graphics g = Graphics.FromImage(tile))
                                {
                                    // 瓦片第 0 行是它的北边 (y + 1) * 256
                                    g.DrawImage(picture, new RectangleF((float)(left - x * 256), (float)((y + 1) * 256 - top), (float)width, (float)height));
                                }
                                tile.Save(Path.Combine(folder, "tile" + x + "_" + y + ".png"), ImageFormat.Png);
                            }
                        }
                    }
                    GC_Collect.ClearMemory();
                }
                return picture.Size;
            }
        }

        /// <summary>
        /// 保存设置，在后台线程中切图
        /// </summary>
        public void StartCut()
        {
            // Settings are saved before the cut starts, so they are restored next time even if the
            // cut fails.
            OperateIniFile.WriteIniData("CutConfig", "lng", this.txtLng.Text.Trim(), ConfigPath);
            OperateIniFile.WriteIniData("CutConfig", "lat", this.txtLat.Text.Trim(), ConfigPath);
            OperateIniFile.WriteIniData("CutConfig", "minzoom", this.numMinZoom.Value.ToString(), ConfigPath);
            OperateIniFile.WriteIniData("CutConfig", "maxzoom", this.numMaxZoom.Value.ToString(), ConfigPath);
            OperateIniFile.WriteIniData("CutConfig", "thiszoom", this.numThisZoom.Value.ToString(), ConfigPath);
            // IsCut on ThisForm stays true until CutData's finally block clears it.
            this.paramM.ThisForm.IsCut = true;
            this.btnCut.Enabled = false;
            // Control values are read here on the UI thread; the worker thread only gets these
            // copies.
            string image = this.txtImage.Text;
            string output = this.txtOutput.Text.Trim();
            // Parse does not throw here because btnCut_Click, the caller, has already checked both
            // texts with the same style and culture.
            LngLat center = new LngLat(double.Parse(this.txtLng.Text, NumberStyles.Float, CultureInfo.InvariantCulture), double.Parse(this.txtLat.Text, NumberStyles.Float, CultureInfo.InvariantCulture));
            int minZoom = (int)this.numMinZoom.Value;
            int maxZoom = (int)this.numMaxZoom.Value;
            int thisZoom = (int)this.numThisZoom.Value;
            new Thread(() => this.CutData(image, output, center, minZoom, maxZoom, thisZoom)).Start();
        }

        private void CutData(string image, string output, LngLat center, int minZoom, int maxZoom, int thisZoom)
        {
            // Any failure, in cutting or in writing the page, is logged and shown in the progress
            // label instead of escaping the worker thread.
            try
            {
                Size size = CutTiles(image, output, center, minZoom, maxZoom, thisZoom, this.ShowProgress);
                this.ShowProgress("切图完成，正在打开预览页面……");
                new MapPageWriter(output, center, thisZoom, size.Width, size.Height, Path.GetFileName(image)).WriteIndexPage();
                this.ShowProgress("切图完成！");
            }
            catch (Exception ex)
            {
                publicfunction.Log("切图失败：" + ex.Message);
                this.ShowProgress("切图失败：" + ex.Message);
            }
            finally
            {
                // The button is re-enabled through Invoke because this code runs on the worker
                // thread; IsCut is then cleared whatever the outcome.
                base.Invoke(new MethodInvoker(() => this.btnCut.Enabled = true));
                this.paramM.ThisForm.IsCut = false;
            }
        }

        private void ShowProgress(string text)
        {
            base.Invoke(new MethodInvoker(() => this.lblProgress.Text = text));
        }

        private void btnImage_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "图片文件|*.png;*.jpg;*.jpeg;*.bmp;*.gif";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.txtImage.Text = dialog.FileName;
            }
        }

        private void btnOutput_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.txtOutput.Text = dialog.SelectedPath;
            }
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // The picture must exist because its width and height are read for the select page.
            if (!File.Exists(this.txtImage.Text))
            {
                MessageBox.Show("请先选择要切的图片！");
                return;
            }
            // Image.FromFile keeps the file open until it is disposed, so the image is released as
            // soon as its size is read.
            using (Image picture = Image.FromFile(this.txtImage.Text))
            {
                // The picture path is passed as a file URI so the page can load it, along with the
                // picture's size and the current original level.
                new MapPageWriter().WriteSelectPage(this.txtLng.Text, this.txtLat.Text, new Uri(this.txtImage.Text).AbsoluteUri, picture.Width.ToString(), picture.Height.ToString(), this.numThisZoom.Value.ToString());
            }
            this.webBrowser.Navigate(AppDomain.CurrentDomain.BaseDirectory + "mapselect.html");
        }

        private void btnCut_Click(object sender, EventArgs e)
        {
            double lng;
            double lat;
            // Checks run in order and the first failure shows its message; lng and lat are parsed
            // here only to validate, and StartCut parses them again.
            if (!this.paramM.IsReg)
            {
                MessageBox.Show("软件未注册，请到【注册】页面注册后再切图！");
            }
            else if (!File.Exists(this.txtImage.Text))
            {
                MessageBox.Show("请选择要切的图片！");
            }
            else if (this.txtOutput.Text.Trim() == "")
            {
                MessageBox.Show("请选择瓦片输出目录！");
            }
            else if (!double.TryParse(this.txtLng.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out lng) || !double.TryParse(this.txtLat.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out lat))
            {
                MessageBox.Show("请输入正确的经纬度！");
            }
            else if (this.numMinZoom.Value > this.numMaxZoom.Value)
            {
                MessageBox.Show("最小级别不能大于最大级别！");
            }
            else
            {
                this.StartCut();
            }
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.txtImage = new TextBox();
            this.txtOutput = new TextBox();
            this.txtLng = new TextBox();
            this.txtLat = new TextBox();
            this.numMinZoom = new NumericUpDown();
            this.numMaxZoom = new NumericUpDown();
            this.numThisZoom = new NumericUpDown();
            this.btnImage = new Button();
            this.btnOutput = new Button();
            this.btnSelect = new Button();
            this.btnCut = new Button();
            this.lblProgress = new Label();
            this.webBrowser = new WebBrowser();
            ((ISupportInitialize)this.numMinZoom).BeginInit();
            ((ISupportInitialize)this.numMaxZoom).BeginInit();
            ((ISupportInitialize)this.numThisZoom).BeginInit();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(20, 20);
            this.label1.Text = "切图图片：";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(20, 55);
            this.label2.Text = "输出目录：";
            this.label3.AutoSize = true;
            this.label3.Location = new Point(20, 90);
            this.label3.Text = "中心经度：";
            this.label4.AutoSize = true;
            this.label4.Location = new Point(240, 90);
            this.label4.Text = "中心纬度：";
            this.label5.AutoSize = true;
            this.label5.Location = new Point(20, 125);
            this.label5.Text = "最小级别：";
            this.label6.AutoSize = true;
            this.label6.Location = new Point(240, 125);
            this.label6.Text = "最大级别：";
            this.label7.AutoSize = true;
            this.label7.Location = new Point(460, 125);
            this.label7.Text = "原图级别：";
            this.txtImage.Location = new Point(90, 16);
            this.txtImage.Name = "txtImage";
            this.txtImage.Size = new Size(420, 21);
            this.txtOutput.Location = new Point(90, 51);
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.Size = new Size(420, 21);
            this.txtLng.Location = new Point(90, 86);
            this.txtLng.Name = "txtLng";
            this.txtLng.Size = new Size(130, 21);
            this.txtLat.Location = new Point(310, 86);
            this.txtLat.Name = "txtLat";
            this.txtLat.Size = new Size(130, 21);
            this.numMinZoom.Location = new Point(90, 121);
            this.numMinZoom.Maximum = 19;
            this.numMinZoom.Minimum = 3;
            this.numMinZoom.Name = "numMinZoom";
            this.numMinZoom.Size = new Size(60, 21);
            this.numMinZoom.Value = 12;
            this.numMaxZoom.Location = new Point(310, 121);
            this.numMaxZoom.Maximum = 19;
            this.numMaxZoom.Minimum = 3;
            this.numMaxZoom.Name = "numMaxZoom";
            this.numMaxZoom.Size = new Size(60, 21);
            this.numMaxZoom.Value = 16;
            this.numThisZoom.Location = new Point(530, 121);
            this.numThisZoom.Maximum = 19;
            this.numThisZoom.Minimum = 3;
            this.numThisZoom.Name = "numThisZoom";
            this.numThisZoom.Size = new Size(60, 21);
            this.numThisZoom.Value = 15;
            this.btnImage.Location = new Point(520, 15);
            this.btnImage.Name = "btnImage";
            this.btnImage.Size = new Size(80, 23);
            this.btnImage.Text = "选择图片";
            this.btnImage.Click += new EventHandler(this.btnImage_Click);
            this.btnOutput.Location = new Point(520, 50);
            this.btnOutput.Name = "btnOutput";
            this.btnOutput.Size = new Size(80, 23);
            this.btnOutput.Text = "选择目录";
            this.btnOutput.Click += new EventHandler(this.btnOutput_Click);
            this.btnSelect.Location = new Point(460, 85);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new Size(80, 23);
            this.btnSelect.Text = "地图选点";
            this.btnSelect.Click += new EventHandler(this.btnSelect_Click);
            this.btnCut.Location = new Point(20, 155);
            this.btnCut.Name = "btnCut";
            this.btnCut.Size = new Size(100, 28);
            this.btnCut.Text = "开始切图";
            this.btnCut.Click += new EventHandler(this.btnCut_Click);
            this.lblProgress.AutoSize = true;
            this.lblProgress.ForeColor = Color.SteelBlue;
            this.lblProgress.Location = new Point(135, 163);
            this.lblProgress.Name = "lblProgress";
            this.webBrowser.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.webBrowser.Location = new Point(0, 195);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new Size(0x3aa, 116);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x3aa, 0x137);
            base.Controls.Add(this.webBrowser);
            base.Controls.Add(this.lblProgress);
            base.Controls.Add(this.btnCut);
            base.Controls.Add(this.btnSelect);
            base.Controls.Add(this.btnOutput);
            base.Controls.Add(this.btnImage);
            base.Controls.Add(this.numThisZoom);
            base.Controls.Add(this.numMaxZoom);
            base.Controls.Add(this.numMinZoom);
            base.Controls.Add(this.txtLat);
            base.Controls.Add(this.txtLng);
            base.Controls.Add(this.txtOutput);
            base.Controls.Add(this.txtImage);
            base.Controls.Add(this.label7);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Name = "TilesCut";
            this.Text = "TilesCut";
            ((ISupportInitialize)this.numMinZoom).EndInit();
            ((ISupportInitialize)this.numMaxZoom).EndInit();
            ((ISupportInitialize)this.numThisZoom).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private ParamMain paramM;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private TextBox txtImage;
        private TextBox txtOutput;
        private TextBox txtLng;
        private TextBox txtLat;
        private NumericUpDown numMinZoom;
        private NumericUpDown numMaxZoom;
        private NumericUpDown numThisZoom;
        private Button btnImage;
        private Button btnOutput;
        private Button btnSelect;
        private Button btnCut;
        private Label lblProgress;
        private WebBrowser webBrowser;
    }
}
