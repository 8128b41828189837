using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveLin.NetDetect.Core;

namespace NetworkCheck.FuncWindow
{
    /// <summary>
    /// 反馈窗体:用户姓名、电话及位置
    /// </summary>
    public class FeedbackForm : SubLeftFormBase
    {
        /// <summary>
        /// The one instance. Because the close button only hides it, typed input survives between
        /// showings.
        /// </summary>
        private static FeedbackForm m_form = null;

        private FeedbackForm()
        {
            InitializeComponent();
            InitFormBaseLoad();
            // The close button only hides the form; the main window shows it again.
            this.OnCloseFormHandler += delegate { this.Hide(); };
            InitInputInfo();
        }

        /// <summary>
        /// A new instance is filled again from InputHelper.
        /// </summary>
        public static FeedbackForm CreateForm()
        {
            if (m_form == null || m_form.IsDisposed)
            {
                m_form = new FeedbackForm();
            }
            return m_form;
        }

        /// <summary>
        /// Disposes the form and drops it, so the next CreateForm reloads the saved input.
        /// </summary>
        public static void CloseForm()
        {
            if (m_form != null && !m_form.IsDisposed)
            {
                m_form.Dispose();
            }
            m_form = null;
        }

        private void InitInputInfo()
        {
            tb_name.Text = InputHelper.GetUserName();
            tb_phone.Text = InputHelper.GetTelphone();
            tb_floor.Text = InputHelper.GetFloor();
            tb_room.Text = InputHelper.GetRoom();
        }

        /// <summary>
        /// Keeps the input in InputHelper and sends it on a worker thread; UserBaseInfo.Send tells
        /// the user the result.
        /// </summary>
        private void btn_submit_Click(object sender, EventArgs e)
        {
            // Floor and room are merged once, and the same location is both stored and sent.
            string location = InputHelper.GetLocation(tb_floor.Text, tb_room.Text);
            InputHelper.InitInfo(tb_name.Text, tb_phone.Text, location);
            // The strings are read on the UI thread; Send runs on a worker and no longer touches
            // the text boxes.
            UserBaseInfo userInfo = new UserBaseInfo(tb_name.Text, tb_phone.Text, location);
            ThreadHelper.Run(userInfo.Send);
        }

        #region Windows Form Designer generated code
        private IContainer components = null;
        private Label lb_title;
        private Label lb_name;
        private Label lb_phone;
        private Label lb_floor;
        private Label lb_room;
        private TextBox tb_name;
        private TextBox tb_phone;
        private TextBox tb_floor;
        private TextBox tb_room;
        private Button btn_submit;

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
            this.tb_name = new TextBox();
            this.tb_phone = new TextBox();
            this.tb_floor = new TextBox();
            this.tb_room = new TextBox();
            this.btn_submit = new Button();
            this.SuspendLayout();

            this.lb_title.AutoSize = true;
            this.lb_title.BackColor = Color.Transparent;
            this.lb_title.Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lb_title.ForeColor = Color.FromArgb(51, 51, 51);
            this.lb_title.Location = new Point(15, 12);
            this.lb_title.Name = "lb_title";
            this.lb_title.Text = "反馈";

            InitInputRow(this.lb_name, "lb_name", "姓名", this.tb_name, "tb_name", 50);
            InitInputRow(this.lb_phone, "lb_phone", "电话", this.tb_phone, "tb_phone", 85);
            InitInputRow(this.lb_floor, "lb_floor", "楼号", this.tb_floor, "tb_floor", 120);
            InitInputRow(this.lb_room, "lb_room", "宿舍", this.tb_room, "tb_room", 155);

            this.btn_submit.BackColor = Color.FromArgb(22, 146, 213);
            this.btn_submit.FlatAppearance.BorderSize = 0;
            this.btn_submit.FlatStyle = FlatStyle.Flat;
            this.btn_submit.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.btn_submit.ForeColor = Color.White;
            this.btn_submit.Location = new Point(75, 200);
            this.btn_submit.Name = "btn_submit";
            this.btn_submit.Size = new Size(100, 30);
            this.btn_submit.Text = "提交";
            this.btn_submit.UseVisualStyleBackColor = false;
            this.btn_submit.Click += new EventHandler(this.btn_submit_Click);

            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(245, 248, 249);
            this.ClientSize = new Size(300, 250);
            this.Controls.Add(this.lb_title);
            this.Controls.Add(this.lb_name);
            this.Controls.Add(this.tb_name);
            this.Controls.Add(this.lb_phone);
            this.Controls.Add(this.tb_phone);
            this.Controls.Add(this.lb_floor);
            this.Controls.Add(this.tb_floor);
            this.Controls.Add(this.lb_room);
            this.Controls.Add(this.tb_room);
            this.Controls.Add(this.btn_submit);
            this.Name = "FeedbackForm";
            this.Text = "反馈";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 一行输入:左边的名称和右边的输入框(WifiReportForm 也用它排版)
        /// </summary>
        internal static void InitInputRow(Label label, string labelName, string text, TextBox textBox, string textBoxName, int y)
        {
            // Fonts are made per call, so every control owns its own.
            label.AutoSize = true;
            label.BackColor = Color.Transparent;
            label.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            label.ForeColor = Color.FromArgb(51, 51, 51);
            // Label is 2 px lower than the box; rows are 35 px apart, as the y values in
            // InitializeComponent show.
            label.Location = new Point(20, y + 2);
            label.Name = labelName;
            label.Text = text;

            textBox.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            textBox.Location = new Point(75, y);
            textBox.Name = textBoxName;
            textBox.Size = new Size(200, 26);
        }
        #endregion
    }
}
