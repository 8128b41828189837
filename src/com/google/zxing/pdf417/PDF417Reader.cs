using System;
using System.Collections;
using BarcodeFormat = com.google.zxing.BarcodeFormat;
using DecodeHintType = com.google.zxing.DecodeHintType;
using ReaderException = com.google.zxing.ReaderException;
using Result = com.google.zxing.Result;
using ResultPoint = com.google.zxing.ResultPoint;
using BinaryBitmap = com.google.zxing.BinaryBitmap;
using BitMatrix = com.google.zxing.common.BitMatrix;
using DecoderResult = com.google.zxing.common.DecoderResult;
using DetectorResult = com.google.zxing.common.DetectorResult;
using Decoder = com.google.zxing.pdf417.decoder.Decoder;
using Detector = com.google.zxing.pdf417.detector.Detector;
using com.google.zxing;
namespace com.google.zxing.pdf417
{
	
	/// <summary> This implementation can detect and decode PDF417 codes in an image.
	/// 
	/// </summary>
	public sealed class PDF417Reader:Reader
	{
		/// <summary>
		/// Shared empty array, because pure-barcode decoding locates no points.
		/// </summary>
		private static readonly ResultPoint[] NO_POINTS = new ResultPoint[0];

        private com.google.zxing.pdf417.decoder.Decoder decoder = new com.google.zxing.pdf417.decoder.Decoder();

        /// <summary>Locates and decodes a PDF417 code in an image.
        /// 
        /// </summary>
        /// <returns> a String representing the content encoded by the PDF417 code
        /// </returns>
        /// <throws>  ReaderException if a PDF417 code cannot be found or decoded </throws>
        public Result decode(BinaryBitmap image)
        {
            return decode(image, null);
        }
        /// <summary>Locates and decodes a barcode in some format within an image.
        /// 
        /// </summary>
        /// <param name="image">image of barcode to decode
        /// </param>
        /// <param name="hints">optional {@link DecodeHintType}s to apply when decoding the image
        /// </param>
        /// <returns> String representing content encoded by barcode
        /// </returns>
        /// <throws>  ReaderException if no barcode is found or it cannot be decoded </throws>
        public Result decode(BinaryBitmap image, Hashtable hints)
        {
            DecoderResult decoderResult;
            ResultPoint[] points;
            // Only the presence of the PURE_BARCODE key matters; its value is never read.
            if (hints != null && hints.ContainsKey(DecodeHintType.PURE_BARCODE))
            {
                BitMatrix bits = com.google.zxing.pdf417.PDF417Reader.extractPureBits(image);
                decoderResult = decoder.decode(bits);
                points = NO_POINTS;
            }
            else
            {
                DetectorResult detectorResult = new Detector(image).detect();
                decoderResult = decoder.decode(detectorResult.Bits);
                points = detectorResult.Points;
            }
            return new Result(decoderResult.Text, decoderResult.RawBytes, points, BarcodeFormat.PDF417);
        }

        /// <summary>This method detects a code in a "pure" image -- that is, pure monochrome image
        /// which contains only an unrotated, unskewed, image of a code, with some white border
        /// around it. This is a specialized method that works exceptionally fast in this special
        /// case.
        /// </summary>
        private static BitMatrix extractPureBits(BinaryBitmap image)
        {
            BitMatrix matrix = image.BlackMatrix;
            // Now need to determine module size in pixels
            int height = matrix.Height;
            int width = matrix.Width;
            int minDimension = System.Math.Min(height, width);
            // First, skip white border by tracking diagonally from the top left down and to the right:
            int borderWidth = 0;
            // Walks the diagonal from the top-left corner to the first black pixel, which assumes
            // the top and left borders are the same width.
            while (borderWidth < minDimension && !matrix.get_Renamed(borderWidth, borderWidth))
            {
                borderWidth++;
            }
            if (borderWidth == minDimension)
            {
                throw ReaderException.Instance;
            }
            int moduleEnd = borderWidth;
            // The run of black pixels along the diagonal gives the module size. With border 10 and
            // black pixels at 10 through 13, moduleEnd is 14 and moduleSize is 4.
            while (moduleEnd < minDimension && matrix.get_Renamed(moduleEnd, moduleEnd))
            {
                moduleEnd++;
            }
            if (moduleEnd == minDimension)
            {
                throw ReaderException.Instance;
            }
            int moduleSize = moduleEnd - borderWidth;
            // And then keep tracking across the top-left black module to determine module size
            int right = width - 1;
            // Finds the last black pixel in the top row of modules.
            while (right >= 0 && !matrix.get_Renamed(right, borderWidth))
            {
                right--;
            }
            if (right < 0)
            {
                throw ReaderException.Instance;
            }
            // Makes right exclusive, so that right minus borderWidth is the code's full width in
            // pixels.
            right++;
            // The width must be a whole number of modules. With right 90, border 10 and size 4,
            // that gives 80 / 4 = 20 modules.
            if ((right - borderWidth) % moduleSize != 0)
            {
                throw ReaderException.Instance;
            }
            int matrixWidth = (right - borderWidth) / moduleSize;
            // Now just read off the bits
            borderWidth += moduleSize >> 1;
            // Centre of the last module: 12 + 19 * 4 = 88. The grid is square, so this must fit in
            // both width and height.
            int rightEdge = borderWidth + ((matrixWidth - 1) * moduleSize);
            if (rightEdge >= width || rightEdge >= height)
            {
                throw ReaderException.Instance;
            }
            BitMatrix bits = new BitMatrix(matrixWidth);
            for (int y = 0; y < matrixWidth; y++)
            {
                int iOffset = borderWidth + (y * moduleSize);
                for (int x = 0; x < matrixWidth; x++)
                {
                    if (matrix.get_Renamed(borderWidth + (x * moduleSize), iOffset))
                    {
                        bits.set_Renamed(x, y);
                    }
                }
            }
            return bits;
        }
	}
}
