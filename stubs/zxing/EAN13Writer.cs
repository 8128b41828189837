// Stand-in for com.google.zxing.oned.EAN13Writer of the vendored ZXing port:
// encodes through the EAN-13 writer of the NuGet package ZXing.Net.
using System.Collections;
using com.google.zxing.common;

namespace com.google.zxing.oned
{
    public sealed class EAN13Writer : Writer
    {
        public ByteMatrix encode(System.String contents, BarcodeFormat format, int width, int height)
        {
            return encode(contents, format, width, height, null);
        }

        public ByteMatrix encode(System.String contents, BarcodeFormat format, int width, int height, Hashtable hints)
        {
            return new ByteMatrix(new ZXing.OneD.EAN13Writer().encode(contents, ZXing.BarcodeFormat.EAN_13, width, height));
        }
    }
}
