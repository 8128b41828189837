namespace ZenveLin.NetDetect.Core
{
    public class HttpHelper
    {
        private const int m_PingTimeOut = 1000;
        private const int m_PingCount = 4;

        /// <summary>
        /// 外网能 Ping 通,或 Ping 不通而检测网址能访问(PingLogicClass 此时给 88)
        /// </summary>
        public static bool IsConnectedWithPing()
        {
            return new PingLogicClass(PingLogicHelper.m_PingUrl, m_PingTimeOut, m_PingCount).Rate < 100;
        }
    }
}
