/*
 * Looks up an install folder in the registry, picks a network log under it that has not been
 * handled yet, turns its comma-separated rows into ping, loss and traffic figures, and submits
 * them as one URL request. GameDetect starts at LoLCheckInfoAuto, which calls GetLoLInstallPath,
 * then GetLatestFile, then LOLCheckInfoParse, which ends with LoLCheckInfo.Send. The last handled
 * file and the creation-time threshold for the next pick are kept through StorageHelper. The
 * parsed record and server address sit in static fields that each parse overwrites.
 */
using Microsoft.Win32;
using ZenveLin.NetDetect.Core;
using System;
using System.Collections.Generic;
using System.IO;

namespace NetworkCheck.FuncWindow
{
    public class GameHelper
    {
        private const string LastCheckFileIni = "m_LastCheckFile.ini";
        private const int m_LogStartLine = 18;
        private const string LastCheckFileCreatTimeIni = "m_LastCheckFileCreatTime.ini";

        public static void GameDetect()
        {
            LoLCheckInfoAuto();
        }

        /// <summary>
        /// Path of the last log handed to the parser. Each get and set goes through StorageHelper
        /// under LastCheckFileIni rather than a field, so every access reads or writes storage.
        /// </summary>
        private static string m_LastCheckFile
        {
            get { return StorageHelper.ReadFirstLine(LastCheckFileIni); }
            set { StorageHelper.WriteLine(LastCheckFileIni, false, value); }
        }

        /// <summary>
        /// Creation time, as text, that GetLatestFile compares new files against; a blank value
        /// means no threshold has been stored yet. It is stored the same way as m_LastCheckFile.
        /// </summary>
        private static string m_LastCheckFileCreatTime
        {
            get { return StorageHelper.ReadFirstLine(LastCheckFileCreatTimeIni); }
            set { StorageHelper.WriteLine(LastCheckFileCreatTimeIni, false, value); }
        }

        /// <summary>
        /// Record filled by the latest parse; each LOLCheckInfoParse call replaces it with a zeroed
        /// instance first.
        /// </summary>
        private static LoLCheckInfo m_LOLCheckInfo = null;

        /// <summary>
        /// Server address from the latest parse. When no data row has a usable value, it ends as
        /// the last row's second field, which is then empty or X.X.X.X.
        /// </summary>
        private static string m_ServerIP = string.Empty;

        /// <summary>
        /// Parses one log and sends the result. Any exception, such as a row with too few fields or
        /// a non-numeric value, ends the parse silently and nothing is sent.
        /// </summary>
        public static void LOLCheckInfoParse(string path)
        {
            try
            {
                string filename = System.IO.Path.GetFileName(path);
                m_LOLCheckInfo = new LoLCheckInfo(string.Empty,
                    string.Empty,
                    0,
                    0,
                    0,
                    0,
                    0,
                    0,
                    0,
                    0);

                string[] lines = System.IO.File.ReadAllLines(path);
                long record_line = 0;
                int record_ping = 0;
                int sum_ping = 0;
                int count_ping = 0;
                List<int> list_ping = new List<int>();
                // Too short to hold a data row, so it returns without sending and leaves
                // m_LOLCheckInfo as the zeroed record.
                if (lines.GetLength(0) < m_LogStartLine)
                {
                    return;
                }
                long j = 0;
                // From the first data row on, keeps the second field of the first row that is
                // neither empty nor the literal X.X.X.X.
                while (m_LogStartLine + j < lines.GetLongLength(0))
                {
                    m_ServerIP = lines[m_LogStartLine + j++].Split(',')[1];
                    if (!(m_ServerIP == string.Empty || m_ServerIP.Equals("X.X.X.X")))
                    {
                        break;
                    }
                }

                //2016-06-07T14-56-04_0_Test_Key
                string strnamehz = lines[0].Split(':')[0];
                string strdate = strnamehz.Split('T')[0];
                string strtime = strnamehz.Split('T')[1].Replace('-', ':');

                m_LOLCheckInfo.CheckTime = strdate + ' ' + strtime;
                m_LOLCheckInfo.ServerIp = m_ServerIP;
                // Seeds BestPing from field 8 of the first data row; the loop below lowers it to
                // the smallest ping it counts.
                m_LOLCheckInfo.BestPing = Convert.ToInt32(lines[m_LogStartLine].Split(',')[8]);

                // Only rows with at least 14 fields count. Each adds its ping to the sum and the
                // list, and record_line ends at the last such row.
                for (long i = m_LogStartLine; i <= lines.GetLongLength(0) - 1; i++)
                {
                    if (lines[i].Split(',').GetLength(0) >= 14)
                    {
                        record_line = i;
                        record_ping = Convert.ToInt32(lines[i].Split(',')[8]);
                        sum_ping += record_ping;
                        count_ping++;
                        list_ping.Add(record_ping);
                        if (record_ping < m_LOLCheckInfo.BestPing)
                        {
                            m_LOLCheckInfo.BestPing = record_ping;
                        }
                    }
                }
                // The last counted row supplies the totals: field 6 for packets lost, field 0 for
                // elapsed milliseconds, and fields 2 and 3 for bytes in and out.
                m_LOLCheckInfo.PktLostTotal = Convert.ToInt32(lines[record_line].Split(',')[6]);
                // Milliseconds become whole seconds by integer division, so 155900 becomes 155.
                int m_CheckTime_Secs = Convert.ToInt32(lines[record_line].Split(',')[0]) / 1000;
                // Rounds seconds to minutes, and anything under a minute counts as 1, so the
                // division below never divides by zero. For example, 150 s gives 2 + 0 = 2 because
                // 30 is not over 30, while 155 s gives 2 + 1 = 3.
                m_LOLCheckInfo.GamePlayMinutes = m_CheckTime_Secs < 60 ?
                    1 :
                    (m_CheckTime_Secs / 60 + ((m_CheckTime_Secs % 60) > 30 ? 1 : 0));
                // Both operands are double, so 7 lost over 3 minutes gives 2.333…, rounded to
                // 2.33.
                m_LOLCheckInfo.PktLostPerMin =
                    Math.Round((m_LOLCheckInfo.PktLostTotal / m_LOLCheckInfo.GamePlayMinutes * 1.0), 2);
                // Integer mean of the counted pings, or 0 when no row had 14 fields. Pings 40, 45
                // and 52 give 137 / 3 = 45.
                m_LOLCheckInfo.MedianPing = count_ping == 0 ? 0 : sum_ping / count_ping;
                int totalBytesIn = Convert.ToInt32(lines[record_line].Split(',')[2]);
                // Divides by 1 when the run lasted under a second; otherwise 120000 bytes over 155
                // s gives 774.
                m_LOLCheckInfo.BytesPerSecIn = totalBytesIn /
                    (m_CheckTime_Secs > 0 ? m_CheckTime_Secs : 1);
                int totalBytesOut = Convert.ToInt32(lines[record_line].Split(',')[3]);
                m_LOLCheckInfo.BytesPerSecOut = totalBytesOut /
                    (m_CheckTime_Secs > 0 ? m_CheckTime_Secs : 1);

                // Mean absolute difference from MedianPing, using integer division. Pings 40, 45
                // and 52 against 45 give (5 + 0 + 7) / 3 = 4.
                int sum = 0;
                foreach (int item in list_ping)
                {
                    sum += Math.Abs(item - m_LOLCheckInfo.MedianPing);
                }
                m_LOLCheckInfo.AverageDeviation = sum / count_ping;

                // Reached only when no step above threw, so a partly filled record is never sent.
                m_LOLCheckInfo.Send();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handles at most one new log per call. It does nothing when no install path is found or
        /// when the chosen file equals the one recorded last time.
        /// </summary>
        public static void LoLCheckInfoAuto()
        {
            string lolInstallPath = string.Empty;
            string netWorkLogPath = string.Empty;
            string latestLogFile = string.Empty;
            lolInstallPath = GetLoLInstallPath();
            if (StringHelper.IsNullOrWhiteSpace(lolInstallPath))
            {
                return;
            }

            netWorkLogPath = Path.Combine(lolInstallPath, @"Game\Logs\Network Logs\");
            latestLogFile = GetLatestFile(netWorkLogPath);
            // A blank stored path never matches, so on the first run any chosen file goes on to
            // the read check.
            if (m_LastCheckFile != string.Empty && m_LastCheckFile == latestLogFile)
            {
                return;
            }

            try
            {
                // Reading only proves the file can be opened, and the lines are discarded. An
                // empty path from GetLatestFile or a missing or unreadable file fails here and
                // returns before anything is recorded.
                var allLines = File.ReadAllLines(latestLogFile);
            }
            catch
            {
                return;
            }

            // Recorded before parsing, so a file that fails to parse is not tried again on the
            // next call.
            m_LastCheckFile = latestLogFile;

            LOLCheckInfoParse(latestLogFile);
        }

        /// <summary>
        /// Picks a file in dir by creation time and moves the stored threshold forward. Any
        /// exception, such as a missing folder, leaves the result empty.
        /// </summary>
        private static string GetLatestFile(string dir)
        {
            DirectoryInfo root = new DirectoryInfo(dir);
            string file = string.Empty;
            DateTime targetDay = DateTime.MinValue;
            DateTime earliest = DateTime.MinValue;
            try
            {
                // With no threshold stored yet, it takes the file with the earliest creation time
                // among those created within the last day.
                if (StringHelper.IsNullOrWhiteSpace(m_LastCheckFileCreatTime))
                {
                    foreach (var item in root.GetFileSystemInfos())
                    {
                        if (item is System.IO.FileInfo)
                        {
                            if (targetDay == DateTime.MinValue)
                            {
                                // The cutoff is set once, on the first file seen, as the current
                                // time minus one day.
                                targetDay = DateTime.Now.AddDays(-1);
                            }
                            if (item.CreationTime >= targetDay)
                            {
                                if (earliest == DateTime.MinValue || item.CreationTime <= earliest)
                                {
                                    earliest = item.CreationTime;
                                    file = item.FullName;
                                }
                            }
                        }
                    }

                    // Stored even when no file qualified. In that case it holds DateTime.MinValue
                    // as text, which is not blank, so later calls use the other branch.
                    m_LastCheckFileCreatTime = earliest.ToString();
                }
                else
                {
                    // Each file created after the current stored time replaces the pick and
                    // becomes the new threshold, so a later file in the listing must beat the one
                    // picked before it.
                    foreach (var item in root.GetFileSystemInfos())
                    {
                        if (item is System.IO.FileInfo && item.CreationTime > Convert.ToDateTime(m_LastCheckFileCreatTime))
                        {
                            m_LastCheckFileCreatTime = item.CreationTime.ToString();
                            file = item.FullName;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return file;
        }

        public class LoLCheckInfo
        {
            private string _CheckTime;

            private string _ServerIp;

            private double _PktLostPerMin;

            private double _PktLostTotal;

            private int _BestPing;

            private int _MedianPing;

            private int _BytesPerSecIn;

            private int _BytesPerSecOut;

            private double _GamePlayMinutes;

            private int _AverageDeviation;

            public string CheckTime
            {
                get { return _CheckTime; }
                set { _CheckTime = value; }
            }

            public string ServerIp { get { return _ServerIp; } set { _ServerIp = value; } }

            /// <summary>
            /// 每分钟丢包率
            /// </summary>
            public double PktLostPerMin
            {
                get { return _PktLostPerMin; }
                set { _PktLostPerMin = value; }
            }

            /// <summary>
            /// 总时间丢包率 
            /// </summary>
            public double PktLostTotal
            {
                get { return _PktLostTotal; }
                set { _PktLostTotal = value; }
            }

            /// <summary>
            /// 最佳延时
            /// </summary>
            public int BestPing
            {
                get { return _BestPing; }
                set { _BestPing = value; }
            }

            /// <summary>
            /// 中位延时
            /// </summary>
            public int MedianPing
            {
                get { return _MedianPing; }
                set { _MedianPing = value; }
            }

            /// <summary>
            /// 每秒进口流量
            /// </summary>
            public int BytesPerSecIn
            {
                get { return _BytesPerSecIn; }
                set { _BytesPerSecIn = value; }
            }

            /// <summary>
            /// 每秒出口流量
            /// </summary>
            public int BytesPerSecOut
            {
                get { return _BytesPerSecOut; }
                set { _BytesPerSecOut = value; }
            }

            /// <summary>
            /// 玩游戏几分钟
            /// </summary>
            public double GamePlayMinutes
            {
                get { return _GamePlayMinutes; }
                set { _GamePlayMinutes = value; }
            }

            /// <summary>
            /// 游戏延时质量
            /// </summary>
            public int AverageDeviation
            {
                get { return _AverageDeviation; }
                set { _AverageDeviation = value; }
            }

            /// <summary>
            /// Takes ints for the double-typed figures. The parser passes all zeros and sets the
            /// real values through the properties afterwards.
            /// </summary>
            public LoLCheckInfo(string pCheckTime,
                string pServerIp,
                int pPktLostPerMin,
                int pPktLostTotal,
                int pBestPing,
                int pMedianPing,
                int pBytesPerSecIn,
                int pBytesPerSecOut,
                int pGamePlayMinutes,
                int pAverageDeviation
                )
            {
                _CheckTime = pCheckTime;
                _ServerIp = pServerIp;
                _PktLostPerMin = pPktLostPerMin;
                _PktLostTotal = pPktLostTotal;
                _BestPing = pBestPing;
                _MedianPing = pMedianPing;
                _BytesPerSecIn = pBytesPerSecIn;
                _BytesPerSecOut = pBytesPerSecOut;
                _GamePlayMinutes = pGamePlayMinutes;
                _AverageDeviation = pAverageDeviation;
            }

            /// <summary>
            /// Fills the Setting.Submit_LOLCheckInfo_Url template with the college, the user, the
            /// record's fields and the assembly file version. Every value except the version is
            /// URL-encoded, and the argument order must match the template's placeholders.
            /// </summary>
            public void Send()
            {
                bool result = false;
                string url = string.Format(Setting.Submit_LOLCheckInfo_Url,
                    SUHelper.College.ToUrlUTF8Encode(),
                    SUHelper.User.ToUrlUTF8Encode(),
                    this.CheckTime.ToUrlUTF8Encode(),
                    this.ServerIp.ToUrlUTF8Encode(),
                    this.PktLostPerMin.ToString().ToUrlUTF8Encode(),
                    this.PktLostTotal.ToString().ToUrlUTF8Encode(),
                    this.BestPing.ToString().ToUrlUTF8Encode(),
                    this.MedianPing.ToString().ToUrlUTF8Encode(),
                    this.AverageDeviation.ToString().ToUrlUTF8Encode(),
                    this.BytesPerSecIn.ToString().ToUrlUTF8Encode(),
                    this.BytesPerSecOut.ToString().ToUrlUTF8Encode(),
                    this.GamePlayMinutes.ToString().ToUrlUTF8Encode(),
                    versionHelper.GetAssemblyFileVersion()
                    );
                url.HttpSend(ref result);
            }
        }

        /// <summary>
        /// 获取LOL目录
        /// </summary>
        /// <returns></returns>
        public static string GetLoLInstallPath()
        {
            string lolInstallPath = string.Empty;
            // Tries the first key and falls back to the WOW6432Node key only when it is absent. A
            // key without an InstallPath value makes GetValue return null, so ToString throws and
            // the catch returns an empty string.
            try
            {
                bool isFound = false;
                RegistryKey lolKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Tencent\\LOL\\");
                if (lolKey != null)
                {
                    using (lolKey) lolInstallPath = lolKey.GetValue("InstallPath").ToString();
                    isFound = true;
                }
                if (!isFound)
                {
                    lolKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\Tencent\\LOL\\");
                    if (lolKey != null)
                    {
                        using (lolKey) lolInstallPath = lolKey.GetValue("InstallPath").ToString();
                        isFound = true;
                    }
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
            return lolInstallPath;
        }
    }
}
