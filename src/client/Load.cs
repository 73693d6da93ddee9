/*
 * Holds a single label filling the form with centered bold text; the form has no other behavior.
 */
namespace client
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 启动时加载数据期间显示的页面
    /// </summary>
    public class Load : Form
    {
        public Load()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblLoad = new Label();
            base.SuspendLayout();
            this.lblLoad.Dock = DockStyle.Fill;
            this.lblLoad.Font = new Font("宋体", 14f, FontStyle.Bold);
            this.lblLoad.ForeColor = Color.SteelBlue;
            this.lblLoad.Name = "lblLoad";
            this.lblLoad.Text = "正在加载数据，请稍后……";
            this.lblLoad.TextAlign = ContentAlignment.MiddleCenter;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x3aa, 0x137);
            base.Controls.Add(this.lblLoad);
            base.Name = "Load";
            this.Text = "Load";
            base.ResumeLayout(false);
        }

        private Label lblLoad;
    }
}
