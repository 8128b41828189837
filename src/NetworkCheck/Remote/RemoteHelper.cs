/*
 * Connects a remote-assistance Service to one shared RemoteForm. Init wires up the service's
 * events and starts it. Each handler switches to the main form's UI thread with Invoke before
 * touching the form. OpenRemote and CloseRemote send the user's answer back through the same
 * service. The form is created when the type loads and is recreated whenever it has been disposed,
 * so each path checks IsDisposed first.
 */
using NetworkCheck.FuncWindow;
using CyreLin;
using System;

namespace NetworkCheck.Remote
{
    /// <summary>
    /// 远程协助辅助类
    /// </summary>
    public class RemoteHelper
    {
        static Service m_remote = new Service(5566, 7566);  // 使用一个成员变量存储, 下次直关闭连接

        static RemoteForm m_remoteForm = new RemoteForm();

        public static void Init()
        {
            try
            {
                m_remote.OnConnectRequestHandler += new ExecuteBaseCodeEvent(m_remote_OnConnectRequestHandler);
                m_remote.OnCloseConnectHandler += new ExecuteNullParamsEvent(m_remote_OnCloseConnectHandler);
                m_remote.OnScreenSendHandler += new ExecuteNullParamsEvent(m_remote_OnScreenSendHandler);
                // Screen-close goes to the same handler as connection close, so both show the
                // disconnect information.
                m_remote.OnScreenCloseHandler += new ExecuteNullParamsEvent(m_remote_OnCloseConnectHandler);

                // Any exception from subscribing or from Run is caught and discarded, so Init
                // returns normally even if the service did not start.
                m_remote.Run();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 接收到监控请求事件
        /// </summary>
        static void m_remote_OnScreenSendHandler()
        {
            if (Program.MainForm.InvokeRequired)
            {
                // Invoke waits until the UI thread has run the delegate, so the service's calling
                // thread blocks until the form is updated.
                Program.MainForm.Invoke(new System.EventHandler((a, b) =>
                {
                    m_remote_OnScreenSendHandlerCoreOperation();
                }));
            }
            else
            {
                m_remote_OnScreenSendHandlerCoreOperation();
            }
        }

        /// <summary>
        /// 连接请求
        /// </summary>
        static void m_remote_OnScreenSendHandlerCoreOperation()
        {
            // The connect view is shown only when no live form exists. Because the form is built
            // when the type loads, this is true only after the form has been closed and disposed.
            if (m_remoteForm == null || m_remoteForm.IsDisposed)
            {
                ShowConnectRemoteForm(m_remote.uniqueIP);
            }
        }

        static void ShowConnectRemoteForm(string ip)
        {
            if (m_remoteForm == null || m_remoteForm.IsDisposed)
            {
                m_remoteForm = new RemoteForm();
            }
            m_remoteForm.SetConnectFormState(ip);
            m_remoteForm.Show();
        }

        /// <summary>
        /// 接收到关闭事件
        /// </summary>
        static void m_remote_OnCloseConnectHandler()
        {
            if (Program.MainForm.InvokeRequired)
            {
                Program.MainForm.Invoke(new System.EventHandler((a, b) =>
                {
                    m_remote_OnCloseConnectHandlerCoreOperation();
                }));
            }
            else
            {
                m_remote_OnCloseConnectHandlerCoreOperation();
            }
        }

        /// <summary>
        /// 服务端关闭，客户端显示核心操作
        /// </summary>
        static void m_remote_OnCloseConnectHandlerCoreOperation()
        {
            // A disposed or missing form is left alone, so a close event that arrives after the
            // user shut the window creates nothing.
            if (m_remoteForm != null && m_remoteForm.IsDisposed == false)
            {
                m_remoteForm.SetExceptionInfo(m_remote.BeforeIP);
                m_remoteForm.Show();
            }
        }

        /// <summary>
        /// 显示远程断开信息
        /// </summary>
        public static void SetStopConnectionInfo()
        {
            // Unlike the close handler, this neither shows the form nor switches to the UI thread.
            if (m_remoteForm != null && m_remoteForm.IsDisposed == false)
            {
                m_remoteForm.SetExceptionInfo(m_remote.BeforeIP);
            }
        }

        /// <summary>
        /// 监控连接事件
        /// </summary>
        /// <param name="obj"></param>
        static void m_remote_OnConnectRequestHandler(BaseCode obj)
        {
            // Only the request's IP is passed on; it reaches ShowRemoteForm as text through
            // ToString.
            m_remote_OnConnectRequestHandlerThread(obj.IP);
        }

        /// <summary>
        /// 监控连接事件(集中式传输)
        /// </summary>
        /// <param name="obj"></param>
        static void m_remote_OnConnectRequestHandlerThread(object obj)
        {
            if (Program.MainForm.InvokeRequired)
            {
                Program.MainForm.Invoke(new System.EventHandler((a, b) =>
                {
                    m_remote_OnConnectRequestHandlerCoreOperation(obj);
                }));
            }
            else
            {
                m_remote_OnConnectRequestHandlerCoreOperation(obj);
            }
        }

        /// <summary>
        /// 监控请求核心操作
        /// </summary>
        /// <param name="obj"></param>
        static void m_remote_OnConnectRequestHandlerCoreOperation(object obj)
        {
            ShowRemoteForm(obj.ToString());
        }

        /// <summary>
        /// 显示远程界面
        /// </summary>
        /// <param name="ip"></param>
        static void ShowRemoteForm(string ip)
        {
            if (m_remoteForm == null || m_remoteForm.IsDisposed)
            {
                m_remoteForm = new RemoteForm();
            }

            // Init runs on every connect request, including when the form is already open.
            m_remoteForm.Init(ip);
            m_remoteForm.Show();
        }

        /// <summary>
        /// 发送允许请求
        /// </summary>
        public static void OpenRemote()
        {
            if (m_remote != null)
            {
                m_remote.AgreeConnection();
            }
        }

        /// <summary>
        /// 发送结束
        /// </summary>
        public static void CloseRemote()
        {
            if (m_remote != null)
            {
                m_remote.CloseConnection();
            }
        }
    }
}
