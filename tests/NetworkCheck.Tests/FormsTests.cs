using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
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
            url = UrlHelper.GetQRCodeUrl("", "", "", new List<string> { "11" }, new string('9', 420 - url.Length));
            Assert.Equal(420, url.Length);

            using (QRCodeForm form = new QRCodeForm(url, "", "网络卡，经常丢包", ""))
            {
                PictureBox pic = (PictureBox)form.Controls.Find("pic_qrcode", false)[0];
                Assert.Equal(url, QRCodeTests.Decode((Bitmap)pic.Image));
                Assert.Equal("网络卡，经常丢包", form.Controls.Find("lb_error", false)[0].Text);
            }
        }

        [Fact]
        public void NetTestThreadFuncTimesAPageIntoItsSlotAndLeavesAFailedOneUnmeasured()
        {
            HttpListener listener = new HttpListener();
            int port = FreePort();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            ThreadPool.QueueUserWorkItem(delegate
            {
                HttpListenerContext context = listener.GetContext();
                byte[] page = new byte[20000];
                context.Response.OutputStream.Write(page, 0, page.Length);
                context.Response.Close();
            });
            try
            {
                NetTestHelper.DataInit();
                NetTestHelper.NetTestParam lan;
                lan.url = string.Format("http://127.0.0.1:{0}/", port);
                lan.count = 2;
                lan.isLan = true;
                NetTestForm.NetTestThreadFunc(lan);

                NetTestHelper.NetTestParam wan;
                wan.url = string.Format("http://127.0.0.1:{0}/", FreePort());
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
            Assert.Equal(NetTestHelper.LanWebTime[1], NetTestHelper.WebAverage);
        }

        private static int FreePort()
        {
            TcpListener socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }
    }
}
