using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NetworkCheck.Properties;
using ZenveLin.NetDetect.Core;

namespace NetworkCheck.FuncWindow
{
    /// <summary>
    /// 网络检测窗体(不带测速)
    /// </summary>
    public class CheckForm : Form
    {
        private bool m_isJustShowTips = false;

        public CheckForm(bool isJustShowTips)
        {
            InitializeComponent();
            m_isJustShowTips = isJustShowTips;
        }

        /// <summary>
        /// With isJustShowTips the form is only shown and runs no check.
        /// </summary>
        private void CheckForm_Load(object sender, EventArgs e)
        {
            if (m_isJustShowTips)
            {
                return;
            }
            // Runs on a worker thread, so Load returns and the form paints while the check runs.
            ThreadHelper.Run(CheckRun);
        }

        private void CheckRun()
        {
            // SetMainTitle is called from the worker thread here.
            Program.MainForm.SetMainTitle("正在检测网络", Resources.ico_wait, true);
            // A fault opens the QR code form in place of this one.
            if (!FormControlHelper.StartCheckNetWork())
            {
                return;
            }
            Program.MainForm.SetMainTitle("检测结果：网络正常", Resources.ico_tick, true);
            SetStateText("网络正常");
        }

        private void SetStateText(string text)
        {
            // Invoke blocks the worker until the label is set on the UI thread.
            if (this.lb_state.InvokeRequired)
            {
                this.lb_state.Invoke(new EventHandler((object a, EventArgs b) =>
                {
                    this.lb_state.Text = text;
                }));
                return;
            }
            this.lb_state.Text = text;
        }

        #region Windows Form Designer generated code
        private IContainer components = null;
        private Label lb_state;
        private PictureBox pic_line;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lb_state = new Label();
            this.pic_line = new PictureBox();
            ((ISupportInitialize)(this.pic_line)).BeginInit();
            this.SuspendLayout();

            this.lb_state.AutoSize = true;
            this.lb_state.BackColor = Color.Transparent;
            this.lb_state.Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lb_state.ForeColor = Color.FromArgb(51, 51, 51);
            this.lb_state.Location = new Point(155, 113);
            this.lb_state.Name = "lb_state";
            this.lb_state.Text = "正在检测网络，请稍候...";

            this.pic_line.BackgroundImage = Resources.line;
            this.pic_line.Location = new Point(161, 146);
            this.pic_line.Name = "pic_line";
            this.pic_line.Size = new Size(357, 1);
            this.pic_line.TabStop = false;

            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(684, 260);
            this.Controls.Add(this.pic_line);
            this.Controls.Add(this.lb_state);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "CheckForm";
            this.Text = "CheckForm";
            this.Load += new EventHandler(this.CheckForm_Load);
            ((ISupportInitialize)(this.pic_line)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
