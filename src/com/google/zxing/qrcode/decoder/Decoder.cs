using System;
using com.google.zxing.common;
using com.google.zxing.common.reedsolomon;

namespace com.google.zxing.qrcode.decoder
{

    /// <summary> <p>The main class which implements QR Code decoding -- as opposed to locating and extracting
    /// the QR Code from an image.</p>
    /// 
    /// </summary>
    public sealed class Decoder
    {
        /// <summary>
        /// Set once in the constructor. The decoder keeps no other state between decode calls.
        /// </summary>
        private ReedSolomonDecoder rsDecoder;

        public Decoder()
        {
            rsDecoder = new ReedSolomonDecoder(GF256.QR_CODE_FIELD);
        }

        /// <summary>
        /// Convenience method that can decode a QR Code represented as a 2D array of booleans.
        /// "true" is taken to mean a black module.
        /// </summary>
        /// <param name="image">booleans representing white/black QR Code modules</param>
        /// <returns>text and bytes encoded within the QR Code</returns>
        public DecoderResult decode(bool[][] image)
        {
            int dimension = image.Length;
            // The matrix is square and sized from the row count, so each row must be at least that
            // long.
            BitMatrix bits = new BitMatrix(dimension);
            for (int i = 0; i < dimension; i++)
            {
                for (int j = 0; j < dimension; j++)
                {
                    if (image[i][j])
                    {
                        // set_Renamed takes (x, y), so column j comes first and row i second.
                        bits.set_Renamed(j, i);
                    }
                }
            }

            return decode(bits);
        }

        /// <summary> <p>Decodes a QR Code represented as a {@link BitMatrix}. A 1 or "true" is taken to mean a black module.</p>
        /// 
        /// </summary>
        /// <param name="bits">booleans representing white/black QR Code modules
        /// </param>
        /// <returns> text and bytes encoded within the QR Code
        /// </returns>
        /// <throws>  ReaderException if the QR Code cannot be decoded </throws>
        /// <throws>  FormatException if error correction fails </throws>
        public DecoderResult decode(BitMatrix bits)
        {
            // Construct a parser and read version, error-correction level
            BitMatrixParser parser = new BitMatrixParser(bits);
            // Version and error-correction level decide how the codewords split into blocks.
            Version version = parser.readVersion();
            ErrorCorrectionLevel ecLevel = parser.readFormatInformation().ErrorCorrectionLevel;

            // Read codewords
            sbyte[] codewords = parser.readCodewords();
            // Separate into data blocks
            DataBlock[] dataBlocks = DataBlock.getDataBlocks(codewords, version, ecLevel);

            // Count total number of data bytes
            int totalBytes = 0;
            // The output holds only data codewords. Each block's error-correction codewords are
            // dropped.
            for (int i = 0; i < dataBlocks.Length; i++)
            {
                totalBytes += dataBlocks[i].NumDataCodewords;
            }
            sbyte[] resultBytes = new sbyte[totalBytes];
            int resultOffset = 0;

            // Error-correct and copy data blocks together into a stream of bytes
            for (int j = 0; j < dataBlocks.Length; j++)
            {
                DataBlock dataBlock = dataBlocks[j];
                sbyte[] codewordBytes = dataBlock.Codewords;
                int numDataCodewords = dataBlock.NumDataCodewords;
                // Each block is corrected in place before its data codewords are copied, in block
                // order.
                correctErrors(codewordBytes, numDataCodewords);
                for (int i = 0; i < numDataCodewords; i++)
                {
                    resultBytes[resultOffset++] = codewordBytes[i];
                }
            }

            // Decode the contents of that stream of bytes
            return DecodedBitStreamParser.decode(resultBytes, version, ecLevel);
        }

        ///<summary> <p>Given data and error-correction codewords received, possibly corrupted by errors, attempts to
        /// correct the errors in-place using Reed-Solomon error correction.</p>
        /// 
        /// </summary>
        /// <param name="codewordBytes">data and error correction codewords
        /// </param>
        /// <param name="numDataCodewords">number of codewords that are data bytes
        /// </param>
        /// <throws>  ReaderException if error correction fails </throws>
        private void correctErrors(sbyte[] codewordBytes, int numDataCodewords)
        {
            int numCodewords = codewordBytes.Length;
            // First read into an array of ints
            int[] codewordsInts = new int[numCodewords];
            for (int i = 0; i < numCodewords; i++)
            {
                // The mask maps sbyte values to 0–255, e.g. (sbyte)-1 becomes 255.
                codewordsInts[i] = codewordBytes[i] & 0xFF;
            }
            int numECCodewords = codewordBytes.Length - numDataCodewords;

            try
            {
                rsDecoder.decode(codewordsInts, numECCodewords);
            }
            catch (ReedSolomonException rse)
            {
                // A Reed-Solomon failure is rethrown as the shared ReaderException, so callers
                // handle one exception type.
                throw ReaderException.Instance;
            }
            // Copy back into array of bytes -- only need to worry about the bytes that were data
            // We don't care about errors in the error-correction codewords
            for (int i = 0; i < numDataCodewords; i++)
            {
                codewordBytes[i] = (sbyte)codewordsInts[i];
            }
        }
    }
}
