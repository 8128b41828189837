/*
 * Runs timed network quality checks and reports them. Static state holds LAN and WAN page times,
 * download times, timestamps and a report message. Derived properties average the times and gather
 * OS, CPU clock, memory, DNS, LAN address, gateway and public IP details. AutoDetect is fired by
 * the repeating timer that AutoDetectInTime creates; it resets that state with DataInit, loads the
 * URL lists, tests each HTTP URL on its own thread under a six-second watchdog, and hands the
 * results to SendNetTestInfo, which sends them from a worker thread with retries. Separate resend
 * methods replay request lines saved in local files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZenveLin.NetDetect.Core;
using Microsoft.Win32;
using System.Management;
using System.Net.NetworkInformation;
using System.IO;
using System.Threading;


using System.Timers;

namespace NetworkCheck.FuncWindow
{
    public class NetTestHelper
    {
        #region 网络请求
        public static bool NetTestFormShow = true;
        /// <summary>
        /// Any nonzero value makes AutoDetect return before testing, so a timed check runs only
        /// while this is zero.
        /// </summary>
        public static int CanAutoCheck = 0;

        private static bool _HasNewFeature = false;
        public static bool HasNewFeature
        {
            get
            {
                _HasNewFeature = true;
                return NetTestHelper._HasNewFeature;
            }
            set
            {
                NetTestHelper._HasNewFeature = value;
            }
        }

        /// <summary>
        /// Free text sent with manual reports. Send replaces it with an empty string when the type
        /// is "auto", and DataInit clears it before each run.
        /// </summary>
        private static string m_ReportMsg = "";
        public static string ReportMsg
        {
            get { return NetTestHelper.m_ReportMsg; }
            set { NetTestHelper.m_ReportMsg = value; }
        }

        /// <summary>
        /// Set by AutoDetect just before the URL tests and sent as-is. DataInit empties it.
        /// </summary>
        private static string m_StartTestTime = "";
        public static string StartTestTime
        {
            get { return NetTestHelper.m_StartTestTime; }
            set { NetTestHelper.m_StartTestTime = value; }
        }

        /// <summary>
        /// Stamped by AutoDetect after both LAN and WAN passes finish.
        /// </summary>
        private static string m_EndTestTime = "";
        public static string EndTestTime
        {
            get { return NetTestHelper.m_EndTestTime; }
            set { NetTestHelper.m_EndTestTime = value; }
        }

        /// <summary>
        /// LAN page load times in seconds, one slot per test position. DataInit seeds four -1
        /// entries, Send needs at least four entries, and WebAverage treats any value at or below
        /// zero as not measured. The constructor argument is only an initial capacity, not a limit.
        /// </summary>
        private static System.Collections.Generic.List<double> m_LanWebTime = new System.Collections.Generic.List<double>(4);
        public static System.Collections.Generic.List<double> LanWebTime
        {
            get
            {
                return NetTestHelper.m_LanWebTime;
            }
            set
            {
                NetTestHelper.m_LanWebTime = value;
            }
        }

        /// <summary>
        /// Same layout as LanWebTime for the WAN URLs. Send reads indices 0 to 3 of both lists.
        /// </summary>
        private static System.Collections.Generic.List<double> m_WanWebTime = new System.Collections.Generic.List<double>(4);
        public static System.Collections.Generic.List<double> WanWebTime
        {
            get
            {
                return NetTestHelper.m_WanWebTime;
            }
            set
            {
                NetTestHelper.m_WanWebTime = value;
            }
        }

        /// <summary>
        /// Zero means no download time recorded, which both DataInit and DownloadAverage rely on.
        /// </summary>
        private static double m_LanDownloadTime = 0;
        public static double LanDownloadTime
        {
            get { return NetTestHelper.m_LanDownloadTime; }
            set { NetTestHelper.m_LanDownloadTime = value; }
        }

        private static double m_WanDownloadTime = 0;
        public static double WanDownloadTime
        {
            get { return NetTestHelper.m_WanDownloadTime; }
            set { NetTestHelper.m_WanDownloadTime = value; }
        }

        private static double m_WebAverage = 0;
        public static double WebAverage
        {
            // Recomputed from both time lists on every read, so a value stored by the setter lasts
            // only until the next get. Entries at or below zero are skipped and entries above 10
            // count as 10. Example: LAN {1.5, 12, -1, -1} and WAN {2.5, -1, -1, -1} give a total
            // of 1.5 + 10 + 2.5 = 14 over a count of 3, so 4.67. With nothing measured, count
            // stays 0 and the result is 0 rather than a division by zero.
            get
            {
                double total = 0;
                NetTestHelper.m_WebAverage = 0;
                int count = 0;
                foreach (double webTime in NetTestHelper.m_LanWebTime)
                {
                    if (webTime > 0)
                    {
                        if (webTime > 10)//大于10S算10S
                            total += 10;
                        else
                            total += webTime;
                        count++;
                    }
                }

                foreach (double webTime in NetTestHelper.m_WanWebTime)
                {
                    if (webTime > 0)
                    {
                        if (webTime > 10)//大于10S算10S
                            total += 10;
                        else
                            total += webTime;
                        count++;
                    }
                }


                if (count != 0)
                    NetTestHelper.m_WebAverage = total / count;
                return NetTestHelper.m_WebAverage;
            }
            set { NetTestHelper.m_WebAverage = value; }
        }

        private static double m_DownloadAverage = 0;
        public static double DownloadAverage
        {
            // Averages only the nonzero download times, with no cap. Example: LAN 3.2 and WAN 0
            // give 3.2 / 1 = 3.2, and both zero give 0. A negative value is not zero, so it is
            // both summed and counted.
            get
            {
                double total = 0;
                NetTestHelper.m_DownloadAverage = 0;
                int count = 0;
                total += NetTestHelper.m_LanDownloadTime;
                if (NetTestHelper.m_LanDownloadTime != 0)
                    count++;
                total += NetTestHelper.m_WanDownloadTime;
                if (NetTestHelper.m_WanDownloadTime != 0)
                    count++;

                if (count != 0)
                    NetTestHelper.m_DownloadAverage = total / count;
                return NetTestHelper.m_DownloadAverage;
            }
            set { NetTestHelper.m_DownloadAverage = value; }
        }

        /// <summary>
        /// Not computed in this class. It is sent as-is in the report and reset to 0 by DataInit,
        /// as is SortValue.
        /// </summary>
        private static int m_SortNumber = 0;
        public static int SortNumber
        {
            get { return NetTestHelper.m_SortNumber; }
            set { NetTestHelper.m_SortNumber = value; }
        }

        private static string m_SystemType = "";
        public static string SystemInfo
        {
            // Cached: once a non-blank value is stored, the registry is not read again. The result
            // is the product name and the build number joined by one space. If the key is absent,
            // OpenSubKey returns null; if a value is absent, GetValue returns null. Either way the
            // following call throws, and the catch rethrows, so Send's catch ends that report.
            get
            {
                if (!NetTestHelper.m_SystemType.IsNullOrWhiteSpace())
                {
                    return NetTestHelper.m_SystemType;
                }

                try
                {
                    RegistryKey theRegistoryKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion");
                    string ProductName = theRegistoryKey.GetValue("ProductName").ToString();//系统名称
                    ProductName += " " + theRegistoryKey.GetValue("CurrentBuildNumber").ToString();//系统版本
                    theRegistoryKey.Close();
                    NetTestHelper.m_SystemType = ProductName;
                    return NetTestHelper.m_SystemType;
                }
                catch (Exception)
                {
                    //获取信息失败
                    throw;
                }
            }
            set { NetTestHelper.m_SystemType = value; }
        }

        private static string m_CPU = "";
        public static string CPUInfo
        {
            // Cached like SystemInfo. Each object returned by the WMI query adds its
            // CurrentClockSpeed followed by a slash, so two processors at 2400 give "2400/2400/"
            // with the trailing slash kept. WMI errors are rethrown to the caller.
            get
            {
                if (!NetTestHelper.m_CPU.IsNullOrWhiteSpace())
                {
                    return m_CPU;
                }
                NetTestHelper.m_CPU = "";
                try
                {
                    ManagementClass mc = new ManagementClass("Win32_Processor");
                    mc.GetInstances();
                    ManagementObjectSearcher query = new ManagementObjectSearcher("SELECT * FROM Win32_Processor");
                    foreach (ManagementObject mo in query.Get())
                    {
                        NetTestHelper.m_CPU += mo.Properties["CurrentClockSpeed"].Value.ToString() + "/";
                    }
                    return NetTestHelper.m_CPU;
                }
                catch (Exception)
                {
                    throw;
                }
            }
            set { NetTestHelper.m_CPU = value; }
        }

        private static string m_mem = "";
        public static string MemInfo
        {
            // Cached once non-blank. Each module's Capacity in bytes is divided by 1024 twice,
            // truncating to whole MB, and added to the sum. Example: two modules of 8589934592
            // bytes give 8192 each. The builder then holds " + 8,192MB + 8,192MB", TrimStart
            // strips the leading plus and spaces, and the result is "16,384MB (8,192MB +
            // 8,192MB)". Modules without a Capacity value are left out of both the sum and the
            // list.
            get
            {
                try
                {
                    if (!NetTestHelper.m_mem.IsNullOrWhiteSpace())
                        return m_mem;
                    NetTestHelper.m_mem = "";
                    ManagementClass mc = new ManagementClass("Win32_PhysicalMemory");
                    UInt64 sum = 0;
                    StringBuilder sb = new StringBuilder();
                    foreach (ManagementObject mo in mc.GetInstances())
                    {
                        if (mo["Capacity"] != null)
                        {

                            UInt64 capacity = (UInt64)mo["Capacity"] / 1024 / 1024;
                            sum += capacity;
                            sb.Append(string.Format(" + {0:##,###,###}MB", capacity));
                        }

                    }
                    //获取以兆为单位的内存容量大小
                    NetTestHelper.m_mem = string.Format("{0:##,###,###}MB ({1})", sum, sb.ToString().TrimStart(new char[] { '+', ' ' }));

                    return NetTestHelper.m_mem;
                }
                catch (Exception)
                {
                    throw;
                }
            }
            set { NetTestHelper.m_mem = value; }
        }

        /// <summary>
        /// Accepts only a dotted string with exactly four parts, each from 0 to 255, whose first
        /// part is not 0, 127 or 169. IPv6 text without dots splits into one part and is rejected.
        /// A part that is not a number makes Convert.ToInt32 throw instead of returning false, and
        /// the calling property's catch rethrows it.
        /// </summary>
        private static bool IsIp4address(string ipaddress)
        {
            string[] octets = ipaddress.Split('.');
            if (octets.Length != 4)
                return false;
            foreach (string item in octets)
            {
                if (Convert.ToInt32(item) < 0 || Convert.ToInt32(item) > 255)
                    return false;
            }
            if (Convert.ToInt32(octets[0]) == 169 || Convert.ToInt32(octets[0]) == 0 || Convert.ToInt32(octets[0]) == 127)
                return false;
            return true;
        }

        /// <summary>
        /// Exact string match against each slash-separated entry of the list built so far. An empty
        /// list splits into one empty entry, so any non-empty address counts as new.
        /// </summary>
        private static bool IsAddressExist(string OldIp, string NewIp)
        {
            string[] addresses = OldIp.Split('/');
            foreach (string item in addresses)
            {
                if (item.Equals(NewIp))
                    return true;
            }
            return false;
        }

        private static string m_dnsServer = "";
        public static string DNSServer
        {
            // Rebuilt on every read. Only Ethernet-type interfaces are scanned, and each
            // interface's DNS list is walked from its last entry to its first, so its addresses
            // appear in reverse order. Accepted IPv4 addresses are joined with slashes. Unlike
            // LANIPs and GateWays, there is no duplicate check here, so a server set on two
            // adapters appears twice.
            get
            {
                NetTestHelper.m_dnsServer = "";
                try
                {
                    NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
                    foreach (var item in nics)
                    {
                        bool isEthernet = item.NetworkInterfaceType == NetworkInterfaceType.Ethernet;

                        if (isEthernet)
                        {
                            IPInterfaceProperties property = item.GetIPProperties();
                            int index = property.DnsAddresses.Count;
                            // The post-decrement visits indices Count-1 down to 0 and stops
                            // cleanly when Count is 0.
                            while (index-- > 0)
                            {
                                string TempIp = property.DnsAddresses[index].ToString();
                                if (IsIp4address(TempIp))
                                {
                                    if (NetTestHelper.m_dnsServer.IsNullOrWhiteSpace())
                                        NetTestHelper.m_dnsServer += TempIp;
                                    else
                                        NetTestHelper.m_dnsServer += "/" + TempIp;
                                }
                            }
                        }
                    }
                    return NetTestHelper.m_dnsServer;
                }
                catch (Exception)
                {
                    throw;
                }
            }
            set { NetTestHelper.m_dnsServer = value; }
        }

        private static string m_LanIPs = "";
        public static string LANIPs
        {
            get
            {
                // Built like DNSServer, but from each Ethernet interface's unicast addresses. An
                // address already in the string is skipped, so one address shared by two adapters
                // appears once. Addresses starting with 0, 127 or 169 are dropped by IsIp4address.
                NetTestHelper.m_LanIPs = "";
                try
                {
                    NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
                    foreach (var item in nics)
                    {
                        bool isEthernet = item.NetworkInterfaceType == NetworkInterfaceType.Ethernet;

                        if (isEthernet)
                        {
                            IPInterfaceProperties property = item.GetIPProperties();
                            int index = property.UnicastAddresses.Count;
                            while (index-- > 0)
                            {
                                string TempIp = property.UnicastAddresses[index].Address.ToString();
                                if (IsIp4address(TempIp) && !IsAddressExist(NetTestHelper.m_LanIPs, TempIp))
                                {
                                    if (NetTestHelper.m_LanIPs.IsNullOrWhiteSpace())
                                        NetTestHelper.m_LanIPs += TempIp;
                                    else
                                        NetTestHelper.m_LanIPs += "/" + TempIp;
                                }
                            }
                        }
                    }
                    return NetTestHelper.m_LanIPs;
                }
                catch (Exception)
                {
                    throw;
                }
            }
            set { NetTestHelper.m_LanIPs = value; }
        }

        private static string m_GateWays = "";
        public static string GateWays
        {
            get
            {
                // Same walk over Ethernet interfaces, using gateway addresses and skipping
                // duplicates. With no qualifying gateway the result is an empty string.
                NetTestHelper.m_GateWays = "";
                try
                {
                    NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
                    foreach (var item in nics)
                    {
                        bool isEthernet = item.NetworkInterfaceType == NetworkInterfaceType.Ethernet;

                        if (isEthernet)
                        {
                            IPInterfaceProperties property = item.GetIPProperties();
                            int index = property.GatewayAddresses.Count;
                            while (index-- > 0)
                            {
                                string TempIp = property.GatewayAddresses[index].Address.ToString();
                                if (IsIp4address(TempIp) && !IsAddressExist(NetTestHelper.m_GateWays, TempIp))
                                {
                                    if (NetTestHelper.m_GateWays.IsNullOrWhiteSpace())
                                        NetTestHelper.m_GateWays += TempIp;
                                    else
                                        NetTestHelper.m_GateWays += "/" + TempIp;
                                }
                            }
                        }
                    }
                    return NetTestHelper.m_GateWays;
                }
                catch (Exception)
                {
                    throw;
                }
            }
            set { NetTestHelper.m_GateWays = value; }
        }

        private static string m_WanIP = "";
        public static string WANIP
        {
            // Not cached: each read makes an HTTP request to an outside endpoint with a 10000 ms
            // timeout, and Send reads this once per report. The reply is split on double quotes
            // and the piece at index 3 is taken. For a reply starting {"k": "v", the pieces are {,
            // k, : , v and the comma, so v is returned. A failed request, or a reply with fewer
            // than five pieces, returns an empty string.
            get
            {
                try
                {
                    string sendResult = "";
                    m_WanIP = "";
                    bool bResult = StringHelper.HttpSendCoreOperation("http://pv.sohu.com/cityjson?ie=utf-8", ref sendResult, "", 10000);
                    if (bResult)
                    {
                        string[] parts = sendResult.Split('"');
                        if (parts.Length > 4)
                            m_WanIP = parts[3].Replace("\"", "");
                    }
                    return NetTestHelper.m_WanIP;
                }
                catch (Exception)
                {
                    throw;
                }
            }
            set { NetTestHelper.m_WanIP = value; }
        }

        private static float m_SortValue = 0f;
        public static float SortValue
        {
            get { return m_SortValue; }
            set { m_SortValue = value; }
        }

        private static int m_DownloadSucceedTime = 0;
        public static int DownloadSucceedTime
        {
            get { return m_DownloadSucceedTime; }
            set { m_DownloadSucceedTime = value; }
        }

        /// <summary>
        /// AutoDetect zeroes this and WebFailedTime before each run. Nothing in this class
        /// increments either counter.
        /// </summary>
        private static int m_WebSucceedTime = 0;
        public static int WebSucceedTime
        {
            get { return m_WebSucceedTime; }
            set { m_WebSucceedTime = value; }
        }

        private static int m_WebFailedTime = 0;
        public static int WebFailedTime
        {
            get { return m_WebFailedTime; }
            set { m_WebFailedTime = value; }
        }

        /// <summary>
        /// Records the type given to the latest SendNetTestInfo call.
        /// </summary>
        public static string NetTestInfoType = "Auto";
        /// <summary>
        /// Worker-thread body started by SendNetTestInfo. Every property is read while the URL is
        /// built, so the registry, WMI, interface and public IP queries all happen here. Any
        /// exception from them, or from sending, ends the report silently.
        /// </summary>
        private static void Send(object netTestInfoType)
        {
            string type = (string)netTestInfoType;

            string sendMark = "";
            try
            {
                string reportMsg;
                // The comparison ignores letter case, so "Auto" from AutoDetect also sends an
                // empty report message.
                if (type.ToLower().Equals("auto"))
                    reportMsg = "";
                else
                    reportMsg = ReportMsg;

                // Without DataInit's four placeholders per list, this check returns and nothing is
                // sent.
                if (LanWebTime.Count < 4 || WanWebTime.Count < 4)
                    return;

                // Fills 29 format arguments, indices 0 to 28, into the configured URL template.
                // Numbers are converted with ToString in the current culture, and every value is
                // URL-encoded as UTF-8. The last argument, 1, is the retry sign that the loop
                // below rewrites.
                string url = string.Format(Setting.Submit_NetTestStat_Url,
                    SUHelper.College.ToUrlUTF8Encode(),
                    SUHelper.User.ToUrlUTF8Encode(),
                    StartTestTime.ToUrlUTF8Encode(),
                    EndTestTime.ToUrlUTF8Encode(),
                    LanWebTime[0].ToString().ToUrlUTF8Encode(),
                    LanWebTime[1].ToString().ToUrlUTF8Encode(),
                    LanWebTime[2].ToString().ToUrlUTF8Encode(),
                    LanWebTime[3].ToString().ToUrlUTF8Encode(),
                    LanDownloadTime.ToString().ToUrlUTF8Encode(),
                    WanWebTime[0].ToString().ToUrlUTF8Encode(),
                    WanWebTime[1].ToString().ToUrlUTF8Encode(),
                    WanWebTime[2].ToString().ToUrlUTF8Encode(),
                    WanWebTime[3].ToString().ToUrlUTF8Encode(),
                    WanDownloadTime.ToString().ToUrlUTF8Encode(),
                    WebAverage.ToString().ToUrlUTF8Encode(),
                    DownloadAverage.ToString().ToUrlUTF8Encode(),
                    SortNumber.ToString().ToUrlUTF8Encode(),
                    SystemInfo.ToUrlUTF8Encode(),
                    CPUInfo.ToUrlUTF8Encode(),
                    MemInfo.ToUrlUTF8Encode(),
                    DNSServer.ToUrlUTF8Encode(),
                    WANIP.ToUrlUTF8Encode(),
                    SortValue.ToString().ToUrlUTF8Encode(), 
                    type.ToUrlUTF8Encode(), 
                    reportMsg.ToUrlUTF8Encode(),
                    LANIPs.ToUrlUTF8Encode(),
                    GateWays.ToUrlUTF8Encode(),
                    versionHelper.GetAssemblyFileVersion(),
                    /*retry send sign*/ 1);

                // Up to 20 attempts. An attempt counts as sent only when the request returns true
                // and the reply contains "true". Each failure waits 120000 ms, two minutes, so a
                // server that never accepts keeps this thread busy for about 40 minutes.
                int retryTimes = 20;
                while (retryTimes-- > 0)
                {
                    bool bresult = StringHelper.HttpSendCoreOperation(url, ref sendMark, "", 10000);
                    if (bresult && sendMark.IndexOf("true") != -1)
                        break;
                    else
                    {
                        // Reads the value of the last '&'-separated pair, cuts the URL at the
                        // first "28=", and appends that value plus one. Example: a URL ending
                        // "&28=1" becomes "&28=2", then "&28=3" on the next failure. If the last
                        // pair has no '=', the index access throws and the outer catch ends
                        // sending.
                        string[] queryPairs = url.Split('&');
                        string retryvalue = queryPairs[queryPairs.Length - 1];
                        int retrysigntemp = Convert.ToInt32(retryvalue.Split('=')[1]);
                        url = url.Substring(0, url.IndexOf("28=")) + "28=" + (retrysigntemp + 1).ToString();
                        ThreadHelper.Sleep(120000);
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Returns once the work is handed to ThreadHelper.Run. The report itself, including its
        /// retries, is built and sent by Send.
        /// </summary>
        public static void SendNetTestInfo(string type = "")
        {
            // The type is handed to the sending thread, so a send started next cannot change it. An
            // empty type is not "auto", so ReportMsg is included.
            NetTestInfoType = type;
            ThreadHelper.Run(Send, type);
        }

        /// <summary>
        /// Tags compared with NetTestUrl.Type. AutoDetect runs only the entries whose Type equals
        /// HTTPTYPE.
        /// </summary>
        public const string DOWNLOADTYPE = "download";
        public const string HTTPTYPE = "http";

        /// <summary>
        /// Filled by GetLanUrlFromServer and walked in order by AutoDetect. The WAN list below is
        /// refilled by GetWanUrlFromServer.
        /// </summary>
        private static System.Collections.Generic.List<NetTestUrl> m_LanTestUrls = new System.Collections.Generic.List<NetTestUrl>();
        public static System.Collections.Generic.List<NetTestUrl> LANTestUrls
        {
            get { return NetTestHelper.m_LanTestUrls; }
            set { NetTestHelper.m_LanTestUrls = value; }
        }

        private static System.Collections.Generic.List<NetTestUrl> m_WanTestUrls = new System.Collections.Generic.List<NetTestUrl>();
        public static System.Collections.Generic.List<NetTestUrl> WANTestUrls
        {
            get { return NetTestHelper.m_WanTestUrls; }
            set { NetTestHelper.m_WanTestUrls = value; }
        }

        /// <summary>
        /// Rebuilds both lists. The LAN method's return value is not checked, so a failed LAN load
        /// leaves that list empty or partial while the WAN list is still filled.
        /// </summary>
        public static void UrlInstall()
        {
            GetLanUrlFromServer();
            GetWanUrlFromServer();
        }


        /// <summary>
        /// Count the entries added by the latest load of each list.
        /// </summary>
        private static int m_LanUrlCounts = 0;
        private static int m_WanUrlCounts = 0;
        /// <summary>
        /// Uses the cached Setting.LANURLInfo when it is not blank. Otherwise it requests the list
        /// for the current college with a 10000 ms timeout and caches the reply only on success.
        /// The reply is split into ';'-separated blocks of url|name|type, and each block becomes a
        /// NetTestUrl with the name passed first. Returns true only when every block parsed and at
        /// least one entry was added.
        /// </summary>
        public static bool GetLanUrlFromServer()
        {
            string getResult = "";
            bool bResult=true;
            try
            {
                if (ZenveLin.NetDetect.Core.StringHelper.IsNullOrWhiteSpace(Setting.LANURLInfo))
                {
                    bResult = StringHelper.HttpSendCoreOperation(string.Format(Setting.GetTestUrl_Url, SUHelper.College.ToUrlUTF8Encode()), ref getResult, "", 10000);
                    if (bResult)
                        Setting.LANURLInfo = getResult;
                }
                else
                    getResult = Setting.LANURLInfo;

                // Cleared before parsing even when the request failed, so a failure leaves the LAN
                // list empty.
                NetTestHelper.m_LanTestUrls.Clear();
                NetTestHelper.m_LanUrlCounts = 0;

                if (bResult)
                {
                    string[] getBlock = getResult.Split(';');
                    for (int i = 0; i < getBlock.Length; i++)
                    {
                        // An empty block ends parsing with false, but the entries added before it
                        // stay. A trailing ';' therefore gives a filled list and a false result.
                        if (getBlock[i].Equals(string.Empty))
                        {
                            return false;
                        }

                        string[] blockc = getBlock[i].Split('|');
                        if (!blockc[0].StartsWith("http://"))
                        {
                            blockc[0] = "http://" + blockc[0];
                        }
                        NetTestUrl url = new NetTestUrl(blockc[1], blockc[0], blockc[2], string.Empty);
                        NetTestHelper.m_LanTestUrls.Add(url);
                        NetTestHelper.m_LanUrlCounts++;
                    }
                    if (NetTestHelper.m_LanUrlCounts > 0)
                    {
                        return true;
                    }
                }
                return false; ;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Makes no request. It clears the WAN list and adds four fixed HTTP URLs, which AutoDetect
        /// numbers 1 to 4.
        /// </summary>
        public static void GetWanUrlFromServer()
        {
            NetTestHelper.m_WanTestUrls.Clear();
            NetTestHelper.m_WanUrlCounts = 0;
            NetTestUrl url = new NetTestUrl("sina", "http://weibo.com/", HTTPTYPE, string.Empty);
            NetTestHelper.m_WanTestUrls.Add(url);
            NetTestHelper.m_WanUrlCounts++;

            url = new NetTestUrl("taobao", "http://www.taobao.com/", HTTPTYPE, string.Empty);
            NetTestHelper.m_WanTestUrls.Add(url);
            NetTestHelper.m_WanUrlCounts++;

            url = new NetTestUrl("baidu", "http://www.baidu.com/", HTTPTYPE, string.Empty);
            NetTestHelper.m_WanTestUrls.Add(url);
            NetTestHelper.m_WanUrlCounts++;

            url = new NetTestUrl("jd", "http://www.jd.com/", HTTPTYPE, string.Empty);
            NetTestHelper.m_WanTestUrls.Add(url);
            NetTestHelper.m_WanUrlCounts++;
        }

        /// <summary>
        /// Must run before a test. Each time list is cleared and refilled with four -1 markers,
        /// which lets Send's four-entry check pass and which WebAverage skips as unmeasured.
        /// </summary>
        public static void DataInit()
        {
            StartTestTime = "";
            EndTestTime = "";
            SortNumber = 0;

            SortValue = 0f;

            ReportMsg = "";

            LanDownloadTime = 0;
            WanDownloadTime = 0;

            WebAverage = 0;
            DownloadAverage = 0;

            LanWebTime.Clear();
            WanWebTime.Clear();
            for (int i = 0; i < 4; i++)
            {
                LanWebTime.Add(-1);
                WanWebTime.Add(-1);
            }
        }


        #endregion

        /// <summary>
        /// Returns a delay in seconds between min and max minutes. Next() modulo max*60 gives 0 to
        /// max*60-1, and any value below min*60 is shifted up by min*60. With the defaults, a draw
        /// leaving 1500 becomes 5100 seconds, or 85 minutes, and every result falls between 3600
        /// and 7199.
        /// </summary>
        public static int GetRandomTime(int min = 60, int max = 120)
        {
            System.Random ran = new Random();
            int RandKey = ran.Next() % (max * 60);
            if (RandKey < min * 60)
                RandKey += min * 60;
            return RandKey;
        }

        /// <summary>
        /// Elapsed handler of AutoDetectTimer, so AutoDetectInTime must have created the timer
        /// first. The next interval is set before any check, so skipped runs still reschedule at 60
        /// to 120 minutes.
        /// </summary>
        public static void AutoDetect(object source, System.Timers.ElapsedEventArgs e)
        {
            int count = 0;

            int total = GetRandomTime(60, 120);
            AutoDetectTimer.Interval = total * 1000;
            try
            {
                // A nonzero CanAutoCheck or a failed ping skips the run, and no report is sent.
                if (CanAutoCheck != 0)
                    return;
                if (!HttpHelper.IsConnectedWithPing())
                    return;
                DataInit();

                StartTestTime = DateTimeHelper.GetDateTimeNowStringWithMS();

                // Loaded after DataInit on every run. The LAN list may come from the cached
                // setting instead of a request.
                UrlInstall();
                m_WebSucceedTime = 0;
                m_WebFailedTime = 0;
                //LANWeb
                foreach (NetTestUrl url in LANTestUrls)
                {
                    if (url.Type == HTTPTYPE)
                    {
                        // Test numbers start at 1 and advance only for HTTP-type entries, so the
                        // n-th HTTP URL gets count n. The struct is boxed and passed to the thread
                        // function.
                        NetTestParam param;
                        param.count = count + 1;
                        param.isLan = true;
                        param.url = url.Url;

                        // Each test runs on its own thread, while a one-shot timer calls
                        // NetTestForm.AbortTheTest with that thread after 6000 ms. Join makes the
                        // tests run one after another. The timer is stopped and closed once the
                        // thread ends.
                        Thread th = new Thread(NetTestForm.NetTestThreadFunc);
                        th.Name = url.Url;
                        System.Timers.Timer thTimer = new System.Timers.Timer();
                        thTimer.Elapsed += (object s, ElapsedEventArgs et) => { NetTestForm.AbortTheTest(s, et, th); };
                        thTimer.Interval = 6000;
                        thTimer.AutoReset = false;
                        thTimer.Enabled = true;

                        th.Start(param);
                        th.Join();
                        thTimer.Stop();
                        thTimer.Close();

                        count++;
                    }
                }
                // WAN tests are numbered from 1 again, with isLan false.
                count = 0;
                //WANWeb
                foreach (NetTestUrl url in WANTestUrls)
                {
                    if (url.Type == HTTPTYPE)
                    {
                        NetTestParam param;
                        param.count = count + 1;
                        param.isLan = false;
                        param.url = url.Url;

                        Thread th = new Thread(NetTestForm.NetTestThreadFunc);
                        th.Name = url.Url;

                        System.Timers.Timer thTimer = new System.Timers.Timer();
                        thTimer.Elapsed += (object s, ElapsedEventArgs et) => { NetTestForm.AbortTheTest(s, et, th); };
                        thTimer.Interval = 6000;
                        thTimer.AutoReset = false;
                        thTimer.Enabled = true;

                        th.Start(param);
                        th.Join();
                        thTimer.Stop();
                        thTimer.Close();

                        count++;
                    }
                }

                // After both passes the end time is stamped and the report is sent as "Auto",
                // which leaves out ReportMsg. Game detection runs next. An exception anywhere
                // skips the rest of the run silently.
                EndTestTime = DateTimeHelper.GetDateTimeNowStringWithMS();

                SendNetTestInfo("Auto");

                GameHelper.GameDetect();
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Set to true once AutoDetectInTime has created the timer.
        /// </summary>
        public static bool AutoDetectTimerAdd = false;
        private static System.Timers.Timer AutoDetectTimer;


        /// <summary>
        /// The given ms is used only until the first elapse, because each AutoDetect call then
        /// replaces the interval with a random 60 to 120 minutes. With AutoReset true, the timer
        /// keeps firing after each elapse.
        /// </summary>
        public static void AutoDetectInTime(double ms)
        {

            AutoDetectTimerAdd = true;
            AutoDetectTimer = new System.Timers.Timer(ms);
            AutoDetectTimer.Elapsed += new ElapsedEventHandler(AutoDetect);
            AutoDetectTimer.Interval = ms;
            AutoDetectTimer.AutoReset = true;
            AutoDetectTimer.Enabled = true;



            return;



        }

        /// <summary>
        /// Tells NetTestForm.NetTestThreadFunc the URL to test, its 1-based test number and whether
        /// it belongs to the LAN list.
        /// </summary>
        public struct NetTestParam
        {
            public string url;
            public int count;
            public bool isLan;
        }
        public static Thread m_th = null;
        public static Thread NetTestThread
        {
            get { return m_th; }
            set { m_th = value; }
        }

        /// <summary>
        /// Replays the saved requests from both files, the SendResult set before the
        /// NetTestSendResult set.
        /// </summary>
        public static void NetTestResend()
        {
            suTimeResend();
            NetTestInfoResend();

        }

        /// <summary>
        /// Each line of SendResult.ini is sent as a request URL through HttpSend. Lines after which
        /// the flag reads false are appended to SendResult.back. The .ini is then deleted and the
        /// .back, if present, renamed to .ini, so only those lines remain for the next resend. The
        /// flag is not reset between lines, and any exception is swallowed.
        /// </summary>
        public static void suTimeResend()
        {
            bool blnErroe = false;

            string AplPath = ZenveLin.NetDetect.Core.FileHelper.GetPath("SendResult.ini", false);
            string BackPath = ZenveLin.NetDetect.Core.FileHelper.GetPath("SendResult.back", false);
            try
            {
                // No file means nothing to resend.
                if (!File.Exists(AplPath)) 
                    return;
                List<string> lines = new List<string>(File.ReadAllLines(AplPath));
                foreach (string line in lines)
                {
                    ZenveLin.NetDetect.Core.StringHelper.HttpSend(line, ref blnErroe);
                    if (!blnErroe)
                        ZenveLin.NetDetect.Core.FileHelper.WriteLineFile(BackPath, true, line);
                }
                // The delete comes first because File.Move throws when the target file already
                // exists.
                File.Delete(AplPath);
                if (File.Exists(BackPath))
                    File.Move(BackPath, AplPath);
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Same replay as suTimeResend, using the NetTestSendResult.ini and NetTestSendResult.back
        /// pair.
        /// </summary>
        public static void NetTestInfoResend()
        {
            bool blnErroe = false;

            string AplPath = ZenveLin.NetDetect.Core.FileHelper.GetPath("NetTestSendResult.ini", false);
            string BackPath = ZenveLin.NetDetect.Core.FileHelper.GetPath("NetTestSendResult.back", false);
            try
            {
                if (!File.Exists(AplPath))
                    return;
                List<string> lines = new List<string>(File.ReadAllLines(AplPath));
                foreach (string line in lines)
                {
                    ZenveLin.NetDetect.Core.StringHelper.HttpSend(line, ref blnErroe);
                    if (!blnErroe)
                        ZenveLin.NetDetect.Core.FileHelper.WriteLineFile(BackPath, true, line);
                }
                File.Delete(AplPath);
                if (File.Exists(BackPath))
                    File.Move(BackPath, AplPath);
            }
            catch (Exception)
            {
            }
        }


    }
}
