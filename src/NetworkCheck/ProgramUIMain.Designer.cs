namespace NetworkCheck
{
    partial class ProgramUIMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgramUIMain));
            this.panel1 = new System.Windows.Forms.Panel();
            this.lb_question = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.pic_question = new System.Windows.Forms.PictureBox();
            this.lb_CheckErrorInfo = new System.Windows.Forms.Label();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_question)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Location = new System.Drawing.Point(1, 163);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(491, 225);
            this.panel1.TabIndex = 0;
            // 
            // lb_question
            // 
            this.lb_question.AutoSize = true;
            this.lb_question.BackColor = System.Drawing.Color.Transparent;
            this.lb_question.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_question.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lb_question.Location = new System.Drawing.Point(141, 101);
            this.lb_question.Name = "lb_question";
            this.lb_question.Size = new System.Drawing.Size(74, 19);
            this.lb_question.TabIndex = 3;
            this.lb_question.Text = "初步诊断：";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::NetworkCheck.Properties.Resources.UI_a1;
            this.pictureBox1.Location = new System.Drawing.Point(122, 47);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(290, 45);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.SystemColors.Control;
            this.label2.Location = new System.Drawing.Point(30, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 20);
            this.label2.TabIndex = 4;
            this.label2.Text = "小锐医生";
            // 
            // pic_question
            // 
            this.pic_question.BackColor = System.Drawing.Color.Transparent;
            this.pic_question.BackgroundImage = global::NetworkCheck.Properties.Resources.UI_a10;
            this.pic_question.Location = new System.Drawing.Point(121, 102);
            this.pic_question.Margin = new System.Windows.Forms.Padding(0);
            this.pic_question.Name = "pic_question";
            this.pic_question.Size = new System.Drawing.Size(17, 16);
            this.pic_question.TabIndex = 5;
            this.pic_question.TabStop = false;
            // 
            // lb_CheckErrorInfo
            // 
            this.lb_CheckErrorInfo.AutoSize = true;
            this.lb_CheckErrorInfo.BackColor = System.Drawing.Color.Transparent;
            this.lb_CheckErrorInfo.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_CheckErrorInfo.Location = new System.Drawing.Point(143, 122);
            this.lb_CheckErrorInfo.Name = "lb_CheckErrorInfo";
            this.lb_CheckErrorInfo.Size = new System.Drawing.Size(0, 17);
            this.lb_CheckErrorInfo.TabIndex = 6;
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Text = "notifyIcon1";
            this.notifyIcon1.Visible = true;
            // 
            // ProgramUIMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = global::NetworkCheck.Properties.Resources.UI_bg1;
            this.ClientSize = new System.Drawing.Size(493, 388);
            this.Controls.Add(this.lb_CheckErrorInfo);
            this.Controls.Add(this.pic_question);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lb_question);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(493, 388);
            this.MinimumSize = new System.Drawing.Size(493, 388);
            this.Name = "ProgramUIMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "小锐医生";
            this.Load += new System.EventHandler(this.SkinMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_question)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lb_question;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pic_question;
        private System.Windows.Forms.Label lb_CheckErrorInfo;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
    }
}
