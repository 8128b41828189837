/*
 * Runs a borderless, fixed-size main window that starts hidden and is normally hidden again rather
 * than closed. The constructor hides the form, applies paint styles, adds a close button and
 * starts a background thread that creates one network listener. When that listener reports the
 * network as down, a network check is started on the UI thread. The public show, hide and
 * error-text methods marshal to the UI thread themselves, so other threads may call them. A
 * thread-pool wait on Program.ProgramStarted calls Program.MainStart_PopUpQRCodeForm each time
 * that handle is signalled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using ZenveLin.NetDetect.Core;
using System.Threading;
using NetworkCheck.FuncWindow;
using NetworkCheck.FuncWindow.Check;

namespace NetworkCheck
{
    public partial class ProgramUIMain : Form
    {
        /// <summary>
        /// Windows sends this message when the session is ending; WndProc uses it to let
        /// FormClosing stop cancelling the close.
        /// </summary>
        private const int WM_QUERYENDSESSION = 0x0011;

        /// <summary>
        /// Created lazily in OnVisibleChanged the first time the form becomes visible outside
        /// design mode; because it stays non-null afterwards, only one instance is ever made.
        /// </summary>
        private BaseUIEffect skin;
        private bool _skinmobile = true;

        /// <summary>
        /// Set true by MinimizedToNormalCoreOperation and false by NormalToMinimizedCoreOperation,
        /// and exposed as IsVisible, so it tracks those calls rather than Form.Visible.
        /// </summary>
        protected bool m_isPopUp = false;

        /// <summary>
        /// Only WndProc sets this to true; while it is false, every close request is turned into a
        /// hide.
        /// </summary>
        private bool isExitAppFlag = false;

        public CommentForm CommentForm = new CommentForm();

        /// <summary>
        /// Lock object guarding the one-time creation of m_netWork in InitNetWorkListenerThread.
        /// </summary>
        private object m_networkobj = new object();
        private NetWorkHelper m_netWork;

        public delegate void IBrokenNetWorkHandler();

        public ProgramUIMain()
        {
            InitializeComponent();
            // isInit true hides the form at startup without writing the close log entry.
            this.NormalToMinimized(false, true);
            InitFormBackColor();
            this.SetStyles();
            this.InitCloseButton();
            this.InitFormHandlerEvent();
            InitControle.InitMainForm();
            // The listener is built on another thread so the constructor does not wait for it.
            ThreadHelper.Run(InitNetWorkListenerThread);
            // A timeout of -1 waits without limit, and executeOnlyOnce false keeps the
            // registration active, so OnProgramStarted runs on a pool thread after every signal.
            ThreadPool.RegisterWaitForSingleObject(Program.ProgramStarted, OnProgramStarted, null, -1, false);
        }

        private void OnProgramStarted(object state, bool timeout)
        {
            Program.MainStart_PopUpQRCodeForm();
        }

        private void InitFormBackColor()
        {
            BackColor = Color.FromArgb(220, 226, 227);
            panel1.BackColor = Color.FromArgb(245, 248, 249);
        }

        private void SetStyles()
        {
            this.SetStyle(ControlStyles.UserPaint |
                          ControlStyles.ResizeRedraw |
                          ControlStyles.AllPaintingInWmPaint |
                          ControlStyles.DoubleBuffer |
                          ControlStyles.OptimizedDoubleBuffer,
                          true);
            this.UpdateStyles();

            // With autoscaling off, the 493x388 size fixed by the designer is not rescaled.
            this.AutoScaleMode = AutoScaleMode.None;
        }

        /// <summary>
        /// The setter ignores the given value and forces None, keeping the form borderless; the
        /// attributes keep the property out of the designer and property grid.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new FormBorderStyle FormBorderStyle
        {
            get
            {
                return base.FormBorderStyle;
            }

            set
            {
                base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            }
        }

        [Category("Skin"),
        Description("窗体是否可以移动"),
        DefaultValue(typeof(bool), "true")]
        public bool SkinMobile
        {
            get
            {
                return _skinmobile;
            }

            set
            {
                if (_skinmobile != value)
                    _skinmobile = value;
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            // Waiting until the form is first visible means the effect object is not built while
            // the form is still hidden at startup.
            if (this.Visible && !this.DesignMode && skin == null)
            {
                skin = new BaseUIEffect(this);
                skin.Show(this);
            }

            base.OnVisibleChanged(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // When SkinMobile is on, mouse capture is released and a message is sent to this
            // window's own handle before the base mouse-up and mouse-down handlers run.
            if (_skinmobile)
            {
                Win32.ReleaseCapture();
                Win32.SendMessage(this.Handle,
                    0x0112,
                    0xF011,
                    0);
                base.OnMouseUp(e);
            }
            base.OnMouseDown(e);
        }

        private void InitFormHandlerEvent()
        {
            this.FormClosing += new FormClosingEventHandler(ProgramUIMain_FormClosing);
        }

        /// <summary>
        /// Unless the session is ending, the close is cancelled and the form is only hidden,
        /// logging "UserCloseMainForm" because isAuto is false and isInit is false.
        /// </summary>
        private void ProgramUIMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!isExitAppFlag)
            {
                e.Cancel = true;
                this.NormalToMinimized(false, false);
            }
        }

        private void tsm_exit_Click(object sender, EventArgs e)
        {
            this.ExitApplication();
        }

        private void tsm_showmain_Click(object sender, EventArgs e)
        {
            MinimizedToNormal();
        }

        /// <summary>
        /// Invoke blocks the calling thread until the restore has finished on the UI thread.
        /// </summary>
        public void MinimizedToNormal()
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(delegate (object a, EventArgs b)
                {
                    MinimizedToNormalCoreOperation();
                }));
                return;
            }


            MinimizedToNormalCoreOperation();
        }

        private void MinimizedToNormalCoreOperation()
        {
            m_isPopUp = true;
            this.WindowState = FormWindowState.Normal;
            this.ShowInTaskbar = true;
            this.Visible = true;
            this.notifyIcon1.Visible = false;
            // Activate comes last so the form is brought to the front only after it is visible
            // again.
            this.Activate();
        }

        public void NormalToMinimized(bool isAuto = false, bool isInit = true)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(delegate (object a, EventArgs b)
                {
                    NormalToMinimizedCoreOperation(isAuto, isInit);
                }));
                return;
            }


            NormalToMinimizedCoreOperation(isAuto, isInit);
        }

        private void NormalToMinimizedCoreOperation(bool isAuto = false, bool isInit = true)
        {
            m_isPopUp = false;

            this.Visible = false;
            this.ShowInTaskbar = false;
            this.WindowState = FormWindowState.Minimized;
            // The tray icon is hidden here as well as in the restore path, so neither state shows
            // it.
            this.notifyIcon1.Visible = false;
            // Only calls after startup are logged: isAuto true writes
            // "AutoCloseMainFormWhenConnection", otherwise "UserCloseMainForm".
            if (!isInit)
            {
                string msg = isAuto ? @"AutoCloseMainFormWhenConnection" : @"UserCloseMainForm";
                FileClientHelper.WriteLog(msg);
            }
        }

        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.MinimizedToNormal();
            }
        }

        /// <summary>
        /// The tray icon is disposed first, then the tool processes are killed and the form
        /// disposed; Environment.Exit(0) then ends the process even if other foreground threads are
        /// still running.
        /// </summary>
        private void ExitApplication()
        {
            notifyIcon1.Dispose();
            CmdHelper.KillToolProcess();
            this.Dispose(true);
            Environment.Exit(0);
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_QUERYENDSESSION)
            {
                isExitAppFlag = true;
            }
            base.WndProc(ref m);
        }

        private void InitNetWorkListener()
        {
            ThreadHelper.Run(InitNetWorkListenerThread);
        }

        /// <summary>
        /// Double-checked creation: the outer check skips the lock once the listener exists, and
        /// the inner check ensures only one thread creates it. Only the creating thread goes on to
        /// subscribe and start listening, and it subscribes before starting so no early status
        /// change is missed.
        /// </summary>
        private void InitNetWorkListenerThread()
        {
            if (m_netWork != null) return;
            lock (m_networkobj)
            {
                if (m_netWork != null) return;
                m_netWork = new NetWorkHelper();
            }

            m_netWork.CheckExistApp();
            m_netWork.OnNetworkStatusChanged += m_netWork_OnNetworkStatusChanged;
            m_netWork.OpenListenerAsyn();
        }

        public NetWorkHelper NetWorkInfo
        {
            get
            {
                return m_netWork;
            }
        }

        private void m_netWork_OnNetworkStatusChanged(object sender, NetWorkHelper.NetworkChangedEventArgs e)
        {
            // Only transitions to a dead network matter; alive notifications are dropped.
            if (e.IsNetworkAlive)
            {
                return;
            }

            if (InvokeRequired)
            {
                Invoke(new EventHandler(delegate (object a, EventArgs b)
                {
                    NetWork_OnNetworkStatusChangedHandler();
                }));
                return;
            }

            NetWork_OnNetworkStatusChangedHandler();
        }

        private void NetWork_OnNetworkStatusChangedHandler()
        {
            NetWorkCheckHelper.StartCheckAsyn();
        }

        public Panel MainFormPanel
        {
            get
            {
                return panel1;
            }
        }

        public bool IsVisible
        {
            get
            {
                return m_isPopUp;
            }
        }

        /// <summary>
        /// Close still passes through FormClosing, so unless the session is ending this only hides
        /// the form after releasing the lock.
        /// </summary>
        public void MainClose()
        {
            FormLockHelper.Release();
            Close();
        }

        public virtual void InitCloseButton()
        {
            // The button is laid out from the form's Size using the normal, hover and pressed
            // images.
            PictureBox closeBtn = ButtonHelper.TriPicBox(Size,
                Properties.Resources.UI_x1,
                Properties.Resources.UI_x2,
                Properties.Resources.UI_x3);
            closeBtn.Click += new EventHandler((obj, arg) =>
            {
                this.MainClose();
            });
            Controls.Add(closeBtn);
        }



        private void SkinMain_Load(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Calls to this method are removed in non-DEBUG builds; the core operation it starts is
        /// not conditional itself.
        /// </summary>
        [Conditional("DEBUG")]
        private void ThreadTestInfo()
        {
            ThreadHelper.Run(ThreadTestInfoCoreOperation);
        }

        private void ThreadTestInfoCoreOperation()
        {
            FileWatchLogicHelper.ReadWatchFiles();
            FormControlHelper.StartForm("IP地址信息获取错误，请检查IP设置，并正确配置IP信息，然后重新认证", true, true);
        }

        /// <summary>
        /// The label's own InvokeRequired decides the marshalling, so any thread may report a
        /// result.
        /// </summary>
        public void SetCheckErrorResult(string result)
        {
            if (lb_CheckErrorInfo.InvokeRequired)
            {
                lb_CheckErrorInfo.Invoke(new EventHandler(delegate (object a, EventArgs b)
                {
                    SetCheckErrorResultCoreOperation(result);
                }));
                return;
            }

            SetCheckErrorResultCoreOperation(result);
        }

        private void SetCheckErrorResultCoreOperation(string result)
        {
            StringBuilder sb = null;

            // Strings of 24 characters or fewer are shown unchanged. Longer ones get a line break
            // before every 24th character counted from one. A 30-character result becomes 23
            // characters, a break, then 7 characters, because the first break is added before
            // result[23].
            if (result.Length > 24)
            {
                int length = 0;
                sb = new StringBuilder();
                for (int i = 0; i < result.Length; i++)
                {
                    length++;
                    if (length != 0 && length % 24 == 0)
                        sb.Append("\r\n");

                    sb.Append(result[i]);
                }
            }

            lb_CheckErrorInfo.Text = sb == null ? result : sb.ToString();

            // The question icon and its label are shown only when the result text is not blank, so
            // an empty result hides both.
            if (StringHelper.IsNullOrWhiteSpace(lb_CheckErrorInfo.Text))
            {
                pic_question.Visible = false;
                lb_question.Visible = false;
            }
            else
            {
                pic_question.Visible = true;
                lb_question.Visible = true;
            }
        }
    }
}
