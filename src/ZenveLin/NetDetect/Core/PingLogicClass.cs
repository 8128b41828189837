/*
 * Measures packet loss as a whole percentage for a host by pinging it maxPingCount times. When no
 * ping succeeds, it uses a command-based connect count instead. On total loss, it switches to the
 * alternate url and pings again. If loss is still total while versionHelper reports an internet
 * connection, the result is 88 instead of 100.
 */
using System;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// Ping适配器模式
    /// </summary>
    public class PingLogicClass
    {

        /// <summary>
        /// 初始化Ping网址及次数
        /// </summary>
        /// <param name="_url">Ping的网址</param>
        /// <param name="_maxPingCount">常Ping的次数</param> 
        /// <param name="_timeout">Ping的响应超时时间</param>
        /// <param name="_urlExtend">备用的url</param>
        public PingLogicClass(string _url, int _timeout, int _maxPingCount, string _urlExtend = null)
        {
            url = _url;
            timeout = _timeout;
            maxPingCount = _maxPingCount;

            urlExtend = _urlExtend;
        }

        string url;
        int timeout;
        int maxPingCount;
        private string urlExtend;

        /// <summary>
        /// Ping连通率
        /// </summary>
        public int Rate
        {
            get
            {

                try
                {
                    // Each read of Rate runs the pings again; nothing is cached between reads.
                    return PingConnection();
                }
                catch (System.Exception)
                {

                    // Any exception is reported as rate 100, a total loss: the connection was not shown.
                    return 100;
                }
            }
        }

        /// <summary>
        /// 检测连通率
        /// </summary>
        /// <returns></returns>
        private int PingConnection()
        {
            int realRate = PingConnectionCoreOperation(this.url);
            if (realRate == 100 && !StringHelper.IsNullOrWhiteSpace(this.urlExtend))
            {
                // The swap is kept after the call, so later reads ping the former alternate first
                // and use the original url as the fallback.
                AutoSetUrl();
                realRate = PingConnectionCoreOperation(this.url);
            }

            //是否有公网网址
            if (realRate == 100 && versionHelper.IsInternetConnection())
            {
                // A reading of 100 here means no ping to either url got through, even though
                // versionHelper reports a connection.
                return 88;
            }

            return realRate;
        }

        private int PingConnectionCoreOperation(string m_url)
        {
            int pingSucceedCount = PingHelper.PingSucceedCount(m_url, timeout, maxPingCount);
            if (pingSucceedCount == 0)
            {
                //判断是不能连接
                pingSucceedCount = PingHelper.PingCmdConnectCount(m_url, timeout, maxPingCount);
            }

            // Example: maxPingCount 15 and a helper result of 3 give floor(12 * 100 / 15) = 80.
            return (int)Math.Floor((maxPingCount - pingSucceedCount) * 100d / maxPingCount);
        }

        private void AutoSetUrl()
        {
            // Without an alternate url, this method leaves both fields unchanged.
            if (StringHelper.IsNullOrWhiteSpace(urlExtend))
            {
                return;
            }
            string oldUrl = this.url;
            this.url = this.urlExtend;
            this.urlExtend = oldUrl;
        }
    } 

    
}
