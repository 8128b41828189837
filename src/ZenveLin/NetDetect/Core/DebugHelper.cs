namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 网络检测流程日志，写在程序目录下的 NetLog.log
    /// </summary>
    public class DebugHelper
    {
        const string m_netLogFile = "NetLog.log";
        static object m_logObj = new object();

        public static void WriteNetLog(string msg)
        {
            // Serializes writes from threads in this process so lines don't interleave. It does
            // not coordinate with other processes.
            lock (m_logObj)
            {
                FileHelper.WriteLineFile(FileHelper.GetPath(m_netLogFile), true, string.Format("{0} {1}", DateTimeHelper.GetDateTimeNowStringWithMS(), msg));
            }
        }
    }
}
