namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 外网 Ping 检测
    /// </summary>
    public class PingLogicHelper
    {
        /// <summary>
        /// 外网(百度)
        /// </summary>
        public const string m_PingUrl = "www.baidu.com";
        private const int m_PingTimeOut = 1000;
        private const int m_PingCount = 15;

        /// <summary>
        /// 连续 Ping 15 次外网的丢包率(0-100)
        /// </summary>
        public static int NetWorkConnectionDelayRate()
        {
            return new PingLogicClass(m_PingUrl, m_PingTimeOut, m_PingCount).Rate;
        }

        /// <summary>
        /// 外网没有丢包时为 true,不需要再逐项检测
        /// </summary>
        public static bool StartNetWorkCheckResult()
        {
            return NetWorkConnectionDelayRate() == 0;
        }
    }
}
