// Stand-in for com.google.zxing.BarcodeFormat of the vendored ZXing port: the formats the writers use.
namespace com.google.zxing
{
    public sealed class BarcodeFormat
    {
        public static readonly BarcodeFormat QR_CODE = new BarcodeFormat("QR_CODE");
        public static readonly BarcodeFormat EAN_8 = new BarcodeFormat("EAN_8");
        public static readonly BarcodeFormat EAN_13 = new BarcodeFormat("EAN_13");

        private readonly System.String name;

        private BarcodeFormat(System.String name)
        {
            this.name = name;
        }

        public override System.String ToString()
        {
            return name;
        }
    }
}
