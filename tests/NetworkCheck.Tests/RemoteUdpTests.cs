using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CyreLin;
using NetworkCheck.LanUDPComm;
using Xunit;
using ZenveLin.NetDetect.Core;

namespace NetworkCheck.Tests
{
    public class RemoteUdpTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ServiceAnswersDeskAndShowsScreenOnlyWhenAgreed(bool agree)
        {
            // Separate ports keep the request channel and the screen channel apart.
            int port = HelpDesk.FreePort(), screenPort = HelpDesk.FreePort();
            var service = new Service(port, screenPort);
            var closed = new ManualResetEvent(false);
            string requestIP = null;
            service.OnConnectRequestHandler += request =>
            {
                requestIP = request.IP;
                if (agree) service.AgreeConnection(); else service.CloseConnection();
            };
            service.OnCloseConnectHandler += () => closed.Set();
            service.Run();

            using (var desk = new TcpClient("127.0.0.1", port))
            {
                // Eight bytes is the seven letters of CONNECT plus the newline.
                desk.GetStream().Write(Encoding.UTF8.GetBytes("CONNECT\n"), 0, 8);
                // ReadLine gives null when the service closes without writing a line, which is the
                // refused case below.
                string answer = new StreamReader(desk.GetStream()).ReadLine();
                Assert.Equal("127.0.0.1", requestIP);
                if (agree)
                {
                    Assert.Equal("AGREE", answer);
                    using (var screen = new TcpClient("127.0.0.1", screenPort))
                    {
                        var reader = new BinaryReader(screen.GetStream());
                        // The length prefix arrives in network byte order and must be converted
                        // before use.
                        int length = IPAddress.NetworkToHostOrder(reader.ReadInt32());
                        using (var image = Image.FromStream(new MemoryStream(reader.ReadBytes(length))))
                        {
                            Assert.True(image.Width > 0);
                        }
                    }
                }
                else
                {
                    Assert.Null(answer);
                }
            }
            Assert.True(closed.WaitOne(5000));
            // After closing, uniqueIP is cleared but BeforeIP keeps the last peer.
            Assert.Null(service.uniqueIP);
            Assert.Equal("127.0.0.1", service.BeforeIP);
            // Once ended, the screen port sends nothing.
            using (var screen = new TcpClient("127.0.0.1", screenPort))
            {
                // A read of zero bytes means the peer closed the stream without sending anything.
                Assert.Equal(0, screen.GetStream().Read(new byte[4], 0, 4));
            }
        }

        [Fact]
        public void TwoSidesExchangeSchoolCode()
        {
            int askPort = HelpDesk.FreePort(), answerPort = HelpDesk.FreePort();
            var asker = new RecMsg(askPort);
            var answerer = new RecMsg(answerPort);
            string failedIn = null, answer = null;
            IPAddress questionFrom = null;
            int answerTo = 0;
            var done = new ManualResetEvent(false);
            answerer.OnExceptionHandler += (funName, ex) => failedIn = funName;
            // As UDPHelper answers; on a LAN every side listens on MsgConfig.ListenPort.
            answerer.OnRecieveInfoSendBackMsg += (msg, ipAddress, port) =>
            {
                questionFrom = ipAddress;
                answerTo = port;
                // Only the broadcast question gets a reply, and it goes to askPort, where the
                // asker listens.
                if (msg == MsgConfig.BroadCastMsg) new SendMsg(askPort).SendSingle("10086", ipAddress, askPort);
            };
            asker.OnRecieveBackMsg += msg => { answer = msg; done.Set(); };

            using (var udp = new UdpClient())
            {
                // These three bytes are not a serialized MsgData. They must raise the exception
                // handler from "Recieve" without stopping the receiver, so the real question that
                // follows is still answered.
                udp.Send(new byte[] { 1, 2, 3 }, 3, "127.0.0.1", answerPort);
                // What SendMsg.SendBroadcast sends, here to this machine only.
                byte[] question = SerializeHelper.Serialize(new MsgData { Msg = MsgConfig.BroadCastMsg });
                udp.Send(question, question.Length, "127.0.0.1", answerPort);
            }

            Assert.True(done.WaitOne(5000));
            Assert.Equal("10086", answer);
            Assert.Equal(IPAddress.Loopback, questionFrom);
            // The reported port is the answerer's own listen port, not the sender's ephemeral
            // port.
            Assert.Equal(answerPort, answerTo);
            Assert.Equal("Recieve", failedIn);
        }

        [Fact]
        public void LanSchoolCodeIsSavedAfterMoreThanFiveAnswers()
        {
            string saved = FileHelper.GetPath("m_UDPHelper_user_College.ini");
            // Deleting the file first means the Exists check reflects only this run.
            File.Delete(saved);
            SUHelper.ReadFile(Path.Combine(Path.GetTempPath(), "no SupplicantResult.ini"));
            UDPHelper.Init();

            // As a LAN peer answers the broadcast.
            var peer = new SendMsg(MsgConfig.ListenPort);
            for (int i = 0; i < 5; i++) peer.SendSingle("RUC", IPAddress.Loopback, MsgConfig.ListenPort);
            // One second lets five answers arrive. Five alone must not save the code.
            Thread.Sleep(1000);
            Assert.False(File.Exists(saved));

            peer.SendSingle("RUC", IPAddress.Loopback, MsgConfig.ListenPort);
            // Poll for up to 50 × 100 ms = 5 s for the sixth answer to be processed.
            for (int i = 0; i < 50 && UDPHelper.UserUDPCollege != "RUC"; i++) Thread.Sleep(100);
            Assert.Equal("RUC", StorageHelper.ReadFirstLine("m_UDPHelper_user_College.ini"));
        }
    }
}
