using System;
using System.Collections.Generic;
using ZenveLin.NetDetect.Core;

namespace NetworkCheck
{
    /// <summary>
    /// 依次执行的网络检测
    /// </summary>
    public class NetWorkCheckList
    {
        /// <summary>
        /// 未通过的检测,每行 "时间|ID|名称|详情"
        /// </summary>
        private const string m_CheckLogFileName = "NetWorkCheck_ErrorCheckLog.ini";
        /// <summary>
        /// Shared by writing and sending, so a line appended while the file is being sent and
        /// rewritten is not lost.
        /// </summary>
        private static object m_checkLogObj = new object();

        public static List<NetWorkCheckHandler> GetList(bool isAutoCheck)
        {
            // The rate 0 lets the check measure it itself.
            return new List<NetWorkCheckHandler>() { new NetWorkCheck_InternetDelay(0) };
        }

        internal static void WriteCheckLog(NetWorkCheckHandler handler)
        {
            // Details goes last because the reader splits into at most 4 parts; a '|' in ID or
            // Name would shift the fields.
            string line = string.Format("{0}|{1}|{2}|{3}", DateTimeHelper.GetDateTimeNowString(), handler.ID, handler.Name, handler.Details);
            lock (m_checkLogObj)
            {
                StorageHelper.WriteLine(m_CheckLogFileName, true, line);
            }
        }

        /// <summary>
        /// 上传检测日志;发送失败的行留到下次
        /// </summary>
        public static void SendCheckLog()
        {
            lock (m_checkLogObj)
            {
                List<string> failLines = new List<string>();
                foreach (string line in StorageHelper.ReadLines(m_CheckLogFileName))
                {
                    string[] items = line.Split(new char[] { '|' }, 4);
                    // Lines with fewer than 4 fields are not kept in failLines, so the rewrite
                    // below removes them.
                    if (items.Length != 4)
                    {
                        continue;
                    }
                    // The user comes before the college here, the reverse of the Wi-Fi report URL.
                    string url = string.Format(Setting.SendRequest_ErrorCheckLogs, SUHelper.User.ToUrlUTF8Encode(), SUHelper.College.ToUrlUTF8Encode(), items[0].ToUrlUTF8Encode(), items[1].ToUrlUTF8Encode(), items[2].ToUrlUTF8Encode(), items[3].ToUrlUTF8Encode());
                    bool isSuccess = false;
                    StringHelper.HttpSend(url, ref isSuccess);
                    if (!isSuccess)
                    {
                        failLines.Add(line);
                    }
                }
                // Overwrites the file with only the failed lines; if all were sent it is left
                // empty.
                StorageHelper.WriteLine(m_CheckLogFileName, false, failLines);
            }
        }
    }
}
