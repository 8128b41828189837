using System.Collections.Generic;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 单个网卡的网络信息
    /// </summary>
    public class NetworkInfoClass
    {
        /// <summary>
        /// Lists start empty rather than null, so readers can iterate an adapter with no addresses.
        /// </summary>
        public List<string> ipAddress = new List<string>();
        public List<string> gatewayAddress = new List<string>();
        public string macAddress = "";
        public List<string> dnsAddress = new List<string>();
    }
}
