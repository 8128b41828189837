// Stand-in for com.google.zxing.Writer of the vendored ZXing port (writer side only).
namespace com.google.zxing
{
    /// <summary>The common interface of the barcode encoders.</summary>
    public interface Writer
    {
        common.ByteMatrix encode(System.String contents, BarcodeFormat format, int width, int height);

        common.ByteMatrix encode(System.String contents, BarcodeFormat format, int width, int height, System.Collections.Hashtable hints);
    }
}
