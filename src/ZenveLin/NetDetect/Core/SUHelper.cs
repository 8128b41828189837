using System.IO;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 802.1x认证客户端（SU）写出的结果文件 SupplicantResult.ini：
    /// [SupplicantResult]
    /// College=学校编码
    /// User=认证账号
    /// Result=认证结果（认证成功 / 失败原因 / 已断开）
    /// Description=失败的说明
    /// 文件不存在时读到的值为空
    /// </summary>
    public class SUHelper
    {
        const string m_section = "SupplicantResult";
        /// <summary>
        /// 用户主动断开时Result中的字样
        /// </summary>
        const string m_disconnectTips = "断开";

        static string m_college = "";
        static string m_user = "";
        static string m_result = "";
        static string m_description = "";

        public static string College
        {
            get { return m_college; }
        }

        public static string User
        {
            get { return m_user; }
        }

        public static string Result
        {
            get { return m_result; }
        }

        public static string Description
        {
            get { return m_description; }
        }

        /// <summary>
        /// Result 为 认证成功
        /// </summary>
        public static bool IsCheckSuccess
        {
            // Substring match, so extra text around the success phrase still counts.
            get { return m_result.IndexOf(Setting.m_SuSuccessTips) >= 0; }
        }

        /// <summary>
        /// SU已断开连接
        /// </summary>
        public static bool IsDisconnect
        {
            // Substring match on the disconnect word anywhere in Result.
            get { return m_result.IndexOf(m_disconnectTips) >= 0; }
        }

        static string Read(string filePath, string key)
        {
            // A missing file yields "", which also clears values cached by an earlier read.
            if (!File.Exists(filePath))
                return "";
            // Trimmed so stray spaces around the ini value do not break the substring checks.
            return IniFileHelper.IniReadValue(m_section, key, filePath).Trim();
        }

        public static void ReadFile(string filePath)
        {
            m_college = Read(filePath, "College");
            m_user = Read(filePath, "User");
            m_result = Read(filePath, "Result");
            m_description = Read(filePath, "Description");
        }

        public static void ReadCollege(string filePath)
        {
            // Updates only College; the other cached values keep their previous contents.
            m_college = Read(filePath, "College");
        }

        public static void ReadUser(string filePath)
        {
            m_user = Read(filePath, "User");
        }
    }
}
