using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NetworkCheck.Remote
{
    /// <summary>
    /// 远程协助窗口
    /// </summary>
    public class RemoteForm : BaseUIForm
    {
        /// <summary>
        /// Kept so that agreeing can switch to the connected state for the same address.
        /// </summary>
        private string m_ip = "";

        public RemoteForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 协助端请求协助
        /// </summary>
        public void Init(string ip)
        {
            m_ip = ip;
            SetState("远程协助请求", string.Format("{0} 请求远程协助您的电脑", ip), "同意", "拒绝");
        }

        /// <summary>
        /// 正在被协助
        /// </summary>
        public void SetConnectFormState(string ip)
        {
            m_ip = ip;
            SetState("正在远程协助", string.Format("{0} 正在远程协助您的电脑", ip), null, "结束协助");
        }

        /// <summary>
        /// 协助已结束
        /// </summary>
        public void SetExceptionInfo(string ip)
        {
            // Leaves m_ip unchanged and hides both buttons.
            SetState("远程协助已结束", string.Format("{0} 的远程协助已结束", ip), null, null);
        }

        /// <summary>
        /// A null button text hides that button. For example, the connected state shows only the
        /// end button.
        /// </summary>
        private void SetState(string title, string info, string agree, string refuse)
        {
            this.lb_MainTitle.Text = title;
            this.lb_info.Text = info;
            // Visibility is set from the null check, so an empty string still shows the button.
            this.btn_agree.Visible = agree != null;
            this.btn_agree.Text = agree;
            this.btn_refuse.Visible = refuse != null;
            this.btn_refuse.Text = refuse;
        }

        private void btn_agree_Click(object sender, EventArgs e)
        {
            RemoteHelper.OpenRemote();
            // After opening, the form switches to the connected state, which hides agree and
            // relabels refuse as ending the session.
            SetConnectFormState(m_ip);
        }

        private void btn_refuse_Click(object sender, EventArgs e)
        {
            // Both refusing a request and ending a session come here.
            RemoteHelper.CloseRemote();
        }

        private IContainer components;
        private Label lb_MainTitle;
        private PictureBox pictureBox1;
        private Label lb_info;
        private Button btn_agree;
        private Button btn_refuse;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lb_MainTitle = new Label();
            this.pictureBox1 = new PictureBox();
            this.lb_info = new Label();
            this.btn_agree = new Button();
            this.btn_refuse = new Button();
            this.pl_top.SuspendLayout();
            this.pl_main.SuspendLayout();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.SuspendLayout();
            // 
            // pl_top
            // 
            this.pl_top.Controls.Add(this.pictureBox1);
            this.pl_top.Controls.Add(this.lb_MainTitle);
            // 
            // pl_main
            // 
            this.pl_main.Controls.Add(this.lb_info);
            this.pl_main.Controls.Add(this.btn_agree);
            this.pl_main.Controls.Add(this.btn_refuse);
            // 
            // lb_MainTitle
            // 
            this.lb_MainTitle.AutoSize = true;
            this.lb_MainTitle.BackColor = Color.Transparent;
            this.lb_MainTitle.Font = new Font("微软雅黑", 30F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lb_MainTitle.ForeColor = Color.White;
            this.lb_MainTitle.Location = new Point(176, 61);
            this.lb_MainTitle.Name = "lb_MainTitle";
            this.lb_MainTitle.Size = new Size(182, 39);
            this.lb_MainTitle.TabIndex = 4;
            this.lb_MainTitle.Text = "远程协助请求";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox1.BackgroundImage = NetworkCheck.Properties.Resources.ico_service;
            this.pictureBox1.Location = new Point(123, 56);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(46, 46);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // lb_info
            // 
            this.lb_info.BackColor = Color.Transparent;
            this.lb_info.Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lb_info.ForeColor = Color.FromArgb(51, 51, 51);
            this.lb_info.Location = new Point(0, 60);
            this.lb_info.Name = "lb_info";
            this.lb_info.Size = new Size(700, 40);
            this.lb_info.TabIndex = 6;
            this.lb_info.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btn_agree
            // 
            this.btn_agree.BackColor = Color.FromArgb(22, 146, 213);
            this.btn_agree.FlatAppearance.BorderColor = Color.FromArgb(22, 146, 213);
            this.btn_agree.FlatAppearance.BorderSize = 0;
            this.btn_agree.FlatStyle = FlatStyle.Flat;
            this.btn_agree.Font = new Font("微软雅黑", 14F);
            this.btn_agree.ForeColor = Color.White;
            this.btn_agree.Location = new Point(150, 150);
            this.btn_agree.Margin = new Padding(0);
            this.btn_agree.Name = "btn_agree";
            this.btn_agree.Size = new Size(174, 56);
            this.btn_agree.TabIndex = 7;
            this.btn_agree.Text = "同意";
            this.btn_agree.UseVisualStyleBackColor = false;
            this.btn_agree.Click += new EventHandler(this.btn_agree_Click);
            // 
            // btn_refuse
            // 
            this.btn_refuse.BackColor = Color.FromArgb(22, 146, 213);
            this.btn_refuse.FlatAppearance.BorderColor = Color.FromArgb(22, 146, 213);
            this.btn_refuse.FlatAppearance.BorderSize = 0;
            this.btn_refuse.FlatStyle = FlatStyle.Flat;
            this.btn_refuse.Font = new Font("微软雅黑", 14F);
            this.btn_refuse.ForeColor = Color.White;
            this.btn_refuse.Location = new Point(376, 150);
            this.btn_refuse.Margin = new Padding(0);
            this.btn_refuse.Name = "btn_refuse";
            this.btn_refuse.Size = new Size(174, 56);
            this.btn_refuse.TabIndex = 8;
            this.btn_refuse.Text = "拒绝";
            this.btn_refuse.UseVisualStyleBackColor = false;
            this.btn_refuse.Click += new EventHandler(this.btn_refuse_Click);
            // 
            // RemoteForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(700, 500);
            this.Name = "RemoteForm";
            this.Text = "远程协助";
            this.pl_top.ResumeLayout(false);
            this.pl_top.PerformLayout();
            this.pl_main.ResumeLayout(false);
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.ResumeLayout(false);
        }
    }
}
