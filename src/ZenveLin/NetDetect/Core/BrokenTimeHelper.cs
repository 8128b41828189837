using System;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 断网判断的参数，由帮助台按学校下发（Setting.Broken_Time_URL）
    /// 应答为 "唤醒后延迟分钟|最小网卡流量"，如 5|50；取不到时用默认值
    /// </summary>
    public class BrokenTimeHelper
    {
        const int m_timeout = 10000;

        /// <summary>
        /// These defaults stay in use until the reply arrives. They are also kept when the request
        /// fails or a field doesn't parse.
        /// </summary>
        static int m_powerChangeDelayMinute = 5;
        static float m_minNetWorkCardFlow = 50f;

        /// <summary>
        /// 系统唤醒后多少分钟内自动检测的结果无效（PowerHelper.IsValid）
        /// </summary>
        public static int PowerChangeDelayMinute
        {
            get { return m_powerChangeDelayMinute; }
        }

        /// <summary>
        /// 网卡收发流量（NetWorkCardFlowHelper.SendFlow/ReceiveFlow）大于它时视为在线
        /// </summary>
        public static float MinNetWorkCardFlow
        {
            get { return m_minNetWorkCardFlow; }
        }

        public static void InitNetWorkTimeAsyn()
        {
            // Runs in the background, so readers may still see the defaults.
            ThreadHelper.Run(InitNetWorkTime);
        }

        static void InitNetWorkTime()
        {
            string result = "";
            if (!StringHelper.GetServerResponse(string.Format(Setting.Broken_Time_URL, SUHelper.College.ToUrlUTF8Encode()), ref result, m_timeout))
                return;
            // Each field is applied separately. For example, "8|abc" changes only the minutes to
            // 8.
            string[] values = result.Split('|');
            int minute;
            float flow;
            if (values.Length > 0 && int.TryParse(values[0].Trim(), out minute))
                m_powerChangeDelayMinute = minute;
            // Invariant culture makes "50.5" parse whatever the local decimal separator is.
            if (values.Length > 1 && float.TryParse(values[1].Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out flow))
                m_minNetWorkCardFlow = flow;
        }
    }
}
