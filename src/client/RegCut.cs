/*
 * Shows a machine code kept in the registry and lets the user save a registration key. Register
 * writes the key to the Register section of config.ini and has ThisForm re-check it through
 * IsRegister. It then reads the refreshed IsReg from the shared ParamMain. The Buy button opens
 * BuyCutSetupUrl through webBor.OpenBuyUrl.
 */
namespace client
{
    using Microsoft.Win32;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 注册页面：显示机器码与注册状态，保存注册码后由 Home.IsRegister 判断
    /// </summary>
    public class RegCut : Form
    {
        public RegCut(ParamMain paramM)
        {
            this.InitializeComponent();
            this.paramM = paramM;
            this.txtCode.Text = GetMachineCode();
            this.ShowState();
        }

        /// <summary>
        /// 读取 Home.IsRegister 使用的机器码，不存在时生成一个并保存
        /// </summary>
        public static string GetMachineCode()
        {
            // CreateSubKey opens the key for writing, creating it if it is absent.
            RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft");
            object code = key.GetValue("CutMapWELRIREL");
            // A missing or blank value is replaced by a new GUID as 32 uppercase hex digits and
            // stored, so later runs read the same code.
            if (code == null || code.ToString().Trim() == "")
            {
                code = Guid.NewGuid().ToString("N").ToUpper();
                key.SetValue("CutMapWELRIREL", code);
            }
            key.Close();
            return code.ToString().Trim();
        }

        /// <summary>
        /// 保存注册码并重新判断注册状态
        /// </summary>
        public bool Register(string key)
        {
            OperateIniFile.WriteIniData("Register", "Key", key, publicfunction.GetPath + "config.ini");
            // The key must be written before IsRegister runs so that the check reads it; IsReg is
            // read only after that refresh.
            this.paramM.ThisForm.IsRegister();
            this.ShowState();
            return this.paramM.IsReg;
        }

        private void ShowState()
        {
            this.lblState.Text = this.paramM.IsReg ? "已注册" : "未注册";
            this.lblState.ForeColor = this.paramM.IsReg ? Color.Green : Color.Red;
        }

        private void btnReg_Click(object sender, EventArgs e)
        {
            string key = this.txtKey.Text.Trim();
            // A blank key is rejected before anything is written.
            if (key == "")
            {
                MessageBox.Show("请输入注册码！");
            }
            else if (this.Register(key))
            {
                MessageBox.Show("注册成功！");
            }
            else
            {
                MessageBox.Show("注册码错误，请核对后重新输入！");
            }
        }

        private void btnBuy_Click(object sender, EventArgs e)
        {
            webBor.OpenBuyUrl(this.paramM.BuyCutSetupUrl);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.txtCode = new TextBox();
            this.txtKey = new TextBox();
            this.lblState = new Label();
            this.btnReg = new Button();
            this.btnBuy = new Button();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(60, 50);
            this.label1.Name = "label1";
            this.label1.Text = "机 器 码：";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(60, 90);
            this.label2.Name = "label2";
            this.label2.Text = "注 册 码：";
            this.label3.AutoSize = true;
            this.label3.Location = new Point(60, 130);
            this.label3.Name = "label3";
            this.label3.Text = "使用状态：";
            this.txtCode.Location = new Point(130, 46);
            this.txtCode.Name = "txtCode";
            this.txtCode.ReadOnly = true;
            this.txtCode.Size = new Size(260, 21);
            this.txtKey.Location = new Point(130, 86);
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new Size(260, 21);
            this.lblState.AutoSize = true;
            this.lblState.Font = new Font("宋体", 9f, FontStyle.Bold);
            this.lblState.Location = new Point(130, 130);
            this.lblState.Name = "lblState";
            this.btnReg.Cursor = Cursors.Hand;
            this.btnReg.Location = new Point(130, 170);
            this.btnReg.Name = "btnReg";
            this.btnReg.Size = new Size(80, 28);
            this.btnReg.Text = "注册";
            this.btnReg.Click += new EventHandler(this.btnReg_Click);
            this.btnBuy.Cursor = Cursors.Hand;
            this.btnBuy.Location = new Point(230, 170);
            this.btnBuy.Name = "btnBuy";
            this.btnBuy.Size = new Size(80, 28);
            this.btnBuy.Text = "购买";
            this.btnBuy.Click += new EventHandler(this.btnBuy_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x3aa, 0x137);
            base.Controls.Add(this.btnBuy);
            base.Controls.Add(this.btnReg);
            base.Controls.Add(this.lblState);
            base.Controls.Add(this.txtKey);
            base.Controls.Add(this.txtCode);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Name = "RegCut";
            this.Text = "RegCut";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private ParamMain paramM;
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox txtCode;
        private TextBox txtKey;
        private Label lblState;
        private Button btnReg;
        private Button btnBuy;
    }
}
