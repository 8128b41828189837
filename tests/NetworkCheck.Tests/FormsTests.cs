using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using NetworkCheck.FuncWindow;
using NetworkCheck.FuncWindow.Check;
using ZenveLin.NetDetect.Core;
using Xunit;

namespace NetworkCheck.Tests
{
    public class FormsTests
    {
        [Fact]
        public void QRCodeFormShowsTheFaultUrlAtTheLongestLengthTheCheckAllows()
        {
            // FormControlHelper keeps a QR code URL of up to 420 characters.
            string url = UrlHelper.GetQRCodeUrl("", "", "", new List<string> { "11" }, "");
            // '9' is not encoded, so padding adds exactly its own length: a 300-character URL gets
            // 120 nines.
            url = UrlHelper.GetQRCodeUrl("", "", "", new List<string> { "11" }, new string('9', 420 - url.Length));
            Assert.Equal(420, url.Length);

            using (QRCodeForm form = new QRCodeForm(url, "", "网络卡，经常丢包", ""))
            {
                PictureBox pic = (PictureBox)form.Controls.Find("pic_qrcode", false)[0];
                // The decoded code must give back the whole URL, nothing cut off.
                Assert.Equal(url, QRCodeTests.Decode((Bitmap)pic.Image));
                Assert.Equal("网络卡，经常丢包", form.Controls.Find("lb_error", false)[0].Text);
            }
        }

        [Fact]
        public void NetTestThreadFuncTimesAPageIntoItsSlotAndLeavesAFailedOneUnmeasured()
        {
            HttpListener listener = new HttpListener();
            int port = HelpDesk.FreePort();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            // Serves one request only; a second one to this port gets no answer.
            ThreadPool.QueueUserWorkItem(delegate
            {
                HttpListenerContext context = listener.GetContext();
                // A 20000-byte body, so the download takes a measurable time.
                byte[] page = new byte[20000];
                context.Response.OutputStream.Write(page, 0, page.Length);
                context.Response.Close();
            });
            try
            {
                // Resets every slot to -1, as the assertions below expect.
                NetTestHelper.DataInit();
                NetTestHelper.NetTestParam lan;
                lan.url = string.Format("http://127.0.0.1:{0}/", port);
                // count is the 1-based slot: 2 fills LanWebTime[1].
                lan.count = 2;
                lan.isLan = true;
                NetTestForm.NetTestThreadFunc(lan);

                NetTestHelper.NetTestParam wan;
                // A fresh free port with no listener, so the request fails and the slot stays -1.
                wan.url = string.Format("http://127.0.0.1:{0}/", HelpDesk.FreePort());
                wan.count = 1;
                wan.isLan = false;
                NetTestForm.NetTestThreadFunc(wan);
            }
            finally
            {
                listener.Close();
            }

            Assert.True(NetTestHelper.LanWebTime[1] > 0);
            Assert.Equal(new double[] { -1, -1, -1 }, new double[] { NetTestHelper.LanWebTime[0], NetTestHelper.LanWebTime[2], NetTestHelper.LanWebTime[3] });
            Assert.Equal(-1, NetTestHelper.WanWebTime[0]);
            // Unmeasured -1 slots are left out of the average.
            Assert.Equal(NetTestHelper.LanWebTime[1], NetTestHelper.WebAverage);
        }

        [Fact]
        public void FeedbackSubmitSendsTheUsersDetailsAndKeepsThem()
        {
            FeedbackForm form = FeedbackForm.CreateForm();
            using (var desk = new HelpDesk { Answer = query => null })
            {
                // A null answer fails the submit, so a "提交失败" box opens and blocks the sending
                // thread.
                Click(form, "btn_submit", "tb_name", "张三", "tb_phone", "13800000000", "tb_floor", "5", "tb_room", "302");
                NameValueCollection sent;
                try
                {
                    sent = desk.Next("UpdateErrorRecordUser");
                }
                finally
                {
                    // The sending thread tells of the failed send in a message box and waits for it.
                    CloseBox("提交失败");
                    FeedbackForm.CloseForm();
                }
                Assert.Equal(new[] { "张三", "13800000000", "5#302" }, new[] { sent["2"], sent["3"], sent["4"] });
            }
            // The details are kept even though the send failed.
            Assert.Equal(new[] { "张三", "13800000000", "5#302" }, new[] { InputHelper.GetUserName(), InputHelper.GetTelphone(), InputHelper.GetLocation() });
        }

        [Fact]
        public void WifiReportSendsTheTypedFieldsAndTellsOfAFailedSend()
        {
            using (var desk = new HelpDesk { Answer = query => null })
            using (var form = new WifiReportForm())
            {
                Click(form, "btn_submit", "tb_name", "张三", "tb_phone", "13800000000", "tb_floor", "5", "tb_room", "302", "tb_desc", "晚上连不上");
                NameValueCollection sent = desk.Next("SubmitWifiReport");
                Assert.Equal(new[] { "张三", "13800000000", "5#302", "晚上连不上" }, new[] { sent["2"], sent["3"], sent["4"], sent["5"] });
                // Field 6 is the time of the submit.
                Assert.InRange(DateTime.Parse(sent["6"]), DateTime.Now.AddMinutes(-1), DateTime.Now);
                Assert.StartsWith("报修信息提交失败", form.Controls.Find("lb_result", true)[0].Text);
            }
        }

        [Fact]
        public void CommentIsAskedForOnlyWhileAFaultIsKeptAndPraiseSendsItsId()
        {
            string id = "0";
            // IsReviews2 answers the id; every other method gets "true".
            using (var desk = new HelpDesk { Answer = query => query["method"] == "IsReviews2" ? id : "true" })
            {
                // Cleared so no comment left unsent by an earlier run is sent here.
                CommentHelper.ClearSendFailed();
                StorageHelper.WriteLine("m_UserCommentSaveInfo.ini", false, "");
                // Nothing is sent while no fault is recorded.
                CommentHelper.SendComment("1");
                Assert.Equal(0, desk.Count);

                // As a reported fault does. A popup needs the main window, which the tests lack: it would throw.
                CommentHelper.AddRecord();
                CommentHelper.PopUpForm();
                desk.Next("IsReviews2");

                // The id the server gives is the one the praise sends.
                id = "7";
                using (var form = new CommentForm())
                {
                    Click(form, "btn_good");
                    desk.Next("IsReviews2");
                    NameValueCollection review = desk.Next("Reviews");
                    Assert.Equal(new[] { "1", "7" }, new[] { review["type"], review["id"] });
                }
            }
        }

        [Fact]
        public void GameNetworkLogIsSentOnce()
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lol");
            // Mono keeps the registry in files; this puts them beside the tests, as start.sh does.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Tencent\LOL"))
            {
                key.SetValue("InstallPath", dir);
            }
            string logs = Path.Combine(dir, @"Game\Logs\Network Logs\");
            // Removed so this log is the only one found.
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
            Directory.CreateDirectory(logs);
            // Without these state files the log counts as not yet sent.
            File.Delete(FileHelper.GetPath("m_LastCheckFile.ini"));
            File.Delete(FileHelper.GetPath("m_LastCheckFileCreatTime.ini"));
            // Rows from line 19: elapsed ms, server, bytes in, bytes out, -, -, packets lost, -, ping, ... (14 fields).
            var log = new List<string> { "2016-06-07T14-56-04_0_Test_Key: network log" };
            log.AddRange(Enumerable.Repeat("", 17));
            // Lost counts are running totals: the last row's 6 is used, not the sum 10; 6 over 3
            // minutes gives 2.
            log.Add("60000,203.0.113.9,0,0,0,0,1,0,50,0,0,0,0,0");
            log.Add("120000,203.0.113.9,0,0,0,0,3,0,40,0,0,0,0,0");
            log.Add("180000,203.0.113.9,0,0,0,0,6,0,60,0,0,0,0,0");
            File.WriteAllLines(Path.Combine(logs, "r3dlog.txt"), log);

            using (var desk = new HelpDesk())
            {
                GameHelper.LoLCheckInfoAuto();
                NameValueCollection sent = desk.Next("sendLOLCheckInfo");
                // 6 lost in 3 minutes; best ping 40, mean 50.
                Assert.Equal(new[] { "203.0.113.9", "2", "40", "50", "3" }, new[] { sent["3"], sent["4"], sent["6"], sent["7"], sent["11"] });

                // The same log a second time counts as already sent, so nothing goes out.
                GameHelper.LoLCheckInfoAuto();
                Assert.Equal(0, desk.Count);
            }
        }

        /// <summary>
        /// Types each text into its box, then clicks as the user does (Mono's PerformClick skips a control not shown).
        /// </summary>
        static void Click(Form form, string name, params string[] boxesAndTexts)
        {
            // Names and texts go in pairs; an odd count would index past the end.
            for (int i = 0; i < boxesAndTexts.Length; i += 2)
            {
                form.Controls.Find(boxesAndTexts[i], true)[0].Text = boxesAndTexts[i + 1];
            }
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form.Controls.Find(name, true)[0], new object[] { EventArgs.Empty });
        }

        static void CloseBox(string caption)
        {
            Form box = null;
            HelpDesk.Until(() =>
            {
                try
                {
                    // Another thread may open or close a form during the enumeration; that try is
                    // simply retried.
                    box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Text == caption);
                }
                catch (InvalidOperationException)
                {
                }
                return box != null;
            }, 150, "no box " + caption);
            // Closed through Invoke, on the thread that owns the box.
            box.Invoke((MethodInvoker)box.Close);
        }
    }
}
