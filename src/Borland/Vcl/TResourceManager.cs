namespace Borland.Vcl
{
	using System;
	using System.Collections;
	using System.Threading;

	/// <summary>
	/// Shares font, pen and brush data between graphics objects: equal settings (by Equals and
	/// GetHashCode of the data) map to one shared TResData, whose RefCount counts its users. The
	/// data is deleted, handle included, when its last user lets go of it.
	/// </summary>
	[Borland.Delphi.TUnitName("Borland.Vcl.Graphics")]
	public class TResourceManager
	{
		/// <summary>
		/// The shared resources, each stored as both key and value.
		/// </summary>
		public class TResourceTable : Hashtable
		{
			public object GetAtomicValueFromEntry(DictionaryEntry Entry)
			{
				return Entry.Value;
			}
		}

		internal TResourceTable FResources = new TResourceTable();

		public TResourceTable Resources
		{
			get { return FResources; }
		}

		public void Lock()
		{
			Monitor.Enter(FResources);
		}

		public void Unlock()
		{
			Monitor.Exit(FResources);
		}

		/// <summary>
		/// Returns the shared resource equal to ResData, adding ResData itself when there is none
		/// yet, and counts one more user of it.
		/// </summary>
		public TResData EnterResource(TResData ResData)
		{
			Lock();
			try
			{
				TResData Result = (TResData)FResources[ResData];
				if (Result == null)
				{
					Result = ResData;
					FResources[Result] = Result;
				}
				Result.RefCount++;
				return Result;
			}
			finally
			{
				Unlock();
			}
		}

		/// <summary>
		/// Counts one user less of ResData; the last one removes it from the table and deletes it.
		/// </summary>
		public void ReleaseResource(TResData ResData)
		{
			if (ResData == null)
				return;
			Lock();
			try
			{
				ResData.RefCount--;
				if (ResData.RefCount <= 0)
				{
					if (FResources[ResData] == ResData)
						FResources.Remove(ResData);
					ResData.Dispose();
				}
			}
			finally
			{
				Unlock();
			}
		}

		/// <summary>
		/// Moves GraphicsObject from its current resource to the shared one equal to ResData and
		/// tells it that it changed. Nothing happens when it already uses that resource.
		/// </summary>
		public void ChangeResource(TGraphicsObject GraphicsObject, TResData ResData)
		{
			TResData Old;
			Lock();
			try
			{
				Old = GraphicsObject.FResource;
				if (Old != null && Old.Equals(ResData) && FResources[ResData] == Old)
					return;
				GraphicsObject.FResource = EnterResource(ResData);
				ReleaseResource(Old);
			}
			finally
			{
				Unlock();
			}
			GraphicsObject.Changed();
		}
	}
}
