using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// String list kept in an array of TStringItem. A sorted list keeps its order by
	/// CompareStrings (with or without case, per CaseSensitive) and finds strings by binary
	/// search; Duplicates says what Add does with a string that is already there.
	/// OnChanging and OnChange fire around each change, except inside BeginUpdate/EndUpdate,
	/// where they fire once for the whole batch.
	/// </summary>
	[TUnitName("Borland.Vcl.Classes")]
	public class TStringList : TStrings, IDisposable
	{
		internal TStringItem[] FList;
		internal int FCount;
		internal bool FSorted;
		internal TDuplicates FDuplicates;
		internal bool FCaseSensitive;
		internal TNotifyEvent FOnChange;
		internal TNotifyEvent FOnChanging;

		static TStringList()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTStringList : ClassReference
		{
			public static MetaTStringList Instance;

			static MetaTStringList()
			{
				Instance = new MetaTStringList();
				RuntimeHelpers.RunClassConstructor(typeof(TStringList).TypeHandle);
			}

			public MetaTStringList() : base() => FInstanceTypeHandle = typeof(TStringList).TypeHandle;

			public virtual object Create() => new TStringList();
		}

		public TStringList()
		{
			FList = new TStringItem[0];
		}

		private void Error([In] string ResID, int Data)
		{
			throw EStringListError.CreateFmt(EStringListError.EStringListErrorClass.Instance,
				Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), ResID), new object[] { Data });
		}

		private void CheckIndex(int Index, int Limit)
		{
			if (Index < 0 || Index > Limit)
				Error("Borland.Vcl.RTLConsts:SListIndexError", Index);
		}

		protected internal virtual void Changed()
		{
			if (FUpdateCount == 0 && FOnChange != null)
				FOnChange.Invoke(this);
		}

		protected internal virtual void Changing()
		{
			if (FUpdateCount == 0 && FOnChanging != null)
				FOnChanging.Invoke(this);
		}

		protected internal override void SetUpdateState(bool Updating)
		{
			if (Updating)
				Changing();
			else
				Changed();
		}

		/// <summary>
		/// Without case when CaseSensitive is false (the default), else ordinal.
		/// </summary>
		protected internal override int CompareStrings([In] string S1, [In] string S2)
		{
			if (FCaseSensitive)
				return Borland.Delphi.Units.System.CompareStrings(S1, S2);
			return Borland.Vcl.Units.SysUtils.CompareText(S1, S2);
		}

		#region storage

		protected internal override string Get(int Index)
		{
			CheckIndex(Index, FCount - 1);
			return FList[Index].FString;
		}

		protected internal override int GetCount() => FCount;

		protected internal override object GetObject(int Index)
		{
			CheckIndex(Index, FCount - 1);
			return FList[Index].FObject;
		}

		protected internal override void Put(int Index, [In] string S)
		{
			if (FSorted)
				Error("Borland.Vcl.RTLConsts:SSortedListError", 0);
			CheckIndex(Index, FCount - 1);
			Changing();
			FList[Index].FString = S;
			Changed();
		}

		protected internal override void PutObject(int Index, object AObject)
		{
			CheckIndex(Index, FCount - 1);
			Changing();
			FList[Index].FObject = AObject;
			Changed();
		}

		private void Grow()
		{
			int Capacity = FList.Length;
			int Delta;
			if (Capacity > 64)
				Delta = Capacity / 4;
			else if (Capacity > 8)
				Delta = 16;
			else
				Delta = 4;
			Array.Resize(ref FList, Capacity + Delta);
		}

		internal void InsertItem(int Index, [In] string S, object AObject)
		{
			Changing();
			if (FCount == FList.Length)
				Grow();
			if (Index < FCount)
				Array.Copy(FList, Index, FList, Index + 1, FCount - Index);
			FList[Index].FString = S;
			FList[Index].FObject = AObject;
			FCount++;
			Changed();
		}

		internal void ExchangeItems(int Index1, int Index2)
		{
			TStringItem Temp = FList[Index1];
			FList[Index1] = FList[Index2];
			FList[Index2] = Temp;
		}

		#endregion

		/// <summary>
		/// On a sorted list the string goes to its sorted place; if it is already there,
		/// dupIgnore returns the index of the one there, dupError raises EStringListError.
		/// </summary>
		public override int AddObject([In] string S, object AObject)
		{
			int Result;
			if (!FSorted)
				Result = FCount;
			else if (Find(S, out Result))
			{
				switch (FDuplicates)
				{
					case TDuplicates.dupIgnore:
						return Result;
					case TDuplicates.dupError:
						Error("Borland.Vcl.RTLConsts:SDuplicateString", 0);
						break;
				}
			}
			InsertItem(Result, S, AObject);
			return Result;
		}

		public override int Add([In] string S) => AddObject(S, null);

		public override void Clear()
		{
			if (FCount != 0)
			{
				Changing();
				FCount = 0;
				FList = new TStringItem[0];
				Changed();
			}
		}

		public override void Delete(int Index)
		{
			CheckIndex(Index, FCount - 1);
			Changing();
			FCount--;
			if (Index < FCount)
				Array.Copy(FList, Index + 1, FList, Index, FCount - Index);
			FList[FCount] = default(TStringItem);
			Changed();
		}

		/// <summary>
		/// Binary search of a sorted list. True when S is there; Index is then its position
		/// (the first of equal strings unless Duplicates is dupAccept), else the position
		/// where S would be inserted.
		/// </summary>
		public virtual bool Find([In] string S, out int Index)
		{
			bool Result = false;
			int L = 0;
			int H = FCount - 1;
			while (L <= H)
			{
				int I = (L + H) >> 1;
				int C = CompareStrings(FList[I].FString, S);
				if (C < 0)
					L = I + 1;
				else
				{
					H = I - 1;
					if (C == 0)
					{
						Result = true;
						if (FDuplicates != TDuplicates.dupAccept)
							L = I;
					}
				}
			}
			Index = L;
			return Result;
		}

		public override int IndexOf([In] string S)
		{
			if (!FSorted)
				return base.IndexOf(S);
			int Result;
			if (!Find(S, out Result))
				Result = -1;
			return Result;
		}

		public override void Insert(int Index, [In] string S)
		{
			InsertObject(Index, S, null);
		}

		/// <summary>
		/// A sorted list takes no string at a chosen place: EStringListError.
		/// </summary>
		public override void InsertObject(int Index, [In] string S, object AObject)
		{
			if (FSorted)
				Error("Borland.Vcl.RTLConsts:SSortedListError", 0);
			CheckIndex(Index, FCount);
			InsertItem(Index, S, AObject);
		}

		private void QuickSort(int L, int R)
		{
			int I;
			do
			{
				I = L;
				int J = R;
				int P = (L + R) >> 1;
				do
				{
					while (CompareStrings(FList[I].FString, FList[P].FString) < 0)
						I++;
					while (CompareStrings(FList[J].FString, FList[P].FString) > 0)
						J--;
					if (I <= J)
					{
						ExchangeItems(I, J);
						if (P == I)
							P = J;
						else if (P == J)
							P = I;
						I++;
						J--;
					}
				} while (I <= J);
				if (L < J)
					QuickSort(L, J);
				L = I;
			} while (I < R);
		}

		public virtual void Sort()
		{
			if (FCount > 1)
			{
				Changing();
				QuickSort(0, FCount - 1);
				Changed();
			}
		}

		#region properties

		public void set_OnChange(TNotifyEvent Value) => FOnChange = Value;

		public void set_OnChanging(TNotifyEvent Value) => FOnChanging = Value;

		/// <summary>
		/// The list keeps one handler: adding one replaces the one before.
		/// </summary>
		public event TNotifyEvent OnChange
		{
			add => set_OnChange(value);
			remove
			{
				if (FOnChange == value)
					set_OnChange(null);
			}
		}

		public event TNotifyEvent OnChanging
		{
			add => set_OnChanging(value);
			remove
			{
				if (FOnChanging == value)
					set_OnChanging(null);
			}
		}

		/// <summary>
		/// Switching to sorted sorts the list at once.
		/// </summary>
		public bool Sorted
		{
			get => FSorted;
			set
			{
				if (FSorted != value)
				{
					if (value)
						Sort();
					FSorted = value;
				}
			}
		}

		/// <summary>
		/// A sorted list is sorted again under the new comparison.
		/// </summary>
		public bool CaseSensitive
		{
			get => FCaseSensitive;
			set
			{
				if (FCaseSensitive != value)
				{
					FCaseSensitive = value;
					if (FSorted)
						Sort();
				}
			}
		}

		public TDuplicates Duplicates
		{
			get => FDuplicates;
			set => FDuplicates = value;
		}

		#endregion

		public void Dispose()
		{
			FOnChange = null;
			FOnChanging = null;
			FCount = 0;
			FList = new TStringItem[0];
		}
	}
}
