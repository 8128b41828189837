using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using NetworkCheck.Properties;
using ZenveLin.NetDetect.Core;

namespace NetworkCheck.FuncWindow
{
    /// <summary>
    /// 网络检测及测速窗体(主窗体面板中显示)
    /// </summary>
    public class NetTestForm : Form
    {
        private static NetTestForm m_form = null;
        /// <summary>
        /// Guards m_form in CreateForm and CloseForm.
        /// </summary>
        private static object m_formObj = new object();

        /// <summary>
        /// Set once a speed test has finished and its tips are shown; the main window clears it
        /// when it is closed.
        /// </summary>
        public static bool TipsStillShow { get; set; }

        private bool m_isJustShowTips = false;
        /// <summary>
        /// 0 when idle, 1 while NetTestRun runs; set by CompareExchange and cleared in its finally
        /// block.
        /// </summary>
        private int m_isRunning = 0;

        private NetTestForm()
        {
            InitializeComponent();
            this.ParentChanged += new EventHandler(NetTestForm_ParentChanged);
        }

        /// <summary>
        /// Returns the one instance, making a new one when there is none or the last was disposed.
        /// </summary>
        public static NetTestForm CreateForm(bool isJustShowTips)
        {
            lock (m_formObj)
            {
                if (m_form == null || m_form.IsDisposed)
                {
                    m_form = new NetTestForm();
                }
                // Set even on a reused instance, so the latest caller decides.
                m_form.m_isJustShowTips = isJustShowTips;
                return m_form;
            }
        }

        public static void CloseForm()
        {
            lock (m_formObj)
            {
                if (m_form != null && !m_form.IsDisposed)
                {
                    m_form.Dispose();
                }
                m_form = null;
            }
        }

        /// <summary>
        /// The check starts each time the form is put into the main panel. With isJustShowTips and
        /// a finished test still shown, the form only shows its last results.
        /// </summary>
        private void NetTestForm_ParentChanged(object sender, EventArgs e)
        {
            // Parent is null when the form is taken out of the panel; only being put in starts a
            // check.
            if (this.Parent == null)
            {
                return;
            }
            if (m_isJustShowTips && TipsStillShow)
            {
                return;
            }
            // Putting the form back while a check runs does not start a second one.
            if (Interlocked.CompareExchange(ref m_isRunning, 1, 0) != 0)
            {
                return;
            }
            ThreadHelper.Run(NetTestRun);
        }

        private void NetTestRun()
        {
            // Every exception is swallowed. The finally block still clears m_isRunning, so the
            // next ParentChanged can run again.
            try
            {
                SetStateText("正在检测网络，请稍候...");
                Program.MainForm.SetMainTitle("正在检测网络", Resources.ico_wait, true);
                // A fault opens the QR code form in place of this one.
                if (!FormControlHelper.StartCheckNetWork())
                {
                    return;
                }
                Program.MainForm.SetMainTitle("检测结果：网络正常", Resources.ico_tick, true);
                SetStateText("网络正常，正在测试网速...");
                if (!NetTest())
                {
                    return;
                }
                SetStateText("测速完成");
                // Set only after a full test; later CreateForm(true) calls then show these results
                // without running again.
                TipsStillShow = true;
                Program.MainForm.SetMainTitleTips("如上网仍有问题，请点击报修", true);
                Program.MainForm.SetMainReportBtnShow(true);
                Program.MainForm.SetMainWifiReportBtnShow(true);
                NetTestHelper.SendNetTestInfo();
            }
            catch (Exception)
            {
            }
            finally
            {
                m_isRunning = 0;
            }
        }

        /// <summary>
        /// Times the LAN and then the WAN pages one after another, as the timed test does; the
        /// timed test is held off meanwhile. Returns false when the form was closed on the way.
        /// </summary>
        private bool NetTest()
        {
            // Kept at 1 for the whole test and reset in finally, also on early return or
            // exception.
            NetTestHelper.CanAutoCheck = 1;
            try
            {
                NetTestHelper.DataInit();
                NetTestHelper.StartTestTime = DateTimeHelper.GetDateTimeNowStringWithMS();
                NetTestHelper.UrlInstall();
                NetTestHelper.WebSucceedTime = 0;
                NetTestHelper.WebFailedTime = 0;
                // Draws the reset results before any page is timed.
                ShowResult();

                // Short-circuits: the WAN pages are skipped once the LAN loop stops on disposal.
                if (!NetTestUrls(NetTestHelper.LANTestUrls, true) || !NetTestUrls(NetTestHelper.WANTestUrls, false))
                {
                    return false;
                }

                NetTestHelper.EndTestTime = DateTimeHelper.GetDateTimeNowStringWithMS();
                ShowResult();
                return true;
            }
            finally
            {
                NetTestHelper.CanAutoCheck = 0;
            }
        }

        private bool NetTestUrls(List<NetTestUrl> urls, bool isLan)
        {
            // Counts only HTTP entries, so slot count - 1 matches row i in ShowWebTime.
            int count = 0;
            foreach (NetTestUrl url in urls)
            {
                if (url.Type != NetTestHelper.HTTPTYPE)
                {
                    continue;
                }
                // Checked between pages; a page already running finishes first.
                if (this.IsDisposed)
                {
                    return false;
                }
                NetTestHelper.NetTestParam param;
                param.count = count + 1;
                param.isLan = isLan;
                param.url = url.Url;

                // Each page gets its own thread and a one-shot 6 s abort timer. Join waits either
                // way, so one page takes about 6 s at most.
                Thread th = new Thread(NetTestForm.NetTestThreadFunc);
                th.Name = url.Url;
                System.Timers.Timer thTimer = new System.Timers.Timer();
                thTimer.Elapsed += (object s, ElapsedEventArgs et) => { NetTestForm.AbortTheTest(s, et, th); };
                thTimer.Interval = 6000;
                thTimer.AutoReset = false;
                thTimer.Enabled = true;

                th.Start(param);
                th.Join();
                thTimer.Stop();
                thTimer.Close();

                // Also counted for failed pages, so the next page uses the next slot.
                count++;
                ShowResult();
            }
            return true;
        }

        /// <summary>
        /// Fetches one page and stores the time it took, in seconds, in slot count - 1 of
        /// LanWebTime or WanWebTime. A failed or aborted fetch leaves the slot at -1.
        /// </summary>
        public static void NetTestThreadFunc(object param)
        {
            NetTestHelper.NetTestParam testParam = (NetTestHelper.NetTestParam)param;
            try
            {
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                WebRequest request = WebRequest.Create(testParam.url);
                using (WebResponse response = request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                {
                    byte[] buffer = new byte[8192];
                    // The whole body is read, so the time covers the download and not just the
                    // headers.
                    while (stream.Read(buffer, 0, buffer.Length) > 0)
                    {
                    }
                }
                watch.Stop();

                List<double> webTime = testParam.isLan ? NetTestHelper.LanWebTime : NetTestHelper.WanWebTime;
                // Writes into an existing slot. If the list is shorter than count, the exception
                // is caught below and counted as a failure.
                webTime[testParam.count - 1] = watch.Elapsed.TotalSeconds;
                // Pages run one at a time, since each thread is joined, so these counters are
                // never updated concurrently.
                NetTestHelper.WebSucceedTime++;
            }
            catch (Exception)
            {
                // A timer abort also lands here, so an aborted page counts as failed.
                NetTestHelper.WebFailedTime++;
            }
        }

        /// <summary>
        /// Called by the one-shot 6 s timer of a page test.
        /// </summary>
        public static void AbortTheTest(object sender, ElapsedEventArgs e, Thread th)
        {
            th.Abort();
        }

        private void SetStateText(string text)
        {
            // The form sits in the main window's panel, so it invokes on that thread; the worker
            // waits for the update.
            if (Program.MainForm.InvokeRequired)
            {
                Program.MainForm.Invoke(new EventHandler((object a, EventArgs b) =>
                {
                    SetStateTextCoreOperation(text);
                }));
                return;
            }
            SetStateTextCoreOperation(text);
        }

        private void SetStateTextCoreOperation(string text)
        {
            // CloseForm can dispose the form while a test is still calling in.
            if (this.IsDisposed)
            {
                return;
            }
            lb_state.Text = text;
        }

        private void ShowResult()
        {
            if (Program.MainForm.InvokeRequired)
            {
                Program.MainForm.Invoke(new EventHandler((object a, EventArgs b) =>
                {
                    ShowResultCoreOperation();
                }));
                return;
            }
            ShowResultCoreOperation();
        }

        private void ShowResultCoreOperation()
        {
            if (this.IsDisposed)
            {
                return;
            }
            ShowWebTime(lb_lan, NetTestHelper.LANTestUrls, NetTestHelper.LanWebTime);
            ShowWebTime(lb_wan, NetTestHelper.WANTestUrls, NetTestHelper.WanWebTime);
            // With 0.5 and 1.25, this reads "网页平均响应：0.500秒        下载平均：1.250秒".
            lb_average.Text = string.Format("网页平均响应：{0}        下载平均：{1}", GetTimeText(NetTestHelper.WebAverage), GetTimeText(NetTestHelper.DownloadAverage));
        }

        /// <summary>
        /// Row i shows the i-th HTTP page of the list with the time of slot i.
        /// </summary>
        private void ShowWebTime(Label[] labels, List<NetTestUrl> urls, List<double> webTime)
        {
            List<string> names = new List<string>();
            foreach (NetTestUrl url in urls)
            {
                if (url.Type == NetTestHelper.HTTPTYPE)
                {
                    names.Add(url.Name);
                }
            }
            // Always four rows. Pages beyond four are not shown, and missing rows read "--：--".
            for (int i = 0; i < labels.Length; i++)
            {
                string name = i < names.Count ? names[i] : "--";
                double time = i < webTime.Count ? webTime[i] : -1;
                labels[i].Text = string.Format("{0}：{1}", name, GetTimeText(time));
            }
        }

        private static string GetTimeText(double time)
        {
            // Zero and the -1 of a failed page both show "--"; 0.1234 shows "0.123秒".
            return time > 0 ? string.Format("{0:F3}秒", time) : "--";
        }

        #region Windows Form Designer generated code
        private IContainer components = null;
        private Label lb_state;
        private Label lb_lanTitle;
        private Label lb_wanTitle;
        private Label[] lb_lan;
        private Label[] lb_wan;
        private Label lb_average;
        private PictureBox pic_line;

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
            this.lb_state = new Label();
            this.lb_lanTitle = new Label();
            this.lb_wanTitle = new Label();
            this.lb_lan = new Label[4];
            this.lb_wan = new Label[4];
            this.lb_average = new Label();
            this.pic_line = new PictureBox();
            ((ISupportInitialize)(this.pic_line)).BeginInit();
            this.SuspendLayout();

            this.lb_state.AutoSize = true;
            this.lb_state.BackColor = Color.Transparent;
            this.lb_state.Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lb_state.ForeColor = Color.FromArgb(51, 51, 51);
            this.lb_state.Location = new Point(100, 16);
            this.lb_state.Name = "lb_state";
            this.lb_state.Text = "正在检测网络，请稍候...";

            this.pic_line.BackgroundImage = Resources.line;
            this.pic_line.Location = new Point(100, 48);
            this.pic_line.Name = "pic_line";
            this.pic_line.Size = new Size(484, 1);
            this.pic_line.TabStop = false;

            this.lb_lanTitle.AutoSize = true;
            this.lb_lanTitle.Font = new Font("微软雅黑", 14F, FontStyle.Bold, GraphicsUnit.Pixel);
            this.lb_lanTitle.ForeColor = Color.FromArgb(51, 51, 51);
            this.lb_lanTitle.Location = new Point(100, 62);
            this.lb_lanTitle.Name = "lb_lanTitle";
            this.lb_lanTitle.Text = "校内网站";

            this.lb_wanTitle.AutoSize = true;
            this.lb_wanTitle.Font = new Font("微软雅黑", 14F, FontStyle.Bold, GraphicsUnit.Pixel);
            this.lb_wanTitle.ForeColor = Color.FromArgb(51, 51, 51);
            this.lb_wanTitle.Location = new Point(360, 62);
            this.lb_wanTitle.Name = "lb_wanTitle";
            this.lb_wanTitle.Text = "校外网站";

            for (int i = 0; i < 4; i++)
            {
                this.lb_lan[i] = CreateTimeLabel("lb_lan_" + (i + 1), new Point(100, 92 + i * 28));
                this.lb_wan[i] = CreateTimeLabel("lb_wan_" + (i + 1), new Point(360, 92 + i * 28));
            }

            this.lb_average.AutoSize = true;
            this.lb_average.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lb_average.ForeColor = Color.FromArgb(22, 146, 213);
            this.lb_average.Location = new Point(100, 214);
            this.lb_average.Name = "lb_average";
            this.lb_average.Text = "网页平均响应：--        下载平均：--";

            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(684, 260);
            this.Controls.Add(this.lb_state);
            this.Controls.Add(this.pic_line);
            this.Controls.Add(this.lb_lanTitle);
            this.Controls.Add(this.lb_wanTitle);
            this.Controls.AddRange(this.lb_lan);
            this.Controls.AddRange(this.lb_wan);
            this.Controls.Add(this.lb_average);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "NetTestForm";
            this.Text = "NetTestForm";
            ((ISupportInitialize)(this.pic_line)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Rows are 28 px apart, at y 92, 120, 148 and 176.
        /// </summary>
        private Label CreateTimeLabel(string name, Point location)
        {
            Label label = new Label();
            label.BackColor = Color.Transparent;
            label.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            label.ForeColor = Color.FromArgb(51, 51, 51);
            label.Location = location;
            label.Name = name;
            label.Size = new Size(240, 22);
            label.Text = "--：--";
            return label;
        }
        #endregion
    }
}
