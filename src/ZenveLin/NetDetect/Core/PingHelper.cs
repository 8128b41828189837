using System;
using System.Net.NetworkInformation;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// Ping 应答计数
    /// </summary>
    public class PingHelper
    {
        /// <summary>
        /// 收到应答的次数(System.Net.NetworkInformation.Ping)
        /// </summary>
        public static int PingSucceedCount(string url, int timeout, int count)
        {
            int succeed = 0;
            try
            {
                using (Ping ping = new Ping())
                {
                    // Sends are sequential, so a silent host takes about count × timeout, e.g. 4 ×
                    // 1000 ms = 4 s.
                    for (int i = 0; i < count; i++)
                    {
                        if (ping.Send(url, timeout).Status == IPStatus.Success)
                        {
                            succeed++;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // An unresolvable name or a refused socket ends the count with what was received.
            }
            return succeed;
        }

        /// <summary>
        /// 收到应答的次数(ping 命令,按含 TTL= 的应答行计)
        /// </summary>
        public static int PingCmdConnectCount(string url, int timeout, int count)
        {
            // Windows ping syntax: -n is the count, -w the per-reply timeout in milliseconds.
            string result = CmdHelper.Excute(string.Format("ping -n {0} -w {1} {2}", count, timeout, url));
            int succeed = 0;
            foreach (string line in result.Split('\n'))
            {
                // Reply lines hold TTL=; timeout and unreachable lines do not, so they are not
                // counted.
                if (line.IndexOf("TTL=", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    succeed++;
                }
            }
            return succeed;
        }
    }
}
