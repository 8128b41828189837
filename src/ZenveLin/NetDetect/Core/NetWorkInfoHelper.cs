using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 网卡信息(IP,网关,MAC,DNS)
    /// </summary>
    public class NetWorkInfoHelper
    {
        /// <summary>
        /// 自动分配的无效IP(169.254.x.x)的开头
        /// </summary>
        public const string C_ErrorStartIpAddress = "169.254";

        /// <summary>
        /// 判断本机网线是否接上
        /// </summary>
        public static bool IsNetworkAvailable()
        {
            return DLLHelper.IsNetworkAvailable();
        }

        /// <summary>
        /// 已连接网卡的IPv4网关
        /// </summary>
        public static List<string> GetGatewayAddresses()
        {
            List<string> list = new List<string>();
            // Gateways are collected across all interfaces; AddIPv4 keeps a shared gateway only
            // once.
            foreach (NetworkInterface item in GetNetworkInterfaces())
            {
                foreach (GatewayIPAddressInformation gateway in item.GetIPProperties().GatewayAddresses)
                {
                    AddIPv4(list, gateway.Address);
                }
            }
            return list;
        }

        /// <summary>
        /// 每个已连接网卡一项
        /// </summary>
        public static void GetTotalInfo(ref List<NetworkInfoClass> list)
        {
            // Down and loopback adapters are already filtered out, so an offline machine adds no
            // entries.
            foreach (NetworkInterface item in GetNetworkInterfaces())
            {
                IPInterfaceProperties property = item.GetIPProperties();
                NetworkInfoClass info = new NetworkInfoClass();
                foreach (UnicastIPAddressInformation ip in property.UnicastAddresses)
                {
                    AddIPv4(info.ipAddress, ip.Address);
                }
                foreach (GatewayIPAddressInformation gateway in property.GatewayAddresses)
                {
                    AddIPv4(info.gatewayAddress, gateway.Address);
                }
                foreach (IPAddress dns in property.DnsAddresses)
                {
                    AddIPv4(info.dnsAddress, dns);
                }
                // An adapter with no physical address gives an empty string.
                info.macAddress = GetMacString(item.GetPhysicalAddress());
                list.Add(info);
            }
        }

        /// <summary>
        /// 已连接的网卡(不含回环)
        /// </summary>
        internal static List<NetworkInterface> GetNetworkInterfaces()
        {
            List<NetworkInterface> list = new List<NetworkInterface>();
            foreach (NetworkInterface item in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Only adapters that are Up and not loopback; addresses and gateways are not
                // checked here.
                if (item.OperationalStatus != OperationalStatus.Up || item.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    continue;
                }
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// 02FC00000001 -> 02-FC-00-00-00-01
        /// </summary>
        internal static string GetMacString(PhysicalAddress address)
        {
            byte[] bytes = address.GetAddressBytes();
            string[] parts = new string[bytes.Length];
            for (int i = 0; i < bytes.Length; i++)
            {
                // X2 pads to two uppercase hex digits, so a byte of 2 becomes 02.
                parts[i] = bytes[i].ToString("X2");
            }
            return string.Join("-", parts);
        }

        private static void AddIPv4(List<string> list, IPAddress address)
        {
            if (address.AddressFamily != AddressFamily.InterNetwork || address.Equals(IPAddress.Any))
            {
                return;
            }
            string ip = address.ToString();
            // Keeps first-seen order while dropping duplicates.
            if (!list.Contains(ip))
            {
                list.Add(ip);
            }
        }
    }
}
