/*
 * Watches one file for LastWrite changes and runs the caller's handler once per burst of changes.
 * Each event records the time and the latest sender and args, then starts watcher_changed_delay on
 * another thread through ThreadHelper.Run. Only one of those runs waits, guarded by IsHasChanged
 * under m_objThread; the others just push the timestamp forward. The waiter polls each second
 * until m_FileWatchDelaySeconds pass without a change, then calls the handler. StartWatch must be
 * called after construction for any event to arrive, and Close stops and disposes the watcher.
 */
using ZenveLin.NetDetect.Core;
using System;
using System.IO;

namespace ZenveLin.NetDetect.Core
{
    public class FileWatchHelper
    {
        FileSystemWatcher watcher;
        FileSystemEventHandler m_callBackHandler;
        string m_filePath;
        string m_fileName;
        bool IsHasChanged;
        object m_sender;
        FileSystemEventArgs m_e;
        /// <summary>
        /// The handler runs no sooner than this many seconds after the last recorded change.
        /// </summary>
        int m_FileWatchDelaySeconds = 60;
        DateTime m_lastChangeTime = DateTime.Now;
        /// <summary>
        /// 
        /// </summary>
        /// <param name="filePath">监听文件所在目录</param>
        /// <param name="fileName">监听文件名</param>
        /// <param name="callBackHandler">监听事件</param>
        public FileWatchHelper(string filePath, string fileName, FileSystemEventHandler callBackHandler)
        {
            m_filePath = filePath;
            m_fileName = fileName;
            watcher = new FileSystemWatcher();
            m_callBackHandler = callBackHandler;
        }
        /// <summary>
        /// 开始监听
        /// </summary>
        public void StartWatch()
        {
            try
            {
                watcher.Path = m_filePath;
                watcher.Filter = m_fileName;
                watcher.EnableRaisingEvents = true;
                watcher.NotifyFilter = NotifyFilters.LastWrite;
                // Errors here, such as a Path that does not exist, are swallowed, and nothing is
                // watched. Each StartWatch call adds another subscription to Changed.
                watcher.Changed += new FileSystemEventHandler(watcher_Changed);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 事件触发函数，只触发，执行动作另写
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void watcher_Changed(object sender, FileSystemEventArgs e)
        {
            m_lastChangeTime = DateTime.Now;
            m_sender = sender;
            m_e = e;
            // m_sender and m_e are overwritten on every event, so the handler receives only the
            // latest one.
            ThreadHelper.Run(watcher_changed_delay);
        }
        /// <summary>
        /// 文件修改延迟触发，前面的修改全部停掉，只执行最后一次
        /// </summary>
        void watcher_changed_delay()
        {
            if (IsHasChanged)
            {
                m_lastChangeTime = DateTime.Now;
                return;
            }
            // The unlocked check is a fast path. The recheck under the lock lets only one thread
            // set IsHasChanged and become the waiter.
            lock (m_objThread)
            {
                if (IsHasChanged)
                {
                    m_lastChangeTime = DateTime.Now;
                    return;
                }
                IsHasChanged = true;
            }
            m_lastChangeTime = DateTime.Now;
            // Example: changes at 0 s and 30 s end the loop at about 90 s; the 1-second poll may
            // add up to a second more.
            while (m_lastChangeTime.AddSeconds(m_FileWatchDelaySeconds) > DateTime.Now)
            {
                ThreadHelper.Sleep(1000);
            }
            // Cleared before the callback, which reads the file afresh: a change from here on
            // starts a new wait.
            IsHasChanged = false;
            try
            {
                // Exceptions thrown by the handler are swallowed.
                if (m_callBackHandler != null&& m_sender != null&& m_e != null)
                {
                    m_callBackHandler(m_sender, m_e);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 关闭监听
        /// </summary>
        public void Close()
        {
            watcher.EnableRaisingEvents = false;
            watcher.Dispose();
        }
        object m_objThread = new object();
    }
}
