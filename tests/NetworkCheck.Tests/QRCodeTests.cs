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
            // ZXing returns null when no code is found, so a failed read shows up as an assertion
            // mismatch rather than a NullReferenceException.
            return result == null ? null : result.Text;
        }

        [Fact]
        public void LoadQrCodeReadsBackAsTheEncodedText()
        {
            var helper = new QRCodeSupportHelper();
            helper.LoadQrCode("http://www.helpdesk.example/qr?type=InternetDelay&mac=00-11-22");

            // The decoded text must match exactly, query string included.
            Assert.Equal("http://www.helpdesk.example/qr?type=InternetDelay&mac=00-11-22", Decode(helper.QrCodeBmp));
        }

        [Fact]
        public void LogoIsDrawnInTheMiddleOfTheCode()
        {
            var logo = new Bitmap(60, 60);
            using (Graphics g = Graphics.FromImage(logo))
            {
                g.Clear(Color.Red);
            }
            Bitmap bmp = QRCodeHelper.GetQRCodeBitMap("http://www.helpdesk.example/qr?type=InternetDelay", 210, 210, logo);
            // In a 210 by 210 code the centre pixel is (105, 105). The logo is solid red, so this
            // pixel is red only if the logo covers the middle.
            Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(105, 105).ToArgb());

            // A wider than high code: the logo box takes one fifth of the code's own width and height, a square.
            var helper = new QRCodeSupportHelper { QrCodeMaxWidth = 300, QrCodeMaxHeight = 200, LogoBmp = new Bitmap(logo) };
            helper.LoadQrCode("http://www.helpdesk.example/qr?type=InternetDelay");
            Assert.Equal(helper.LogoBmp.Height, helper.LogoBmp.Width);
        }
    }
}
