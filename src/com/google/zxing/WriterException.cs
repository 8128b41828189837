using System;

namespace com.google.zxing
{
	/// <summary>Simple extension to Exception to allow for a polymorphically named constructor </summary>
	[Serializable]
	public sealed class WriterException:System.Exception
	{
		/// <summary>
		/// Both constructors only pass through to Exception and add no state.
		/// </summary>
		public WriterException()
		{
		}

		public WriterException(System.String message):base(message)
		{
		}
	}
}
