/*
 * Builds a fixed page of a title label and a multi-line instruction label, with no handlers or
 * state.
 */
namespace client
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 首页：工具说明
    /// </summary>
    public class index : Form
    {
        public index(ParamMain paramM)
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblContent = new Label();
            base.SuspendLayout();
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("宋体", 16f, FontStyle.Bold);
            this.lblTitle.ForeColor = Color.SteelBlue;
            this.lblTitle.Location = new Point(30, 30);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "百度地图切图工具";
            this.lblContent.Font = new Font("宋体", 10.5f);
            this.lblContent.Location = new Point(30, 80);
            this.lblContent.Name = "lblContent";
            this.lblContent.Size = new Size(0x2bc, 200);
            this.lblContent.Text = "将一张图片按百度地图的级别切成 256×256 的透明瓦片，作为百度地图 JavaScript API 的自定义图层使用。\r\n\r\n"
                + "1. 点击【切图】，选择图片和输出目录；\r\n"
                + "2. 填写图片中心点的经纬度，或通过【地图选点】在地图上拖动图片确定位置与原图级别；\r\n"
                + "3. 设置最小、最大切图级别后点击【开始切图】，瓦片保存在输出目录的 tiles 文件夹下，并生成可直接打开的 index.html 预览页面。";
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x3aa, 0x137);
            base.Controls.Add(this.lblContent);
            base.Controls.Add(this.lblTitle);
            base.Name = "index";
            this.Text = "index";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private Label lblTitle;
        private Label lblContent;
    }
}
