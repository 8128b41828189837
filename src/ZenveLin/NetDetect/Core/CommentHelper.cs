/*
 * Keeps a "comment pending" marker and an "online notice due" flag in small ini files through
 * StorageHelper, and talks to the comment server. AddRecord writes the marker, sets the flag and
 * resets the ten-minute online timer. PopUpForm runs at most once a minute. It first lets
 * IsOnlineExpird send a due online notice, which clears marker and flag when the server accepts
 * it. It then retries any saved failed URL and shows the pop-up when the server returns a numeric
 * id. SendComment clears the marker before sending and saves the URL on failure for that one
 * retry.
 */
using System;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 用户网络评论逻辑控制类
    /// </summary>
    public class CommentHelper
    {

        /// <summary>
        /// Time before which PopUpForm returns at once; SetPopUpCheckDatetTime moves it one minute
        /// past now each time the pop-up check goes ahead.
        /// </summary>
        private static DateTime dExpiredtime = DateTimeHelper.DefaultTime;

        #region 在线评论数据处理变量
        const int m_dOnlineMaxMinute = 10;//每缓存十分钟在线情况
        const string m_fileOnLineCheckINI = "m_fileOnLineCheck.ini";//每缓存十分钟在线情况
        /// <summary>
        /// Next moment IsOnlineExpird may send; DefaultTime means not armed, so the first check
        /// only arms it. Writes go through m_onlinetimeObj.
        /// </summary>
        static DateTime m_dOnlineTime = DateTimeHelper.DefaultTime;
        static object m_onlinetimeObj = new object();
        /// <summary>
        /// In-memory copy of the online ini file's first line; null means not read yet, and only
        /// the value "true" counts as an online notice being due.
        /// </summary>
        static string m_OnlineCheckResult = null;
        #endregion

        /// <summary>
        /// 初始化检测标志
        /// </summary>
        private static void InitOnlineTime()
        {
            lock (m_onlinetimeObj)
            {
                // Back to DefaultTime, so the next IsOnlineExpird arms a fresh ten-minute window
                // instead of sending straight away.
                m_dOnlineTime = DateTimeHelper.DefaultTime;
            }
        }

        /// <summary>
        /// 设置标志时间
        /// </summary>
        private static void SetOnlineTime()
        {
            lock (m_onlinetimeObj)
            {
                m_dOnlineTime = DateTime.Now.AddMinutes(m_dOnlineMaxMinute);
            }
        }

        /// <summary>
        /// 初始化save中的在线信息
        /// </summary>
        private static void InitOnlineSaveInfo()
        {
            if (m_OnlineCheckResult == null)
            {
                // The file is read only while the cache is null; after that HasOnlineInfo and
                // ClearOnlineInfo update cache and file together so they stay in step.
                m_OnlineCheckResult = StorageHelper.ReadFirstLine(m_fileOnLineCheckINI);
            }
        }

        /// <summary>
        /// 添加检测到在线过的标志
        /// </summary>
        private static void HasOnlineInfo()
        {
            m_OnlineCheckResult = "true";
            StorageHelper.WriteLine(m_fileOnLineCheckINI, false, m_OnlineCheckResult);
        }

        //清空检测到在线过的标志
        private static void ClearOnlineInfo()
        {
            m_OnlineCheckResult = "false";
            StorageHelper.WriteLine(m_fileOnLineCheckINI, false, m_OnlineCheckResult);
        }

        /// <summary>
        /// 是否有在线标志情况的信息在存储中
        /// </summary>
        /// <returns></returns>
        private static bool IsHasOnlineInfo()
        {
            return (m_OnlineCheckResult == "true");
        }

        /// <summary>
        /// Returns true only when an online notice was actually sent; false when the window has not
        /// passed, no notice is due, or the request failed.
        /// </summary>
        private static bool IsOnlineExpird()
        {
            // Arming sets the time to now plus ten minutes, so the comparison below fails and the
            // very first call never sends.
            if (m_dOnlineTime == DateTimeHelper.DefaultTime)
            {
                SetOnlineTime();
            }

            if (m_dOnlineTime < DateTime.Now)
            {
                // Re-armed before sending, so calls during the next ten minutes skip the request
                // even if this one fails.
                SetOnlineTime();
                InitOnlineSaveInfo();
                if (!IsHasOnlineInfo())
                {
                    return false;
                }

                bool isSendSuc = false;
                //发送数据
                string xmlResult = StringHelper.HttpSend(UrlHelper.SendOnlineUrl(), ref isSendSuc);
                if (isSendSuc == true)
                {
                    //如果发送成功则清空之前数据
                    if (xmlResult == "true" || xmlResult == "null")
                    {
                        // EmptyRecord also resets the timer to DefaultTime, so the next call
                        // starts a new ten-minute wait.
                        EmptyRecord();
                        ClearOnlineInfo();
                    }
                }

                return isSendSuc;
            }
            return false;
        }

        /// <summary>
        /// 读取文件评论信息
        /// </summary>
        /// <returns></returns>
        private static string ReadRecord()
        {
            return StorageHelper.ReadFirstLine("m_UserCommentSaveInfo.ini");
        }

        /// <summary>
        /// 将评论信息添加入文件
        /// </summary>
        private static void WriteRecord()
        {
            // Only the presence of non-blank text matters (see IsExistRecord), so a fixed marker
            // is written rather than comment content.
            StorageHelper.WriteLine("m_UserCommentSaveInfo.ini", false, "commentRecord");
            // Resetting the timer then setting the flag means the online notice goes out on a
            // PopUpForm call at least ten minutes after the record is added.
            InitOnlineTime();
            HasOnlineInfo();
        }

        private static void EmptyRecord()
        {
            StorageHelper.WriteLine("m_UserCommentSaveInfo.ini", false, "");
            InitOnlineTime();
        }

        /// <summary>
        /// 判断评论记录是否存在
        /// </summary>
        /// <returns></returns>
        private static bool IsExistRecord()
        {
            return !StringHelper.IsNullOrWhiteSpace(ReadRecord());
        }

        private static object m_CommentObj = new object();

        /// <summary>
        /// True only if a marker exists, the request succeeds and the first '_' field of the reply
        /// is a non-zero integer. The reply "42_1_20_M" leaves id "42" and returns true; "0_..." or
        /// "abc" returns false. The server reply overwrites id.
        /// </summary>
        private static bool IsExist(ref string id)
        {
            if (!IsExistRecord()) return false;

            if (!StringHelper.HttpSendCoreOperation(UrlHelper.GetRecieveCommentUrl(), ref id, "", 10000)) return false;
            //初始化用户信息
            id = InitUserInfo(id);
            int parsedId = 0;
            return !StringHelper.IsNullOrWhiteSpace(id) && id != "0" && int.TryParse(id, out parsedId);
        }

        /// <summary>
        /// Splits the reply on '_' into id, type, age, sex, school, profession and grade; missing
        /// trailing fields stay empty. A blank or "0" id returns before InputHelper.InitInfo is
        /// called.
        /// </summary>
        private static string InitUserInfo(string userInfo)
        {
            string idStr = "0";
            if (StringHelper.IsNullOrWhiteSpace(userInfo)) return idStr;

            string[] userInfoArray = userInfo.Split(new char[] { '_' });
            string type = "";
            string age = "";
            string sex = "";
            string school = "";
            string profession = "";
            string grade = "";
            //取值
            if (userInfoArray.Length > 0) idStr = userInfoArray[0];
            if (StringHelper.IsNullOrWhiteSpace(idStr) || idStr == "0") return idStr;
            if (userInfoArray.Length > 1) type = userInfoArray[1];
            if (userInfoArray.Length > 2) age = userInfoArray[2];
            if (userInfoArray.Length > 3) sex = userInfoArray[3];
            if (userInfoArray.Length > 4) school = userInfoArray[4];
            if (userInfoArray.Length > 5) profession = userInfoArray[5];
            if (userInfoArray.Length > 6) grade = userInfoArray[6];

            // The reply order is age then sex, but InitInfo receives sex before age.
            InputHelper.InitInfo(type, sex, age, school, profession, grade);
            return idStr;
        }


        #region 网络评论数据存储处理

        /// <summary>
        /// The failed-send file holds one URL. AddSendFailed overwrites it, and SendFailedComment
        /// clears it before its single retry.
        /// </summary>
        public static void ClearSendFailed()
        {
            StorageHelper.WriteLine("m_CommentSendFaileInfo.ini", false, "");
        }

        public static void AddSendFailed(string content)
        {
            StorageHelper.WriteLine("m_CommentSendFaileInfo.ini", false, content);
        }

        public static string GetSendFailedUrl()
        {
            return StorageHelper.ReadFirstLine("m_CommentSendFaileInfo.ini");
        }
        #endregion

        /// <summary>
        /// Runs AddRecord on a separate thread through ThreadHelper, so the caller does not wait on
        /// file writes.
        /// </summary>
        public static void AddRecordAsyn()
        {
            ThreadHelper.Run(AddRecord);
        }

        public static void AddRecord()
        {
            // m_CommentObj serialises writing and clearing the marker; IsExist reads it outside
            // this lock.
            lock (m_CommentObj)
            {
                WriteRecord();
            }
        }

        private static void ClearRecord()
        {
            lock (m_CommentObj)
            {
                EmptyRecord();
            }
        }

        /// <summary>
        /// Sends only when IsExist succeeds, and clears the marker first so a second call cannot
        /// resend. A failed request or a reply other than "true" (any case) stores the URL for the
        /// next PopUpForm.
        /// </summary>
        public static void SendComment(string type)
        {
            string id = "";

            if (!IsExist(ref id)) return;

            ClearRecord();

            bool isReceiSuc = false;

            string url = UrlHelper.GetSendCommentUrl(type, id);
            string xmlResult = StringHelper.HttpSend(url, ref isReceiSuc);

            if (xmlResult.ToLower()!= "true" || !isReceiSuc)
            {
                AddSendFailed(url);
            }
        }

        /// <summary>
        /// One retry only: the URL is cleared before sending and the result is ignored, so a failed
        /// retry is dropped.
        /// </summary>
        private static void SendFailedComment()
        {
            string failedUrl = GetSendFailedUrl();

            if (StringHelper.IsNullOrWhiteSpace(failedUrl)) return;
            ClearSendFailed();
            bool isReceiSuc = false;
            StringHelper.HttpSend(failedUrl, ref isReceiSuc);
        }

        public static void PopUpFormAsyn()
        {
            ThreadHelper.Run(PopUpForm);
        }

        static object m_popUpFormObj = new object();

        public static void PopUpForm()
        {
            // Called before the one-minute throttle, so the online timer is checked on every call;
            // its result is not used here.
            IsOnlineExpird();
            // Quick test without the lock; the lock below repeats it so that, of two threads
            // arriving together, the first moves dExpiredtime a minute ahead and the second then
            // returns.
            if (dExpiredtime >= DateTime.Now)
            {
                return;
            }
            lock (m_popUpFormObj)
            {
                if (dExpiredtime < DateTime.Now)
                    SetPopUpCheckDatetTime();
                else
                    return;
            }
            // Retry any earlier failed send before deciding whether to show the pop-up.
            SendFailedComment();
            string id = "";
            if (!IsExist(ref id)) return;

            m_popUpCheckCount = 1;
            NetworkCheck.FuncWindow.FormHelper.ShowPopUpInvoke();
        }

        private static void SetPopUpCheckDatetTime()
        {
            dExpiredtime = DateTime.Now.AddMinutes(1);
        }

        #region Comment

        const int m_CheckCommentTimeSeconds = 1;

        #endregion

        #region 统计信息

        static int m_popUpCheckCount = 1;

        #endregion

        
    }
}
