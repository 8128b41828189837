using System.Drawing;
using NetworkCheck.QRCode;
using Xunit;

namespace NetworkCheck.Tests
{
    public class QRCodeTests
    {
        internal static string Decode(Bitmap bmp)
        {
            var result = new ZXing.BarcodeReader().Decode(bmp);
            return result == null ? null : result.Text;
        }

        [Fact]
        public void LoadQrCodeReadsBackAsTheEncodedText()
        {
            var helper = new QRCodeSupportHelper();
            helper.LoadQrCode("http://www.helpdesk.example/qr?type=InternetDelay&mac=00-11-22");

            Assert.Equal("http://www.helpdesk.example/qr?type=InternetDelay&mac=00-11-22", Decode(helper.QrCodeBmp));
        }
    }
}
