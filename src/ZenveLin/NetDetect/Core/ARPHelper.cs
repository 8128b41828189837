/*
 * Finds the default gateway's IP address and MAC address and keeps them in static fields exposed
 * through read-only properties. It also saves them as one "ip|mac" line in a local file, and
 * InitFileInfo reloads that line without querying the network. Either load can run on a background
 * thread through its Thread wrapper. Both loads write the same static fields, so the values left
 * behind come from whichever load ran last.
 */
using System;
using System.Collections.Generic;

namespace ZenveLin.NetDetect.Core
{
    public class ARPHelper
    {
        #region --属性--

        public static string GateWayId
        {
            get { return m_gatewayId; }
        }
        public static string MacId
        {
            get { return m_macId; }
        }

        #endregion
        private const string m_fileGateWayIpAndMac_File_INI = "m_fileGateWayIpAndMac_File.ini";
        private static string m_gatewayId = "";
        private static string m_macId = "";

        /// <summary>
        /// 线程执行获取网关IP和MAC地址
        /// </summary>
        public static void ThreadInitInfo()
        {
            ThreadHelper.Run(InitInfo);
        }

        public static void InitInfo()
        {

            List<string> Gateway = NetWorkInfoHelper.GetGatewayAddresses();
            if (Gateway != null && Gateway.Count > 0)
            {
                // Only the first gateway address is used; if none is found, the earlier value,
                // possibly loaded from the file, stays in place.
                m_gatewayId = Gateway[0];
            }

            if (StringHelper.IsNullOrWhiteSpace(m_gatewayId))
            {
                return;
            }

            // The MAC is obtained by handing the gateway IP and the arp command to CmdHelper.
            m_macId = CmdHelper.ArpCommand(m_gatewayId, "arp -a");
            if (StringHelper.IsNullOrWhiteSpace(m_macId))
            {
                return;
            }
            // The file is written only after both values are non-blank, in the ip|mac form that
            // InitFileInfo splits.
            StorageHelper.WriteLine(m_fileGateWayIpAndMac_File_INI, false, string.Format("{0}|{1}", m_gatewayId, m_macId));
        }

        /// <summary>
        /// 线程执行读取文件中网关IP和MAC地址
        /// </summary>
        public static void ThreadInitFileInfo()
        {
            ThreadHelper.Run(InitFileInfo);
        }

        public static void InitFileInfo()
        {
            string Macinfo = StorageHelper.ReadFirstLine(m_fileGateWayIpAndMac_File_INI);
            string[] infoarr = Macinfo.Split('|');
            if (infoarr.Length > 0)
            {
                // A line without '|' sets only the gateway, and the MAC keeps its earlier value.
                m_gatewayId = infoarr[0];
            }
            if (infoarr.Length > 1)
            {
                m_macId = infoarr[1];
            }
        }
    }
}
