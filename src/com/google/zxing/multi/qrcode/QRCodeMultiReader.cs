/*
 * Decodes every QR code that the multi-symbol detector finds in one image. decodeMultiple runs
 * MultiDetector over the image's black matrix. It decodes each candidate with the Decoder from the
 * QRCodeReader base class and collects the successes as Result objects that carry points and
 * optional metadata.
 */
using System.Collections;
using BarcodeFormat = com.google.zxing.BarcodeFormat;
using BinaryBitmap = com.google.zxing.BinaryBitmap;
using ReaderException = com.google.zxing.ReaderException;
using Result = com.google.zxing.Result;
using ResultMetadataType = com.google.zxing.ResultMetadataType;
using ResultPoint = com.google.zxing.ResultPoint;
using DecoderResult = com.google.zxing.common.DecoderResult;
using DetectorResult = com.google.zxing.common.DetectorResult;
using QRCodeReader = com.google.zxing.qrcode.QRCodeReader;
using MultiDetector = com.google.zxing.multi.qrcode.detector.MultiDetector;

namespace com.google.zxing.multi.qrcode
{
	/// <summary> This implementation can detect and decode multiple QR Codes in an image.
	/// 
	/// </summary>
    public sealed class QRCodeMultiReader : QRCodeReader, MultipleBarcodeReader
	{
		
		/// <summary>
		/// A shared zero-length array, returned whenever nothing decodes, so no new array is
		/// allocated for that case.
		/// </summary>
		private static readonly Result[] EMPTY_RESULT_ARRAY = new Result[0];
		
		public Result[] decodeMultiple(BinaryBitmap image)
		{
			// Null hints are passed straight through to the detector.
			return decodeMultiple(image, null);
		}

        /// <summary>
        /// Attempting to decode multiple.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <param name="hints">The hints.</param>
        /// <returns></returns>
        public Result[] decodeMultiple(BinaryBitmap image, System.Collections.Hashtable hints)
        {
            ArrayList results = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));
            DetectorResult[] detectorResults = new MultiDetector(image.BlackMatrix).detectMulti(hints);
            for (int i = 0; i < detectorResults.Length; i++)
            {
                try
                {
                    // A candidate that fails with ReaderException is skipped so the remaining
                    // candidates are still tried. Any other exception type ends the method.
                    DecoderResult decoderResult = Decoder.decode(detectorResults[i].Bits);
                    ResultPoint[] points = detectorResults[i].Points;
                    Result result = new Result(decoderResult.Text, decoderResult.RawBytes, points, BarcodeFormat.QR_CODE);
                    // Byte segments and the error-correction level are attached only when the
                    // decoder produced them.
                    if (decoderResult.ByteSegments != null)
                    {
                        result.putMetadata(ResultMetadataType.BYTE_SEGMENTS, decoderResult.ByteSegments);
                    }
                    if (decoderResult.ECLevel != null)
                    {
                        result.putMetadata(ResultMetadataType.ERROR_CORRECTION_LEVEL, decoderResult.ECLevel.ToString());
                    }
                    results.Add(result);
                }
                catch (ReaderException)
                {
                    // ignore and continue 
                }
            }
            // Results keep the detector's order. The list is copied into a typed array because
            // ArrayList holds plain objects.
            if (results.Count == 0)
            {
                return EMPTY_RESULT_ARRAY;
            }
            else
            {
                var resultArray = new Result[results.Count];
                for (int i = 0; i < results.Count; i++)
                {
                    resultArray[i] = (Result)results[i];
                }
                return resultArray;
            }
        }
	}
}
