using System;
using System.Diagnostics;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 网络连接监听:连接状态改变时通知
    /// </summary>
    public class NetWorkHelper
    {
        public class NetworkChangedEventArgs : EventArgs
        {
            public NetworkChangedEventArgs(bool isNetworkAlive)
            {
                IsNetworkAlive = isNetworkAlive;
            }

            public bool IsNetworkAlive { get; private set; }
        }

        /// <summary>
        /// 查询连接状态的间隔(毫秒)
        /// </summary>
        private const int m_listenInterval = 2000;

        public event EventHandler<NetworkChangedEventArgs> OnNetworkStatusChanged;

        /// <summary>
        /// 结束本程序已在运行的其他实例,由本实例接管监听
        /// </summary>
        public void CheckExistApp()
        {
            // Its own process matches the name too, so it is skipped by id.
            Process current = Process.GetCurrentProcess();
            foreach (Process item in Process.GetProcessesByName(Setting.m_NetworkCheckProcessName))
            {
                try
                {
                    if (item.Id != current.Id)
                    {
                        // Kill failures, such as a process that already exited or denied access,
                        // are ignored so the loop reaches the rest.
                        item.Kill();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public void OpenListenerAsyn()
        {
            // A background thread, so the endless listen does not keep the process alive.
            System.Threading.Thread thread = new System.Threading.Thread(OpenListener);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// The first state read is only remembered; an event is raised on each later change.
        /// </summary>
        private void OpenListener()
        {
            bool isAlive = NetWorkInfoHelper.IsNetworkAvailable();
            while (true)
            {
                // Sleeps before each poll, so a change is reported up to about 2 seconds late.
                ThreadHelper.Sleep(m_listenInterval);
                bool current = NetWorkInfoHelper.IsNetworkAvailable();
                if (current == isAlive)
                {
                    continue;
                }
                isAlive = current;
                DebugHelper.WriteNetLog("network status changed " + current);
                // Copied to a local so an unsubscribe between the null check and the call cannot
                // null it; handlers run on this listener thread.
                EventHandler<NetworkChangedEventArgs> handler = OnNetworkStatusChanged;
                if (handler != null)
                {
                    handler(this, new NetworkChangedEventArgs(current));
                }
            }
        }
    }
}
