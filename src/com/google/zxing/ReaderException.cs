using System;

namespace com.google.zxing
{
	/// <summary>
	/// The general exception class throw when something goes wrong during decoding of a barcode.
	/// This includes, but is not limited to, failing checksums / error correction algorithms, being
	/// unable to locate finder timing patterns, and so on.
	/// </summary>
	[Serializable]
	public sealed class ReaderException : System.Exception
	{
	  /// <summary>
	  /// One shared instance; since it is thrown repeatedly, its stack trace is not meaningful for
	  /// any one failure.
	  /// </summary>
	  private static readonly ReaderException instance = new ReaderException();

	  /// <summary>
	  /// private constructor to forbid creation of general instances, used by <see cref="Instance"/>.
	  /// </summary>
	  ReaderException()
	  {
	  }

	  /// <summary> 
	  /// A cached instance to conserve resources. The stack trace will not be set.
	  /// </summary>
	  public static ReaderException Instance
	  {
		  get
		  {
			  return instance;
		  }
	  }

	  public System.Exception fillInStackTrace()
	  {
		// Returning null keeps the shared instance from recording stack traces.
		return null;
	  }
	}

}
