// Stand-in for com.google.zxing.qrcode.QRCodeWriter of the vendored ZXing port:
// encodes through the QR encoder of the NuGet package ZXing.Net.
using System.Collections;
using System.Drawing;
using com.google.zxing.common;

namespace com.google.zxing.qrcode
{
    public sealed class QRCodeWriter : Writer
    {
        public ByteMatrix encode(System.String contents, BarcodeFormat format, int width, int height)
        {
            return encode(contents, format, width, height, null);
        }

        public ByteMatrix encode(System.String contents, BarcodeFormat format, int width, int height, Hashtable hints)
        {
            return new ByteMatrix(Encode(contents, width, height));
        }

        /// <summary>The size of the code without its quiet zone.</summary>
        public Size GetEncodeSize(System.String contents, BarcodeFormat format, int width, int height, Hashtable hints)
        {
            int[] rect = Encode(contents, width, height).getEnclosingRectangle();
            return rect == null ? new Size(0, 0) : new Size(rect[2], rect[3]);
        }

        private static ZXing.Common.BitMatrix Encode(System.String contents, int width, int height)
        {
            return new ZXing.QrCode.QRCodeWriter().encode(contents, ZXing.BarcodeFormat.QR_CODE, width, height);
        }
    }
}
