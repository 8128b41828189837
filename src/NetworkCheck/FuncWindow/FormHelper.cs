using System;
using System.Windows.Forms;

namespace NetworkCheck.FuncWindow
{
    /// <summary>
    /// 弹出窗体辅助类(在主窗体的界面线程中显示)
    /// </summary>
    public class FormHelper
    {
        private static CommentForm m_commentForm = null;

        /// <summary>
        /// 弹出评论窗体
        /// </summary>
        public static void ShowPopUpInvoke()
        {
            // May be called from a worker thread; Invoke blocks until the form is shown.
            if (Program.MainForm.InvokeRequired)
            {
                Program.MainForm.Invoke(new EventHandler((object a, EventArgs b) =>
                {
                    ShowPopUpCoreOperation();
                }));
                return;
            }
            ShowPopUpCoreOperation();
        }

        private static void ShowPopUpCoreOperation()
        {
            // Reused until ShowPopUpClearComment drops it. The comment form must call it when it
            // closes, or Show would reach a disposed form.
            if (m_commentForm == null)
            {
                m_commentForm = new CommentForm();
            }
            m_commentForm.Show();
            m_commentForm.Activate();
        }

        /// <summary>
        /// Called when the comment form closes, so the next popup makes a new one.
        /// </summary>
        public static void ShowPopUpClearComment()
        {
            m_commentForm = null;
        }

        /// <summary>
        /// 学校信息无效提示
        /// </summary>
        public static void ShowSchoolTipsForm()
        {
            // The tip is added to the main panel, so the main window is restored first.
            Program.MainForm.MinimizedToNormal();
            Program.AddMainControl(new InvalidSchoolTipsForm(), false);
        }

        /// <summary>
        /// 新版本提示,确认后开始升级
        /// </summary>
        public static void ShowUpdateForm(string version)
        {
            // Unlike the Invoke methods here, this shows the box on the calling thread.
            DialogResult result = MessageBox.Show(string.Format("发现新版本V{0}，是否立即升级？", version), "发现新版本", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
            if (result == DialogResult.Yes)
            {
                UpdateFiles.NetWorkCheckUpdate(false);
            }
        }

        /// <summary>
        /// 反馈信息提交成功提示
        /// </summary>
        public static void ShowInputResultInvoke()
        {
            if (Program.MainForm.InvokeRequired)
            {
                Program.MainForm.Invoke(new EventHandler((object a, EventArgs b) =>
                {
                    ShowInputResultCoreOperation();
                }));
                return;
            }
            ShowInputResultCoreOperation();
        }

        private static void ShowInputResultCoreOperation()
        {
            // The feedback form is disposed first, so reopening it makes a new one filled from
            // InputHelper.
            FeedbackForm.CloseForm();
            MessageBox.Show("个人信息提交成功!", "提交成功", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
