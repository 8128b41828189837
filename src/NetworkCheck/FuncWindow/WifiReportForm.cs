using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveLin.NetDetect.Core;

namespace NetworkCheck.FuncWindow
{
    /// <summary>
    /// 无线网络报修窗体
    /// </summary>
    public class WifiReportForm : SubLeftFormBase
    {
        public WifiReportForm()
        {
            // The controls must exist before the stored values are put into the text boxes below,
            // or they would be null.
            InitializeComponent();
            InitFormBaseLoad();
            tb_name.Text = InputHelper.GetUserName();
            tb_phone.Text = InputHelper.GetTelphone();
            tb_floor.Text = InputHelper.GetFloor();
            tb_room.Text = InputHelper.GetRoom();
        }

        /// <summary>
        /// Parameters 0-7 of Setting.SubmitWifiReport_Url: school, account, name, phone, location
        /// (floor#room), description, time and program version. The description is also the
        /// report message the next net test upload carries.
        /// </summary>
        private void btn_submit_Click(object sender, EventArgs e)
        {
            string location = InputHelper.GetLocation(tb_floor.Text, tb_room.Text);
            // Set before the send, so the next net test carries this description even if the
            // submission fails.
            NetTestHelper.ReportMsg = tb_desc.Text;
            // Every user-typed field is URL-encoded; the location holds '#', which would otherwise
            // end the query part of the URL.
            string url = string.Format(Setting.SubmitWifiReport_Url,
                SUHelper.College.ToUrlUTF8Encode(),
                SUHelper.User.ToUrlUTF8Encode(),
                tb_name.Text.ToUrlUTF8Encode(),
                tb_phone.Text.ToUrlUTF8Encode(),
                location.ToUrlUTF8Encode(),
                tb_desc.Text.ToUrlUTF8Encode(),
                DateTimeHelper.GetDateTimeNowString().ToUrlUTF8Encode(),
                versionHelper.GetAssemblyFileVersion());
            bool isSuccess = false;
            // isSuccess is filled in through ref; the label below is the only feedback, and the
            // user can press submit again.
            StringHelper.HttpSend(url, ref isSuccess);
            lb_result.Text = isSuccess ? "报修信息已提交!" : "报修信息提交失败!请重新提交!";
        }

        #region Windows Form Designer generated code
        private IContainer components = null;
        private Label lb_title;
        private Label lb_name;
        private Label lb_phone;
        private Label lb_floor;
        private Label lb_room;
        private Label lb_desc;
        private TextBox tb_name;
        private TextBox tb_phone;
        private TextBox tb_floor;
        private TextBox tb_room;
        private TextBox tb_desc;
        private Button btn_submit;
        private Label lb_result;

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
            this.lb_title = new Label();
            this.lb_name = new Label();
            this.lb_phone = new Label();
            this.lb_floor = new Label();
            this.lb_room = new Label();
            this.lb_desc = new Label();
            this.tb_name = new TextBox();
            this.tb_phone = new TextBox();
            this.tb_floor = new TextBox();
            this.tb_room = new TextBox();
            this.tb_desc = new TextBox();
            this.btn_submit = new Button();
            this.lb_result = new Label();
            this.SuspendLayout();

            this.lb_title.AutoSize = true;
            this.lb_title.BackColor = Color.Transparent;
            this.lb_title.Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lb_title.ForeColor = Color.FromArgb(51, 51, 51);
            this.lb_title.Location = new Point(15, 12);
            this.lb_title.Name = "lb_title";
            this.lb_title.Text = "无线网络报修";

            FeedbackForm.InitInputRow(this.lb_name, "lb_name", "姓名", this.tb_name, "tb_name", 50);
            FeedbackForm.InitInputRow(this.lb_phone, "lb_phone", "电话", this.tb_phone, "tb_phone", 85);
            FeedbackForm.InitInputRow(this.lb_floor, "lb_floor", "楼号", this.tb_floor, "tb_floor", 120);
            FeedbackForm.InitInputRow(this.lb_room, "lb_room", "宿舍", this.tb_room, "tb_room", 155);
            FeedbackForm.InitInputRow(this.lb_desc, "lb_desc", "问题", this.tb_desc, "tb_desc", 190);
            this.tb_desc.Multiline = true;
            this.tb_desc.Size = new Size(200, 70);

            this.btn_submit.BackColor = Color.FromArgb(22, 146, 213);
            this.btn_submit.FlatAppearance.BorderSize = 0;
            this.btn_submit.FlatStyle = FlatStyle.Flat;
            this.btn_submit.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.btn_submit.ForeColor = Color.White;
            this.btn_submit.Location = new Point(75, 275);
            this.btn_submit.Name = "btn_submit";
            this.btn_submit.Size = new Size(100, 30);
            this.btn_submit.Text = "提交";
            this.btn_submit.UseVisualStyleBackColor = false;
            this.btn_submit.Click += new EventHandler(this.btn_submit_Click);

            this.lb_result.AutoSize = true;
            this.lb_result.BackColor = Color.Transparent;
            this.lb_result.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lb_result.ForeColor = Color.FromArgb(22, 146, 213);
            this.lb_result.Location = new Point(20, 315);
            this.lb_result.Name = "lb_result";

            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(245, 248, 249);
            this.ClientSize = new Size(300, 345);
            this.Controls.Add(this.lb_title);
            this.Controls.Add(this.lb_name);
            this.Controls.Add(this.tb_name);
            this.Controls.Add(this.lb_phone);
            this.Controls.Add(this.tb_phone);
            this.Controls.Add(this.lb_floor);
            this.Controls.Add(this.tb_floor);
            this.Controls.Add(this.lb_room);
            this.Controls.Add(this.tb_room);
            this.Controls.Add(this.lb_desc);
            this.Controls.Add(this.tb_desc);
            this.Controls.Add(this.btn_submit);
            this.Controls.Add(this.lb_result);
            this.Name = "WifiReportForm";
            this.Text = "报修";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
