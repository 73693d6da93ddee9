/*
 * Shows a heading from ObjectValue and loads an information page into the browser, choosing its
 * view and buy links by Types. The Buy button here, and the one in RegCut, open their links
 * through OpenBuyUrl.
 */
namespace client
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 离线地图、数据、下载三个介绍页面，由 ParamMain.Types 区分：0 地图，1 数据，2 下载
    /// </summary>
    public class webBor : Form
    {
        public webBor(ParamMain paramM)
        {
            this.InitializeComponent();
            // Convert.ToString gives an empty string for null, so a missing value leaves the
            // heading blank.
            this.lblContent.Text = Convert.ToString(paramM.ObjectValue);
            switch (paramM.Types)
            {
                case 1:
                    this.ViewUrl = paramM.ViewDataUrl;
                    this.BuyUrl = paramM.BuyDataUrl;
                    break;
                case 2:
                    this.ViewUrl = paramM.ViewWpUrl;
                    this.BuyUrl = paramM.BuyWpUrl;
                    break;
                // Any Types value other than 1 or 2 falls back to the map links.
                default:
                    this.ViewUrl = paramM.ViewMapUrl;
                    this.BuyUrl = paramM.BuyMapUrl;
                    break;
            }
            // 断网时链接被清空，显示 Home.InitConnection 写下的 ERROR.html
            if (string.IsNullOrEmpty(this.ViewUrl))
            {
                this.ViewUrl = publicfunction.GetPath + "ERROR.html";
            }
            this.webBrowser.Navigate(this.ViewUrl);
        }

        /// <summary>
        /// 用默认浏览器打开购买链接，只打开 http 或 https 的绝对地址
        /// </summary>
        public static void OpenBuyUrl(string url)
        {
            Uri buyUri;
            // Blank or relative text fails TryCreate, and an ftp link fails the scheme check; both
            // show the message instead of starting a process.
            if (Uri.TryCreate(url, UriKind.Absolute, out buyUri)
                && (buyUri.Scheme == Uri.UriSchemeHttp || buyUri.Scheme == Uri.UriSchemeHttps))
            {
                Process.Start(buyUri.AbsoluteUri);
            }
            else
            {
                // This message also covers the blank links that LoadXML returns when it cannot
                // fetch the link file.
                MessageBox.Show("当前网络状态异常，请链接网络后重启程序！");
            }
        }

        private void btnBuy_Click(object sender, EventArgs e)
        {
            OpenBuyUrl(this.BuyUrl);
        }

        private void InitializeComponent()
        {
            this.ptop = new Panel();
            this.lblContent = new Label();
            this.btnBuy = new Button();
            this.webBrowser = new WebBrowser();
            this.ptop.SuspendLayout();
            base.SuspendLayout();
            this.ptop.Controls.Add(this.btnBuy);
            this.ptop.Controls.Add(this.lblContent);
            this.ptop.Dock = DockStyle.Top;
            this.ptop.Name = "ptop";
            this.ptop.Size = new Size(0x3aa, 40);
            this.lblContent.AutoSize = true;
            this.lblContent.Font = new Font("宋体", 10.5f, FontStyle.Bold);
            this.lblContent.ForeColor = Color.SteelBlue;
            this.lblContent.Location = new Point(10, 13);
            this.lblContent.Name = "lblContent";
            this.btnBuy.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnBuy.Cursor = Cursors.Hand;
            this.btnBuy.Location = new Point(0x35c, 8);
            this.btnBuy.Name = "btnBuy";
            this.btnBuy.Size = new Size(70, 25);
            this.btnBuy.Text = "购买";
            this.btnBuy.Click += new EventHandler(this.btnBuy_Click);
            this.webBrowser.Dock = DockStyle.Fill;
            this.webBrowser.Name = "webBrowser";
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x3aa, 0x137);
            base.Controls.Add(this.webBrowser);
            base.Controls.Add(this.ptop);
            base.Name = "webBor";
            this.Text = "webBor";
            this.ptop.ResumeLayout(false);
            this.ptop.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// 页面显示的介绍链接
        /// </summary>
        public string ViewUrl;

        /// <summary>
        /// 购买按钮打开的链接
        /// </summary>
        public string BuyUrl;

        private Panel ptop;
        private Label lblContent;
        private Button btnBuy;
        private WebBrowser webBrowser;
    }
}
