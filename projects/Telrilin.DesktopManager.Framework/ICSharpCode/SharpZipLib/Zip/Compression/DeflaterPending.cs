namespace ICSharpCode.SharpZipLib.Zip.Compression
{
	/// <summary>
	/// This class stores the pending output of the Deflater.
	/// </summary>
	public class DeflaterPending : PendingBuffer
	{
		/// <summary>
		/// Pending deflater output is held in a buffer of 65536 bytes (64 KiB).
		/// </summary>
		public DeflaterPending() : base(65536)
		{
		}
	}
}
