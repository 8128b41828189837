using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using ZenveLin.NetDetect.Core;
using Xunit;

namespace NetworkCheck.Tests
{
    /// <summary>
    /// Network detection and repair. Pings go to loopback only; the Windows commands are the
    /// stand-ins of stubs/windows, put first on PATH here.
    /// </summary>
    public class NetworkCheckTests
    {
        static NetworkCheckTests()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs/windows")))
            {
                dir = dir.Parent;
            }
            Environment.SetEnvironmentVariable("PATH", Path.Combine(dir.FullName, "stubs/windows") + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        [Fact]
        public void LossRateComesFromTheReplyCounts()
        {
            Assert.Equal(0, new PingLogicClass("127.0.0.1", 1000, 4).Rate);
            // The ping command counts its "TTL=" reply lines; the stand-in answers loopback and
            // times out for an outside name without sending anything.
            Assert.Equal(3, PingHelper.PingCmdConnectCount("127.0.0.1", 1000, 3));
            Assert.Equal(0, PingHelper.PingCmdConnectCount(PingLogicHelper.m_PingUrl, 1000, 3));
        }

        [Fact]
        public void InternetDelayReportsPartialLossAndSuppressesTheSixthReport()
        {
            StorageHelper.WriteLine("NetWorkCheck_InternetDelay.ini", false, "");
            Assert.IsType<NetWorkCheck_InternetDelay>(NetWorkCheckList.GetList(true).Single());

            NetWorkCheck_InternetDelay passed = new NetWorkCheck_InternetDelay(40);
            passed.ExcuteCheck();
            Assert.True(passed.IsSuccessCheckState);

            for (int i = 1; i <= 6; i++)
            {
                NetWorkCheck_InternetDelay check = new NetWorkCheck_InternetDelay(88);
                check.ExcuteCheck();
                // Five reports within the window, then the sixth is held back.
                Assert.Equal(i <= 5, !check.IsSuccessCheckState);
                Assert.Equal(i <= 5 ? "11_ (88%)" : "11", check.ID);
                Assert.Equal(!check.IsSuccessCheckState, check.IsBreak());
            }
        }

        [Fact]
        public void ArpCommandReadsTheGatewayMacFromArpA()
        {
            string entry = File.ReadAllLines("/proc/net/arp").Skip(1).FirstOrDefault(line => !line.Contains(" 0x0 "));
            if (entry == null)
            {
                return;
            }
            string[] items = entry.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(items[3].Replace(':', '-'), CmdHelper.ArpCommand(items[0], "arp -a"));
            Assert.Equal("", CmdHelper.ArpCommand("203.0.113.254", "arp -a"));
        }

        [Fact]
        public void DnsRepairRunsOnlyForAFaultAndFlushes()
        {
            Assert.False(DLLRepairHelper.CheckDNS(""));
            Assert.True(DLLRepairHelper.RepairDNS());
            Assert.True(DLLRepairHelper.RepairNetCard() || !DLLRepairHelper.CheckNetCard());
        }

        [Fact]
        public void AFailedCheckAfterTheConnectionDropsIsRecordedAsDelay()
        {
            StorageHelper.WriteLine("NetWorkCheck_InternetDelay.ini", false, "");
            StorageHelper.WriteLine("S_NetWorkCheckDelay_Info_Save_File.ini", false, "");
            using (var desk = new HelpDesk())
            {
                // What the main window runs when NetWorkHelper reports the connection lost. The outside
                // ping fails while the help desk answers, so the check finds a loss of 88%.
                NetWorkCheckHelper.StartCheckAsyn();
                NameValueCollection record = desk.Next("AddRecordLog", query => query["type"] == "3");
                Assert.EndsWith("#11_ (88%)", record["time"]);
            }
        }
    }
}
