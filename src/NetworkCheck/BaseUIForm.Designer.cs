namespace NetworkCheck
{
    public partial class BaseUIForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pl_main = new System.Windows.Forms.Panel();
            this.pl_bottom = new System.Windows.Forms.Panel();
            this.pic_bottom = new System.Windows.Forms.PictureBox();
            this.lb_bottom_title = new System.Windows.Forms.Label();
            this.pic_line = new System.Windows.Forms.PictureBox();
            this.pl_shadow = new System.Windows.Forms.Panel();
            this.pl_top = new System.Windows.Forms.Panel();
            this.lb_title = new System.Windows.Forms.Label();
            this.pic_logo = new System.Windows.Forms.PictureBox();
            this.btn_min = new System.Windows.Forms.PictureBox();
            this.btn_Close = new System.Windows.Forms.PictureBox();
            this.pl_bottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_bottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_line)).BeginInit();
            this.pl_top.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_logo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_Close)).BeginInit();
            this.SuspendLayout();
            // 
            // pl_main
            // 
            this.pl_main.BackColor = System.Drawing.Color.White;
            this.pl_main.Location = new System.Drawing.Point(0, 173);
            this.pl_main.Margin = new System.Windows.Forms.Padding(0);
            this.pl_main.Name = "pl_main";
			this.pl_main.Size = new System.Drawing.Size(700, 298);
            this.pl_main.TabIndex = 8;
            // 
            // pl_bottom
            // 
            this.pl_bottom.Controls.Add(this.pic_bottom);
            this.pl_bottom.Controls.Add(this.lb_bottom_title);
            this.pl_bottom.Location = new System.Drawing.Point(0, 471);
            this.pl_bottom.Name = "pl_bottom";
			this.pl_bottom.Size = new System.Drawing.Size(700, 28);
            this.pl_bottom.TabIndex = 10;
            // 
            // pic_bottom
            // 
            this.pic_bottom.BackColor = System.Drawing.Color.Transparent;
            this.pic_bottom.BackgroundImage = global::NetworkCheck.Properties.Resources.zenvelin_logo;
            this.pic_bottom.Location = new System.Drawing.Point(236, 8);
            this.pic_bottom.Name = "pic_bottom";
            this.pic_bottom.Size = new System.Drawing.Size(79, 14);
            this.pic_bottom.TabIndex = 1;
            this.pic_bottom.TabStop = false;
            this.pic_bottom.Visible = false;
            // 
            // lb_bottom_title
            // 
            this.lb_bottom_title.AutoSize = true;
            this.lb_bottom_title.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lb_bottom_title.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.lb_bottom_title.Location = new System.Drawing.Point(317, 6);
            this.lb_bottom_title.Margin = new System.Windows.Forms.Padding(0);
            this.lb_bottom_title.Name = "lb_bottom_title";
            this.lb_bottom_title.Size = new System.Drawing.Size(56, 17);
            this.lb_bottom_title.TabIndex = 0;
            this.lb_bottom_title.Text = "星辰科技";
            // 
            // pic_line
            // 
            this.pic_line.BackColor = System.Drawing.Color.Transparent;
            this.pic_line.BackgroundImage = global::NetworkCheck.Properties.Resources.line;
            this.pic_line.Location = new System.Drawing.Point(0, 470);
            this.pic_line.Margin = new System.Windows.Forms.Padding(0);
            this.pic_line.Name = "pic_line";
			this.pic_line.Size = new System.Drawing.Size(700, 1);
            this.pic_line.TabIndex = 9;
            this.pic_line.TabStop = false;
            // 
            // pl_shadow
            // 
            this.pl_shadow.BackColor = System.Drawing.Color.Transparent;
            this.pl_shadow.BackgroundImage = global::NetworkCheck.Properties.Resources.shadow;
            this.pl_shadow.Location = new System.Drawing.Point(0, 150);
            this.pl_shadow.Margin = new System.Windows.Forms.Padding(0);
            this.pl_shadow.Name = "pl_shadow";
			this.pl_shadow.Size = new System.Drawing.Size(700, 23);
            this.pl_shadow.TabIndex = 7;
            // 
            // pl_top
            // 
            this.pl_top.BackgroundImage = global::NetworkCheck.Properties.Resources.top_bj;
            this.pl_top.Controls.Add(this.lb_title);
            this.pl_top.Controls.Add(this.pic_logo);
            this.pl_top.Controls.Add(this.btn_min);
            this.pl_top.Controls.Add(this.btn_Close);
            this.pl_top.Location = new System.Drawing.Point(0, 0);
            this.pl_top.Margin = new System.Windows.Forms.Padding(0);
            this.pl_top.Name = "pl_top";
			this.pl_top.Size = new System.Drawing.Size(700, 150);
            this.pl_top.TabIndex = 6;
            // 
            // lb_title
            // 
            this.lb_title.AutoSize = true;
            this.lb_title.BackColor = System.Drawing.Color.Transparent;
            this.lb_title.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lb_title.ForeColor = System.Drawing.Color.White;
            this.lb_title.Location = new System.Drawing.Point(28, 9);
            this.lb_title.Name = "lb_title";
            this.lb_title.Size = new System.Drawing.Size(65, 20);
            this.lb_title.TabIndex = 2;
            this.lb_title.Text = "小锐医生";
            // 
            // pic_logo
            // 
            this.pic_logo.BackColor = System.Drawing.Color.Transparent;
            this.pic_logo.BackgroundImage = global::NetworkCheck.Properties.Resources.top_logo;
            this.pic_logo.Location = new System.Drawing.Point(8, 9);
            this.pic_logo.Margin = new System.Windows.Forms.Padding(0);
            this.pic_logo.Name = "pic_logo";
            this.pic_logo.Size = new System.Drawing.Size(20, 20);
            this.pic_logo.TabIndex = 1;
            this.pic_logo.TabStop = false;
            // 
            // btn_min
            // 
            this.btn_min.BackColor = System.Drawing.Color.Transparent;
            this.btn_min.BackgroundImage = global::NetworkCheck.Properties.Resources.btn_least;
            this.btn_min.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_min.Location = new System.Drawing.Point(646, 6);
            this.btn_min.Margin = new System.Windows.Forms.Padding(0);
            this.btn_min.Name = "btn_min";
            this.btn_min.Size = new System.Drawing.Size(20, 20);
            this.btn_min.TabIndex = 0;
            this.btn_min.TabStop = false;
            // 
            // btn_Close
            // 
            this.btn_Close.BackColor = System.Drawing.Color.Transparent;
            this.btn_Close.BackgroundImage = global::NetworkCheck.Properties.Resources.btn_close;
            this.btn_Close.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_Close.Location = new System.Drawing.Point(674, 6);
            this.btn_Close.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(20, 20);
            this.btn_Close.TabIndex = 0;
            this.btn_Close.TabStop = false;
            // 
            // BaseUIForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(700, 500);
			this.Controls.Add(this.pl_bottom);
			this.Controls.Add(this.pic_line);
			this.Controls.Add(this.pl_main);
			this.Controls.Add(this.pl_shadow);
			this.Controls.Add(this.pl_top);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(700, 500);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(700, 500);
            this.Name = "BaseUIForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BaseUIForm";
			this.Load += new System.EventHandler(this.BaseUIForm_Load);
			this.pl_bottom.ResumeLayout(false);
			this.pl_bottom.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pic_bottom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pic_line)).EndInit();
			this.pl_top.ResumeLayout(false);
			this.pl_top.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pic_logo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btn_min)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btn_Close)).EndInit();
			this.ResumeLayout(false);

        }



        #endregion
		private System.Windows.Forms.PictureBox btn_Close;
		private System.Windows.Forms.PictureBox btn_min;
		private System.Windows.Forms.PictureBox pic_line;
		protected System.Windows.Forms.Label lb_title;
		protected System.Windows.Forms.Label lb_bottom_title;
		protected System.Windows.Forms.Panel pl_top;
		protected System.Windows.Forms.Panel pl_main;
		protected System.Windows.Forms.Panel pl_bottom;
		protected System.Windows.Forms.Panel pl_shadow;
		private System.Windows.Forms.PictureBox pic_bottom;
		protected System.Windows.Forms.PictureBox pic_logo;
    }
}
