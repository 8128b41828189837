/*
 * Renders text as a QR code bitmap whose white parts are transparent, and can stamp a logo in its
 * centre. GetQRCodeBitMap encodes the text through the zxing writer. Only when a logo is given, it
 * passes the same writer, text and size on to GetQRCodeMiddleImgLogo. That method re-measures the
 * code and returns a new 32-bit ARGB copy with the logo drawn over an opaque white patch.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using com.google.zxing;
using com.google.zxing.common;

namespace NetworkCheck.QRCode
{
    /// <summary>
    /// 生成二维码的辅助类
    /// </summary>
    public class QRCodeHelper
    {
        public static Bitmap GetQRCodeBitMap(string text, int width, int height, Bitmap middlImg = null)
        {
            var writer = new MultiFormatWriter();

            ByteMatrix bm = writer.encode(text, BarcodeFormat.QR_CODE, width, height);
            var bmp_img = bm.ToBitmap();
            // From here the white modules and the margin are transparent; only the logo patch
            // added later is painted white again.
            bmp_img.MakeTransparent(Color.White);
            if (middlImg != null)
                bmp_img = GetQRCodeMiddleImgLogo(bmp_img, writer, text, width, height, middlImg);
            return bmp_img;
        }

        private static Bitmap GetQRCodeMiddleImgLogo(Bitmap qrcodeImg, MultiFormatWriter mutiWriter, string text, int width, int height, Bitmap middlImg)
        {
            // 获取二维码实际尺寸（去掉二维码两边的空白后的实际尺寸）
            Size realSize = mutiWriter.GetEncodeSize(text, BarcodeFormat.QR_CODE, width, height);

            // Example: a real code width of 210 gives 210 / 3.5 = 60 px, and Math.Min caps that at
            // the logo's own width, so the logo is never scaled up.
            const double MIDDLE_IMG_PERCENTAGE = 3.5d;

            // 计算图片放置的位置
            int middleImgWidth = Math.Min((int)(realSize.Width / MIDDLE_IMG_PERCENTAGE), middlImg.Width);
            int middleImgHeight = Math.Min((int)(realSize.Height / MIDDLE_IMG_PERCENTAGE), middlImg.Height);
            // Centred on the full bitmap, margins included: a 300 px image with a 60 px logo gives
            // left = (300 - 60) / 2 = 120.
            int middleImgLeft = (qrcodeImg.Width - middleImgWidth) / 2;
            int middleImgTop = (qrcodeImg.Height - middleImgHeight) / 2;

            //将img转换成bmp格式，否则后面无法创建Graphics对象
            Bitmap bmpTemp = new Bitmap(qrcodeImg.Width, qrcodeImg.Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(bmpTemp))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.DrawImage(qrcodeImg, 0, 0);
            }

            Graphics graphics = Graphics.FromImage(bmpTemp);
            // The white fill stops the transparent QR background from showing through any
            // transparent pixels of the logo.
            graphics.FillRectangle(Brushes.White, middleImgLeft, middleImgTop, middleImgWidth, middleImgHeight);
            graphics.DrawImage(middlImg, middleImgLeft, middleImgTop, middleImgWidth, middleImgHeight);
            graphics.Dispose();
            return bmpTemp;
        }

    }
}
