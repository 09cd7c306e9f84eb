using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// TList of objects. When OwnsObjects is set, an object deleted from the list (Delete,
	/// Remove, Clear, Free, or replaced through the indexer) is freed.
	/// </summary>
	[TUnitName("Borland.Vcl.Contnrs")]
	public class TObjectList : TList
	{
		internal bool FOwnsObjects;

		static TObjectList()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Contnrs).TypeHandle);
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTObjectList : MetaTList
		{
			public static MetaTObjectList Instance;

			static MetaTObjectList()
			{
				Instance = new MetaTObjectList();
				RuntimeHelpers.RunClassConstructor(typeof(TObjectList).TypeHandle);
			}

			public MetaTObjectList() : base()
			{
				FInstanceTypeHandle = typeof(TObjectList).TypeHandle;
				FClassParent = MetaTList.Instance;
			}

			public override object Create() => new TObjectList();

			public virtual object Create(bool AOwnsObjects) => new TObjectList(AOwnsObjects);
		}

		public TObjectList() : this(true)
		{
		}

		public TObjectList(bool AOwnsObjects)
		{
			FOwnsObjects = AOwnsObjects;
		}

		protected internal override void Notify(object Ptr, TListNotification Action)
		{
			if (FOwnsObjects && Action == TListNotification.lnDeleted)
				TObjectHelper.Free(Ptr);
			base.Notify(Ptr, Action);
		}
	}

	/// <summary>
	/// Base of TStack: Push and Pop work on the items of FList; the subclass decides where
	/// Push puts an item (PushItem).
	/// </summary>
	[TUnitName("Borland.Vcl.Contnrs")]
	public abstract class TOrderedList
	{
		internal TList FList;

		static TOrderedList()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Contnrs).TypeHandle);
		}

		protected TOrderedList()
		{
			FList = new TList();
		}

		protected internal abstract void PushItem(object AItem);

		/// <summary>
		/// Takes the last item of the list out and returns it.
		/// </summary>
		protected internal virtual object PopItem()
		{
			object Result = PeekItem();
			FList.Delete(FList.Count - 1);
			return Result;
		}

		protected internal virtual object PeekItem() => FList[FList.Count - 1];

		public int Count() => FList.Count;

		public object Push(object AItem)
		{
			PushItem(AItem);
			return AItem;
		}

		public object Pop() => PopItem();

		public object Peek() => PeekItem();

		public void Free() => FList.Free();
	}

	/// <summary>
	/// Last in, first out: Push appends, Pop and Peek take the last item.
	/// </summary>
	[TUnitName("Borland.Vcl.Contnrs")]
	public class TStack : TOrderedList
	{
		static TStack()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Contnrs).TypeHandle);
		}

		protected internal override void PushItem(object AItem)
		{
			FList.Add(AItem);
		}
	}
}
