namespace Borland.Vcl
{
	/// <summary>
	/// A lock that lets many readers in at once and one writer at a time. BeginWrite reports
	/// whether the caller holds the write lock once it returns.
	/// </summary>
	public interface IReadWriteSync
	{
		void BeginRead();
		void EndRead();
		bool BeginWrite();
		void EndWrite();
	}
}
