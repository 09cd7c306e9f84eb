/*
 * A generic list wrapper with an optional sorted mode, built on TList<T>, a thin List<T> subclass.
 * TTntList<T> keeps its items in FList and sends every ordering decision through its virtual
 * Compare, which it also hands to List<T>.Sort and BinarySearch by passing itself as the
 * IComparer<T>. While Sorted is true, Add and IndexOf use binary search to place or find items,
 * and Insert, Exchange and Move refuse to run. While Sorted is false, items keep their insertion
 * order and lookups are linear. TTntIntegerList specialises the list for int, adding comma-text
 * conversion and a sort that uses a caller's compare function for a single call.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;

namespace TntLXClasses
{
	/// <summary>
	/// Adds nothing to List&lt;T&gt; but a class-reference factory and a static constructor that
	/// initialises the TntLXClasses unit. Its three constructors map straight onto List&lt;T&gt;'s.
	/// </summary>
	[Borland.Delphi.TUnitName("TntLXClasses")]
	public class TList<T> : global::System.Collections.Generic.List<T>
	{
		
		[System.Runtime.InteropServices.ComVisible(false)]
		[CLSCompliant(false)]
		public class TListClassRef : Borland.Delphi.ClassReference
		{
			public static TListClassRef Instance;
			public TListClassRef()
			{
				FInstanceTypeHandle = typeof(TntLXClasses.TList<>).TypeHandle;
			}
			
			/// <summary>
			/// Static state belongs to each closed generic type, so every T gets its own Instance
			/// and its own run of this constructor.
			/// </summary>
			static TListClassRef()
			{
				Instance = new TntLXClasses.TList<T>.TListClassRef();
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TntLXClasses.TList<T>).TypeHandle);
			}
			
			
			public virtual object CreateInstance()
			{
				return new TntLXClasses.TList<T>();
			}
			
			public virtual object CreateInstance(int capacity)
			{
				return new TntLXClasses.TList<T>(capacity);
			}
			
			public virtual object CreateInstance(global::System.Collections.Generic.IEnumerable<T> collection)
			{
				return new TntLXClasses.TList<T>(collection);
			}
			
		}
		
		static TList()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::TntLXClasses.Units.TntLXClasses).TypeHandle);
		}
		
		public TList() : base()
		{
		}
		
		
		public TList(int capacity) : base(capacity)
		{
		}
		
		
		public TList(global::System.Collections.Generic.IEnumerable<T> collection) : base(collection)
		{
		}
		
	}
	
	[Borland.Delphi.TUnitName("TntLXClasses")]
	public partial class TTntList<T> : global::System.Collections.IEnumerable, global::System.Collections.Generic.IComparer<T>, global::System.IDisposable
	{
		/// <summary>
		/// True means FList is kept in Compare order. Add, Find and IndexOf rely on that order.
		/// </summary>
		internal bool FSorted;
		/// <summary>
		/// Comparer&lt;T&gt;.Default, used by Compare unless a subclass overrides it. For a T that
		/// implements no IComparable interface, its Compare throws at the first comparison.
		/// </summary>
		internal global::System.Collections.Generic.IComparer<T> FDefaultComparer;
		/// <summary>
		/// The storage behind every read and write; Dispose frees it.
		/// </summary>
		protected internal TntLXClasses.TList<T> FList;
		/// <summary>
		/// Set by Dispose so that a second call does nothing.
		/// </summary>
		protected internal bool Disposed_;
		
		/// <summary>
		/// Only a real change of value does anything. Switching Sorted on sorts the current items;
		/// switching it off leaves them where they are. List&lt;T&gt;.Sort is not stable, so equal
		/// items may swap places.
		/// </summary>
		internal void SetSorted([global::System.Runtime.InteropServices.In] bool Value)
		{
			if (Sorted != Value)
			{
				FSorted = Value;
				if (Sorted)
					Sort();
			}
		}
		
		
		protected internal T Get(int Index)
		{
			var result = default(T);
			result = FList[Index];
			return result;
		}
		
		protected internal void Put(int Index, [global::System.Runtime.InteropServices.In] T Value)
		{
			FList[Index] = Value;
		}
		
		protected internal int GetCount()
		{
			var result = (int)0;
			result = FList.Count;
			return result;
		}
		
		protected internal void Sort()
		{
			FList.Sort(this as global::System.Collections.Generic.IComparer<T>);
		}
		
		/// <summary>
		/// Virtual so that subclasses can change the order used by Sort, Add, Find, IndexOf and
		/// Equals. The explicit interface method below forwards here, which is what lets the list
		/// pass itself as the comparer.
		/// </summary>
		protected internal virtual int Compare(T Left, T Right)
		{
			var result = (int)0;
			result = FDefaultComparer.Compare(Left, Right);
			return result;
		}
		
		int global::System.Collections.Generic.IComparer<T>.Compare(T Left, T Right)
		{
			return this.Compare(Left, Right);
		}
		
		/// <summary>
		/// Factory object for TTntList&lt;T&gt;; it mirrors only the parameterless constructor.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		[CLSCompliant(false)]
		public class ListClassRef : Borland.Delphi.ClassReference
		{
			public static ListClassRef Instance;
			public ListClassRef()
			{
				FInstanceTypeHandle = typeof(TntLXClasses.TTntList<>).TypeHandle;
			}
			
			static ListClassRef()
			{
				Instance = new TntLXClasses.TTntList<T>.ListClassRef();
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TntLXClasses.TTntList<T>).TypeHandle);
			}
			
			
			public virtual object CreateInstance()
			{
				return new TntLXClasses.TTntList<T>();
			}
			
		}
		
		public TTntList()
		{
			FList = new TntLXClasses.TList<T>();
			FSorted = false;
			FDefaultComparer = global::System.Collections.Generic.Comparer<T>.Default;
		}
		
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				Borland.Delphi.TObjectHelper.Free(FList);
				Disposed_ = true;
			}
		}
		
		/// <summary>
		/// Returns the inner list's enumerator. Changing the list during enumeration therefore
		/// makes MoveNext throw, as List&lt;T&gt; enumerators do.
		/// </summary>
		public global::System.Collections.IEnumerator GetEnumerator()
		{
			var result = (global::System.Collections.IEnumerator)null;
			result = FList.GetEnumerator();
			return result;
		}
		
		/// <summary>
		/// Unsorted: appends the item and returns the old Count. Sorted: Find gives the insertion
		/// point, or the index of an equal item, and the item is inserted there, so duplicates are
		/// allowed. Example: sorted [1,3,5] with Add(4) has Find return false with Index 2, the
		/// list becomes [1,3,4,5], and 2 is returned.
		/// </summary>
		public int Add(T Item)
		{
			var result = (int)0;
			if (!Sorted)
				result = FList.Count; else Find(Item, out result);
			FList.Insert(result, Item);
			return result;
		}
		
		/// <summary>
		/// Copies the other list's items one at a time through Add, so a sorted target keeps its
		/// order. The upper bound f_u is fixed from List.Count before the first Add. An empty
		/// source gives i = -1 and the loop is skipped.
		/// </summary>
		public void AddList(TntLXClasses.TTntList<T> List)
		{
			int f_ = 0;
			int i = 0;
			i = checked(List.Count-1);
			if (i >= f_)
			{
				int f_u = checked(i+1);
				do
				{
					Add(List[f_]);
					f_ = unchecked(f_+1);
				}
				while (!(f_ == f_u));
			}
		}
		
		/// <summary>
		/// Positional insert is refused in sorted mode because an arbitrary index could break the
		/// order that Find depends on.
		/// </summary>
		public void Insert(int Index, [global::System.Runtime.InteropServices.In] T Item)
		{
			if (Sorted)
				throw new TntSysUtils.ETntGeneralError("Cannot insert into sorted list.");
			FList.Insert(Index, Item);
		}
		
		public void Delete(int Index)
		{
			FList.RemoveAt(Index);
		}
		
		/// <summary>
		/// Replaces the item that IndexOf finds. In sorted mode the item is removed and the new
		/// value re-added, so it lands at its sorted position; otherwise it is overwritten in
		/// place. A value that is not present leaves the list unchanged, and only one matching item
		/// is replaced.
		/// </summary>
		public void ChangeValue(T Value, T NewValue)
		{
			var idx = (int)0;
			idx = IndexOf(Value);
			if (idx != -1)
			{
				if (Sorted)
				{
					Delete(idx);
					Add(NewValue);
				}
				else
					Put(idx, NewValue);
			}
		}
		
		/// <summary>
		/// Same as Remove: deletes one matching item if there is one, and otherwise does nothing.
		/// </summary>
		public void DeleteValue(T Value)
		{
			Remove(Value);
		}
		
		public void Remove(T Value)
		{
			var idx = (int)0;
			idx = IndexOf(Value);
			if (idx != -1)
				Delete(idx);
		}
		
		/// <summary>
		/// Swaps two items through a temporary, and is refused in sorted mode. Index checks are
		/// left to the inner list's indexer.
		/// </summary>
		public void Exchange(int Index1, int Index2)
		{
			var tempItem = default(T);
			if (Sorted)
				throw new TntSysUtils.ETntInternalError("Internal Error: Cannot exhange items in a sorted list.");
			tempItem = FList[Index1];
			FList[Index1] = FList[Index2];
			FList[Index2] = tempItem;
		}
		
		/// <summary>
		/// Takes the item out of Index1 and reinserts it at Index2, counted after the removal.
		/// Example: [a,b,c] with Move(0,2) removes a to give [b,c], then inserts at 2 to give
		/// [b,c,a]. Index2 is checked against Count before anything is removed, so a bad target
		/// raises EListError and leaves the list unchanged. Equal indexes do nothing.
		/// </summary>
		public void Move(int Index1, int Index2)
		{
			var tempItem = default(T);
			if (Sorted)
				throw new TntSysUtils.ETntInternalError("Internal Error: Cannot move items in a sorted list.");
			if (Index1 != Index2)
			{
				if (Index2 < 0 || Index2 >= Count)
					throw Borland.Vcl.EListError.CreateFmt(Borland.Vcl.EListError.EListErrorClass.EListErrorPrototype, Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SListIndexError"), new object[] { Index2 });
				tempItem = FList[Index1];
				FList.RemoveAt(Index1);
				FList.Insert(Index2, tempItem);
			}
		}
		
		public void Clear()
		{
			FList.Clear();
		}
		
		/// <summary>
		/// Sorts with the given comparer and leaves Sorted as it is. In sorted mode, later Find and
		/// Add calls still use Compare, not this comparer.
		/// </summary>
		public void CustomSort(global::System.Collections.Generic.IComparer<T> Compare)
		{
			FList.Sort(Compare);
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public int Count
		{
		get { return GetCount(); }
		}
		
		[global::System.Runtime.CompilerServices.IndexerName("Items")]
		[global::System.ComponentModel.Browsable(false)]
		public T this[int Index]
		{
			get
			{
				var result = default(T);
				result = Get(Index);
				return result;
			}
			
		[param:global::System.Runtime.InteropServices.In]
		set { Put(Index, value); }
		}
		
		/// <summary>
		/// On an empty list the index is -1, and the inner List&lt;T&gt; indexer throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public T Last()
		{
			var result = default(T);
			result = this[checked(Count - 1)];
			return result;
		}
		
		/// <summary>
		/// Two lists are equal when their counts match and each pair at the same index compares as
		/// 0 under this list's Compare, so order matters and AList's own comparer is ignored.
		/// Example: [1,2] and [2,1] are not equal. This overloads object.Equals and does not
		/// override it.
		/// </summary>
		public bool Equals(TntLXClasses.TTntList<T> AList)
		{
			var result = false;
			int f_ = 0;
			int i = 0;
			result = true;
			if (Count != AList.Count)
				result = false; else
			{
				f_ = 0;
				i = checked(Count-1);
				if (i >= f_)
				{
					int f_u = checked(i+1);
					do
					{
						if (Compare(FList[f_], AList[f_]) != 0)
						{
							result = false;
							break;
						}
						f_ = unchecked(f_+1);
					}
					while (!(f_ == f_u));
				}
			}
			return result;
		}
		
		/// <summary>
		/// List&lt;T&gt;.BinarySearch returns either a match's index or the bitwise complement of
		/// the insertion point. Undoing the complement means Index is a usable insertion index in
		/// both cases. Example: in [1,3,5], Find(4) gets ~2 = -3 back and returns false with Index
		/// 2. With duplicates the match may be any of them, and the result means something only
		/// when the items are in Compare order.
		/// </summary>
		public bool Find([global::System.Runtime.InteropServices.In] T Item, out int Index)
		{
			var result = false;
			Index = FList.BinarySearch(Item, this as global::System.Collections.Generic.IComparer<T>);
			result = 0 <= Index;
			if (!result)
				Index = ~Index;
			return result;
		}
		
		/// <summary>
		/// Unsorted: List&lt;T&gt;.IndexOf, which uses EqualityComparer&lt;T&gt;.Default rather
		/// than Compare and returns the first match. Sorted: a binary search with Compare, giving
		/// -1 when the item is absent.
		/// </summary>
		public int IndexOf(T Item)
		{
			var result = (int)0;
			if (!Sorted)
				result = FList.IndexOf(Item); else if (!Find(Item, out result))
				result = -1;
			return result;
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public bool Sorted
		{
			get { return FSorted; }
		[param:global::System.Runtime.InteropServices.In]
		set { SetSorted(value); }
		}
		
		/// <summary>
		/// With AllowDuplicates, the values go into a temporary unsorted list and then through
		/// AddList, so each one still passes through Add. Without it, a value is added only if
		/// IndexOf misses, which also drops repeats inside Values: [2,2,3] added to an empty list
		/// gives [2,3].
		/// </summary>
		public void AddArray([global::System.Runtime.InteropServices.In] T[] Values, [global::System.Runtime.InteropServices.DefaultParameterValue(true)] bool AllowDuplicates)
		{
			TntLXClasses.TTntList<T> AList = default(TntLXClasses.TTntList<T>);
			var v = default(T);
			v = default(T);
			if (AllowDuplicates)
			{
				AList = new TntLXClasses.TTntList<T>();
				try
				{
					AList.LoadFromArray(Values);
					AddList(AList);
				}
				finally
				{
					// Freed in finally, so the temporary list is released even if an Add throws.
					AList.Free();
				}
			}
			else
			{
				// Values is walked through the non-generic IEnumerable, so each element comes back
				// as object and is cast back to T.
				var e_ = ((global::System.Collections.IEnumerable)Values).GetEnumerator();
				try
				{
					while (e_.MoveNext())
					{
						v = (T)e_.Current;
						if (IndexOf(v) == -1)
							Add(v);
					}
				}
				finally
				{
					var dis = e_ as global::System.IDisposable;
					if (dis != null)
						dis.Dispose();
					dis = null;
					e_ = null;
				}
			}
		}
		
		/// <summary>
		/// Replaces the contents. A null array counts as length 0, which just clears the list.
		/// Items are appended as they come and then sorted once if Sorted is set, rather than
		/// inserted one at a time.
		/// </summary>
		public void LoadFromArray([global::System.Runtime.InteropServices.In] T[] Values)
		{
			int f_ = 0;
			int i = 0;
			FList.Clear();
			f_ = 0;
			i = checked((Values != null ? Values.Length : 0)-1);
			if (i >= f_)
			{
				int f_u = checked(i+1);
				do
				{
					FList.Add(Values[f_]);
					f_ = unchecked(f_+1);
				}
				while (!(f_ == f_u));
			}
			if (Sorted)
				Sort();
		}
		
		/// <summary>
		/// Returns a fresh copy, so changing the array does not change the list.
		/// </summary>
		public T[] ToArray()
		{
			var result = default(T[]);
			SaveToArray(ref result);
			return result;
		}
		
		/// <summary>
		/// Replaces Values with a new array holding a copy of the items in list order.
		/// </summary>
		public void SaveToArray(ref T[] Values)
		{
			Values = FList.ToArray();
		}
		
		/// <summary>
		/// Replaces the target's contents with a copy of this list's items. The target sorts them
		/// if its own Sorted is set.
		/// </summary>
		public void SaveToList(TntLXClasses.TTntList<T> List)
		{
			List.LoadFromArray(ToArray());
		}
		
		/// <summary>
		/// Works the other way round: this list's contents are replaced by List's items.
		/// </summary>
		public void LoadFromList(TntLXClasses.TTntList<T> List)
		{
			List.SaveToList(this);
		}
		
		/// <summary>
		/// Compares two arrays as sets. Each array is loaded into a sorted list with duplicates
		/// dropped, and the two lists are compared with Equals. Example: [3,1,3] and [1,3] both
		/// become [1,3], so the result is true. The finally block frees both lists after the result
		/// has been computed.
		/// </summary>
		[Borland.Delphi.TMethodAttribute(4u)]
		public static bool SameArraysWhenSorted(TntLXClasses.TTntList<T>.ListClassRef Self, [global::System.Runtime.InteropServices.In] T[] Values1, [global::System.Runtime.InteropServices.In] T[] Values2)
		{
			var result = false;
			TntLXClasses.TTntList<T> List1 = default(TntLXClasses.TTntList<T>);
			TntLXClasses.TTntList<T> List2 = default(TntLXClasses.TTntList<T>);
			List1 = new TntLXClasses.TTntList<T>();
			List2 = new TntLXClasses.TTntList<T>();
			try
			{
				List1.Sorted = true;
				List1.AddArray(Values1, false);
				List2.Sorted = true;
				List2.AddArray(Values2, false);
				result = List1.Equals(List2);
				return result;
			}
			finally
			{
				List1.Free();
				List2.Free();
			}
		}
		
		/// <summary>
		/// Free and the class-information members below forward to TObjectHelper. The static ones
		/// take the class reference as Self.
		/// </summary>
		public void Free()
		{
			Borland.Delphi.TObjectHelper.Free(this);
		}
		
		[return: Borland.Delphi.TAliasTypeAttribute(typeof(Borland.Delphi.ClassReference))]
		public Borland.Delphi.ClassReference ClassType()
		{
			return Borland.Delphi.TObjectHelper.ClassType(this);
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		public static string ClassName(TntLXClasses.TTntList<T>.ListClassRef Self)
		{
			return Borland.Delphi.TObjectHelper.ClassName(Self);
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		public static bool ClassNameIs(TntLXClasses.TTntList<T>.ListClassRef Self, [global::System.Runtime.InteropServices.In] string Name)
		{
			return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		[return: Borland.Delphi.TAliasTypeAttribute(typeof(Borland.Delphi.ClassReference))]
		public static Borland.Delphi.ClassReference ClassParent(TntLXClasses.TTntList<T>.ListClassRef Self)
		{
			return Borland.Delphi.TObjectHelper.ClassParent(Self);
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		public static global::System.Type ClassInfo(TntLXClasses.TTntList<T>.ListClassRef Self)
		{
			return Borland.Delphi.TObjectHelper.ClassInfo(Self);
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		public static bool InheritsFrom(TntLXClasses.TTntList<T>.ListClassRef Self, Borland.Delphi.ClassReference AClass)
		{
			return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		public static global::System.Reflection.MemberInfo MethodAddress(TntLXClasses.TTntList<T>.ListClassRef Self, [global::System.Runtime.InteropServices.In] string AName)
		{
			return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		public static string MethodName(TntLXClasses.TTntList<T>.ListClassRef Self, global::System.Reflection.MemberInfo ACode)
		{
			return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
		}
		
		public object FieldAddress([global::System.Runtime.InteropServices.In] string AName)
		{
			return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
		}
		
		public void Dispatch(ref object Message)
		{
			Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
		}
		
		static TTntList()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::TntLXClasses.Units.TntLXClasses).TypeHandle);
		}
		
	}
	
	[Borland.Delphi.TUnitName("TntLXClasses")]
	public class TTntIntegerList : TntLXClasses.TTntList<int>
	{
		/// <summary>
		/// Set only while CustomSort runs. While it is non-null, Compare uses it in place of the
		/// default int comparer.
		/// </summary>
		internal global::Borland.Vcl.TListSortCompare FCustomSortProc;
		
		/// <summary>
		/// Builds the comma text from a copy of the items in list order, using an int-array helper.
		/// </summary>
		internal string GetCommaText()
		{
			var result = (string)null;
			result = VeldeTec.Units.VeldeTec.IntArrayAsCommaText(ToArray());
			return result;
		}
		
		/// <summary>
		/// Replaces every item with the numbers parsed from Value. The list re-sorts them when
		/// Sorted is set.
		/// </summary>
		internal void SetCommaText([global::System.Runtime.InteropServices.In] string Value)
		{
			LoadFromArray(VeldeTec.Units.VeldeTec.CommaTextAsIntArray(Value));
		}
		
		static TTntIntegerList()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::TntLXClasses.Units.TntLXClasses).TypeHandle);
		}
		
		public TTntIntegerList()
		{
		}
		
		protected internal override int Compare(int Left, int Right)
		{
			if (FCustomSortProc != null)
				return FCustomSortProc.Invoke(Left, Right); else return base.Compare(Left, Right);
		}
		
		/// <summary>
		/// Passes the list itself as the comparer so that the sort reaches the overridden Compare,
		/// which calls the caller's function. The finally clears FCustomSortProc even if the sort
		/// throws. Later Add, Find and IndexOf calls then use default int order again, while the
		/// items stay in the caller's order.
		/// </summary>
		public void CustomSort(Borland.Vcl.TListSortCompare Compare)
		{
			FCustomSortProc = Compare;
			try
			{
				base.CustomSort(this);
			}
			finally
			{
				FCustomSortProc = null;
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		public string CommaText
		{
			get { return GetCommaText(); }
		[param:global::System.Runtime.InteropServices.In]
		set { SetCommaText(value); }
		}
		
		/// <summary>
		/// Class reference whose parent link is the TTntList&lt;int&gt; class reference. Its shared
		/// object is Instance3, kept apart from the inherited Instance field, which still holds the
		/// TTntList&lt;int&gt; reference.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		[CLSCompliant(false)]
		public class IntegerListClassRef : TntLXClasses.TTntList<int>.ListClassRef
		{
			public static IntegerListClassRef Instance3;
			public IntegerListClassRef()
			{
				FInstanceTypeHandle = typeof(TntLXClasses.TTntIntegerList).TypeHandle;
				FClassParent = TntLXClasses.TTntList<int>.ListClassRef.Instance;
			}
			
			static IntegerListClassRef()
			{
				Instance3 = new TntLXClasses.TTntIntegerList.IntegerListClassRef();
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TntLXClasses.TTntIntegerList).TypeHandle);
			}
			
			
			public virtual object CreateInstance()
			{
				return new TntLXClasses.TTntIntegerList();
			}
			
		}
		
	}
	
}
