/*
 * Main window of a tray-resident network checker. The constructor loads missing assemblies from
 * embedded resources, starts a background network listener, schedules a delayed update check,
 * registers autostart, and waits on a program-started signal before showing the QR code form.
 * Closing the window only hides it to the tray; the process ends only through the tray menu's exit
 * item. Background threads change labels and buttons through public wrappers that test
 * InvokeRequired and forward to private CoreOperation methods, which must run on the UI thread.
 * Double-checked locks make sure the network helper is created once and the public update check
 * starts once.
 */
using IWshRuntimeLibrary;
using Microsoft.Win32;
using NetworkCheck.FuncWindow;
using NetworkCheck.Properties;
using ZenveLin.NetDetect.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
namespace NetworkCheck
{
    public class ClientMainForm : BaseUIForm
    {
        /// <summary>
        /// Lock for the double-checked test of m_isUpdateNetversion in InitNetVersionInfo.
        /// </summary>
        object m_isUpdateNetVersionLock = new object();
        /// <summary>
        /// Sent by Windows when the session is ending; WndProc answers it itself instead of passing
        /// it to the base form.
        /// </summary>
        const int WM_QUERYENDSESSION = 0x0011;
        public delegate void IBrokenNetWorkHandler();
        /// <summary>
        /// Run by btn_repair_Click; null until InitRepairButtonHandler assigns it, which is why the
        /// click handler checks for null.
        /// </summary>
        public Program.ZenveLinEventHandlerNullParams ButtonRepairHandler;
        /// <summary>
        /// Becomes true when InitNetVersionInfo starts a check or when a check finds a newer
        /// version; later InitNetVersionInfo calls then return at once.
        /// </summary>
        bool m_isUpdateNetversion = false;
        /// <summary>
        /// True after a restore path shows the window and false after it is hidden; IsVisible
        /// returns it.
        /// </summary>
        protected bool m_isPopUp = false;
        /// <summary>
        /// Created lazily by InitNetWorkListenerThread under m_networkobj; stays null until that
        /// background thread runs, so NetWorkInfo can return null shortly after construction.
        /// </summary>
        ZenveLin.NetDetect.Core.NetWorkHelper m_netWork = null;
        object m_networkobj = new object();

        private System.ComponentModel.IContainer components = null;
        private PictureBox pic_question;
        private Label lb_question;
        private Label lb_CheckErrorInfo;
        private NotifyIcon notifyIcon1;
        private PictureBox pic_UpdateTips;
        private PictureBox pic_wifiReportTips;
        private Label btn_updateTips;
        private Label btn_wifiReport;
        private Button btn_repair;
        private Panel pl_progressbar;
        private PictureBox pb_btn_report;
        private Label lb_tips;
        private ToolTip tip_wifi;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem 打开ToolStripMenuItem;
        private ToolStripMenuItem 使用简介ToolStripMenuItem;
        private ToolStripMenuItem 退出ToolStripMenuItem;
        
        public ClientMainForm()
        {
            // Registered before InitializeComponent, so any assembly load that fails from here on
            // can be served from embedded resources.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            InitializeComponent();
            InitFormHandlerEvent();
            InitControle.InitMainForm();
            InitUpdateTipsClickHandler();
            //初始化网络检测
            ThreadHelper.Run(InitNetWorkListenerThread);

            //查询是否需要升级
            InitNetVersionInfoThreadSleep();

            //初始化修复按钮点击事件
            InitRepairButtonHandler();

            //开机启动
            InitSetStartUp();

            //等待程序初始化完毕后，弹出二维码
            System.Threading.ThreadPool.RegisterWaitForSingleObject(Program.ProgramStarted, new WaitOrTimerCallback(OnProgramStarted), null, -1, false);
        }

        /// <summary>
        /// Resolves an assembly the runtime could not find by loading it from a byte-array resource
        /// of this assembly. Example: "Foo.Bar, Version=..." is cut at the comma to "Foo.Bar" and
        /// becomes the resource name "Foo_Bar". Returning null lets the runtime report the load
        /// failure as usual.
        /// </summary>
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Without a comma the name is taken as a file name, so "Foo.dll" becomes "Foo".
            string dllName = args.Name.Contains(",") ? args.Name.Substring(0, args.Name.IndexOf(',')) : args.Name.Replace(".dll", "");
            dllName = dllName.Replace(".", "_");
            // Names ending in "_resources" are satellite resource lookups. They are declined here
            // rather than searched for.
            if (dllName.EndsWith("_resources"))
            {
                return null;
            }
            // A new ResourceManager is built on each call; GetObject returns null when no resource
            // has that name, which ends in a null result.
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager(GetType().Namespace + ".Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());
            byte[] bytes = (byte[])rm.GetObject(dllName);
            if (bytes == null)
            {
                return null;
            }
            return System.Reflection.Assembly.Load(bytes);
        }

        /// <summary>
        /// 兼容windows7以下，无管理员权限写入注册文
        /// </summary>
        private void CreateLnkInStartUp()
        {
            // The shortcut goes in the current user's Startup folder and is named after the
            // product. If a file is already there it is kept, so repeated runs do not rewrite it.
            string lnkPath = Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\" + Application.ProductName + ".lnk";
            if (System.IO.File.Exists(lnkPath))
            {//快捷方式已存在                    
                return;
            }
            // Uses the Windows Script Host COM shell. WindowStyle 1 opens a normal window, and the
            // " startup" argument is the same one the Run-key value passes.
            WshShell shell = new WshShell();
            IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(lnkPath);
            shortcut.TargetPath = Application.ExecutablePath;
            shortcut.WindowStyle = 1;
            shortcut.Description = Application.ProductName + " " + Application.ProductVersion;
            shortcut.IconLocation = Application.ExecutablePath;
            shortcut.WorkingDirectory = Application.StartupPath;
            shortcut.Arguments = " startup"; //添加参数
            shortcut.Save();
        }

        /// <summary>
        /// Applies only when the setting version is "Alone" and the exe is found. The value goes
        /// under the machine-wide Run key, and an existing value of that name is left untouched.
        /// Any exception, such as denied registry access without admin rights, falls back to the
        /// Startup-folder shortcut. The key is closed in finally on every path.
        /// </summary>
        private void InitSetStartUp()
        {
            RegistryKey rk = null;
            try
            {
                if (SettingVersionControl.Version != "Alone")
                {
                    return;
                }
                string exePath = FileHelper.GetPath("NetworkCheck.exe", false);
                if (!System.IO.File.Exists(exePath))
                {
                    return;
                }
                // The value name is the part after the last backslash, for example
                // "C:\App\NetworkCheck.exe" gives "NetworkCheck.exe".
                string fileName = exePath.Substring(exePath.LastIndexOf("\\") + 1);


                rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                if (rk == null)
                    rk = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
                if (rk.GetValue(fileName) == null)
                {
                    rk.SetValue(fileName, exePath + " startup");
                }
            }
            catch (Exception)
            {
                CreateLnkInStartUp();
            }
            finally
            {
                if (rk != null)
                {
                    rk.Close();
                }
            }
        }

        /// <summary>
        /// WM_QUERYENDSESSION gets a result of 1 here instead of going to the base form. The base
        /// form would raise FormClosing for it, and ClientMainForm_FormClosing always cancels,
        /// which could hold up logoff or shutdown. All other messages take the normal path.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_QUERYENDSESSION:
                    m.Result = new IntPtr(1);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }
        /// <summary>
        /// Maximum characters per line when SetCheckErrorResultCoreOperation wraps a long error
        /// message.
        /// </summary>
        private int m_label_length = 36;

        private void InitRepairButtonHandler()
        {
            ButtonHelper.EnterLeaveEffect(btn_repair, Resources.btn_repair, Resources.btn_repair_hover);
            // The repair window opens modally, owned by this form, with the current QR error info
            // passed in.
            ButtonRepairHandler = () => new FuncWindow.Repair.RepairMainForm(FormControlHelper.QRErrorInfo).ShowDialog(this);
        }

        public void SetRepairButtonVisible(bool visible)
        {
            btn_repair.Visible = visible;
        }

        /// <summary>
        /// Newer version string found by the update check and handed to the update form by both
        /// update-tip clicks; null until one is found.
        /// </summary>
        internal string NetVersion { get; private set; }

        public void InitNetVersionInfoThread()
        {
            ThreadHelper.Run(InitNetVersionInfo);
        }

        /// <summary>
        /// The first unlocked test is a cheap early exit; the second test inside the lock stops two
        /// concurrent callers from both starting a check. The flag is set before the check runs, so
        /// even a failed check is not retried through this path.
        /// </summary>
        private void InitNetVersionInfo()
        {
            if (m_isUpdateNetversion)
            {
                return;
            }
            lock (m_isUpdateNetVersionLock)
            {
                if (m_isUpdateNetversion)
                {
                    return;
                }
                m_isUpdateNetversion = true;
            }
            InitNetVersionInfoCoreOperation();
        }

        private void InitNetVersionInfoThreadSleep()
        {
            ThreadHelper.Run(InitNetVersionInfoThreadSleepCoreOperation);
        }

        /// <summary>
        /// The startup path waits ten seconds and then runs the check without consulting
        /// m_isUpdateNetversion.
        /// </summary>
        private void InitNetVersionInfoThreadSleepCoreOperation()
        {
            ThreadHelper.Sleep(10000);//等待主程序的初始化完毕
            InitNetVersionInfoCoreOperation();
        }

        /// <summary>
        /// IsSameVersion reports through its ref parameters. On an error or an equal version
        /// nothing changes and the update tip stays hidden. Otherwise the version is stored before
        /// the tip is shown, so a click on the tip always has NetVersion set.
        /// </summary>
        private void InitNetVersionInfoCoreOperation()
        {
            bool isError = false;
            string version = "";
            bool isSameVersion = versionHelper.IsSameVersion(ref isError, ref version);
            if (isError || isSameVersion)
            {
                return;
            }
            NetVersion = version;
            InitUpdateTips(true);
            m_isUpdateNetversion = true;
        }

        /// <summary>
        /// 显示有新版本消息
        /// </summary>
        public void InitUpdateTips(bool isVisible)
        {
            // May be called from the background check thread. Invoke runs the change on the UI
            // thread and blocks the caller until it finishes.
            if (btn_updateTips.InvokeRequired)
            {
                btn_updateTips.Invoke(new EventHandler((object a, EventArgs b) =>
                {
                    InitUpdateTipsCoreOperation(isVisible);
                }));
                return;
            }
            InitUpdateTipsCoreOperation(isVisible);
        }

        private void InitUpdateTipsCoreOperation(bool isVisible)
        {
            pic_UpdateTips.Visible = isVisible;
            btn_updateTips.Visible = isVisible;
        }

        /// <summary>
        /// The update icon and its label open the same update form with NetVersion.
        /// </summary>
        private void InitUpdateTipsClickHandler()
        {
            btn_updateTips.Click += new EventHandler(btn_updateTips_Click);
            pic_UpdateTips.Click += new EventHandler(pic_UpdateTips_Click);
        }

        private void btn_updateTips_Click(object sender, EventArgs e)
        {
            FormHelper.ShowUpdateForm(NetVersion);
        }

        private void pic_UpdateTips_Click(object sender, EventArgs e)
        {
            FormHelper.ShowUpdateForm(NetVersion);
        }

        /// <summary>
        /// The window starts hidden when the app is launched at startup, as the SU version, or by
        /// auto-update.
        /// </summary>
        private bool IsHideFrame()
        {
            return StartUpHelper.IsStartUP || Setting.IsSUVersion || StartUpHelper.IsAutoUpdate;
        }

        /// <summary>
        /// Thread-pool callback for the wait registered in the constructor. Because the wait uses
        /// an infinite timeout (-1), timeout is never true here.
        /// </summary>
        private void OnProgramStarted(Object state, bool timeout)
        {
            Program.MainStart_PopUpQRCodeForm();
        }

        private void ClientMainForm_Load(object sender, EventArgs e)
        {
            ButtonHelper.InitPictureBox(pic_wifiReportTips, Resources.btn_repair_wifi, Resources.btn_repair_wifi_hover, "报修");
            SetBottomCopyRightDelayThread();

            if (IsHideFrame())
            {
                DebugHelper.WriteNetLog("main form load mini" + StartUpHelper.IsStartUP + " " + Setting.IsSUVersion + " " + StartUpHelper.IsAutoUpdate);
                NormalToMinimized(false, true);
                return;
            }

            DebugHelper.WriteNetLog("main form load start form");
            ZenveLin.NetDetect.Core.FormControlHelper.StartLoadingForm(false);
        }

        public Panel MainFormPanel
        {
            get { return pl_main; }
        }

        public Panel MainFormProgressBarPanel
        {
            get
            {
                return pl_progressbar;
            }
        }

        /// <summary>
        /// Returns m_isPopUp, which reports whether the window was last restored or hidden. It is a
        /// separate member from Control.Visible.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return m_isPopUp;
            }
        }

        /// <summary>
        /// 正常化到最小化
        /// </summary>
        public void NormalToMinimized(bool isAuto = false, bool isInit = true)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler((object a, EventArgs b) =>
                {
                    NormalToMinimizedCoreOperation(isAuto, isInit);
                }));
                return;
            }
            NormalToMinimizedCoreOperation(isAuto, isInit);
        }

        /// <summary>
        /// Hides the window and shows the tray icon, except in the SU version, which has no tray
        /// icon. When isInit is false, as on a real close, it also closes the feedback and test
        /// windows when the new feature is on, sends the test info tagged "manual", resets the
        /// title-area buttons and tips, and logs whether the close was automatic or by the user.
        /// Exceptions from this cleanup are swallowed so the hide always completes.
        /// </summary>
        private void NormalToMinimizedCoreOperation(bool isAuto = false, bool isInit = true)
        {
            m_isPopUp = false;
            // ShowInTaskbar first: changing it recreates the window, which Mono shows again if it
            // was already hidden.
            ShowInTaskbar = false;
            this.Visible = false;
            WindowState = FormWindowState.Minimized;
            if (Setting.IsSUVersion)
            {
                this.notifyIcon1.Visible = false;
            }
            else
            {
                this.notifyIcon1.Visible = true;
            }

            //dispose 反馈输入窗体,以及网络检测窗口
            try
            {
                if (!isInit)
                {
                    if (FuncWindow.NetTestHelper.HasNewFeature)
                    {
                        FeedbackForm.CloseForm();
                        FuncWindow.NetTestForm.CloseForm();
                        FuncWindow.NetTestHelper.SendNetTestInfo("manual");
                        FuncWindow.NetTestForm.TipsStillShow = false;
                        Program.MainForm.SetMainReportBtnShow(false);
                        Program.MainForm.SetMainWifiReportBtnShow(false);

                        Program.MainForm.SetMainTitleTips("", false);
                        Program.MainForm.SetUpdateTipsPos(false);
                    }
                }
                if (!isInit)
                {
                    // isAuto only picks which remark is logged; it does not change what is hidden.
                    string remark = isAuto ? "AutoCloseMainFormWhenConnection" : "UserCloseMainForm";
                    ZenveLin.NetDetect.Core.FileClientHelper.WriteLog(remark);
                }
            }
            catch
            {

            }
        }

        public void MinimizedToNormal()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler((object a, EventArgs b) =>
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
            WindowState = FormWindowState.Normal;
            ShowInTaskbar = true;
            this.Visible = true;
            if (Setting.IsSUVersion)
            {
                this.notifyIcon1.Visible = false;
            }
            else
            {
                this.notifyIcon1.Visible = true;
            }
            SetBottomCopyRightTitle();
            Activate();
        }

        private void InitFormHandlerEvent()
        {
            this.FormClosing += new FormClosingEventHandler(ClientMainForm_FormClosing);
        }

        /// <summary>
        /// The close button never closes the form. The form lock is released, the close is
        /// cancelled, and the window is hidden with isInit false, so the cleanup and the
        /// "UserCloseMainForm" log run.
        /// </summary>
        private void ClientMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            FormLockHelper.Release();
            e.Cancel = true;
            NormalToMinimized(false, false);
        }

        private void InitNetWorkListener()
        {
            ThreadHelper.Run(InitNetWorkListenerThread);
        }

        /// <summary>
        /// The double-checked lock makes sure only one helper is created. Subscribing and opening
        /// happen after the lock, on the thread that created the helper, while any later caller
        /// returns as soon as the field is non-null.
        /// </summary>
        private void InitNetWorkListenerThread()
        {
            if (m_netWork != null)
            {
                return;
            }
            lock (m_networkobj)
            {
                if (m_netWork != null)
                {
                    return;
                }
                m_netWork = new ZenveLin.NetDetect.Core.NetWorkHelper();
            }
            m_netWork.OnNetworkStatusChanged += m_netWork_OnNetworkStatusChanged;
            m_netWork.OpenListenerAsyn();
        }

        public ZenveLin.NetDetect.Core.NetWorkHelper NetWorkInfo
        {
            get
            {
                return m_netWork;
            }
        }

        /// <summary>
        /// Only loss of connectivity is acted on; a change to a live network is ignored. The check
        /// is started on the UI thread through Invoke.
        /// </summary>
        private void m_netWork_OnNetworkStatusChanged(object sender, ZenveLin.NetDetect.Core.NetWorkHelper.NetworkChangedEventArgs e)
        {
            if (e.IsNetworkAlive)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler((object a, EventArgs b) =>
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

        /// <summary>
        /// 进度条主标题
        /// </summary>
        public void SetMainTitle(string result, Bitmap img, bool isChangeErrorInfo = true)
        {
            if (lb_question.InvokeRequired)
            {
                lb_question.Invoke(new EventHandler((object a, EventArgs b) =>
                {
                    SetMainTitleCoreOperation(result, img, isChangeErrorInfo);
                }));
                return;
            }
            SetMainTitleCoreOperation(result, img, isChangeErrorInfo);
        }

        /// <summary>
        /// 进度条主标题
        /// </summary>
        public void SetMainTitleWithLoc(string result, Bitmap img, int x, int y, bool isChangeErrorInfo = true)
        {
            if (lb_question.InvokeRequired)
            {
                lb_question.Invoke(new EventHandler((object a, EventArgs b) =>
                {
                    SetMainTitleCoreOperationWithLoc(result, img, x, y, isChangeErrorInfo);
                }));
                return;
            }
            SetMainTitleCoreOperationWithLoc(result, img, x, y, isChangeErrorInfo);
        }

        /// <summary>
        /// 进度条标题
        /// </summary>
        public void SetMainTitleTips(string result, bool show)
        {
            // An empty or whitespace text keeps the earlier tip text, so passing "" changes only
            // the visibility, as NormalToMinimizedCoreOperation does.
            if (lb_question.InvokeRequired)
            {
                lb_question.Invoke(new EventHandler((object a, EventArgs b) =>
                {
                    if (!StringHelper.IsNullOrWhiteSpace(result))
                    {
                        lb_tips.Text = result;
                    }
                    lb_tips.Visible = show;
                }));
                return;
            }
            if (!StringHelper.IsNullOrWhiteSpace(result))
            {
                lb_tips.Text = result;
            }
            lb_tips.Visible = show;
        }

        /// <summary>
        /// 主标题报修按钮
        /// </summary>
        public void SetMainReportBtnShow(bool show)
        {
            if (pb_btn_report.InvokeRequired)
            {
                pb_btn_report.Invoke(new EventHandler((object a, EventArgs b) =>
                {
                    pb_btn_report.Visible = show;
                }));
                return;
            }
            pb_btn_report.Visible = show;
        }

        /// <summary>
        /// 更新更新按钮
        /// </summary>
        /// <param name="add"></param>
        public void SetUpdateTipsPos(bool add)
        {
            // The update icon and label have two x positions: moved left (497 and 518) when the
            // feedback label is shown, and at 526 and 545 when it is hidden.
            if (btn_updateTips.InvokeRequired)
            {
                btn_updateTips.Invoke(new EventHandler((object a, EventArgs b) =>
                {
                    pic_UpdateTips.Location = new Point(add ? 497 : 526, 8);
                    btn_updateTips.Location = new Point(add ? 518 : 545, 5);
                }));
                return;
            }
            pic_UpdateTips.Location = new Point(add ? 497 : 526, 8);
            btn_updateTips.Location = new Point(add ? 518 : 545, 5);
        }

        /// <summary>
        /// Has no InvokeRequired check, so it must be called on the UI thread. SetUpdateTipsPos
        /// keeps the update tip clear of the feedback label.
        /// </summary>
        public void SetMainWifiReportBtnShow(bool show)
        {
            btn_wifiReport.Visible = show;
            SetUpdateTipsPos(show);
        }

        public void SetBottomeCopyRight()
        {
            SetBottomCopyRightTitle();
        }

        private void SetBottomCopyRightDelayThread()
        {
            ThreadHelper.Run(SetBottomCopyRightDelayCoreOperation);
        }

        private void SetBottomCopyRightDelayCoreOperation()
        {
            ThreadHelper.Sleep(2000);
            SetBottomeCopyRight();
        }

        /// <summary>
        /// Resets the icon and title to their designer positions first, so a layout left by
        /// SetMainTitleWithLoc does not carry over. With an image, the icon takes the image's size
        /// and sits just left of the label at the same top; a 46-pixel-wide image gives x = 162 -
        /// 46 = 116.
        /// </summary>
        private void SetMainTitleCoreOperation(string result, Bitmap img, bool isChangeErrorInfo = true)
        {
            pic_question.Location = new Point(112, 41);
            pic_question.Size = new Size(46, 46);
            lb_question.Location = new Point(162, 49);
            lb_question.Size = new Size(230, 31);
            if (isChangeErrorInfo)
            {
                lb_CheckErrorInfo.Text = "";
            }
            lb_question.Text = result;
            if (img != null)
            {
                pic_question.BackgroundImage = img;
                pic_question.Size = img.Size;
                pic_question.Location = new Point(lb_question.Location.X - pic_question.Size.Width, lb_question.Location.Y);
            }
        }

        /// <summary>
        /// With a null image only the texts change and both positions stay as they are. Otherwise
        /// the icon goes to (x, y) and the label to (160, 60).
        /// </summary>
        private void SetMainTitleCoreOperationWithLoc(string result, Bitmap img, int x, int y, bool isChangeErrorInfo = true)
        {
            if (isChangeErrorInfo)
            {
                lb_CheckErrorInfo.Text = "";
            }
            lb_question.Text = result;
            if (img != null)
            {
                pic_question.BackgroundImage = img;
                pic_question.Size = img.Size;
                pic_question.Location = new Point(x, y);
                lb_question.Location = new Point(160, 60);
            }
        }

        /// <summary>
        /// 异常原因
        /// </summary>
        public void SetCheckErrorResult(string result)
        {
            if (lb_CheckErrorInfo.InvokeRequired)
            {
                lb_CheckErrorInfo.Invoke(new EventHandler((object a, EventArgs b) =>
                {
                    SetCheckErrorResultCoreOperation(result);
                }));
                return;
            }
            SetCheckErrorResultCoreOperation(result);
        }

        /// <summary>
        /// The repair button shows only when there is error text and the school code is not flagged
        /// invalid. Text longer than 36 characters gets a blank line inserted before the 36th, 72nd
        /// and so on. The counter is incremented before the character is appended, so a
        /// 40-character message becomes characters 1 to 35, a break, then 36 to 40. Text of 36
        /// characters or fewer is shown unchanged.
        /// </summary>
        private void SetCheckErrorResultCoreOperation(string result)
        {
            SetRepairButtonVisible(!string.IsNullOrEmpty(result) && !UserInfoHelper.IsInvalidSchoolCode);
            if (result == null || result.Length <= 0)
            {
                lb_CheckErrorInfo.Text = "";
                return;
            }
            StringBuilder sb = null;
            if (result.Length > m_label_length)
            {
                int currentCount = 0;
                sb = new StringBuilder();
                for (int i = 0; i < result.Length; i++)
                {
                    currentCount++;
                    if (currentCount != 0 && currentCount % m_label_length == 0)
                    {
                        sb.Append("\r\n\r\n");
                    }
                    sb.Append(result[i]);
                }
            }
            lb_CheckErrorInfo.Text = sb == null ? result : sb.ToString();
        }

        private void btn_repair_Click(object sender, EventArgs e)
        {
            if (this.ButtonRepairHandler != null)
            {
                this.ButtonRepairHandler();
            }
        }

        /// <summary>
        /// Opens the Wi-Fi report window modally without an owner.
        /// </summary>
        private void pb_btn_report_Click(object sender, EventArgs e)
        {
            new FuncWindow.WifiReportForm().ShowDialog();
        }

        /// <summary>
        /// Toggles the form returned by CreateForm. If it is hidden it is shown modeless, owned by
        /// this window, at 300 and 30 pixels from this window's corner; if it is visible it is
        /// hidden.
        /// </summary>
        private void btn_wifiReport_Click(object sender, EventArgs e)
        {
            FeedbackForm form = FeedbackForm.CreateForm();
            if (!form.Visible)
            {
                //统一位置
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(this.Location.X + 300, this.Location.Y + 30);
                form.ShowInTaskbar = false;
                form.Show(this);
                return;
            }
            form.Hide();
        }

        /// <summary>
        /// Wired to the tray icon's double-click in InitializeComponent. It toggles between normal
        /// and minimized, and restoring also starts the loading form. A maximized window is left
        /// alone.
        /// </summary>
        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.WindowState == FormWindowState.Normal)
            {
                m_isPopUp = false;
                WindowState = FormWindowState.Minimized;
                this.ShowInTaskbar = false;
                this.Hide();
                return;
            }
            if (WindowState == FormWindowState.Minimized)
            {
                m_isPopUp = true;
                this.Show();
                WindowState = FormWindowState.Normal;
                ZenveLin.NetDetect.Core.FormControlHelper.StartLoadingForm(false);
                ShowInTaskbar = true;
                Activate();
            }
        }

        /// <summary>
        /// Restores the window and starts the loading form whatever the current window state is.
        /// </summary>
        private void Open_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_isPopUp = true;
            this.Show();
            ShowInTaskbar = true;
            WindowState = FormWindowState.Normal;
            ZenveLin.NetDetect.Core.FormControlHelper.StartLoadingForm(false);
            ShowInTaskbar = true;
            Activate();
        }

        /// <summary>
        /// Runs the same release and close cleanup as the close button. It then hides the tray icon
        /// so it does not stay behind after the process is ended with exit code 0.
        /// </summary>
        private void Exit_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormLockHelper.Release();
            NormalToMinimized(false, false);
            notifyIcon1.Visible = false;
            Environment.Exit(0);
        }

        /// <summary>
        /// Opens the usage guide address with the system's default handler.
        /// </summary>
        private void Instruction_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(@"http://docs.example/network-check/guide");
        }

        /// <summary>
        /// Disposes the designer's component container, which holds the tray icon, context menu and
        /// tooltip, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. pl_top, pl_main, pl_bottom, pl_shadow, lb_title, lb_bottom_title and
        /// pic_logo are not created here; this method only resizes and places them and adds this
        /// form's controls into pl_top.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientMainForm));
            this.pic_question = new PictureBox();
            this.lb_question = new Label();
            this.lb_CheckErrorInfo = new Label();
            this.notifyIcon1 = new NotifyIcon(this.components);
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.打开ToolStripMenuItem = new ToolStripMenuItem();
            this.使用简介ToolStripMenuItem = new ToolStripMenuItem();
            this.退出ToolStripMenuItem = new ToolStripMenuItem();
            this.pic_UpdateTips = new PictureBox();
            this.pic_wifiReportTips = new PictureBox();
            this.btn_updateTips = new Label();
            this.btn_wifiReport = new Label();
            this.btn_repair = new Button();
            this.pl_progressbar = new Panel();
            this.pb_btn_report = new PictureBox();
            this.lb_tips = new Label();
            this.tip_wifi = new ToolTip(this.components);
            this.pl_top.SuspendLayout();
            this.pl_bottom.SuspendLayout();
            ((ISupportInitialize)(this.pic_logo)).BeginInit();
            ((ISupportInitialize)(this.pic_question)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((ISupportInitialize)(this.pic_UpdateTips)).BeginInit();
            ((ISupportInitialize)(this.pic_wifiReportTips)).BeginInit();
            ((ISupportInitialize)(this.pb_btn_report)).BeginInit();
            this.SuspendLayout();
            // 
            // lb_title
            // 
            this.lb_title.Size = new Size(93, 20);
            this.lb_title.Text = "小锐医生V2.0";
            // 
            // lb_bottom_title
            // 
            this.lb_bottom_title.Location = new Point(260, 6);
            this.lb_bottom_title.Size = new Size(180, 17);
            this.lb_bottom_title.Text = "示例大学信息服务部©2014";
            // 
            // pl_top
            // 
            this.pl_top.Anchor = AnchorStyles.Bottom;
            this.pl_top.Controls.Add(this.lb_tips);
            this.pl_top.Controls.Add(this.pic_UpdateTips);
            this.pl_top.Controls.Add(this.btn_repair);
            this.pl_top.Controls.Add(this.lb_CheckErrorInfo);
            this.pl_top.Controls.Add(this.pic_question);
            this.pl_top.Controls.Add(this.btn_updateTips);
            this.pl_top.Controls.Add(this.lb_question);
            this.pl_top.Controls.Add(this.pic_wifiReportTips);
            this.pl_top.Controls.Add(this.pb_btn_report);
            this.pl_top.Controls.Add(this.btn_wifiReport);
            this.pl_top.Size = new Size(700, 146);
            this.pl_top.Controls.SetChildIndex(this.btn_wifiReport, 0);
            this.pl_top.Controls.SetChildIndex(this.pb_btn_report, 0);
            this.pl_top.Controls.SetChildIndex(this.pic_wifiReportTips, 0);
            this.pl_top.Controls.SetChildIndex(this.lb_question, 0);
            this.pl_top.Controls.SetChildIndex(this.btn_updateTips, 0);
            this.pl_top.Controls.SetChildIndex(this.pic_question, 0);
            this.pl_top.Controls.SetChildIndex(this.lb_CheckErrorInfo, 0);
            this.pl_top.Controls.SetChildIndex(this.btn_repair, 0);
            this.pl_top.Controls.SetChildIndex(this.pic_UpdateTips, 0);
            this.pl_top.Controls.SetChildIndex(this.lb_tips, 0);
            this.pl_top.Controls.SetChildIndex(this.lb_title, 0);
            this.pl_top.Controls.SetChildIndex(this.pic_logo, 0);
            // 
            // pl_main
            // 
            this.pl_main.Location = new Point(0, 163);
            this.pl_main.Size = new Size(700, 304);
            // 
            // pl_shadow
            // 
            this.pl_shadow.Location = new Point(0, 140);
            // 
            // pic_question
            // 
            this.pic_question.BackColor = Color.Transparent;
            this.pic_question.BackgroundImage = Resources.ico_general_68x68;
            this.pic_question.Location = new Point(112, 41);
            this.pic_question.Name = "pic_question";
            this.pic_question.Size = new Size(46, 46);
            this.pic_question.TabIndex = 3;
            this.pic_question.TabStop = false;
            // 
            // lb_question
            // 
            this.lb_question.AutoSize = true;
            this.lb_question.BackColor = Color.Transparent;
            this.lb_question.Font = new Font("微软雅黑", 24F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lb_question.ForeColor = Color.White;
            this.lb_question.Location = new Point(162, 49);
            this.lb_question.Name = "lb_question";
            this.lb_question.Size = new Size(230, 31);
            this.lb_question.TabIndex = 4;
            this.lb_question.Text = "程序初始化已完成：";
            // 
            // lb_CheckErrorInfo
            // 
            this.lb_CheckErrorInfo.AutoSize = true;
            this.lb_CheckErrorInfo.BackColor = Color.Transparent;
            this.lb_CheckErrorInfo.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lb_CheckErrorInfo.ForeColor = Color.White;
            this.lb_CheckErrorInfo.Location = new Point(154, 89);
            this.lb_CheckErrorInfo.Name = "lb_CheckErrorInfo";
            this.lb_CheckErrorInfo.Size = new Size(365, 40);
            this.lb_CheckErrorInfo.TabIndex = 5;
            this.lb_CheckErrorInfo.Text = "*如果网络异常，请关闭后重新双击小锐医生检测网络状态\r\n*如果网络正常，请关闭小锐医生\r\n";
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = (Icon)resources.GetObject("notifyIcon1.Icon");
            this.notifyIcon1.Text = "小锐医生";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseDoubleClick += new MouseEventHandler(this.notifyIcon1_MouseClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.打开ToolStripMenuItem,
            this.使用简介ToolStripMenuItem,
            this.退出ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(153, 92);
            // 
            // 打开ToolStripMenuItem
            // 
            this.打开ToolStripMenuItem.Name = "打开ToolStripMenuItem";
            this.打开ToolStripMenuItem.Size = new Size(152, 22);
            this.打开ToolStripMenuItem.Text = "打开";
            this.打开ToolStripMenuItem.Click += new EventHandler(this.Open_ToolStripMenuItem_Click);
            // 
            // 使用简介ToolStripMenuItem
            // 
            this.使用简介ToolStripMenuItem.Name = "使用简介ToolStripMenuItem";
            this.使用简介ToolStripMenuItem.Size = new Size(152, 22);
            this.使用简介ToolStripMenuItem.Text = "使用简介";
            this.使用简介ToolStripMenuItem.Click += new EventHandler(this.Instruction_ToolStripMenuItem_Click);
            // 
            // 退出ToolStripMenuItem
            // 
            this.退出ToolStripMenuItem.Name = "退出ToolStripMenuItem";
            this.退出ToolStripMenuItem.Size = new Size(152, 22);
            this.退出ToolStripMenuItem.Text = "退出";
            this.退出ToolStripMenuItem.Click += new EventHandler(this.Exit_ToolStripMenuItem_Click);
            // 
            // pic_UpdateTips
            // 
            this.pic_UpdateTips.BackColor = Color.Transparent;
            this.pic_UpdateTips.BackgroundImage = Resources.ico_discover;
            this.pic_UpdateTips.BackgroundImageLayout = ImageLayout.None;
            this.pic_UpdateTips.Cursor = Cursors.Hand;
            this.pic_UpdateTips.Location = new Point(526, 8);
            this.pic_UpdateTips.Name = "pic_UpdateTips";
            this.pic_UpdateTips.Size = new Size(19, 19);
            this.pic_UpdateTips.TabIndex = 6;
            this.pic_UpdateTips.TabStop = false;
            this.pic_UpdateTips.Visible = false;
            // 
            // pic_wifiReportTips
            // 
            this.pic_wifiReportTips.BackColor = Color.Transparent;
            this.pic_wifiReportTips.BackgroundImage = Resources.btn_repair_wifi;
            this.pic_wifiReportTips.BackgroundImageLayout = ImageLayout.None;
            this.pic_wifiReportTips.Cursor = Cursors.Hand;
            this.pic_wifiReportTips.Location = new Point(657, 67);
            this.pic_wifiReportTips.Name = "pic_wifiReportTips";
            this.pic_wifiReportTips.Size = new Size(29, 20);
            this.pic_wifiReportTips.TabIndex = 6;
            this.pic_wifiReportTips.TabStop = false;
            this.pic_wifiReportTips.Visible = false;
            this.pic_wifiReportTips.Click += new EventHandler(this.btn_wifiReport_Click);
            // 
            // btn_updateTips
            // 
            this.btn_updateTips.BackColor = Color.Transparent;
            this.btn_updateTips.Cursor = Cursors.Hand;
            this.btn_updateTips.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.btn_updateTips.ForeColor = Color.White;
            this.btn_updateTips.Location = new Point(541, 6);
            this.btn_updateTips.Name = "btn_updateTips";
            this.btn_updateTips.Size = new Size(90, 25);
            this.btn_updateTips.TabIndex = 10;
            this.btn_updateTips.Text = "发现新版本";
            this.btn_updateTips.Visible = false;
            // 
            // btn_wifiReport
            // 
            this.btn_wifiReport.BackColor = Color.Transparent;
            this.btn_wifiReport.Cursor = Cursors.Hand;
            this.btn_wifiReport.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.btn_wifiReport.ForeColor = Color.White;
            this.btn_wifiReport.Location = new Point(560, 5);
            this.btn_wifiReport.Name = "btn_wifiReport";
            this.btn_wifiReport.Size = new Size(40, 22);
            this.btn_wifiReport.TabIndex = 1;
            this.btn_wifiReport.Text = "反馈";
            this.btn_wifiReport.Visible = false;
            this.btn_wifiReport.Click += new EventHandler(this.btn_wifiReport_Click);
            // 
            // btn_repair
            // 
            this.btn_repair.BackColor = Color.FromArgb(22, 146, 213);
            this.btn_repair.BackgroundImage = Resources.btn_repair;
            this.btn_repair.FlatAppearance.BorderColor = Color.FromArgb(22, 146, 213);
            this.btn_repair.FlatAppearance.BorderSize = 0;
            this.btn_repair.FlatAppearance.MouseDownBackColor = Color.FromArgb(22, 146, 213);
            this.btn_repair.FlatAppearance.MouseOverBackColor = Color.FromArgb(22, 146, 213);
            this.btn_repair.FlatStyle = FlatStyle.Flat;
            this.btn_repair.Font = new Font("微软雅黑", 14F);
            this.btn_repair.ForeColor = Color.FromArgb(22, 146, 213);
            this.btn_repair.Location = new Point(426, 30);
            this.btn_repair.Margin = new Padding(0);
            this.btn_repair.Name = "btn_repair";
            this.btn_repair.Size = new Size(174, 56);
            this.btn_repair.TabIndex = 11;
            this.btn_repair.Text = "一键修复";
            this.btn_repair.UseVisualStyleBackColor = false;
            this.btn_repair.Visible = false;
            this.btn_repair.Click += new EventHandler(this.btn_repair_Click);
            // 
            // pl_progressbar
            // 
            this.pl_progressbar.BackgroundImage = Resources.top_bj_bottom;
            this.pl_progressbar.Location = new Point(0, 145);
            this.pl_progressbar.Name = "pl_progressbar";
            this.pl_progressbar.Size = new Size(700, 6);
            this.pl_progressbar.TabIndex = 11;
            // 
            // pb_btn_report
            // 
            this.pb_btn_report.BackColor = Color.Transparent;
            this.pb_btn_report.Cursor = Cursors.Hand;
            this.pb_btn_report.Image = Resources.btn_feedback8;
            this.pb_btn_report.Location = new Point(450, 49);
            this.pb_btn_report.Margin = new Padding(3, 4, 3, 4);
            this.pb_btn_report.Name = "pb_btn_report";
            this.pb_btn_report.Size = new Size(113, 60);
            this.pb_btn_report.TabIndex = 14;
            this.pb_btn_report.TabStop = false;
            this.pb_btn_report.Visible = false;
            this.pb_btn_report.Click += new EventHandler(this.pb_btn_report_Click);
            // 
            // lb_tips
            // 
            this.lb_tips.BackColor = Color.Transparent;
            this.lb_tips.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.lb_tips.ForeColor = Color.FromArgb(169, 217, 245);
            this.lb_tips.Location = new Point(164, 94);
            this.lb_tips.Name = "lb_tips";
            this.lb_tips.Size = new Size(280, 40);
            this.lb_tips.TabIndex = 15;
            this.lb_tips.Visible = false;
            // 
            // ClientMainForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(700, 500);
            this.Controls.Add(this.pl_progressbar);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "ClientMainForm";
            this.Text = "小锐医生";
            this.Load += new EventHandler(this.ClientMainForm_Load);
            this.Controls.SetChildIndex(this.pl_shadow, 0);
            this.Controls.SetChildIndex(this.pl_top, 0);
            this.Controls.SetChildIndex(this.pl_main, 0);
            this.Controls.SetChildIndex(this.pl_bottom, 0);
            this.Controls.SetChildIndex(this.pl_progressbar, 0);
            this.pl_top.ResumeLayout(false);
            this.pl_top.PerformLayout();
            this.pl_bottom.ResumeLayout(false);
            this.pl_bottom.PerformLayout();
            ((ISupportInitialize)(this.pic_logo)).EndInit();
            ((ISupportInitialize)(this.pic_question)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((ISupportInitialize)(this.pic_UpdateTips)).EndInit();
            ((ISupportInitialize)(this.pic_wifiReportTips)).EndInit();
            ((ISupportInitialize)(this.pb_btn_report)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
