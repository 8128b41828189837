namespace com.google.zxing
{
    /// <summary>
    /// This abstract class a method to 
    /// convert luminance data to 1 bit data.
    /// Some readers, like maxicode which places rudimentary constraints on the image,
    /// may choose to work directly on luminance data for speed. Such readers
    /// should use a non-caching implementation of this class.
    /// </summary>
    using System;
    using common;
    using Color = System.Drawing.Color;
    using Bitmap = System.Drawing.Bitmap;
    using Graphics = System.Drawing.Graphics;

    /// <summary>
    /// Each instance wraps one LuminanceSource. createBinarizer makes a new binarizer of the same
    /// kind for another source.
    /// </summary>
    public abstract class Binarizer
    {
        private LuminanceSource source;

        /// <summary>
        /// The whole-image bit matrix used by 2D readers. getBlackRow is the per-row form for 1D
        /// readers.
        /// </summary>
        public abstract common.BitMatrix BlackMatrix { get; }

        /// <summary> Converts one row of luminance data to 1 bit data. May actually do the conversion, or return
        /// cached data. Callers should assume this method is expensive and call it as seldom as possible.
        /// This method is intended for decoding 1D barcodes and may choose to apply sharpening.
        /// 
        /// </summary>
        /// <param name="y">The row to fetch, which must be in [0, bitmap height)
        ///   </param>
        /// <param name="row">An optional preallocated array. If null or too small, it will be ignored.
        /// Always use the returned object, and ignore the .length of the array.
        ///   </param>
        /// <returns> An array containing the luminance data.
        ///     </returns>
        public abstract common.BitArray getBlackRow(int y, common.BitArray row);

        public abstract Binarizer createBinarizer(LuminanceSource source);

        public virtual LuminanceSource LuminanceSource
        {
            get { return source; }
        }

        /// <param name="source">The luminance source this Binarizer will operate on.
        /// </param>
        protected internal Binarizer(LuminanceSource source)
        {
            // A null source is rejected here, so the stored source is never null.
            if (source == null)
            {
                throw new System.ArgumentException("Source must be non-null.");
            }
            this.source = source;
        }
    }
}
