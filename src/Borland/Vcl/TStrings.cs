using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Base of the string lists: strings with an object attached to each. The storage
	/// (Get, GetCount, Insert, Delete, Clear) belongs to the subclass; everything else here
	/// is built on it.
	/// </summary>
	[TUnitName("Borland.Vcl.Classes")]
	public abstract class TStrings : MarshalByRefObject
	{
		internal int FUpdateCount;

		static TStrings()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
		}

		#region storage (subclass)

		protected internal abstract string Get(int Index);

		protected internal abstract int GetCount();

		protected internal virtual object GetObject(int Index) => null;

		/// <summary>
		/// Replaces the string at Index, keeping its object.
		/// </summary>
		protected internal virtual void Put(int Index, [In] string S)
		{
			object TempObject = GetObject(Index);
			BeginUpdate();
			try
			{
				Delete(Index);
				InsertObject(Index, S, TempObject);
			}
			finally
			{
				EndUpdate();
			}
		}

		protected internal virtual void PutObject(int Index, object AObject)
		{
		}

		/// <summary>
		/// Called when the first BeginUpdate starts a batch (true) and when the last EndUpdate
		/// ends it (false).
		/// </summary>
		protected internal virtual void SetUpdateState(bool Updating)
		{
		}

		public abstract void Clear();

		public abstract void Delete(int Index);

		public abstract void Insert(int Index, [In] string S);

		#endregion

		/// <summary>
		/// Without case: "abc" and "ABC" compare equal. TStringList compares per CaseSensitive.
		/// </summary>
		protected internal virtual int CompareStrings([In] string S1, [In] string S2)
		{
			return Borland.Vcl.Units.SysUtils.CompareText(S1, S2);
		}

		public virtual int Add([In] string S)
		{
			int Result = GetCount();
			Insert(Result, S);
			return Result;
		}

		public virtual int AddObject([In] string S, object AObject)
		{
			int Result = Add(S);
			PutObject(Result, AObject);
			return Result;
		}

		public virtual void AddStrings(TStrings Strings)
		{
			BeginUpdate();
			try
			{
				int Count = Strings.Count;
				for (int I = 0; I < Count; I++)
					AddObject(Strings.get_Strings(I), Strings.get_Objects(I));
			}
			finally
			{
				EndUpdate();
			}
		}

		/// <summary>
		/// From another TStrings: the strings and their objects replace this list's. Any other
		/// source goes to the TPersistent default.
		/// </summary>
		public virtual void Assign(MarshalByRefObject Source)
		{
			if (Source is TStrings)
			{
				BeginUpdate();
				try
				{
					Clear();
					AddStrings(Source as TStrings);
				}
				finally
				{
					EndUpdate();
				}
				return;
			}
			TPersistentHelper.Assign(this, Source);
		}

		public void BeginUpdate()
		{
			if (FUpdateCount == 0)
				SetUpdateState(true);
			FUpdateCount++;
		}

		public void EndUpdate()
		{
			FUpdateCount--;
			if (FUpdateCount == 0)
				SetUpdateState(false);
		}

		public void Free() => TObjectHelper.Free(this);

		public TStringsEnumerator GetEnumerator() => new TStringsEnumerator(this);

		/// <summary>
		/// Index of the first string equal to S by CompareStrings, or -1.
		/// </summary>
		public virtual int IndexOf([In] string S)
		{
			int Count = GetCount();
			for (int Result = 0; Result < Count; Result++)
				if (CompareStrings(Get(Result), S) == 0)
					return Result;
			return -1;
		}

		/// <summary>
		/// Objects are matched by reference.
		/// </summary>
		public int IndexOfObject(object AObject)
		{
			int Count = GetCount();
			for (int Result = 0; Result < Count; Result++)
				if (ReferenceEquals(GetObject(Result), AObject))
					return Result;
			return -1;
		}

		public virtual void InsertObject(int Index, [In] string S, object AObject)
		{
			Insert(Index, S);
			PutObject(Index, AObject);
		}

		/// <summary>
		/// Moves the string and its object from CurIndex to NewIndex.
		/// </summary>
		public virtual void Move(int CurIndex, int NewIndex)
		{
			if (CurIndex != NewIndex)
			{
				BeginUpdate();
				try
				{
					string TempString = Get(CurIndex);
					object TempObject = GetObject(CurIndex);
					Delete(CurIndex);
					InsertObject(NewIndex, TempString, TempObject);
				}
				finally
				{
					EndUpdate();
				}
			}
		}

		#region text

		/// <summary>
		/// Every string followed by a line break (CRLF), the last one too.
		/// </summary>
		public virtual string GetTextStr()
		{
			StringBuilder Result = new StringBuilder();
			int Count = GetCount();
			for (int I = 0; I < Count; I++)
			{
				Result.Append(Get(I));
				Result.Append("\r\n");	// sLineBreak
			}
			return Result.ToString();
		}

		/// <summary>
		/// Replaces the list with the lines of Value. A line ends at CR, LF or CRLF; a break at
		/// the very end does not start another, empty line.
		/// </summary>
		public virtual void SetTextStr([In] string Value)
		{
			BeginUpdate();
			try
			{
				Clear();
				if (Value != null)
				{
					int P = 0;
					int Len = Value.Length;
					while (P < Len)
					{
						int Start = P;
						while (P < Len && Value[P] != '\r' && Value[P] != '\n')
							P++;
						Add(Value.Substring(Start, P - Start));
						if (P < Len && Value[P] == '\r')
							P++;
						if (P < Len && Value[P] == '\n')
							P++;
					}
				}
			}
			finally
			{
				EndUpdate();
			}
		}

		/// <summary>
		/// Reads the rest of Stream as text. A byte-order mark picks UTF-8 or UTF-16 (LE/BE);
		/// without one the bytes are read as UTF-8 when they are valid UTF-8, else in the ANSI
		/// code page.
		/// </summary>
		public virtual void LoadFromStream(TStream Stream) => LoadFromStream(Stream, null);

		/// <summary>
		/// Reads the rest of Stream as text in the given encoding; null detects it as above.
		/// </summary>
		public virtual void LoadFromStream(TStream Stream, Encoding AEncoding)
		{
			BeginUpdate();
			try
			{
				int Size = (int)(Stream.Size - Stream.Position);
				byte[] Buffer = new byte[Size];
				Stream.ReadBuffer(Buffer, Size);
				SetTextStr(AEncoding == null ? DecodeText(Buffer) : AEncoding.GetString(Buffer));
			}
			finally
			{
				EndUpdate();
			}
		}

		internal static string DecodeText(byte[] Buffer)
		{
			if (Buffer.Length >= 3 && Buffer[0] == 0xEF && Buffer[1] == 0xBB && Buffer[2] == 0xBF)
				return Encoding.UTF8.GetString(Buffer, 3, Buffer.Length - 3);
			if (Buffer.Length >= 2 && Buffer[0] == 0xFF && Buffer[1] == 0xFE)
				return Encoding.Unicode.GetString(Buffer, 2, Buffer.Length - 2);
			if (Buffer.Length >= 2 && Buffer[0] == 0xFE && Buffer[1] == 0xFF)
				return Encoding.BigEndianUnicode.GetString(Buffer, 2, Buffer.Length - 2);
			try
			{
				return new UTF8Encoding(false, true).GetString(Buffer);
			}
			catch (DecoderFallbackException)
			{
				return Borland.Delphi.Units.System.AnsiEncoding.GetString(Buffer);
			}
		}

		/// <summary>
		/// Writes Text in the ANSI code page, without a byte-order mark.
		/// </summary>
		public virtual void SaveToStream(TStream Stream)
		{
			byte[] Buffer = Borland.Delphi.Units.System.AnsiEncoding.GetBytes(GetTextStr());
			Stream.WriteBuffer(Buffer, Buffer.Length);
		}

		public virtual void LoadFromFile([In] string FileName)
		{
			TStream Stream = new TFileStream(FileName, 32);	// fmOpenRead or fmShareDenyWrite
			try
			{
				LoadFromStream(Stream);
			}
			finally
			{
				Stream.Free();
			}
		}

		#endregion

		#region properties

		public string get_Strings(int Index) => Get(Index);

		public void set_Strings(int Index, [In] string Value) => Put(Index, Value);

		public object get_Objects(int Index) => GetObject(Index);

		public void set_Objects(int Index, object Value) => PutObject(Index, Value);

		[Browsable(false)]
		public int Count => GetCount();

		[Browsable(false)]
		public string this[int Index]
		{
			get => Get(Index);
			set => Put(Index, value);
		}

		public string Text
		{
			get => GetTextStr();
			set => SetTextStr(value);
		}

		#endregion
	}
}
