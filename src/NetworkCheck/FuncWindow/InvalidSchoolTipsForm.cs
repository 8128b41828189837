/*
 * Shows a borderless panel reporting a failed check: the constructor marks the main window's title
 * and the recorded error as failed, picking the message by Setting.IsSUVersion, and on load either
 * starts the loading form or sets the label to a version-specific hint, depending on
 * UserInfoHelper.IsInvalidSchoolCode.
 */
using ZenveLin.NetDetect.Core;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NetworkCheck.Properties;

namespace NetworkCheck.FuncWindow {
    public class InvalidSchoolTipsForm : Form {
        private IContainer components;
        private Label lb_name;
        private PictureBox pictureBox6;

        public InvalidSchoolTipsForm() {
            InitializeComponent();
            Program.MainForm.SetMainTitle("检测结果：失败", Resources.ico_sigh, true);
            Program.SetCheckErrorResult(Setting.IsSUVersion ? "小锐医生学校名称错误！" : "小锐医生安装包错误！");
        }

        private void InvalidSchoolTipsForm_Load(object sender, EventArgs e) {
            Program.SetCopyRightAll();
            // When the school code is not flagged invalid, the label keeps its designer text and
            // the loading form is started instead.
            if (!UserInfoHelper.IsInvalidSchoolCode) {
                DebugHelper.WriteNetLog($"InvalidSchoolTipsForm Load");
                FormControlHelper.StartLoadingForm(false);
            }
            else {
                string value = "请使用本校老师提供的定制化小锐医生版本的安装包";
                // The non-SU message matches the designer default, so only SU builds change what
                // the label shows.
                if (Setting.IsSUVersion) {
                    value = "小锐医生学校名称获取错误！请确认使用正确的SU版本";
                }

                this.lb_name.Text = value;
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The picture box is a one-pixel-high line image placed just below the label.
        /// </summary>
        private void InitializeComponent() {
            this.lb_name = new Label();
            this.pictureBox6 = new PictureBox();
            ((ISupportInitialize)this.pictureBox6).BeginInit();
            this.SuspendLayout();

            this.lb_name.AutoSize = true;
            this.lb_name.BackColor = Color.Transparent;
            this.lb_name.Font = new Font("微软雅黑", 16f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lb_name.ForeColor = Color.FromArgb(51, 51, 51);
            this.lb_name.Location = new Point(155, 113);
            this.lb_name.Name = "lb_name";
            this.lb_name.Size = new Size(378, 21);
            this.lb_name.TabIndex = 8;
            this.lb_name.Text = "请使用本校老师提供的定制化小锐医生版本的安装包";

            this.pictureBox6.BackgroundImage = Resources.line;
            this.pictureBox6.Location = new Point(161, 146);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new Size(357, 1);
            this.pictureBox6.TabIndex = 9;
            this.pictureBox6.TabStop = false;

            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(684, 260);
            this.Controls.Add(this.pictureBox6);
            this.Controls.Add(this.lb_name);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "InvalidSchoolTipsForm";
            this.Text = "InvalidSchoolTipsForm";
            this.Load += new EventHandler(this.InvalidSchoolTipsForm_Load);
            ((ISupportInitialize)this.pictureBox6).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
