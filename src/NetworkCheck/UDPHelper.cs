/*
 * Lets machines on a LAN agree on a school code over UDP. Init loads the last saved code, starts a
 * receiver on MsgConfig.ListenPort, attaches its handlers and then broadcasts a "SchoolCode" query
 * if the local school code is invalid. A peer that gets the query replies to the sender's address
 * and port with its own College value. Replies are counted per code under a lock, and once enough
 * have arrived the most frequent code is written to the ini file and exposed through
 * UserUDPCollege.
 */
using System;
using System.Collections.Generic;
using System.Net;
using NetworkCheck.LanUDPComm;

namespace NetworkCheck
{
    public class UDPHelper
    {
        const string m_UDPHelper_user_CollegeINI = "m_UDPHelper_user_College.ini";
        /// <summary>
        /// Reply threshold: a code is chosen only when the total count exceeds this value, so on
        /// the sixth counted reply.
        /// </summary>
        const int m_MaxUDPCheckNUm = 5;

        static RecMsg m_rec;
        public static string UserUDPCollege
        {
            get;
            private set;
        }
        static void InitUserUDPCollege()
        {
            UserUDPCollege = ZenveLin.NetDetect.Core.StorageHelper.ReadFirstLine(m_UDPHelper_user_CollegeINI);
        }
        static void SaveUserUDPColleg(string schoolcode)
        {
            ZenveLin.NetDetect.Core.StorageHelper.WriteLine(m_UDPHelper_user_CollegeINI, false, schoolcode);
            UserUDPCollege = schoolcode;
        }
        /// <summary>
        /// Tally of replies per code, shared by AddSchool, GetMaxValueSchoolCode and the reply
        /// handler; m_lockSchoolInfo guards it.
        /// </summary>
        static Dictionary<string, int> m_dicSchoolCode = new Dictionary<string, int>();
        static object m_lockSchoolInfo = new object();

        static void AddSchool(string schoolCode)
        {
            if (m_dicSchoolCode.ContainsKey(schoolCode))
            {
                m_dicSchoolCode[schoolCode] += 1;
            }
            else
            {
                m_dicSchoolCode.Add(schoolCode, 1);
            }
        }

        /// <summary>
        /// Uses a strict greater-than, so on a tie the first code enumerated wins. An empty tally
        /// returns "".
        /// </summary>
        static string GetMaxValueSchoolCode()
        {
            int value = 0;
            string code = "";
            foreach (KeyValuePair<string, int> item in m_dicSchoolCode)
            {
                if (item.Value > value)
                {
                    value = item.Value;
                    code = item.Key;
                }
            }
            return code;
        }

        public static void Init()
        {
            InitUserUDPCollege();

            m_rec = new RecMsg(MsgConfig.ListenPort);
            m_rec.OnRecieveInfoSendBackMsg += new UDPDelegate.RecieveInfoSendBackMsgHandler(m_rec_OnRecieveInfoSendBackMsg);
            m_rec.OnRecieveBackMsg += new UDPDelegate.RecieveBackMsgHandler(m_rec_OnRecieveBackMsg);
            m_rec.OnExceptionHandler += new UDPDelegate.ExceptionHandler(m_rec_OnExceptionHandler);
            // Handlers are attached before the broadcast so that early replies reach
            // m_rec_OnRecieveBackMsg.
            SendBroadcast();
        }

        public static void SendBroadcast()
        {
            if (ZenveLin.NetDetect.Core.UserInfoHelper.IsInvalidSchoolCode)
            {
                SendMsg send = new SendMsg(MsgConfig.ListenPort);
                send.SendBroadcast("SchoolCode");
            }
        }

        static void m_rec_OnExceptionHandler(string funName, Exception ex)
        {

        }

        static void m_rec_OnRecieveBackMsg(string msg)
        {
            if (!ZenveLin.NetDetect.Core.UserInfoHelper.IsInvalidSchoolCode)
                return;
            if (ZenveLin.NetDetect.Core.UserInfoHelper.IsSchoolCode(msg))
                return;
            lock (m_lockSchoolInfo)
            {
                AddSchool(msg);
                // Example: replies A, A, B, A, B, A give a sum of 6, which exceeds 5, so A (count
                // 4) is saved. Every later reply saves again.
                if (System.Linq.Enumerable.Sum(m_dicSchoolCode.Values) > m_MaxUDPCheckNUm)
                {
                    var code = GetMaxValueSchoolCode();
                    if (ZenveLin.NetDetect.Core.StringHelper.IsNullOrWhiteSpace(code))
                        return;
                    SaveUserUDPColleg(code);
                }
            }
            return;
        }

        /// <summary>
        /// Responder side: answers only the exact "SchoolCode" query, and only when College is not
        /// blank. Send failures are ignored.
        /// </summary>
        static void m_rec_OnRecieveInfoSendBackMsg(string msg, IPAddress ipAddress, int port)
        {
            if (!msg.Equals("SchoolCode"))
                return;
            if (ZenveLin.NetDetect.Core.StringHelper.IsNullOrWhiteSpace(ZenveLin.NetDetect.Core.SUHelper.College))
                return;
            try
            {
                SendMsg send = new SendMsg(port);
                send.SendSingle(ZenveLin.NetDetect.Core.SUHelper.College, ipAddress, port);
            }
            catch (Exception)
            {
            }
        }

    }
}
