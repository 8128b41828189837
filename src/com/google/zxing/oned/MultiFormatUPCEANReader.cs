using System;
using System.Collections;

using BitArray = com.google.zxing.common.BitArray;

namespace com.google.zxing.oned
{
    /// <summary> A reader that can read all available UPC/EAN formats. If a caller wants to try to
    /// read all such formats, it is most efficient to use this implementation rather than invoke
    /// individual readers.
    /// 
    /// </summary>
    public sealed class MultiFormatUPCEANReader : OneDReader
    {
        private System.Collections.ArrayList readers;

        public MultiFormatUPCEANReader(System.Collections.Hashtable hints)
        {

            // Hints may be null. POSSIBLE_FORMATS must hold an ArrayList, because another type
            // makes this cast throw.
            System.Collections.ArrayList possibleFormats = hints == null?null:(System.Collections.ArrayList) hints[DecodeHintType.POSSIBLE_FORMATS];

            readers = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));

            if (possibleFormats != null)
            {
                // The EAN-13 reader also recognises UPC-A codes (reported as UPC-A in decodeRow).
                // A separate UPC-A reader is added only when EAN-13 is not requested.
                if (possibleFormats.Contains(BarcodeFormat.EAN_13))
                {
                    readers.Add(new EAN13Reader());
                }
                else if (possibleFormats.Contains(BarcodeFormat.UPC_A))
                {
                    readers.Add(new UPCAReader());
                }
                if (possibleFormats.Contains(BarcodeFormat.EAN_8))
                {
                    readers.Add(new EAN8Reader());
                }
                if (possibleFormats.Contains(BarcodeFormat.UPC_E))
                {
                    readers.Add(new UPCEReader());
                }
            }
            // With no hints or no matching formats, all formats are read. UPC-A is covered by the
            // EAN-13 reader.
            if (readers.Count == 0)
            {
                readers.Add(new EAN13Reader());
                readers.Add(new EAN8Reader());
                readers.Add(new UPCEReader());
            }
        }

        // @Override
        public override Result decodeRow(int rowNumber, BitArray row, System.Collections.Hashtable hints)
        {
            // The start guard is located once and shared by every reader.
            int[] startGuardPattern = UPCEANReader.findStartGuardPattern(row);
            int size = readers.Count;
            for (int j = 0; j < size; j++)
            {
                UPCEANReader reader = (UPCEANReader)readers[j];
                Result result;
                try
                {
                    result = reader.decodeRow(rowNumber, row, startGuardPattern, hints);
                }
                catch (ReaderException re)
                {

                    // A ReaderException only means this format did not match, so the next reader
                    // is tried. Other exceptions propagate.
                    continue;
                }

                // Special case: a 12-digit code encoded in UPC-A is identical to a "0"
                // followed by those 12 digits encoded as EAN-13. Each will recognize such a code,
                // UPC-A as a 12-digit string and EAN-13 as a 13-digit string starting with "0".
                // Such an EAN-13 result is reported as UPC-A without the leading "0".
                if (result.BarcodeFormat.Equals(BarcodeFormat.EAN_13) && result.Text[0] == '0')
                {
                    // For example, EAN-13 "0123456789012" is returned as UPC-A "123456789012". Raw
                    // bytes are not carried over.
                    return new Result(result.Text.Substring(1), null,
                    result.ResultPoints, BarcodeFormat.UPC_A);
                }
                return result;
            }
            // This is reached only when no reader decoded the row.
            throw ReaderException.Instance;
        }
    }
}
