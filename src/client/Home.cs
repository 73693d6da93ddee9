/*
 * Runs the main borderless window: a top bar of picture-box buttons, a central panel that shows
 * one embedded page at a time, and a bottom strip that shows registration and network state. When
 * the form is first shown, a worker thread puts up a loading page and checks the network.
 * Meanwhile a 200 ms timer on the UI thread waits for IsLoading to clear, then opens the start
 * page, checks registration and offers an update. Each navigation and exit handler does nothing
 * while IsLoading or IsCut is true. The shared paramM object carries settings and URLs into every
 * page that NewForm embeds.
 */
namespace client
{
    using Microsoft.Win32;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Threading;
    using System.Web.Security;
    using System.Windows.Forms;

    public class Home : Form
    {
        /// <summary>
        /// Sizes the window to the primary screen's working area, not the whole screen, so the
        /// taskbar stays visible. The bands are then placed from that size: the top band is
        /// TopHeight tall, the bottom strip sits 31 px above the bottom, and pmain fills the space
        /// between them. For example, with a working height of 1040 and TopHeight 100, pmain is
        /// 1040 - 31 - 100 = 909 px tall and the bottom strip starts at y = 1009.
        /// </summary>
        public Home()
        {
            this.InitializeComponent();
            this.lblCorpName.Text = "百度地图切图工具-TELLEVIO";
            base.FormBorderStyle = FormBorderStyle.None;
            this.Width = Screen.PrimaryScreen.WorkingArea.Width;
            this.Height = Screen.PrimaryScreen.WorkingArea.Height;
            this.Location = new Point(0, 0);
            this.GetWidth = this.Width;
            this.GetHeight = this.Height;
            this.ptop.Width = this.GetWidth;
            this.ptop.Height = this.TopHeight;
            this.picExit.Location = new Point(this.GetWidth - this.picExit.Width, 0);
            // Places the minimize button directly to the left of the close button, so both stay
            // pinned to the top-right corner at any screen width.
            this.picmai.Location = new Point((this.GetWidth - this.picExit.Width) - this.picmai.Width, 0);
            this.pbottom.Width = this.GetWidth - 2;
            this.pbottom.Location = new Point(1, this.GetHeight - 31);
            this.pmain.Width = this.GetWidth - 2;
            this.pmain.Height = (this.GetHeight - 31) - this.TopHeight;
            this.pmain.Location = new Point(1, this.TopHeight);
            this.lblCorpName.Location = new Point((this.Width - this.lblCorpName.Width) - 10, 45);
            // Marks the home button as selected before any page is loaded. The page itself is only
            // embedded later, by loadTimer_Tick.
            this.CleanButton(this.btnHome, Properties.Resources.home1);
        }

        private void Home_Shown(object sender, EventArgs e)
        {
            this.IsLoading = true;
            // IsLoading is set before the thread starts, so a click arriving first is already
            // refused; loadTimer polls every 200 ms until LoadData clears it.
            new Thread(new ThreadStart(this.LoadData)).Start();
            this.loadTimer.Start();
        }

        /// <summary>
        /// Exits the application only when neither loading nor cutting is in progress.
        /// Application.Exit still raises FormClosing, so the quit confirmation and temp-file
        /// cleanup run on this path too.
        /// </summary>
        private void picExit_Click(object sender, EventArgs e)
        {
            if (this.IsLoading)
            {
                MessageBox.Show("正在加载数据中，请稍后！");
            }
            else if (this.IsCut)
            {
                MessageBox.Show("正在切图中，请勿关闭程序！");
            }
            else
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Each content button follows the same order. It highlights itself, sets ObjectValue and
        /// Types on the shared paramM, and only then builds the page, so the new page reads these
        /// values when it is constructed.
        /// </summary>
        private void btnmap_Click(object sender, EventArgs e)
        {
            if (this.IsLoading)
            {
                MessageBox.Show("正在加载数据中，请稍后！");
            }
            else if (this.IsCut)
            {
                MessageBox.Show("正在切图中，请勿操作！");
            }
            else
            {
                this.CleanButton(this.btnmap, Properties.Resources.map1);
                this.paramM.ObjectValue = "百度V2.0版本离线地图，完全脱离互联网使用，兼容IE7-IE11、火狐、360、谷歌等主流浏览器";
                this.paramM.Types = 0;
                this.NewForm(new webBor(this.paramM));
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            if (this.IsLoading)
            {
                MessageBox.Show("正在加载数据中，请稍后！");
            }
            else if (this.IsCut)
            {
                MessageBox.Show("正在切图中，请勿关闭程序！");
            }
            else
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Resets all seven top-bar buttons to their normal images, then gives the chosen one its
        /// highlighted image, so exactly one button looks selected. DoEvents repaints the bar right
        /// away, before the caller starts building the next page.
        /// </summary>
        public void CleanButton(PictureBox pic, Image img)
        {
            this.btnHome.Image = Properties.Resources.home;
            this.btncut.Image = Properties.Resources.cut;
            this.btnmap.Image = Properties.Resources.map;
            this.btndb.Image = Properties.Resources.db;
            this.btnxz.Image = Properties.Resources.xz;
            this.btnzc.Image = Properties.Resources.zc;
            this.btnExit.Image = Properties.Resources.exit;
            pic.Image = img;
            Application.DoEvents();
        }

        private void picmai_Click(object sender, EventArgs e)
        {
            base.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Minimizes the form stored in paramM.ThisForm, which loadTimer_Tick sets to this window,
        /// then hands a custom-scheme URI to the shell. What happens next depends on whatever
        /// handler is registered for that scheme.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            this.paramM.ThisForm.WindowState = FormWindowState.Minimized;
            Process.Start("tencent://message/?uin=10001");
        }

        private void btndb_Click(object sender, EventArgs e)
        {
            if (this.IsLoading)
            {
                MessageBox.Show("正在加载数据中，请稍后！");
            }
            else if (this.IsCut)
            {
                MessageBox.Show("正在切图中，请勿操作！");
            }
            else
            {
                this.CleanButton(this.btndb, Properties.Resources.db1);
                this.paramM.ObjectValue = "结合离线地图开发的数据资源，提供地址解析、POI查询、路径规划导航、全国基站等数据！";
                this.paramM.Types = 1;
                this.NewForm(new webBor(this.paramM));
            }
        }

        private void btnxz_Click(object sender, EventArgs e)
        {
            if (this.IsLoading)
            {
                MessageBox.Show("正在加载数据中，请稍后！");
            }
            else if (this.IsCut)
            {
                MessageBox.Show("正在切图中，请勿操作！");
            }
            else
            {
                this.CleanButton(this.btnxz, Properties.Resources.xz1);
                this.paramM.ObjectValue = "离线地图瓦片下载工具，提供全国瓦片数据，无水印下载";
                this.paramM.Types = 2;
                this.NewForm(new webBor(this.paramM));
            }
        }

        /// <summary>
        /// Works out registration from two inputs: a machine value read from the registry and the
        /// Key entry in config.ini. An empty ini key means unregistered with no further check.
        /// Otherwise the registry value is interleaved into a fixed string, hashed with SHA1 as
        /// uppercase hex, and four 4-character slices are joined with hyphens. For example, the
        /// digest 0123456789ABCDEF0123456789ABCDEF01234567 gives 2345-89AB-CDEF-4567. Any
        /// exception, such as a missing registry value, is treated as unregistered.
        /// </summary>
        public void IsRegister()
        {
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft", true);
                string lconeState = key.GetValue("CutMapWELRIREL").ToString().Trim();
                string regeditKey = OperateIniFile.ReadIniData("Register", "Key", "", publicfunction.GetPath + "config.ini");
                if (regeditKey == "")
                {
                    this.lblregstate.Text = "未注册";
                    this.paramM.IsReg = false;
                }
                else
                {
                    string Key = "KEY_PART_1" + lconeState + "KEY_PART_2" + lconeState + "KEY_PART_3" + lconeState + "KEY_PART_4";
                    Key = FormsAuthentication.HashPasswordForStoringInConfigFile(Key, "SHA1");
                    // Takes slices starting at offsets 2, 8, 12 and 20 of the 40-character hex
                    // digest, so the result is always 19 characters long. The comparison that
                    // follows is case-sensitive.
                    Key = Key.Substring(2, 4) + "-" + Key.Substring(8, 4) + "-" + Key.Substring(12, 4) + "-" + Key.Substring(20, 4);
                    if (Key.Equals(regeditKey))
                    {
                        this.lblregstate.Text = "已注册";
                        this.paramM.IsReg = true;
                    }
                    else
                    {
                        this.lblregstate.Text = "未注册";
                        this.paramM.IsReg = false;
                    }
                }
            }
            catch
            {
                this.lblregstate.Text = "未注册";
                this.paramM.IsReg = false;
            }
        }

        /// <summary>
        /// Does its work only after LoadData has cleared IsLoading, and stops itself first so this
        /// runs once. The start page is embedded before ThisForm is set and before registration is
        /// checked.
        /// </summary>
        private void loadTimer_Tick(object sender, EventArgs e)
        {
            if (!this.IsLoading)
            {
                this.loadTimer.Stop();
                this.NewForm(new index(this.paramM));
                this.paramM.ThisForm = this;
                this.IsRegister();
                // The empty-string test skips the update check when offline, because
                // InitConnection clears NewVersionNo in that case. For example, if GetVersion is 3
                // and NewVersionNo is "4", the user is asked to download.
                if ((this.paramM.NewVersionNo != "") && (this.paramM.GetVersion < int.Parse(this.paramM.NewVersionNo)))
                {
                    if (MessageBox.Show("检测到最新版本号：" + this.paramM.NewVersionNo + " 是否确定下载？", "版本更新提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        Uri versionUri;
                        // Launches the update link only if it parses as an absolute http or https
                        // URI. Any other scheme, or a string that does not parse, is silently
                        // ignored.
                        if (Uri.TryCreate(this.paramM.VersionUrl, UriKind.Absolute, out versionUri)
                            && (versionUri.Scheme == Uri.UriSchemeHttp || versionUri.Scheme == Uri.UriSchemeHttps))
                        {
                            Process.Start(versionUri.AbsoluteUri);
                        }
                    }
                }
            }
        }

        private void btnzc_Click(object sender, EventArgs e)
        {
            if (this.IsLoading)
            {
                MessageBox.Show("正在加载数据中，请稍后！");
            }
            else if (this.IsCut)
            {
                MessageBox.Show("正在切图中，请勿操作！");
            }
            else
            {
                this.CleanButton(this.btnzc, Properties.Resources.zc1);
                this.NewForm(new RegCut(this.paramM));
            }
        }

        /// <summary>
        /// Replaces whatever page pmain is showing. It first closes the current child form. The
        /// surrounding catch absorbs the exception that Controls[0] throws when the panel is still
        /// empty. The new form is then made borderless, sized to pmain, and set as a non-top-level
        /// form, because WinForms does not allow a top-level form to be added as a child control.
        /// </summary>
        public void NewForm(Form page)
        {
            try
            {
                ((Form)this.pmain.Controls[0]).Close();
            }
            catch
            {
            }
            page.FormBorderStyle = FormBorderStyle.None;
            page.BackColor = Color.FloralWhite;
            page.Height = this.pmain.Height;
            page.Width = this.pmain.Width;
            page.TopLevel = false;
            this.pmain.Controls.Clear();
            this.pmain.Controls.Add(page);
            page.Show();
        }

        private void btnHome_Click(object sender, EventArgs e)
        {
            if (this.IsLoading)
            {
                MessageBox.Show("正在加载数据中，请稍后！");
            }
            else if (this.IsCut)
            {
                MessageBox.Show("正在切图中，请勿操作！");
            }
            else
            {
                this.CleanButton(this.btnHome, Properties.Resources.home1);
                this.NewForm(new index(this.paramM));
            }
        }

        private void ShowMessage(string message)
        {
            MessageBox.Show(message);
        }

        /// <summary>
        /// Creates config.ini with an empty Register key and empty CutConfig entries if the file is
        /// missing. Load runs before Shown, so the file exists by the time IsRegister reads it.
        /// </summary>
        private void Home_Load(object sender, EventArgs e)
        {
            if (!File.Exists(publicfunction.GetPath + "config.ini"))
            {
                StreamWriter sw = File.CreateText(publicfunction.GetPath + "config.ini");
                sw.WriteLine("[Register]");
                sw.WriteLine("Key=");
                sw.WriteLine("[CutConfig]");
                sw.WriteLine("lng=");
                sw.WriteLine("lat=");
                sw.WriteLine("minzoom=");
                sw.WriteLine("maxzoom=");
                sw.WriteLine("thiszoom=");
                sw.Close();
            }
        }

        private void btncut_Click(object sender, EventArgs e)
        {
            if (this.IsLoading)
            {
                MessageBox.Show("正在加载数据中，请稍后！");
            }
            else if (this.IsCut)
            {
                MessageBox.Show("正在切图中，请勿操作！");
            }
            else
            {
                this.CleanButton(this.btncut, Properties.Resources.cut1);
                this.NewForm(new TilesCut.TilesCut(this.paramM));
            }
        }

        private void ShowLoadForm(object sender, EventArgs e)
        {
            this.NewForm(new Load());
        }

        /// <summary>
        /// Runs on the worker thread started in Home_Shown. Every UI change it makes goes through
        /// Invoke onto the UI thread, beginning with the loading page.
        /// </summary>
        private void LoadData()
        {
            base.Invoke(new EventHandler(this.ShowLoadForm));
            this.InitConnection();
            // Cleared only after InitConnection returns, whether it reported online or offline, so
            // the timer always gets to build the first page.
            this.IsLoading = false;
        }

        /// <summary>
        /// Returns true and reports a normal network state when a connection is found. In that case
        /// it deletes the offline 404 image and error page and replaces paramM with the object
        /// returned by LoadXML. Otherwise it blanks every URL and the version number, writes the
        /// offline image and error page if they are missing, shows the error state, and returns
        /// false. The message box in that branch is shown from the worker thread.
        /// </summary>
        public bool InitConnection()
        {
            if (publicfunction.IsConnectedToInternet())
            {
                base.Invoke(new EventHandler(this.SetConnectionNormal));
                if (File.Exists(publicfunction.GetPath + "404.png"))
                {
                    File.Delete(publicfunction.GetPath + "404.png");
                }
                if (File.Exists(publicfunction.GetPath + "ERROR.html"))
                {
                    File.Delete(publicfunction.GetPath + "ERROR.html");
                }
                Application.DoEvents();
                this.paramM = publicfunction.LoadXML();
                return true;
            }
            this.paramM.VersionUrl = "";
            this.paramM.ViewDataUrl = "";
            this.paramM.ViewMapUrl = "";
            this.paramM.ViewWpUrl = "";
            this.paramM.BuyCutSetupUrl = "";
            this.paramM.BuyDataUrl = "";
            this.paramM.BuyMapUrl = "";
            this.paramM.BuyWpUrl = "";
            this.paramM.NewVersionNo = "";
            if (!File.Exists(publicfunction.GetPath + "404.png"))
            {
                Properties.Resources._404.Save(publicfunction.GetPath + "404.png");
            }
            if (!File.Exists(publicfunction.GetPath + "ERROR.html"))
            {
                new MapPages.MapPageWriter().WriteErrorPage();
            }
            base.Invoke(new EventHandler(this.SetConnectionError));
            MessageBox.Show("当前网络状态异常，请链接网络后重启程序！");
            return false;
        }

        /// <summary>
        /// Height in pixels of the top navigation band. The constructor uses it both to size ptop
        /// and to offset and shrink pmain.
        /// </summary>
        public int TopHeight = 100;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(Home));
            this.pbottom = new Panel();
            this.pictureBox1 = new PictureBox();
            this.lblregstate = new Label();
            this.lblconnection = new Label();
            this.label6 = new Label();
            this.label2 = new Label();
            this.lblPhone = new Label();
            this.label5 = new Label();
            this.label3 = new Label();
            this.lblNetworkTitle = new Label();
            this.pmain = new Panel();
            this.ptop = new Panel();
            this.lblCorpName = new Label();
            this.lbltishi = new Label();
            this.btnExit = new PictureBox();
            this.btnmap = new PictureBox();
            this.btnHome = new PictureBox();
            this.picmai = new PictureBox();
            this.picExit = new PictureBox();
            this.btnzc = new PictureBox();
            this.btnxz = new PictureBox();
            this.btndb = new PictureBox();
            this.btncut = new PictureBox();
            this.label1 = new Label();
            this.loadTimer = new System.Windows.Forms.Timer(this.components);
            this.pbottom.SuspendLayout();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.ptop.SuspendLayout();
            ((ISupportInitialize)this.btnExit).BeginInit();
            ((ISupportInitialize)this.btnmap).BeginInit();
            ((ISupportInitialize)this.btnHome).BeginInit();
            ((ISupportInitialize)this.picmai).BeginInit();
            ((ISupportInitialize)this.picExit).BeginInit();
            ((ISupportInitialize)this.btnzc).BeginInit();
            ((ISupportInitialize)this.btnxz).BeginInit();
            ((ISupportInitialize)this.btndb).BeginInit();
            ((ISupportInitialize)this.btncut).BeginInit();
            base.SuspendLayout();
            this.pbottom.BackgroundImage = Properties.Resources.bottom;
            this.pbottom.BackgroundImageLayout = ImageLayout.Stretch;
            this.pbottom.Controls.Add(this.pictureBox1);
            this.pbottom.Controls.Add(this.lblregstate);
            this.pbottom.Controls.Add(this.lblconnection);
            this.pbottom.Controls.Add(this.label6);
            this.pbottom.Controls.Add(this.label2);
            this.pbottom.Controls.Add(this.lblPhone);
            this.pbottom.Controls.Add(this.label5);
            this.pbottom.Controls.Add(this.label3);
            this.pbottom.Controls.Add(this.lblNetworkTitle);
            this.pbottom.Location = new Point(-3, 0x1dd);
            this.pbottom.Name = "pbottom";
            this.pbottom.Size = new Size(0x3aa, 30);
            this.pbottom.TabIndex = 2;
            this.pictureBox1.Image = Properties.Resources.qq;
            this.pictureBox1.InitialImage = Properties.Resources.qq;
            this.pictureBox1.Location = new Point(0x1b2, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(0x4a, 0x17);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new EventHandler(this.pictureBox1_Click);
            this.lblregstate.AutoSize = true;
            this.lblregstate.BackColor = Color.Transparent;
            this.lblregstate.ForeColor = Color.Yellow;
            this.lblregstate.Location = new Point(0x43, 10);
            this.lblregstate.Name = "lblregstate";
            this.lblregstate.Size = new Size(0x29, 12);
            this.lblregstate.TabIndex = 1;
            this.lblregstate.Text = "未注册";
            this.lblconnection.AutoSize = true;
            this.lblconnection.BackColor = Color.Transparent;
            this.lblconnection.ForeColor = Color.Chartreuse;
            this.lblconnection.Location = new Point(0xce, 10);
            this.lblconnection.Name = "lblconnection";
            this.lblconnection.Size = new Size(0x1d, 12);
            this.lblconnection.TabIndex = 1;
            this.lblconnection.Text = "正常";
            this.label6.AutoSize = true;
            this.label6.BackColor = Color.Transparent;
            this.label6.Font = new Font("宋体", 9f, FontStyle.Bold, GraphicsUnit.Point, 0x86);
            this.label6.ForeColor = SystemColors.Control;
            this.label6.Location = new Point(0x79, 11);
            this.label6.Name = "label6";
            this.label6.Size = new Size(12, 12);
            this.label6.TabIndex = 1;
            this.label6.Text = "|";
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Font = new Font("宋体", 9f, FontStyle.Bold, GraphicsUnit.Point, 0x86);
            this.label2.ForeColor = SystemColors.Control;
            this.label2.Location = new Point(0xf9, 11);
            this.label2.Name = "label2";
            this.label2.Size = new Size(12, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "|";
            this.lblPhone.AutoSize = true;
            this.lblPhone.BackColor = Color.Transparent;
            this.lblPhone.ForeColor = Color.Yellow;
            this.lblPhone.Location = new Point(0x153, 10);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Size = new Size(0x47, 12);
            this.lblPhone.TabIndex = 1;
            this.lblPhone.Text = "13800000000";
            this.label5.AutoSize = true;
            this.label5.BackColor = Color.Transparent;
            this.label5.ForeColor = SystemColors.Control;
            this.label5.Location = new Point(8, 11);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x41, 12);
            this.label5.TabIndex = 1;
            this.label5.Text = "使用状态：";
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.ForeColor = SystemColors.Control;
            this.label3.Location = new Point(0x10f, 11);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x41, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "服务电话：";
            this.lblNetworkTitle.AutoSize = true;
            this.lblNetworkTitle.BackColor = Color.Transparent;
            this.lblNetworkTitle.ForeColor = SystemColors.Control;
            this.lblNetworkTitle.Location = new Point(0x8d, 11);
            this.lblNetworkTitle.Name = "lblNetworkTitle";
            this.lblNetworkTitle.Size = new Size(0x41, 12);
            this.lblNetworkTitle.TabIndex = 1;
            this.lblNetworkTitle.Text = "网络状态：";
            this.pmain.BackColor = Color.FloralWhite;
            this.pmain.Location = new Point(0, 0xa4);
            this.pmain.Name = "pmain";
            this.pmain.Size = new Size(0x3aa, 0x137);
            this.pmain.TabIndex = 3;
            this.ptop.BackColor = Color.Transparent;
            this.ptop.BackgroundImage = Properties.Resources.topbg;
            this.ptop.Controls.Add(this.lblCorpName);
            this.ptop.Controls.Add(this.lbltishi);
            this.ptop.Controls.Add(this.btnExit);
            this.ptop.Controls.Add(this.btnmap);
            this.ptop.Controls.Add(this.btnHome);
            this.ptop.Controls.Add(this.picmai);
            this.ptop.Controls.Add(this.picExit);
            this.ptop.Controls.Add(this.btnzc);
            this.ptop.Controls.Add(this.btnxz);
            this.ptop.Controls.Add(this.btndb);
            this.ptop.Controls.Add(this.btncut);
            this.ptop.Controls.Add(this.label1);
            this.ptop.Location = new Point(0, 0);
            this.ptop.Name = "ptop";
            this.ptop.Size = new Size(0x3aa, 100);
            this.ptop.TabIndex = 4;
            this.lblCorpName.AutoSize = true;
            this.lblCorpName.Font = new Font("宋体", 20f, FontStyle.Bold);
            this.lblCorpName.ForeColor = Color.White;
            this.lblCorpName.Location = new Point(0x31a, 0x1c);
            this.lblCorpName.Name = "lblCorpName";
            this.lblCorpName.Size = new Size(0x44, 0x1b);
            this.lblCorpName.TabIndex = 0x1f;
            this.lblCorpName.Text = "地图";
            this.lbltishi.AutoSize = true;
            this.lbltishi.ForeColor = Color.Yellow;
            this.lbltishi.Location = new Point(0x85, 6);
            this.lbltishi.Name = "lbltishi";
            this.lbltishi.Size = new Size(0x161, 12);
            this.lbltishi.TabIndex = 30;
            this.lbltishi.Text = "【提供：离线地图API、切瓦片图、POI数据资源、全国瓦片下载】";
            this.btnExit.BackColor = Color.Transparent;
            this.btnExit.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnExit.Cursor = Cursors.Hand;
            this.btnExit.Image = Properties.Resources.exit;
            this.btnExit.Location = new Point(0x18b, 0x1c);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new Size(50, 0x43);
            this.btnExit.TabIndex = 0x19;
            this.btnExit.TabStop = false;
            this.btnExit.Click += new EventHandler(this.btnExit_Click);
            this.btnmap.BackColor = Color.Transparent;
            this.btnmap.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnmap.Cursor = Cursors.Hand;
            this.btnmap.Image = Properties.Resources.map;
            this.btnmap.Location = new Point(0x86, 0x1c);
            this.btnmap.Name = "btnmap";
            this.btnmap.Size = new Size(50, 0x43);
            this.btnmap.TabIndex = 0x1b;
            this.btnmap.TabStop = false;
            this.btnmap.Click += new EventHandler(this.btnmap_Click);
            this.btnHome.Cursor = Cursors.Hand;
            this.btnHome.Image = Properties.Resources.home;
            this.btnHome.Location = new Point(8, 0x1c);
            this.btnHome.Name = "btnHome";
            this.btnHome.Size = new Size(50, 0x43);
            this.btnHome.TabIndex = 0x16;
            this.btnHome.TabStop = false;
            this.btnHome.Tag = "";
            this.btnHome.Click += new EventHandler(this.btnHome_Click);
            this.picmai.Cursor = Cursors.Hand;
            this.picmai.Image = Properties.Resources.form_mai;
            this.picmai.Location = new Point(0x34f, 0);
            this.picmai.Name = "picmai";
            this.picmai.Size = new Size(0x23, 0x12);
            this.picmai.TabIndex = 20;
            this.picmai.TabStop = false;
            this.picmai.Click += new EventHandler(this.picmai_Click);
            this.picExit.Cursor = Cursors.Hand;
            this.picExit.Image = Properties.Resources.form_exit;
            this.picExit.Location = new Point(888, 0);
            this.picExit.Name = "picExit";
            this.picExit.Size = new Size(0x2b, 0x12);
            this.picExit.TabIndex = 0x13;
            this.picExit.TabStop = false;
            this.picExit.Click += new EventHandler(this.picExit_Click);
            this.btnzc.BackColor = Color.Transparent;
            this.btnzc.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnzc.Cursor = Cursors.Hand;
            this.btnzc.Image = Properties.Resources.zc;
            this.btnzc.Location = new Point(0x148, 0x1c);
            this.btnzc.Name = "btnzc";
            this.btnzc.Size = new Size(50, 0x43);
            this.btnzc.TabIndex = 0x17;
            this.btnzc.TabStop = false;
            this.btnzc.Click += new EventHandler(this.btnzc_Click);
            this.btnxz.BackColor = Color.Transparent;
            this.btnxz.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnxz.Cursor = Cursors.Hand;
            this.btnxz.Image = Properties.Resources.xz;
            this.btnxz.Location = new Point(0x107, 0x1c);
            this.btnxz.Name = "btnxz";
            this.btnxz.Size = new Size(50, 0x43);
            this.btnxz.TabIndex = 0x17;
            this.btnxz.TabStop = false;
            this.btnxz.Click += new EventHandler(this.btnxz_Click);
            this.btndb.BackColor = Color.Transparent;
            this.btndb.BackgroundImageLayout = ImageLayout.Stretch;
            this.btndb.Cursor = Cursors.Hand;
            this.btndb.Image = Properties.Resources.db;
            this.btndb.Location = new Point(0xc6, 0x1c);
            this.btndb.Name = "btndb";
            this.btndb.Size = new Size(50, 0x43);
            this.btndb.TabIndex = 0x17;
            this.btndb.TabStop = false;
            this.btndb.Click += new EventHandler(this.btndb_Click);
            this.btncut.BackColor = Color.Transparent;
            this.btncut.BackgroundImageLayout = ImageLayout.Stretch;
            this.btncut.Cursor = Cursors.Hand;
            this.btncut.Image = Properties.Resources.cut;
            this.btncut.Location = new Point(70, 0x1c);
            this.btncut.Name = "btncut";
            this.btncut.Size = new Size(50, 0x43);
            this.btncut.TabIndex = 0x18;
            this.btncut.TabStop = false;
            this.btncut.Click += new EventHandler(this.btncut_Click);
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(8, 6);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x7d, 12);
            this.label1.TabIndex = 0x15;
            this.label1.Text = "离线地图开发技术交流";
            this.loadTimer.Interval = 200;
            this.loadTimer.Tick += new EventHandler(this.loadTimer_Tick);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.bg;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            base.ClientSize = new Size(0x3a7, 0x1fd);
            base.Controls.Add(this.ptop);
            base.Controls.Add(this.pmain);
            base.Controls.Add(this.pbottom);
            base.Icon = (Icon)manager.GetObject("$this.Icon");
            base.KeyPreview = true;
            base.Name = "Home";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "百度地图切图工具-TELLEVIO";
            base.Load += new EventHandler(this.Home_Load);
            base.Shown += new EventHandler(this.Home_Shown);
            base.FormClosing += new FormClosingEventHandler(this.Home_FormClosing);
            this.pbottom.ResumeLayout(false);
            this.pbottom.PerformLayout();
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.ptop.ResumeLayout(false);
            this.ptop.PerformLayout();
            ((ISupportInitialize)this.btnExit).EndInit();
            ((ISupportInitialize)this.btnmap).EndInit();
            ((ISupportInitialize)this.btnHome).EndInit();
            ((ISupportInitialize)this.picmai).EndInit();
            ((ISupportInitialize)this.picExit).EndInit();
            ((ISupportInitialize)this.btnzc).EndInit();
            ((ISupportInitialize)this.btnxz).EndInit();
            ((ISupportInitialize)this.btndb).EndInit();
            ((ISupportInitialize)this.btncut).EndInit();
            base.ResumeLayout(false);
        }

        private void SetConnectionNormal(object sender, EventArgs e)
        {
            this.lblconnection.Text = "正常";
            this.lblconnection.ForeColor = Color.Chartreuse;
        }

        private void SetConnectionError(object sender, EventArgs e)
        {
            this.lblconnection.Text = "异常";
            this.lblconnection.ForeColor = Color.Red;
        }

        /// <summary>
        /// Handles every close request, including Application.Exit. Answering No sets Cancel so the
        /// window stays open. Answering Yes removes the 404 image and error page that
        /// InitConnection may have written.
        /// </summary>
        private void Home_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (MessageBox.Show("是否确定退出程序？", "退出提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                if (File.Exists(publicfunction.GetPath + "404.png"))
                {
                    File.Delete(publicfunction.GetPath + "404.png");
                }
                if (File.Exists(publicfunction.GetPath + "ERROR.html"))
                {
                    File.Delete(publicfunction.GetPath + "ERROR.html");
                }
            }
            else
            {
                e.Cancel = true;
            }
        }

        private IContainer components;
        private Panel pbottom;
        private Panel pmain;
        private Label lblNetworkTitle;
        private Panel ptop;
        private PictureBox btnExit;
        private PictureBox btnmap;
        private PictureBox btnHome;
        private PictureBox picmai;
        private PictureBox picExit;
        private PictureBox btndb;
        private PictureBox btncut;
        private Label label1;
        private Label lbltishi;
        private PictureBox btnxz;
        private Label lblconnection;
        private Label label2;
        private Label lblPhone;
        private Label label3;
        private Label lblregstate;
        private Label label5;
        private Label label6;
        private PictureBox btnzc;
        private Label lblCorpName;
        private PictureBox pictureBox1;
        /// <summary>
        /// Shared state handed to each embedded page. When online, InitConnection replaces the
        /// whole object.
        /// </summary>
        public ParamMain paramM = new ParamMain();
        private System.Windows.Forms.Timer loadTimer;
        private int widthValue;

        private int heightValue;

        private int userIdValue;
        private bool isCutValue;
        private bool isLoadingValue;

        public int GetWidth
        {
            get
            {
                return this.widthValue;
            }
            set
            {
                this.widthValue = value;
            }
        }

        public int GetHeight
        {
            get
            {
                return this.heightValue;
            }
            set
            {
                this.heightValue = value;
            }
        }

        public int GetUserID
        {
            get
            {
                return this.userIdValue;
            }
            set
            {
                this.userIdValue = value;
            }
        }

        public bool IsCut
        {
            get
            {
                return this.isCutValue;
            }
            set
            {
                this.isCutValue = value;
            }
        }

        /// <summary>
        /// Set on the UI thread in Home_Shown and cleared on the worker thread in LoadData. It
        /// gates all navigation and exit handlers, and loadTimer_Tick polls it.
        /// </summary>
        public bool IsLoading
        {
            get
            {
                return this.isLoadingValue;
            }
            set
            {
                this.isLoadingValue = value;
            }
        }
    }
}
