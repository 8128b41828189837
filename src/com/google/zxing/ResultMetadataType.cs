using System;

namespace com.google.zxing
{
    /// <summary>
    /// Represents some type of metadata about the result of the decoding that the decoder
    /// wishes to communicate back to the caller.
    /// </summary>
    public sealed class ResultMetadataType
    {
        /// <summary>
        /// With a private constructor, the four static instances are the only values, so they are
        /// compared by reference.
        /// </summary>
        private ResultMetadataType()
        {
        }

        /**
         * unspecified, application-specific metadata. Maps to an unspecified {@link Object}.
         */
        public static readonly ResultMetadataType OTHER = new ResultMetadataType();

        /**
         * Denotes the likely approximate orientation of the barcode in the image. This value
         * is given as degrees rotated clockwise from the normal, upright orientation.
         * For example a 1D barcode which was found by reading top-to-bottom would be
         * said to have orientation "90". This key maps to an {@link Integer} whose
         * value is in the range [0,360).
         */
        public static readonly ResultMetadataType ORIENTATION = new ResultMetadataType();

        /**
         * <p>2D barcode formats typically encode text, but allow for a sort of 'byte mode'
         * which is sometimes used to encode binary data. While {@link Result} makes available
         * the complete raw bytes in the barcode for these formats, it does not offer the bytes
         * from the byte segments alone.</p>
         * 
         * <p>This maps to a java.util.List of byte arrays corresponding to the
         * raw bytes in the byte segments in the barcode, in order.</p>
         */
        public static readonly ResultMetadataType BYTE_SEGMENTS = new ResultMetadataType();

        /**
         * Error correction level used, if applicable. The value type depends on the
         * format, but is typically a String.
         */
        public static readonly ResultMetadataType ERROR_CORRECTION_LEVEL = new ResultMetadataType();
    }
}
