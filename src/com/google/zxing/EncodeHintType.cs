namespace com.google.zxing
{
	/// <summary> 
	/// Hints that can be passed to a barcode writer when encoding.
	/// </summary>
	public sealed class EncodeHintType
	{
		/// <summary> Specifies the error correction level to use when encoding. </summary>
		public static readonly EncodeHintType ERROR_CORRECTION = new EncodeHintType();
		/// <summary> Specifies the required character set, e.g. <code>ISO-8859-1</code>, when encoding strings in
		/// this barcode.
		/// Note that some barcode formats do not support all
		/// possibilities, and will default to a barcode-specific system, usually <code>ISO-8859-1</code>. </summary>
		public static readonly EncodeHintType CHARACTER_SET = new EncodeHintType();
		
		/// <summary>
		/// With a private constructor the static fields are the only instances, so hints are
		/// compared by reference.
		/// </summary>
		private EncodeHintType()
		{
		}
	}
}
