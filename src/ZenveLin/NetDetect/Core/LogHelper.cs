/*
 * Records usage statistics as lines in three files through StorageHelper and uploads them through
 * StringHelper.HttpSend to a URL from UrlHelper.GetQuantityUrl. Write methods append a timestamped
 * "time#info" line under m_logObj and set IsHasLog. SendStaticsLog sends each file line by line,
 * one request per line, and clears a file once any line succeeds. SendLog(ELogType, string) sends
 * a single timestamped entry directly, without touching the files.
 */
using System;
using System.Collections.Generic;

namespace ZenveLin.NetDetect.Core
{
    public class LogHelper
    {
        /// <summary>
        /// 用户信息统计文件
        /// </summary>
        const string m_userInfoFile = "S_UserInfo_Statics.ini";
        /// <summary>
        /// 二维码统计文件
        /// </summary>
        const string m_qrCodeFile = "S_QRCode_Statics.ini";
        /// <summary>
        /// 延迟检测统计文件
        /// </summary>
        const string m_delayCheckFile = "S_NetWorkCheckDelay_Info_Save_File.ini";

        static object m_logObj = new object();

        static LogHelper()
        {
            // Line breaks are removed, so a file holding only blank lines counts as empty.
            string userInfo = StorageHelper.ReadFiles(m_userInfoFile).Replace("\r", "").Replace("\n", "");
            string qrCode = StorageHelper.ReadFiles(m_qrCodeFile).Replace("\r", "").Replace("\n", "");
            // Only the user-info and QR-code files are checked here. Lines left in the delay-check
            // file do not set IsHasLog at startup until another write occurs.
            IsHasLog = !StringHelper.IsNullOrWhiteSpace(userInfo.Trim()) || !StringHelper.IsNullOrWhiteSpace(qrCode.Trim());
        }

        /// <summary>
        /// 是否有未发送的统计
        /// </summary>
        public static bool IsHasLog { get; private set; }

        static void Send(ELogType sendType, string content, ref bool isSuccess, string version = "")
        {
            // The type travels as its integer value, and trailing underscores are trimmed from the
            // content. HttpSend reports the outcome through isSuccess.
            StringHelper.HttpSend(UrlHelper.GetQuantityUrl(((int)sendType).ToString(), content.TrimEnd('_'), version), ref isSuccess);
        }

        public static void SendLog(ELogType sendType, string content)
        {
            bool isSuccess = false;
            Send(sendType, string.Format("{0}#{1}", DateTimeHelper.GetDateTimeNowString(), content), ref isSuccess);
        }

        static void ClearLog(string fileName)
        {
            StorageHelper.WriteLine(fileName, false, "");
        }

        static void WriteLog(string fileName, string logInfo = "")
        {
            lock (m_logObj)
            {
                // Example: logInfo "x" gives "now#x", while a blank logInfo gives only the
                // timestamp.
                string line = string.Format("{0}{1}", DateTimeHelper.GetDateTimeNowString(), StringHelper.IsNullOrWhiteSpace(logInfo) ? "" : string.Format("#{0}", logInfo));
                StorageHelper.WriteLine(fileName, true, line);
                IsHasLog = true;
            }
        }

        static void SendLog(string fileName, ELogType sendType)
        {
            List<string> lines = StorageHelper.ReadLines(fileName);
            bool isSuccess = false;
            bool hasSent = false;
            foreach (string line in lines)
            {
                if (StringHelper.IsNullOrWhiteSpace(line))
                {
                    continue;
                }
                Send(sendType, line, ref isSuccess);
                // One successful line is enough to clear the whole file, including any lines whose
                // send did not succeed.
                if (isSuccess)
                {
                    hasSent = true;
                }
            }
            if (hasSent)
            {
                ClearLog(fileName);
            }
        }

        /// <summary>
        /// 发送统计信息
        /// </summary>
        public static void SendStaticsLog()
        {
            if (!IsHasLog)
            {
                return;
            }
            lock (m_logObj)
            {
                if (!IsHasLog)
                {
                    return;
                }
                // The flag is cleared before sending, while the lock is held, so concurrent
                // WriteLog calls wait until all three files are processed and then set it again.
                // If every send fails, the flag stays false until the next write or restart.
                IsHasLog = false;
                SendLog(m_userInfoFile, ELogType.InputInfoForm);
                SendLog(m_qrCodeFile, ELogType.QRCodeForm);
                SendLog(m_delayCheckFile, ELogType.EveryDelayCheck);
            }
        }

        static void SendLogInfo(string logInfo, ELogType type, string version = "")
        {
            bool isSuccess = false;
            Send(type, logInfo, ref isSuccess, version);
        }

        public static void SendUpdateLogInfo(string version)
        {
        }

        public static void WriteUserInfoStatics(string logInfo)
        {
            WriteLog(m_userInfoFile, logInfo);
        }

        public static void WriteUserInfoStatics(object logInfo)
        {
            // A null object is ignored; any other object is logged through its ToString.
            if (logInfo == null)
            {
                return;
            }
            WriteUserInfoStatics(logInfo.ToString());
        }

        public static void WriteQRCodeStatics(string logInfo)
        {
            WriteLog(m_qrCodeFile, logInfo);
        }

        public static void WriteQRCodeStatics(object logInfo)
        {
            if (logInfo == null)
            {
                return;
            }
            WriteQRCodeStatics(logInfo.ToString());
        }

        public static void WriteNetWorkCheckDelayStatics(string logInfo)
        {
            WriteLog(m_delayCheckFile, logInfo);
        }
    }
}
