/*
 * Base borderless window for the app's forms, built from a top bar, shadow strip, main panel and
 * footer that subclasses can reach. When Load fires, the handler attaches the minimize and close
 * picture buttons, routes mouse-down on the form and its four panels to one Win32 message sent to
 * the form's own handle, sets the version title and starts the footer text update. The footer
 * update runs through ThreadHelper and is marshalled back to the label's thread before it touches
 * controls.
 */
using ZenveLin.NetDetect.Core;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NetworkCheck
{
	public partial class BaseUIForm : Form
	{
		private IContainer components;


		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

        public BaseUIForm()
        {
            this.InitializeComponent();
        }

        private void FormMoveHandler(MouseEventArgs e)
        {
            // Mouse capture is released first; the system command is then sent to this window's
            // handle.
            ZenveLin.NetDetect.Core.Win32.ReleaseCapture();
            ZenveLin.NetDetect.Core.Win32.SendMessage(this.Handle, 274, 61457, 0);
            base.OnMouseUp(e);
        }
        private bool m_isLoaded = false;

        /// <summary>
        /// Load is handled once, as on Windows: Mono raises it again each time the window handle is
        /// recreated (ShowInTaskbar changes when the form is hidden or shown).
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (m_isLoaded) return;
            m_isLoaded = true;
            base.OnLoad(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            FormMoveHandler(e);
        }

        private void InitPanelMoveHandler()
        {
            pl_top.MouseDown += (obj, e) => { FormMoveHandler(e); };
            pl_shadow.MouseDown += (obj, e) => { FormMoveHandler(e); };
            pl_main.MouseDown += (obj, e) => { FormMoveHandler(e); };
            pl_bottom.MouseDown += (obj, e) => { FormMoveHandler(e); };
        }


        /// <summary>
        /// Wired to Load in the designer; the OnLoad guard keeps these handlers from being attached
        /// twice on Mono.
        /// </summary>
        private void BaseUIForm_Load(object sender, EventArgs e)
        {
            ButtonHelper.InitPictureBox(this.btn_min, Properties.Resources.btn_least, Properties.Resources.btn_least_hover, "最小化", null);
            ButtonHelper.InitPictureBox(this.btn_Close, Properties.Resources.btn_close, Properties.Resources.btn_close_hover, "关闭", null);
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            this.btn_min.Click += new System.EventHandler(this.btn_min_Click);
            this.InitPanelMoveHandler();
            SetBottomCopyRightTitle();
            this.SetTitle();

        }

        private void SetTitle()
        {
            lb_title.Text = string.Format("小锐医生V{0}", this.ProductVersion);
        }

        /// <summary>
        /// Minimizing also takes the form off the taskbar and hides it, so it leaves no visible
        /// window.
        /// </summary>
        private void btn_min_Click(object sender, EventArgs e)
        {
            base.WindowState = FormWindowState.Minimized;
            ShowInTaskbar = false;
            this.Hide();
        }

        public virtual void btn_Close_Click(object sender, EventArgs e)
        {
            base.Close();
        }



        protected void SetBottomCopyRightTitle() {
            ThreadHelper.Run(SetBottomCopyRightTitleThread);
        }

        private void SetBottomCopyRightTitleThread() {
            // ThreadHelper.Run may call this off the UI thread, so the label is updated through
            // Invoke when required.
            if (this.lb_bottom_title.InvokeRequired) {
                this.lb_bottom_title.Invoke(new EventHandler((a, b) => { SetBottomCopyRightTitleCoreOperation(); }));
            } else {
                SetBottomCopyRightTitleCoreOperation();
            }        
        }

        private void SetBottomCopyRightTitleCoreOperation() {
            // Any failure is swallowed, leaving the current footer text in place.
            try {
                FileWatchLogicHelper.ReadWatchFilesCollege();
                string schoolCopyRight = UserInfoHelper.GetSchoolCopyRight();
                // The layout is redone only when the text actually changes.
                if (schoolCopyRight != this.lb_bottom_title.Text) {
                    SetBottomTitle(schoolCopyRight);
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// The picture is shown only when an image is passed; otherwise its width counts as zero in
        /// the centring.
        /// </summary>
        protected void SetBottomTitle(string titles, Bitmap img = null) {            
            this.pic_bottom.Visible = false;
            Size imgSize = new Size();
            if (img != null) {
                imgSize = img.Size;
                pic_bottom.Visible = true;
                pic_bottom.BackgroundImage = null;
                pic_bottom.BackgroundImage = img;
            }
            Size titleSize = TextRenderer.MeasureText(titles, this.lb_bottom_title.Font);
            lb_bottom_title.Text = titles;
            lb_bottom_title.Update();
            // Centres image plus text across the form: width 700, image 79 wide, text 56 wide
            // gives x = 350 - 39 - 28 = 283, label at 362; with no image x = 322.
            int x = this.Size.Width / 2 - imgSize.Width / 2 - titleSize.Width / 2;
            this.pic_bottom.Location = new Point(x, pic_bottom.Location.Y);
            this.lb_bottom_title.Location = new Point(x + imgSize.Width, this.lb_bottom_title.Location.Y);
        }
    }
}
