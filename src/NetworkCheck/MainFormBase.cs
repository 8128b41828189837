/*
 * Base for a borderless main window that lives in the tray. InitFormBaseLoad builds the designer
 * tray icon and menu, hands the update check and the network listener to ThreadHelper.Run, starts
 * file watching, adds a close icon, strips the border, enables dragging, clips the outline and
 * hides the window into the tray. FormClosing turns a close into a hide unless isExitAppFlag was
 * set by a session-end message. The process ends only through the tray Exit item. Network-loss
 * reports from the listener are moved onto the UI thread and re-raised as OnBrokenNetWorkHandler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenveLin.NetDetect.Core;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;

namespace NetworkCheck
{
    public partial class MainFormBase : Form
    {
        #region 窗体移动  拖拽
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        /// <summary>
        /// Sent as a WM_SYSCOMMAND, SC_MOVE + HTCAPTION (0xF010 + 0x2 = 0xF012) makes Windows treat
        /// the mouse press as a title-bar drag.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        #endregion

        /// <summary>
        /// InitializeComponent must come first because NormalToMinimized and the closing handler
        /// use notifyIcon1 and the FormClosing hook it creates. InitFormRegion reads Width and
        /// Height, so it follows the border removal in InitFormUI.
        /// </summary>
        public virtual void InitFormBaseLoad()
        {
            InitializeComponent();
            VersionUpdate();//检测版本更新
            InitFileWatch();//初始化监控临时文件
            InitCloseButton();//初始化关闭
            InitFormUI();//初始化界面UI
            InitFormBaseMouseDown();//初始化无边框直接拖动类型
            InitFormRegion();//设置form轮廓为圆角
            NormalToMinimized();
            InitNetWorkListener();
        }

        #region 界面元素的初始化
        public virtual void InitCloseButton()
        {

            PictureBox ltclose = new PictureBox();
            ltclose.Size = NetworkCheck.Properties.Resources.shut1.Size;
            ltclose.BackColor = System.Drawing.Color.Transparent;
            ltclose.Size = NetworkCheck.Properties.Resources.shut1.Size;
            ltclose.Left = ClientSize.Width - NetworkCheck.Properties.Resources.shut1.Size.Width;
            ltclose.Top = -2;
            ltclose.AutoSize = true;
            ltclose.Image = NetworkCheck.Properties.Resources.shut1;
            ltclose.Name = "PictureBox" + Convert.ToString(1);
            // Close does not end the application here: FormClosing cancels it and hides the window
            // to the tray unless isExitAppFlag is set.
            ltclose.Click += (obj, arg) =>
            {
                FormLockHelper.Release();
                Close();
            };
            ltclose.MouseEnter += (sender, e) =>
            {
                ((PictureBox)sender).Image = NetworkCheck.Properties.Resources.shut2;
            };
            ltclose.MouseLeave += (sender, e) =>
            {
                ((PictureBox)sender).Image = NetworkCheck.Properties.Resources.shut1;
            };
            this.Controls.Add(ltclose);
        }
        #endregion 界面元素的初始化

        #region 网络连接事件
        /// <summary>
        /// Raised only when the listener reports the network as not alive; reconnects are not
        /// forwarded.
        /// </summary>
        public delegate void IBrokenNetWorkHandler();
        public event IBrokenNetWorkHandler OnBrokenNetWorkHandler;

        private void InitNetWorkListener()
        {
            // m_netWork is assigned only inside InitNetWorkListenerThread, so NetWorkInfo returns
            // null until ThreadHelper.Run has executed it.
            ThreadHelper.Run(InitNetWorkListenerThread);
        }

        private void InitNetWorkListenerThread()
        {
            m_netWork = new NetWorkHelper();
            m_netWork.OnNetworkStatusChanged += m_netWork_OnNetworkStatusChanged;
            m_netWork.OpenListenerAsyn();
        }
        private NetWorkHelper m_netWork;
        public NetWorkHelper NetWorkInfo
        {

            get
            {
                return m_netWork;
            }
        }
        void m_netWork_OnNetworkStatusChanged(object sender, NetWorkHelper.NetworkChangedEventArgs e)
        {
            //网络连接
            if (e.IsNetworkAlive)
                return;


            // Invoke is synchronous, so the notifying thread waits until every
            // OnBrokenNetWorkHandler subscriber has finished on the UI thread.
            if (InvokeRequired)
                Invoke((EventHandler)delegate
                {
                    NetWork_OnNetworkStatusChangedHandler();
                });
            else
                NetWork_OnNetworkStatusChangedHandler();
        }
        private object m_networkobj = new object();

        private void NetWork_OnNetworkStatusChangedHandler()
        {
            if (OnBrokenNetWorkHandler != null)
            {
                OnBrokenNetWorkHandler();
            }
        }
        #endregion 网络连接事件

        #region 窗体最小化
        private void MainFormBase_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Close requests, including the custom close icon, are cancelled and become a hide
            // into the tray until a session end is signalled.
            if (!isExitAppFlag)
            {
                e.Cancel = true;
                NormalToMinimized();
            }
        }

        private void tsm_exit_Click(object sender, EventArgs e)
        {
            ExitApplication();
        }

        private void tsm_showmain_Click(object sender, EventArgs e)
        {
            MinimizedToNormal();
        }

        //最小化转换为正常窗口
        public void MinimizedToNormal()
        {
            // Public, so it may be called from another thread; the state change is marshalled onto
            // the UI thread with a blocking Invoke.
            if (InvokeRequired)
                Invoke((EventHandler)delegate
                {
                    MinimizedToNormalCoreOperation();
                });
            else
                MinimizedToNormalCoreOperation();      
        }

        private void MinimizedToNormalCoreOperation()
        {
            this.Visible = true;
            WindowState = FormWindowState.Normal;
            // The tray icon is hidden while the window is shown and comes back in
            // NormalToMinimized.
            notifyIcon1.Visible = false;
            Activate();
        }


        //正常窗口转换为最小化
        public void NormalToMinimized()
        {
            // Hiding as well as minimizing keeps the form off the screen, and ShowInTaskbar is
            // false, so it is also out of the taskbar.
            this.Visible = false;
            WindowState = FormWindowState.Minimized;
            // The tray icon stays the way back to the hidden window.
            notifyIcon1.Visible = true;
        }

        //左键点击事件：显示主面板
        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the left button restores the window; the right button is left to open
            // contextMenuStrip1.
            if (e.Button == MouseButtons.Left)
            {
                MinimizedToNormal();
            }
        }
        #endregion 窗体最小化

        #region 退出程序
        //彻底退出应用程序
        private void ExitApplication()
        {
            //1.释放掉notifyIcon1
            notifyIcon1.Dispose();
            CmdHelper.KillToolProcess();

            Dispose(true);

            // Environment.Exit ends the whole process with code 0 straight away, so FormClosing
            // never gets to turn this into a hide.
            System.Environment.Exit(0);
        }
        //判断当前模式下 当前窗体为关闭
        private bool isExitAppFlag = false;
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // WM_QUERYENDSESSION (0x11) arrives when Windows is logging off or shutting down.
            // Setting isExitAppFlag lets the close that follows go through instead of being
            // cancelled, and the message still reaches base.WndProc.
            const int WM_QUERYENDSESSION = 17;

            if (m.Msg == WM_QUERYENDSESSION)
            {
                isExitAppFlag = true;
            }
            base.WndProc(ref m);
        }
        #endregion 退出程序    

        #region 初始化监控文件
        private void InitFileWatch()
        {
            FileWatchLogicHandler.StartWatch();
        }
        #endregion 初始化监控文件

        #region 版本更新
        private void VersionUpdate()
        {
            ThreadHelper.Run(UpdateFiles.NetWorkCheckUpdate);
        }
        #endregion 版本更新

        #region 界面初始化设置
        /// <summary>
        /// Measured from the outer Size.Width, the button leaves room for a close image, a maximize
        /// image and an 8-pixel gap. Clicking only sets WindowState to Minimized and leaves the
        /// form Visible, unlike NormalToMinimized.
        /// </summary>
        public virtual void InitMinimizeButton()
        {
            PictureBox m_minBtn = new PictureBox();
            m_minBtn.BackColor = System.Drawing.Color.Transparent;
            m_minBtn.Size = NetworkCheck.Properties.Resources.min.Size;
            m_minBtn.Left = this.Size.Width - NetworkCheck.Properties.Resources.close.Size.Width - NetworkCheck.Properties.Resources.sys_button_max.Size.Width - 8;
            m_minBtn.Top = -2;
            m_minBtn.AutoSize = true;
            m_minBtn.Image = NetworkCheck.Properties.Resources.min;
            m_minBtn.Name = "PictureBox" + Convert.ToString(0);
            m_minBtn.Click += (obj, arg) =>
            {
                this.WindowState = FormWindowState.Minimized;
            };
            m_minBtn.MouseLeave += (obj, arg) =>
            {
                m_minBtn.Image = NetworkCheck.Properties.Resources.min;
            };
            m_minBtn.MouseMove += (obj, arg) =>
            {
                // The hover image appears only while the left button is up, so it does not replace
                // min_down during a press.
                if (arg.Button != MouseButtons.Left)
                    m_minBtn.Image = NetworkCheck.Properties.Resources.min_move;
            };
            m_minBtn.MouseDown += (obj, arg) =>
            {
                m_minBtn.Image = NetworkCheck.Properties.Resources.min_down;
            };
            m_minBtn.MouseUp += (obj, arg) =>
            {
            };
            this.Controls.Add(m_minBtn);
        }

        //绘制form轮廓为圆角
        public virtual void InitFormRegion()
        {
            // Each corner is cut with a 3-pixel diagonal rather than an arc: a 300×200 form gives
            // (3,0),(297,0),(300,3),(300,197),(297,200),(3,200),(0,197),(0,3). The region is built
            // once from the current size, so a resize needs a new call.
            int Radius = 3;  //定义圆角大小
            int Width = this.Width;
            int Height = this.Height;
            Point p1 = new Point(Radius, 0);
            Point p2 = new Point(Width - Radius, 0);
            Point p3 = new Point(Width, Radius);
            Point p4 = new Point(Width, Height - Radius);
            Point p5 = new Point(Width - Radius, Height);
            Point p6 = new Point(Radius, Height);
            Point p7 = new Point(0, Height - Radius);
            Point p8 = new Point(0, Radius);
            GraphicsPath oPath = new GraphicsPath();//定义一条关联的线条系列（点集）
            Point[] Points =
            {
                p1,p2,p3,p4,p5,p6,p7,p8
            };
            oPath.AddPolygon(Points);
            this.Region = new Region(oPath);
        }
        public virtual void sendmessage()
        {
            // ReleaseCapture frees the mouse so the system move loop can take it over.
            MainFormBase.ReleaseCapture();
            MainFormBase.SendMessage(this.Handle, MainFormBase.WM_SYSCOMMAND, MainFormBase.SC_MOVE + MainFormBase.HTCAPTION, 0);
        }
        //无边框下 拖动窗体
        public virtual void InitFormBaseMouseDown()
        {
            // No button check: any mouse button pressed on the form's own surface, not on child
            // controls, starts a drag.
            this.MouseDown += (obj, arg) =>
            {
                sendmessage();
            };
        }
        //设置FORM整体
        public virtual void InitFormUI()
        {
            //添加窗体自定义 窗口样式等信息
            FormBorderStyle = FormBorderStyle.None;
            //设置窗口位置 出现正中心                   
            StartPosition = FormStartPosition.CenterScreen;
            //开启重画缓冲
            this.DoubleBuffered = true;
            //设置背景图片以平铺
            this.BackgroundImageLayout = ImageLayout.Tile;

        }
        //初始化背景图片
        public virtual void InitBackGroundImage(string imgPath)
        {
            // Image.FromFile throws if the file is missing or is not an image; the Tile layout
            // from InitFormUI repeats it across the form.
            this.BackgroundImage = Image.FromFile(imgPath);
        }

        #endregion 
    }
}
