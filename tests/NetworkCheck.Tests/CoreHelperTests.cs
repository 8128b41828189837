using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;
using ZenveLin.NetDetect.Core;

namespace NetworkCheck.Tests
{
    public class CoreHelperTests
    {
        static string WriteSupplicantResult(string body)
        {
            // One fixed file: each call overwrites the last, and SUHelper keeps only what it last
            // read.
            string path = Path.Combine(Path.GetTempPath(), "CoreHelperTests_SupplicantResult.ini");
            // Without a byte order mark, so the section header is the file's very first bytes.
            File.WriteAllText(path, body, new UTF8Encoding(false));
            return path;
        }

        static void SetCollege(string college, string user = "u1")
        {
            SUHelper.ReadFile(WriteSupplicantResult(string.Format("[SupplicantResult]\r\nCollege={0}\r\nUser={1}\r\nResult=认证成功\r\n", college, user)));
        }

        [Fact]
        public void SupplicantResultIniIsReadFromItsSection()
        {
            // The College of [Other] must be skipped; the section name matches in any case, and
            // spaces round keys and values are trimmed.
            string path = WriteSupplicantResult("; SU\n[Other]\nCollege=x\n[supplicantresult]\n College = csdx \nUser=张三\nResult=认证失败\nDescription=账号或密码错误\n");
            SUHelper.ReadFile(path);
            Assert.Equal(new[] { "csdx", "张三", "认证失败", "账号或密码错误" }, new[] { SUHelper.College, SUHelper.User, SUHelper.Result, SUHelper.Description });
            Assert.False(SUHelper.IsCheckSuccess);
            Assert.False(SUHelper.IsDisconnect);

            // A second read resets a key the file lacks to "", rather than keeping the earlier
            // value.
            File.WriteAllText(path, "[SupplicantResult]\nResult=已断开\n");
            SUHelper.ReadFile(path);
            Assert.True(SUHelper.IsDisconnect);
            Assert.Equal("", SUHelper.College);

            SetCollege("csdx");
            Assert.True(SUHelper.IsCheckSuccess);
            File.Delete(path);
            // A missing file reads as empty fields, not an error.
            SUHelper.ReadFile(path);
            Assert.Equal("", SUHelper.Result);
        }

        [Fact]
        public void SupplicantResultIsWatchedInTheParentOfTheProgramsFolder()
        {
            // TrimEnd makes GetDirectoryName give the parent: "/a/bin/" becomes "/a/bin", then
            // "/a", and "/a/" is expected.
            string parent = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            Assert.Equal(parent + Path.DirectorySeparatorChar, FileWatchLogicHelper.GetFileWatchPath());
        }

        [Fact]
        public void SchoolCodeIsValidOnlyForAKnownSchool()
        {
            // Upper case is accepted, so the code is matched without regard to case.
            SetCollege("CSDX");
            Assert.False(UserInfoHelper.IsInvalidSchoolCode);
            Assert.Equal("测试大学信息服务部©2014", UserInfoHelper.GetSchoolCopyRight());
            Assert.True(UserInfoHelper.IsSchoolCode("csdx"));
            Assert.False(UserInfoHelper.IsSchoolCode("pku"));

            SetCollege("nosuchschool");
            Assert.True(UserInfoHelper.IsInvalidSchoolCode);
            Assert.Equal("学校网络中心©2014", UserInfoHelper.GetSchoolCopyRight());
        }

        [Fact]
        public void UrlsAreFilledWithEncodedValues()
        {
            SetCollege("csdx", "张 三");
            // Values are UTF-8 percent-encoded in lower-case hex with a space as "+"; the list is
            // joined by "__" and keeps its empty item: {"1","","3"} gives "1__3".
            string url = UrlHelper.GetQRCodeUrl("", "", "", new List<string> { "1", "", "3" }, "IP:a^GW:b");
            Assert.StartsWith("http://www.helpdesk.example/SUHelper/SUControl.aspx?action=SubmitErrorRecord&0=csdx&1=%e5%bc%a0+%e4%b8%89&2=&3=&4=&5=1__3&6=IP%3aa%5eGW%3ab&7=", url);

            // repairLogType is sent as tp=1, and "&" in the detail becomes %26.
            Assert.EndsWith("method=OperationLog&su=%e5%bc%a0+%e4%b8%89&sc=csdx&ct=2024-05-01+08%3a30%3a00&tp=1&tt=%e4%bf%ae%e5%a4%8d&dt=a%26b",
                UrlHelper.SendOperationLogUrl("2024-05-01 08:30:00", EOperationLogType.repairLogType, "修复", "a&b"));
        }

        [Fact]
        public void StorageFilesLiveBesideTheProgramAndReadEmptyWhenMissing()
        {
            string name = "CoreHelperTests_storage.ini";
            // Deleted first, so the reads start from a missing file.
            File.Delete(FileHelper.GetPath(name));
            Assert.Equal("", StorageHelper.ReadFirstLine(name));
            Assert.Empty(StorageHelper.ReadLines(name));
            Assert.Equal("", StorageHelper.ReadFiles(name));

            // false overwrites the file, true appends to it.
            StorageHelper.WriteLine(name, false, "a|1");
            StorageHelper.WriteLine(name, true, "中文");
            Assert.True(File.Exists(FileHelper.GetPath(name)));
            Assert.Equal(new List<string> { "a|1", "中文" }, StorageHelper.ReadLines(name));

            StorageHelper.WriteLine(name, false, new List<string> { "x", "y" });
            Assert.Equal("x", StorageHelper.ReadFirstLine(name));
            // Every line, the last one too, ends with a newline.
            Assert.Equal("x" + Environment.NewLine + "y" + Environment.NewLine, StorageHelper.ReadFiles(name));
            File.Delete(FileHelper.GetPath(name));
        }

        [Fact]
        public void UploadMarkIsAppendedToTheFileBesideTheProgram()
        {
            string name = "CoreHelperTests_upload.txt";
            File.WriteAllText(FileHelper.GetPath(name), "85\r\n");
            string cwd = Directory.GetCurrentDirectory();
            // The working directory is moved away, so a relative path would land in the temp
            // folder; the check after the update proves none did.
            Directory.SetCurrentDirectory(Path.GetTempPath());
            try
            {
                Assert.False(FileHelper.IsAlreadyUploadFile(name));
                FileHelper.UpdateLastLineFile(name);
                Assert.True(FileHelper.IsAlreadyUploadFile(name));
                Assert.False(File.Exists(name));
            }
            finally
            {
                File.Delete(name);
                Directory.SetCurrentDirectory(cwd);
                File.Delete(FileHelper.GetPath(name));
            }
        }

        [Fact]
        public void VersionIsComparedWithTheUpdateServersAnswer()
        {
            string netVersion = "";
            // The help desk names the update server; its version.txt (a request with no method) holds the newest version.
            using (new HelpDesk { Answer = query => query["method"] == "GetUpdateUrl" ? "http://appserver.example/update/" : netVersion == "" ? null : netVersion + "\r\n" })
            {
                // Starts true, so the first assertion proves the call clears it.
                bool isError = true;
                string version = "";

                netVersion = versionHelper.GetAssemblyFileVersion();
                Assert.True(versionHelper.IsSameVersion(ref isError, ref version));
                Assert.False(isError);

                netVersion = "1.0.1";
                // A different server version reads as not the same and is handed back in version.
                Assert.False(versionHelper.IsSameVersion(ref isError, ref version));
                Assert.False(isError);
                Assert.Equal("1.0.1", version);

                // An empty version gets a null answer, a 500, which sets isError.
                netVersion = "";
                versionHelper.IsSameVersion(ref isError, ref version);
                Assert.True(isError);

                Assert.True(versionHelper.IsSameVersion("1.0", "1.0.0.0", "."));
            }
        }

        [Fact]
        public void StatisticsAreSentOnReconnectionAndFailedLinesWaitForTheNextTime()
        {
            // Both files are emptied so only this test's lines are pending.
            StorageHelper.WriteLine("S_QRCode_Statics.ini", false, "");
            StorageHelper.WriteLine("m_operation_log_save.ini", false, "");
            // A null answer makes every send fail with a 500.
            using (var desk = new HelpDesk { Answer = query => null })
            {
                LogHelper.WriteQRCodeStatics("11^^^");
                OperationLogHelper.Add(DateTimeHelper.GetDateTimeNowString(), EOperationLogType.repairLogType, "修复", "DNS");
                QuantityStatisticsHelper.SendAsyn();
                // type 2 is the quantity log.
                desk.Next("AddRecordLog", query => query["type"] == "2");
                desk.Next("OperationLog");
                // A new line waits for the quantity log to be sent; the repair log is rewritten just after its answer.
                LogHelper.WriteQRCodeStatics("14^^^");
                Thread.Sleep(500);

                desk.Answer = query => "true";
                QuantityStatisticsHelper.SendAsyn();
                // One request per stored line, in no fixed order, hence the sort; the line is the
                // part of time after "#".
                var quantity = new[] { desk.Next("AddRecordLog", query => query["type"] == "2"), desk.Next("AddRecordLog", query => query["type"] == "2") };
                Assert.Equal(new[] { "11^^^", "14^^^" }, quantity.Select(query => query["time"].Split('#')[1]).OrderBy(line => line));
                NameValueCollection repair = desk.Next("OperationLog");
                // dt may hold more after "DNS", so only its start is compared.
                Assert.Equal(new[] { "1", "修复", "DNS" }, new[] { repair["tp"], repair["tt"], repair["dt"].Substring(0, 3) });
                // The files empty only once the sends succeed.
                HelpDesk.Until(() => StorageHelper.ReadFiles("S_QRCode_Statics.ini").Trim() == "" && StorageHelper.ReadFiles("m_operation_log_save.ini").Trim() == "");
            }
        }
    }
}
