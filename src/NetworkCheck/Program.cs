using System;
using System.Threading;
using System.Windows.Forms;
using ZenveLin.NetDetect.Core;

namespace NetworkCheck
{
    public static class Program
    {
        public delegate void ZenveLinEventHandlerNullParams();

        /// <summary>
        /// 程序再次启动时置位：已运行的程序弹出窗体并检测
        /// </summary>
        public static EventWaitHandle ProgramStarted;

        public static ClientMainForm MainForm;

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            bool isCreateNew;
            // The named event allows one running copy; AutoReset wakes one waiter for each later
            // start.
            ProgramStarted = new EventWaitHandle(false, EventResetMode.AutoReset, "NetworkCheck_ProgramStarted", out isCreateNew);
            if (!isCreateNew)
            {
                //程序已运行，通知其弹出窗体
                ProgramStarted.Set();
                return;
            }
            // SU mode only when an argument equals the parameter exactly.
            if (Array.IndexOf(args, Setting.m_NetworkCheckSUParams) >= 0)
            {
                SettingVersionControl.Version = VersionType.SU;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm = new ClientMainForm();
            MainForm.Load += (sender, e) => { CreateHandles(MainForm); };
            //Mono 在显示过程中（Load 里）隐藏窗体无效：显示完成后，Load 中已最小化的窗体再隐藏
            MainForm.Shown += (sender, e) => { if (MainForm.WindowState == FormWindowState.Minimized) MainForm.Visible = false; };
            Application.Run(MainForm);
        }

        /// <summary>
        /// 主窗体显示时在界面线程创建全部控件（含隐藏的）的句柄：Mono 中没有句柄的控件 InvokeRequired 为 false，
        /// 后台线程显示它时句柄会建在后台线程上，控件从此不再绘制、不响应点击
        /// </summary>
        private static void CreateHandles(Control control)
        {
            // Reading Handle is what creates it on the calling thread.
            IntPtr handle = control.Handle;
            foreach (Control child in control.Controls)
            {
                CreateHandles(child);
            }
        }

        public static void MainStart_PopUpQRCodeForm()
        {
            // MainForm is only set in Main; calling these before then throws
            // NullReferenceException.
            MainForm.MinimizedToNormal();
            FormControlHelper.ShowQRCodeForm();
        }

        public static void SetCheckErrorResult(string result)
        {
            MainForm.SetCheckErrorResult(result);
        }

        public static void SetCopyRightAll()
        {
            MainForm.SetBottomeCopyRight();
        }

        /// <summary>
        /// 在主窗体面板中显示窗体，替换原来的窗体（检测窗体只有一个实例，重新加入时再次检测）
        /// </summary>
        public static void AddMainControl(Form form, bool isNetTestForm)
        {
            if (MainForm.InvokeRequired)
            {
                // Invoke blocks the calling thread until the UI thread has finished the call.
                MainForm.Invoke(new EventHandler((object a, EventArgs b) =>
                {
                    AddMainControl(form, isNetTestForm);
                }));
                return;
            }
            Panel panel = MainForm.MainFormPanel;
            // Always removes index 0 until empty; the incoming form is not disposed if it was
            // already shown, so its single instance can be added again.
            while (panel.Controls.Count > 0)
            {
                Control old = panel.Controls[0];
                panel.Controls.Remove(old);
                if (old != form)
                {
                    old.Dispose();
                }
            }
            // A form must stop being top-level before it can be added to another control's
            // Controls.
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Dock = DockStyle.Fill;
            panel.Controls.Add(form);
            form.Show();
        }
    }
}
