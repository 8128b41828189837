/*
 * Decodes one row with several one-dimensional barcode readers and returns the first result that
 * succeeds. The constructor picks readers from the POSSIBLE_FORMATS hint, an ArrayList of
 * BarcodeFormat values. When that hint is absent or names none of the formats tested, it falls
 * back to all four reader types. decodeRow tries the readers in the order they were added and
 * moves to the next one on a ReaderException.
 */
using System;
using System.Collections;


using BitArray = com.google.zxing.common.BitArray;

namespace com.google.zxing.oned
{

    /// <summary> <p>A reader that can read all available 1D formats. If a caller wants to try to
    /// read all such formats, it is most efficient to use this implementation rather than invoke
    /// individual readers.</p>
    ///
    /// </summary>
    public sealed class MultiFormatOneDReader:OneDReader
    {
        private System.Collections.ArrayList readers;

        public MultiFormatOneDReader(System.Collections.Hashtable hints)
        {

            System.Collections.ArrayList possibleFormats = hints == null?null:(System.Collections.ArrayList) hints[DecodeHintType.POSSIBLE_FORMATS];
            // Only the presence of this key matters, not its value. The fallback list below builds
            // Code39Reader without it.
            bool useCode39CheckDigit = hints != null && hints[DecodeHintType.ASSUME_CODE_39_CHECK_DIGIT] != null;

            readers = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));
            if (possibleFormats != null)
            {
                // Any of these four formats adds one combined UPC/EAN reader. The same hints are
                // passed to it, so it narrows itself by the same list.
                if (possibleFormats.Contains(BarcodeFormat.EAN_13) || possibleFormats.Contains(BarcodeFormat.UPC_A) || possibleFormats.Contains(BarcodeFormat.EAN_8) || possibleFormats.Contains(BarcodeFormat.UPC_E))
                {
                    readers.Add(new MultiFormatUPCEANReader(hints));
                }
                if (possibleFormats.Contains(BarcodeFormat.CODE_39))
                {
                    readers.Add(new Code39Reader(useCode39CheckDigit));
                }
                if (possibleFormats.Contains(BarcodeFormat.CODE_128))
                {
                    readers.Add(new Code128Reader());
                }
                if (possibleFormats.Contains(BarcodeFormat.ITF))
                {
                    readers.Add(new ITFReader());
                }
            }
            // Example: a format list naming only formats not tested above adds nothing, so all
            // four readers are used.
            if (readers.Count == 0)
            {
                readers.Add(new MultiFormatUPCEANReader(hints));
                readers.Add(new Code39Reader());
                readers.Add(new Code128Reader());
                readers.Add(new ITFReader());
            }
        }

        // @Override
        public override Result decodeRow(int rowNumber, BitArray row, System.Collections.Hashtable hints)
        {
            int size = readers.Count;
            for (int i = 0; i < size; i++)
            {
                OneDReader reader = (OneDReader) readers[i];
                try
                {
                    // The first reader to succeed wins. Exceptions other than ReaderException
                    // propagate at once without trying the remaining readers.
                    return reader.decodeRow(rowNumber, row, hints);
                }
                catch (ReaderException re)
                {
                    // continue
                }
            }

            // Reached only when every reader failed; the shared ReaderException.Instance is
            // thrown.
            throw ReaderException.Instance;
        }
    }
}
