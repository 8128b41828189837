/*
 * Renders text as a QR code bitmap and can stamp a shrunken logo into its centre. LoadQrCode
 * drives the sequence. ToByteMatrix encodes the text through ZXing at the configured maximum size.
 * ToBitmap paints the cells and records where the first dark cell sits. Only if a logo was
 * assigned, AddLogoToQrCode uses that position to size the logo, and LoadGenerateLogo replaces
 * logoBmp with a padded thumbnail. Results are stored in qrCodeBmp and orderPosition rather than
 * returned, so these calls must run in that order.
 */
using System.Drawing;
using com.google.zxing;
using com.google.zxing.common;

namespace NetworkCheck.QRCode
{
    /// <summary>
    /// 生成二维码类，支持Logo
    /// </summary>
    public class QRCodeSupportHelper
    {
        public Bitmap logoBmp;

        public Bitmap qrCodeBmp;

        public Color bkColor = ColorTranslator.FromHtml("0xFFFFFFFF");

        public Color codeColor = ColorTranslator.FromHtml("0xFF000000");

        #region Public属性

        public Color BkColor
        {
            get { return bkColor; }
            set { bkColor = value; }
        }

        public Color CodeColor
        {
            get { return codeColor; }
            set { codeColor = value; }
        }

        /// <summary>
        /// 最大二维码宽度
        /// </summary>
        public int qrCodeMaxWidth = 200;

        /// <summary>
        /// 最大二维码高度
        /// </summary>
        public int qrCodeMaxHeight = 200;

        public int QrCodeMaxWidth
        {
            get { return qrCodeMaxWidth; }
            set { qrCodeMaxWidth = value; }
        }

        public int QrCodeMaxHeight
        {
            get { return qrCodeMaxHeight; }
            set { qrCodeMaxHeight = value; }
        }

        public Bitmap LogoBmp
        {
            get { return logoBmp; }
            set { logoBmp = value; }
        }

        public Bitmap QrCodeBmp
        {
            get { return qrCodeBmp; }
        }

        /// <summary>
        /// Stays (0,0) until ToBitmap runs. AddLogoToQrCode reads it as the width of the margin on
        /// each side of the symbol.
        /// </summary>
        public Point orderPosition = new Point();

        public Point OrderPosition
        {
            get { return orderPosition; }
        }

        #endregion

        /// <summary>
        /// 编码二维码
        /// </summary>
        public ByteMatrix ToByteMatrix(string content)
        {
            return new com.google.zxing.MultiFormatWriter().
                encode(content,
                BarcodeFormat.QR_CODE, qrCodeMaxWidth, qrCodeMaxHeight);
        }

        /// <summary>
        /// bit矩阵转bitmap
        /// <param name="matrix"></param>
        /// </summary>
        public void ToBitmap(ByteMatrix matrix)
        {
            int width = matrix.Width;
            int height = matrix.Height;
            qrCodeBmp = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            int firstX = -1;
            int firstY = -1;

            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    // x is the outer loop, so the first hit is the topmost dark cell in the
                    // leftmost column that has any. Its X and Y are taken as the margin size. If
                    // no cell is dark, both values stay -1.
                    if (firstY == -1 && firstX == -1 && matrix.get_Renamed(x, y) != -1)
                    {
                        firstY = y;
                        firstX = x;
                    }

                    // Any cell value other than -1 is painted with CodeColor; a value of -1 is
                    // painted with BkColor.
                    qrCodeBmp.SetPixel(x, y, matrix.get_Renamed(x, y) != -1 ? CodeColor : BkColor);
                }
            }

            orderPosition.X = firstX;
            orderPosition.Y = firstY;
        }

        private int logoSizeDivisor = 5;

        /// <summary>
        /// 整合LOGO到二维码
        /// </summary>
        public void AddLogoToQrCode()
        {
            //把QrCode搞成Graphics可用
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(qrCodeBmp);

            // The margin is removed from both sides. Example: a 200-pixel bitmap whose first dark
            // cell is at X 20 gives 160. The logo box is then 160 / 5 = 32, drawn at (200 - 32) /
            // 2 = 84.
            int maxWidth = qrCodeBmp.Width - (orderPosition.X * 2);
            int maxHeight = qrCodeBmp.Height - (orderPosition.Y * 2);

            //获取压缩的Logo和偏移位置

            LoadGenerateLogo(maxWidth / logoSizeDivisor, maxHeight / logoSizeDivisor);

            //画Logo
            g.DrawImage(logoBmp,
                 (qrCodeBmp.Width - maxWidth / logoSizeDivisor) / 2, (qrCodeBmp.Height - maxHeight / logoSizeDivisor) / 2);

            g.Dispose();
        }


        /// <summary>
        /// 加载二维码图片
        /// </summary>
        /// <param name="content"></param>
        public void LoadQrCode(string content)
        {
            ByteMatrix matrix = ToByteMatrix(content);
            ToBitmap(matrix);

            // Without a logo, the plain code is kept. With one, the logo is resized and drawn over
            // the centre cells.
            if (logoBmp != null)
                AddLogoToQrCode();
        }

        /// <summary>
        /// 加载并压缩logo图片
        /// </summary>
        /// <param name="maxThumbnailWidth"> logo宽度</param>
        /// <param name="maxThumbnailHeight">logo高度</param>
        public void LoadGenerateLogo(int maxThumbnailWidth, int maxThumbnailHeight)
        {
            Bitmap srcBitMap = logoBmp;
            //新建一个bmp图片
            Bitmap newBitMap = new Bitmap(maxThumbnailWidth, maxThumbnailHeight);

            //新建一个画板
            int logoSrcWidth = srcBitMap.Width;
            int logoSrcHeight = srcBitMap.Height;
            int logoNewWidth = maxThumbnailWidth;

            // Landscape or square logos take the full box width. Portrait logos get a scaled width
            // so that their height fills the box. Example: a 100x200 logo in a 32x32 box gets
            // width 16, ZoomPic gives it height 32, and it is drawn at (8, 0).
            if (logoSrcWidth < logoSrcHeight)
                logoNewWidth = (int)((float)logoSrcWidth / logoSrcHeight * maxThumbnailHeight);

            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(newBitMap);

            //在这个画布上画图片
            Bitmap srcBitMapZoom = ZoomPic(srcBitMap, logoNewWidth);
            g.DrawImage(srcBitMapZoom, (newBitMap.Width - srcBitMapZoom.Width) / 2, (newBitMap.Height - srcBitMapZoom.Height) / 2);
            srcBitMapZoom.Dispose();

            // The original logo is disposed and logoBmp now points to the thumbnail, so a later
            // LoadQrCode starts from this smaller image.
            srcBitMap.Dispose();

            g.Dispose();

            logoBmp = newBitMap;
        }

        /// <summary>
        /// 等比缩放本地图片
        /// </summary>
        /// <param name="objPic">要缩放的图片</param>
        /// <param name="intWidth">缩小到指定宽度</param>
        /// <returns></returns>
        public static System.Drawing.Bitmap ZoomPic(System.Drawing.Bitmap objPic, int intWidth)
        {
            //等比缩放
            int intHeight = (int)((float)intWidth / objPic.Width * objPic.Height);

            //载入图片和设置图片大小
            return new System.Drawing.Bitmap(objPic, intWidth, intHeight);
        }
    }
}
