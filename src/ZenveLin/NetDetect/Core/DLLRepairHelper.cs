using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 一键修复的各项:Check 判断是否需要修复,Repair 用系统命令修复,成功为 true
    /// </summary>
    public class DLLRepairHelper
    {
        /// <summary>
        /// 正常上网时的网卡设置,每行 "网卡名|IP|掩码|网关|DNS"
        /// </summary>
        private const string m_IpInfoFileName = "networkCheck_User_IpInfo_Record.ini";

        #region 网络环境初始化(Winsock)
        public static bool CheckWinSock()
        {
            int exitCode;
            string result = CmdHelper.Excute("netsh winsock show catalog", out exitCode);
            // A readable catalog lists its providers; a failed or empty listing needs the reset.
            return exitCode != 0 || result.IndexOf("Winsock", StringComparison.OrdinalIgnoreCase) < 0;
        }

        public static bool RepairWinSock()
        {
            // Both resets always run, even when the first fails, and success needs both.
            return ExcuteAll(new List<string>() { "netsh winsock reset", "netsh int ip reset" });
        }
        #endregion

        #region 网卡驱动修复(无线网卡)
        public static bool CheckWifiDriver()
        {
            // Repair is needed when any wireless adapter is not up.
            return GetWifiInterfaces(false).Count > 0;
        }

        public static bool RepairWifiDriver()
        {
            // Only the wireless adapters that are not up are restarted.
            return RestartInterfaces(GetWifiInterfaces(false));
        }

        /// <summary>
        /// 无线网卡;isAll 为 false 时只取未连接的
        /// </summary>
        private static List<NetworkInterface> GetWifiInterfaces(bool isAll)
        {
            List<NetworkInterface> list = new List<NetworkInterface>();
            foreach (NetworkInterface item in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (item.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 && (isAll || item.OperationalStatus != OperationalStatus.Up))
                {
                    list.Add(item);
                }
            }
            return list;
        }
        #endregion

        #region 恢复正常上网时的IP等设置
        /// <summary>
        /// 线路数据收集:网络正常时记下各网卡的设置
        /// </summary>
        public static void RecordIpInfo()
        {
            List<string> lines = GetIpInfoLines();
            // With no adapter that has both an IP and a gateway, the earlier record is kept
            // instead of being replaced by nothing.
            if (lines.Count <= 0)
            {
                return;
            }
            StorageHelper.WriteLine(m_IpInfoFileName, false, lines);
        }

        public static bool CheckIPInfo()
        {
            return GetChangedIpInfo().Count > 0;
        }

        public static bool RepairIPInfo()
        {
            List<string> cmds = new List<string>();
            foreach (string line in GetChangedIpInfo())
            {
                string[] items = line.Split('|');
                // Lines from GetChangedIpInfo always have five fields. This sets a static address
                // with gateway metric 1.
                cmds.Add(string.Format("netsh interface ip set address name=\"{0}\" source=static addr={1} mask={2} gateway={3} gwmetric=1", items[0], items[1], items[2], items[3]));
                // An empty DNS field leaves the adapter's DNS unchanged. Only one DNS address is
                // ever restored.
                if (!StringHelper.IsNullOrWhiteSpace(items[4]))
                {
                    cmds.Add(string.Format("netsh interface ip set dns name=\"{0}\" source=static addr={1} register=primary", items[0], items[4]));
                }
            }
            // With no changed lines the command list is empty, which reports false.
            return ExcuteAll(cmds);
        }

        /// <summary>
        /// 记录中与当前设置不同的行(网卡还在的)
        /// </summary>
        private static List<string> GetChangedIpInfo()
        {
            // isAll includes adapters without an IP or gateway, so a lost address still shows as a
            // difference.
            List<string> current = GetIpInfoLines(true);
            List<string> list = new List<string>();
            foreach (string line in StorageHelper.ReadLines(m_IpInfoFileName))
            {
                string[] items = line.Split('|');
                // Lines without exactly five fields are skipped, as is an adapter name containing
                // '|'. Lines equal to the current settings are also skipped.
                if (items.Length != 5 || current.Contains(line))
                {
                    continue;
                }
                // Only adapters that still exist are restored. The trailing '|' keeps "Ethernet"
                // from matching "Ethernet 2".
                if (current.Exists(item => item.StartsWith(items[0] + "|")))
                {
                    list.Add(line);
                }
            }
            return list;
        }

        /// <summary>
        /// 已连接网卡的设置;isAll 为 false 时只取有有效IP和网关的
        /// </summary>
        private static List<string> GetIpInfoLines(bool isAll = false)
        {
            List<string> list = new List<string>();
            foreach (NetworkInterface item in NetWorkInfoHelper.GetNetworkInterfaces())
            {
                IPInterfaceProperties property = item.GetIPProperties();
                string ip = "", mask = "", gateway = "", dns = "";
                foreach (UnicastIPAddressInformation address in property.UnicastAddresses)
                {
                    // The first IPv4 address not starting with C_ErrorStartIpAddress; its mask
                    // comes with it.
                    if (address.Address.AddressFamily == AddressFamily.InterNetwork && !address.Address.ToString().StartsWith(NetWorkInfoHelper.C_ErrorStartIpAddress))
                    {
                        ip = address.Address.ToString();
                        mask = address.IPv4Mask.ToString();
                        break;
                    }
                }
                foreach (GatewayIPAddressInformation address in property.GatewayAddresses)
                {
                    if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        gateway = address.Address.ToString();
                        break;
                    }
                }
                foreach (System.Net.IPAddress address in property.DnsAddresses)
                {
                    if (address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        dns = address.ToString();
                        break;
                    }
                }
                if (isAll || (ip != "" && gateway != ""))
                {
                    list.Add(string.Format("{0}|{1}|{2}|{3}|{4}", item.Name, ip, mask, gateway, dns));
                }
            }
            return list;
        }
        #endregion

        #region 本地连接修复(网络共享)
        /// <summary>
        /// 有故障时,开着的 Internet 连接共享需要关掉
        /// </summary>
        public static bool CheckNetSharing(string errorType)
        {
            // An empty error type means no fault, so no repair is needed.
            if (StringHelper.IsNullOrWhiteSpace(errorType))
            {
                return false;
            }
            // The service counts as on when the sc query output contains RUNNING.
            return CmdHelper.Excute("sc query SharedAccess").IndexOf("RUNNING", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public static bool RepairNetSharing()
        {
            return ExcuteAll(new List<string>() { "net stop SharedAccess" });
        }
        #endregion

        #region DNS设置修复
        /// <summary>
        /// 有故障且配置了 DNS 时刷新 DNS 缓存
        /// </summary>
        public static bool CheckDNS(string errorType)
        {
            if (StringHelper.IsNullOrWhiteSpace(errorType))
            {
                return false;
            }
            List<NetworkInfoClass> list = new List<NetworkInfoClass>();
            NetWorkInfoHelper.GetTotalInfo(ref list);
            // Repair is needed when any adapter has at least one DNS address.
            return list.Exists(item => item.dnsAddress.Count > 0);
        }

        public static bool RepairDNS()
        {
            return ExcuteAll(new List<string>() { "ipconfig /flushdns", "ipconfig /registerdns" });
        }
        #endregion

        #region 网卡重启
        public static bool CheckNetCard()
        {
            return GetCardInterfaces().Count > 0;
        }

        public static bool RepairNetCard()
        {
            return RestartInterfaces(GetCardInterfaces());
        }

        /// <summary>
        /// 已连接的有线和无线网卡
        /// </summary>
        private static List<NetworkInterface> GetCardInterfaces()
        {
            return NetWorkInfoHelper.GetNetworkInterfaces().FindAll(item => item.NetworkInterfaceType == NetworkInterfaceType.Ethernet || item.NetworkInterfaceType == NetworkInterfaceType.Wireless80211);
        }
        #endregion

        private static bool RestartInterfaces(List<NetworkInterface> interfaces)
        {
            List<string> cmds = new List<string>();
            foreach (NetworkInterface item in interfaces)
            {
                // Disable then enable, adapter by adapter. The enable step runs even if the
                // disable step failed.
                cmds.Add(string.Format("netsh interface set interface name=\"{0}\" admin=disabled", item.Name));
                cmds.Add(string.Format("netsh interface set interface name=\"{0}\" admin=enabled", item.Name));
            }
            return ExcuteAll(cmds);
        }

        /// <summary>
        /// 全部命令都执行,都成功才为 true
        /// </summary>
        private static bool ExcuteAll(List<string> cmds)
        {
            // An empty list counts as failure. Every command still runs after an earlier one
            // fails.
            bool isSuccess = cmds.Count > 0;
            foreach (string cmd in cmds)
            {
                int exitCode;
                CmdHelper.Excute(cmd, out exitCode);
                isSuccess = isSuccess && exitCode == 0;
            }
            return isSuccess;
        }
    }
}
