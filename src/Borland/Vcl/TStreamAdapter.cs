using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Whether a stream adapter owns the stream it wraps (soOwned: freed with the adapter) or
	/// only borrows it (soReference).
	/// </summary>
	public enum TStreamOwnership : byte
	{
		soReference,
		soOwned
	}

	/// <summary>
	/// Hands a TStream to code that reads or writes a host stream object, such as
	/// ImageList_Read and ImageList_Write.
	/// </summary>
	[TUnitName("Borland.Vcl.Classes")]
	public class TStreamAdapter : IDisposable
	{
		internal TStream FStream;
		internal TStreamOwnership FOwnership;
		protected internal bool Disposed_;

		public TStreamAdapter(TStream Stream, TStreamOwnership Ownership)
		{
			FStream = Stream;
			FOwnership = Ownership;
		}

		public TStream Stream
		{
			get { return FStream; }
		}

		public TStreamOwnership StreamOwnership
		{
			get { return FOwnership; }
			set { FOwnership = value; }
		}

		/// <summary>
		/// An owned stream is freed with the adapter; a borrowed one is left open. Repeat calls do
		/// nothing.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				if (FOwnership == TStreamOwnership.soOwned && FStream != null)
				{
					TObjectHelper.Free(FStream);
					FStream = null;
				}
				Disposed_ = true;
			}
		}

		public void Free()
		{
			Dispose();
		}
	}
}
