namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 客户端运行日志，写在程序目录下的 ClientLog.log
    /// </summary>
    public class FileClientHelper
    {
        const string m_clientLogFile = "ClientLog.log";
        static object m_logObj = new object();

        public static void WriteLog(string msg)
        {
            // One shared lock, so lines written by concurrent threads never interleave in the log
            // file.
            lock (m_logObj)
            {
                FileHelper.WriteLineFile(FileHelper.GetPath(m_clientLogFile), true, string.Format("{0} {1}", DateTimeHelper.GetDateTimeNowString(), msg));
            }
        }
    }
}
