using System;
using System.Collections;
using com.google.zxing;
using com.google.zxing.common;
using com.google.zxing.datamatrix;
using com.google.zxing.oned;
using com.google.zxing.pdf417;
using com.google.zxing.qrcode;

namespace com.google.zxing
{
	
	/// <summary> MultiFormatReader is a convenience class and the main entry point into the library for most uses.
	/// By default it attempts to decode all barcode formats that the library supports. Optionally, you
	/// can provide a hints object to request different behavior, for example only decoding QR codes.
	/// 
	/// This class is transparently thread-safe; you may create a single instance (optionally specifying
	/// format hints via <see cref="Hints"/>) and reuse it safely from different threads.
    /// 
	/// </summary>
	public sealed class MultiFormatReader : Reader
	{
        /// <summary>
        /// Both are replaced together whenever Hints is set, and decodeInternal passes these hints
        /// to every reader.
        /// </summary>
        private System.Collections.Hashtable hints;
        private System.Collections.ArrayList readers;

        /// <summary>
        /// Gets or sets (set-only) the hints.
        /// </summary>
		public System.Collections.Hashtable Hints
		{
			set
			{
				hints = value;
                // TRY_HARDER takes effect when the key is present, whatever its value.
                bool tryHarder = value != null && value.ContainsKey(DecodeHintType.TRY_HARDER);
				System.Collections.ArrayList possibleFormats = value == null ? null : (System.Collections.ArrayList) value[DecodeHintType.POSSIBLE_FORMATS];
                // A new list is built on every set, and readers are tried in list order.
                readers = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));
				if (possibleFormats != null)
				{
                    // 1D readers go first in normal mode and last in try-harder mode, so in
                    // try-harder mode the 2D readers get the first attempt.
                    bool addOneDReader = possibleFormats.Contains(BarcodeFormat.UPC_A) ||
                                         possibleFormats.Contains(BarcodeFormat.UPC_E) ||
                                         possibleFormats.Contains(BarcodeFormat.EAN_13) ||
                                         possibleFormats.Contains(BarcodeFormat.EAN_8) ||
                                         possibleFormats.Contains(BarcodeFormat.CODE_39) ||
                                         possibleFormats.Contains(BarcodeFormat.CODE_128) ||
                                         possibleFormats.Contains(BarcodeFormat.ITF);

					// Put 1D readers upfront in "normal" mode
                    if (addOneDReader && !tryHarder)
					{
						readers.Add(new MultiFormatOneDReader(value));
					}
					if (possibleFormats.Contains(BarcodeFormat.QR_CODE))
					{
						readers.Add(new QRCodeReader());
					}
					if (possibleFormats.Contains(BarcodeFormat.DATAMATRIX))
					{
						readers.Add(new DataMatrixReader());
					}
					if (possibleFormats.Contains(BarcodeFormat.PDF417))
					{
						readers.Add(new PDF417Reader());
					}
                    // At end in "try harder" mode
                    if (addOneDReader)
                    {
						if (tryHarder)
						{
							readers.Add(new MultiFormatOneDReader(value));
						}
					}
				}
				// With no hints, or no listed format handled here, the default is the 1D reader
				// plus QR Code, ordered by the same rule.
				if (readers.Count == 0)
				{
                    if (!tryHarder)
					{
						readers.Add(new MultiFormatOneDReader(value));
					}
					readers.Add(new QRCodeReader());

                    if (tryHarder)
					{
						readers.Add(new MultiFormatOneDReader(value));
					}
				}
			}
		}

        public Result decode(BinaryBitmap image)
        {
            // Clears hints on every call, which rebuilds the reader list.
            Hints = null;
            return decodeInternal(image);
        }

        /// <summary> Decode an image using the hints provided. Does not honor existing state.
        /// 
        /// </summary>
        /// <param name="image">The pixel data to decode
        ///   <param name="hints">The hints to use, clearing the previous state.
        ///     </param>
        /// <returns> The contents of the image
        ///     </returns>
        ///     <throws>  ReaderException Any errors which occurred </throws>
        public Result decode(BinaryBitmap image, System.Collections.Hashtable hints)
        {
            Hints = hints;
            return decodeInternal(image);
        }

        /// <summary> Decode an image using the state set up by calling setHints() previously. Continuous scan
        /// clients will get a <b>large</b> speed increase by using this instead of decode().
        /// 
        /// </summary>
        /// <param name="image">The pixel data to decode
        ///   </param>
        /// <returns> The contents of the image
        /// </returns>
        /// <throws>  ReaderException Any errors which occurred </throws>
        public Result decodeWithState(BinaryBitmap image)
        {
            // Builds the default list only when none exists. Otherwise the readers from the last
            // hints are reused.
            if (readers == null)
                Hints = null;

            return decodeInternal(image);
        }

        private Result decodeInternal(BinaryBitmap image)
        {
            int size = readers.Count;
            for (int i = 0; i < size; i++)
            {
                Reader reader = (Reader)readers[i];
                // A ReaderException moves on to the next reader. Other exceptions propagate.
                try
                {
                    return reader.decode(image, hints);
                }
                catch (ReaderException re)
                {
                    // continue
                }
            }

            // Thrown when every reader fails or the list is empty.
            throw ReaderException.Instance;
        }
	}
}
