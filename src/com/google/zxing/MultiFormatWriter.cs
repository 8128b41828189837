using System;
using System.Collections;
using System.Drawing;
using com.google.zxing.common;
using com.google.zxing.oned;
using com.google.zxing.qrcode;

namespace com.google.zxing
{
	/// <summary>This class is the core bardcode encoder class.
	/// This class is thread-safe.
	/// 
	/// </summary>
	public sealed class MultiFormatWriter : Writer
	{

        ///
        /// <returns>  ByteMatrix
        /// </returns>
        ///
        public ByteMatrix encode(System.String contents, BarcodeFormat format, int width, int height)
        {
            return encode(contents, format, width, height, null);
        }

        /// <summary>
        /// Only EAN-8, EAN-13 and QR Code are handled, and any other format throws
        /// ArgumentException. hints may be null.
        /// </summary>
        public ByteMatrix encode(System.String contents, BarcodeFormat format, int width, int height, System.Collections.Hashtable hints)
        {
            if (format == BarcodeFormat.EAN_8)
            {
                return new oned.EAN8Writer().encode(contents, format, width, height, hints);
            }
            else if (format == BarcodeFormat.EAN_13)
            {
                return new oned.EAN13Writer().encode(contents, format, width, height, hints);
            }
            else if (format == BarcodeFormat.QR_CODE)
            {
                return new QRCodeWriter().encode(contents, format, width, height, hints);
            }
            else
            {
                throw new System.ArgumentException("No encoder available for format " + format);
            }
        }

        public Size GetEncodeSize(string contents, BarcodeFormat format, int width, int height)
        {
            return GetEncodeSize(contents, format, width, height, null);
        }

        /// <summary>
        /// The EAN formats report 0 by 0 without measuring. Only QR Code is computed.
        /// </summary>
        public Size GetEncodeSize(string contents, BarcodeFormat format, int width, int height, System.Collections.Hashtable hints)
        {
            Size result = new Size(0, 0);
            if (format == BarcodeFormat.EAN_8)
            {
                return result;
            }
            else if (format == BarcodeFormat.EAN_13)
            {
                return result;
            }
            else if (format == BarcodeFormat.QR_CODE)
            {
                return new QRCodeWriter().GetEncodeSize(contents, format, width, height, hints);
            }
            else
            {
                throw new System.ArgumentException("No encoder available for format " + format);
            }
        }
	}
}
