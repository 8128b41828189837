namespace NetworkCheck.FuncWindow
{
    partial class CommentForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommentForm));
            this.lb_MainTitle = new System.Windows.Forms.Label();
            this.pic_mainLine = new System.Windows.Forms.PictureBox();
            this.lb_opername = new System.Windows.Forms.Label();
            this.lb_operTime = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pic_jia1 = new System.Windows.Forms.PictureBox();
            this.alerttimer = new System.Windows.Forms.Timer(this.components);
            this.btn_good = new System.Windows.Forms.PictureBox();
            this.btn_bad = new System.Windows.Forms.PictureBox();
            this.pl_top.SuspendLayout();
            this.pl_main.SuspendLayout();
            this.pl_bottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_logo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_mainLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_jia1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_good)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_bad)).BeginInit();
            this.SuspendLayout();
            // 
            // lb_title
            // 
            this.lb_title.Size = new System.Drawing.Size(91, 20);
            this.lb_title.Text = "小锐医生v2.0";
            // 
            // lb_bottom_title
            // 
            this.lb_bottom_title.Location = new System.Drawing.Point(290, 6);
            this.lb_bottom_title.Size = new System.Drawing.Size(120, 17);
            this.lb_bottom_title.Text = "学校网络中心©2014";
            // 
            // pl_top
            // 
            this.pl_top.Controls.Add(this.pictureBox1);
            this.pl_top.Controls.Add(this.lb_MainTitle);
            this.pl_top.Controls.SetChildIndex(this.pic_logo, 0);
            this.pl_top.Controls.SetChildIndex(this.lb_title, 0);
            this.pl_top.Controls.SetChildIndex(this.lb_MainTitle, 0);
            this.pl_top.Controls.SetChildIndex(this.pictureBox1, 0);
            // 
            // pl_main
            // 
            this.pl_main.Controls.Add(this.btn_bad);
            this.pl_main.Controls.Add(this.btn_good);
            this.pl_main.Controls.Add(this.pic_jia1);
            this.pl_main.Controls.Add(this.lb_operTime);
            this.pl_main.Controls.Add(this.lb_opername);
            this.pl_main.Controls.Add(this.pic_mainLine);
            // 
            // lb_MainTitle
            // 
            this.lb_MainTitle.AutoSize = true;
            this.lb_MainTitle.BackColor = System.Drawing.Color.Transparent;
            this.lb_MainTitle.Font = new System.Drawing.Font("微软雅黑", 30F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lb_MainTitle.ForeColor = System.Drawing.Color.White;
            this.lb_MainTitle.Location = new System.Drawing.Point(166, 61);
            this.lb_MainTitle.Name = "lb_MainTitle";
            this.lb_MainTitle.Size = new System.Drawing.Size(377, 39);
            this.lb_MainTitle.TabIndex = 4;
            this.lb_MainTitle.Text = "您的故障已经解决，请评价";
            // 
            // pic_mainLine
            // 
            this.pic_mainLine.BackgroundImage = global::NetworkCheck.Properties.Resources.line;
            this.pic_mainLine.Location = new System.Drawing.Point(100, 226);
            this.pic_mainLine.Name = "pic_mainLine";
            this.pic_mainLine.Size = new System.Drawing.Size(500, 1);
            this.pic_mainLine.TabIndex = 5;
            this.pic_mainLine.TabStop = false;
            // 
            // lb_opername
            // 
            this.lb_opername.AutoSize = true;
            this.lb_opername.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lb_opername.Location = new System.Drawing.Point(180, 198);
            this.lb_opername.Name = "lb_opername";
            this.lb_opername.Size = new System.Drawing.Size(97, 20);
            this.lb_opername.TabIndex = 6;
            this.lb_opername.Text = "处理人员：{0}";
            // 
            // lb_operTime
            // 
            this.lb_operTime.AutoSize = true;
            this.lb_operTime.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lb_operTime.Location = new System.Drawing.Point(400, 198);
            this.lb_operTime.Name = "lb_operTime";
            this.lb_operTime.Size = new System.Drawing.Size(97, 20);
            this.lb_operTime.TabIndex = 6;
            this.lb_operTime.Text = "处理时长：{0}";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.BackgroundImage = global::NetworkCheck.Properties.Resources.ico_tick;
            this.pictureBox1.Location = new System.Drawing.Point(123, 56);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(46, 46);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // pic_jia1
            // 
            this.pic_jia1.BackColor = System.Drawing.Color.Transparent;
            this.pic_jia1.BackgroundImage = global::NetworkCheck.Properties.Resources.jia1;
            this.pic_jia1.Location = new System.Drawing.Point(279, 83);
            this.pic_jia1.Name = "pic_jia1";
            this.pic_jia1.Size = new System.Drawing.Size(36, 28);
            this.pic_jia1.TabIndex = 7;
            this.pic_jia1.TabStop = false;
            // 
            // btn_good
            // 
            this.btn_good.BackColor = System.Drawing.Color.Transparent;
            this.btn_good.BackgroundImage = global::NetworkCheck.Properties.Resources.btn_praise;
            this.btn_good.Location = new System.Drawing.Point(180, 29);
            this.btn_good.Name = "btn_good";
            this.btn_good.Size = new System.Drawing.Size(124, 124);
            this.btn_good.TabIndex = 8;
            this.btn_good.TabStop = false;
            // 
            // btn_bad
            // 
            this.btn_bad.BackColor = System.Drawing.Color.Transparent;
            this.btn_bad.BackgroundImage = global::NetworkCheck.Properties.Resources.btn_tucao;
            this.btn_bad.Location = new System.Drawing.Point(400, 29);
            this.btn_bad.Name = "btn_bad";
            this.btn_bad.Size = new System.Drawing.Size(124, 124);
            this.btn_bad.TabIndex = 8;
            this.btn_bad.TabStop = false;
            // 
            // CommentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 500);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CommentForm";
            this.Text = "评价";
            this.pl_top.ResumeLayout(false);
            this.pl_top.PerformLayout();
            this.pl_main.ResumeLayout(false);
            this.pl_main.PerformLayout();
            this.pl_bottom.ResumeLayout(false);
            this.pl_bottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_logo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_mainLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_jia1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_good)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_bad)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lb_MainTitle;
        private System.Windows.Forms.Label lb_operTime;
        private System.Windows.Forms.Label lb_opername;
        private System.Windows.Forms.PictureBox pic_mainLine;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pic_jia1;
        private System.Windows.Forms.Timer alerttimer;
        private System.Windows.Forms.PictureBox btn_good;
        private System.Windows.Forms.PictureBox btn_bad;
    }
}
