using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// What happened to an item of a TList: Notify is told after it was added, taken out
	/// without being freed (Extract), or deleted.
	/// </summary>
	public enum TListNotification
	{
		lnAdded,
		lnExtracted,
		lnDeleted
	}

	/// <summary>
	/// Compares two list items: negative when Item1 sorts first, 0 when they are equal,
	/// positive when Item2 sorts first.
	/// </summary>
	public delegate int TListSortCompare(object Item1, object Item2);

	/// <summary>
	/// What a sorted list does with a string it already holds: drop it, keep both, or raise
	/// an error.
	/// </summary>
	public enum TDuplicates
	{
		dupIgnore,
		dupAccept,
		dupError
	}

	/// <summary>
	/// List of object references. FList is an array of FCapacity slots of which the first
	/// FCount are in use; it grows in steps (Grow) as items are added.
	/// </summary>
	[TUnitName("Borland.Vcl.Classes")]
	public class TList : IDisposable
	{
		internal object[] FList;
		internal int FCount;
		internal int FCapacity;

		static TList()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTList : ClassReference
		{
			public static MetaTList Instance;

			static MetaTList()
			{
				Instance = new MetaTList();
				RuntimeHelpers.RunClassConstructor(typeof(TList).TypeHandle);
			}

			public MetaTList() : base() => FInstanceTypeHandle = typeof(TList).TypeHandle;

			public virtual object Create() => new TList();
		}

		public TList()
		{
			FList = new object[0];
		}

		/// <summary>
		/// Raises EListError with Msg formatted with Data (Msg holds a %d, e.g. the bad index).
		/// </summary>
		[TMethod(4)]
		public static void Error(MetaTList Self, [In] string Msg, int Data)
		{
			throw EListError.CreateFmt(EListError.EListErrorClass.EListErrorPrototype, Msg, new object[] { Data });
		}

		private static void IndexError(int Index)
		{
			Error(MetaTList.Instance, Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SListIndexError"), Index);
		}

		public int Add(object Item)
		{
			int Result = FCount;
			if (Result == FCapacity)
				Grow();
			FList[Result] = Item;
			FCount++;
			if (Item != null)
				Notify(Item, TListNotification.lnAdded);
			return Result;
		}

		public virtual void Clear()
		{
			SetCount(0);
			SetCapacity(0);
		}

		public void Delete(int Index)
		{
			if (Index < 0 || Index >= FCount)
				IndexError(Index);
			object Temp = FList[Index];
			FCount--;
			// The items after Index move down one slot, and the freed slot at the end is cleared.
			if (Index < FCount)
				Array.Copy(FList, Index + 1, FList, Index, FCount - Index);
			FList[FCount] = null;
			if (Temp != null)
				Notify(Temp, TListNotification.lnDeleted);
		}

		/// <summary>
		/// Capacity grows by a quarter above 64 slots, by 16 above 8 slots, and by 4 below.
		/// </summary>
		protected internal virtual void Grow()
		{
			int Delta;
			if (FCapacity > 64)
				Delta = FCapacity / 4;
			else if (FCapacity > 8)
				Delta = 16;
			else
				Delta = 4;
			SetCapacity(FCapacity + Delta);
		}

		protected internal object Get(int Index)
		{
			if (Index < 0 || Index >= FCount)
				IndexError(Index);
			return FList[Index];
		}

		/// <summary>
		/// Items are matched by reference; the result is the first match, or -1.
		/// </summary>
		public int IndexOf(object Item)
		{
			int Result = 0;
			while (Result < FCount && !ReferenceEquals(FList[Result], Item))
				Result++;
			if (Result == FCount)
				Result = -1;
			return Result;
		}

		public void Insert(int Index, object Item)
		{
			if (Index < 0 || Index > FCount)
				IndexError(Index);
			if (FCount == FCapacity)
				Grow();
			if (Index < FCount)
				Array.Copy(FList, Index, FList, Index + 1, FCount - Index);
			FList[Index] = Item;
			FCount++;
			if (Item != null)
				Notify(Item, TListNotification.lnAdded);
		}

		public object Last() => Get(FCount - 1);

		/// <summary>
		/// Replacing an item tells Notify that the old one was deleted and the new one added.
		/// </summary>
		protected internal void Put(int Index, object Item)
		{
			if (Index < 0 || Index >= FCount)
				IndexError(Index);
			if (!ReferenceEquals(Item, FList[Index]))
			{
				object Temp = FList[Index];
				FList[Index] = Item;
				if (Temp != null)
					Notify(Temp, TListNotification.lnDeleted);
				if (Item != null)
					Notify(Item, TListNotification.lnAdded);
			}
		}

		public int Remove(object Item)
		{
			int Result = IndexOf(Item);
			if (Result >= 0)
				Delete(Result);
			return Result;
		}

		/// <summary>
		/// Called after an item came into the list or left it. TList does nothing here;
		/// TObjectList frees the objects it owns.
		/// </summary>
		protected internal virtual void Notify(object Ptr, TListNotification Action)
		{
		}

		protected internal void SetCapacity(int NewCapacity)
		{
			if (NewCapacity < FCount)
				Error(MetaTList.Instance, Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SListCapacityError"), NewCapacity);
			if (NewCapacity != FCapacity)
			{
				Array.Resize(ref FList, NewCapacity);
				FCapacity = NewCapacity;
			}
		}

		/// <summary>
		/// A larger count appends null items; a smaller one deletes the items past the new end,
		/// last first, so each is notified.
		/// </summary>
		protected internal void SetCount(int NewCount)
		{
			if (NewCount < 0)
				Error(MetaTList.Instance, Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SListCountError"), NewCount);
			if (NewCount > FCapacity)
				SetCapacity(NewCount);
			if (NewCount > FCount)
				Array.Clear(FList, FCount, NewCount - FCount);
			else
				for (int I = FCount - 1; I >= NewCount; I--)
					Delete(I);
			FCount = NewCount;
		}

		/// <summary>
		/// Same as Free: the items are deleted, so a TObjectList frees the objects it owns.
		/// </summary>
		public void Dispose() => Clear();

		public void Free() => TObjectHelper.Free(this);

		public int Capacity
		{
			get => FCapacity;
			set => SetCapacity(value);
		}

		public int Count
		{
			get => FCount;
			set => SetCount(value);
		}

		[IndexerName("Items"), Browsable(false)]
		public object this[int Index]
		{
			get => Get(Index);
			set => Put(Index, value);
		}

		/// <summary>
		/// The storage array itself: Capacity slots, of which the first Count are items.
		/// </summary>
		[Browsable(false)]
		public object[] List => FList;
	}
}
