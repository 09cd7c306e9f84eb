/*
 * An ordered list of items, all produced by one item factory, with change batching and designer
 * notification. Items enter through InsertItem. It checks the item's class, appends it, links it
 * back, gives it the next ID, and then fires the Added hook, Changed and a designer insert.
 * RemoveItem mirrors this. BeginUpdate, EndUpdate, Clear, Assign and Dispose share FUpdateCount:
 * while it is above zero, Changed skips Update, so bulk work ends in one Update. GetNamePath joins
 * the owner's path with the property name that GetPropName finds on the owner.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
	using ClassesUnit = Borland.Vcl.Units.Classes;
	[TUnitName("Borland.Vcl.Classes")]
	public class TCollection : MarshalByRefObject, IDesignCollection, IDisposable, IPersistentNamed//unit Borland.Vcl.Classes
	{
		#region initialization/finalization

		static TCollection()
		{
			// Runs the Classes unit's static initialization before this type is used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ClassesUnit).TypeHandle);
		}
		#endregion

		#region types

		[CLSCompliant(false), System.Runtime.InteropServices.ComVisible(false)]
		public class MetaTCollection : Borland.Delphi.ClassReference
		{
			public static MetaTCollection Instance;
			public MetaTCollection()
			{
				this.FInstanceTypeHandle = typeof(TCollection).TypeHandle;
			}
			static MetaTCollection()
			{
				Instance = new MetaTCollection();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCollection).TypeHandle);
			}
			/// <summary>
			/// Lets code holding only the class reference build a collection whose items come from
			/// the given factory.
			/// </summary>
			public virtual object Create([Borland.Delphi.TAliasType(typeof(TCollectionItem.ItemFactory))] TCollectionItem.ItemFactory ItemClass)
			{
				return new TCollection(ItemClass);
			}
		}

		#endregion

		#region implementation routines

		internal Int32 GetCapacity()
		{
			return this.FItems.Capacity;
		}

		internal Int32 GetCount()
		{
			return this.FItems.Count;
		}

		/// <summary>
		/// Returns the name of the owner's property that holds this collection. A non-empty
		/// FPropName wins. Otherwise, when there is an owner, the owner's class-typed properties
		/// are read in order. The first one whose value is this collection supplies the name, which
		/// is cached in FPropName. If none matches, the result stays empty and the scan repeats on
		/// the next call.
		/// </summary>
		internal String GetPropName()
		{
			Int32 I, LCount;
			System.Reflection.MemberInfo LPropInfo;
			MarshalByRefObject LOwner;
			String result;
			result = this.FPropName;
			LOwner = this.GetOwner();
			if ((Borland.Delphi.Units.System.CompareStrings(result, "") == 0) && (LOwner != null))
			{
				System.Reflection.MemberInfo[] LPropInfos;
				LPropInfos = Borland.Vcl.Units.TypInfo.GetPropInfos(
						TObjectHelper.ClassInfo(
								Borland.Delphi.Units.System.GetMetaClassOf(LOwner))
						);
				// A null property array counts as zero properties, so the loop is skipped.
				LCount = (LPropInfos != null ? LPropInfos.Length : 0);
				for (I = 0; I < LCount; I++)
				{
					LPropInfo = LPropInfos[I];
					if ((TTypeInfoHelper.Kind(TPropInfoHelper.PropType(LPropInfo)) == TTypeKind.tkClass)
							&& object.Equals(Borland.Vcl.Units.TypInfo.GetObjectProp(LOwner, LPropInfos[I], null), this))
					{
						this.FPropName = LPropInfo.Name;
						break;
					}
				}
				result = this.FPropName;
			}
			return result;
		}

		internal void InsertItem(TCollectionItem Item)
		{
			// Only instances of the factory's class are accepted; anything else goes to
			// TList.Error with the invalid-property message.
			if (!this.FItemClass.InstanceType().IsInstanceOfType(Item))
				TList.Error(TList.MetaTList.Instance,
									Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SInvalidProperty"), 0);
			this.FItems.Add(Item);
			// The back-reference and ID are set before SetItemName and the notifications, so
			// overrides of those see a fully linked item.
			Item.FCollection = this;
			Item.FID = this.FNextID;
			// FNextID only grows, so IDs are never reused. For example, if IDs 0, 1 and 2 were
			// issued and item 1 was removed, the next item still gets 3.
			this.FNextID++;
			this.SetItemName(Item);
			// Notify with cnAdded is what calls the Added hook.
			this.Notify(Item, TCollectionNotification.cnAdded);
			this.Changed();
			ClassesUnit.NotifyDesigner(this, Item, TOperation.opInsert);
		}

		internal void RemoveItem(TCollectionItem Item)
		{
			// cnExtracting is sent while the item is still in the list, so overrides can still
			// find it.
			this.Notify(Item, TCollectionNotification.cnExtracting);
			// Removing the last item by index avoids the search that Remove performs. Clear relies
			// on this path, since it always frees from the end.
			if (object.Equals((object)Item, this.FItems.Last()))
				this.FItems.Delete(this.FItems.Count - 1);
			else
				this.FItems.Remove(Item);
			// Clearing the back-reference marks the item as detached from this collection.
			Item.FCollection = null;
			ClassesUnit.NotifyDesigner(this, Item, TOperation.opRemove);
			this.Changed();
		}

		internal void SetCapacity(Int32 Value)
		{
			// An unchanged value is not written back to the list.
			if (Value != this.FItems.Capacity)
				this.FItems.Capacity = Value;
		}

		#endregion

		#region variables

		/// <summary>
		/// Factory that Add uses to build new items and that InsertItem uses to check item classes.
		/// </summary>
		internal TCollectionItem.ItemFactory FItemClass;
		internal TList FItems;
		/// <summary>
		/// Nesting depth of BeginUpdate calls; Changed calls Update only while this is zero.
		/// </summary>
		internal Int32 FUpdateCount;
		/// <summary>
		/// Next ID to hand out; it starts at the field default of 0.
		/// </summary>
		internal Int32 FNextID;
		/// <summary>
		/// Owner property name; it stays empty until set through PropName or found by GetPropName.
		/// </summary>
		internal String FPropName;
		/// <summary>
		/// Set by Dispose so that later Dispose calls do nothing.
		/// </summary>
		protected internal Boolean Disposed_;

		#region properties

		[Browsable(false)]
		public Int32 Capacity
		{
			get
			{
				return GetCapacity();
			}
			set
			{
				SetCapacity(value);
			}
		}

		[Browsable(false)]
		public Int32 Count
		{
			get
			{
				return GetCount();
			}
		}

		[Browsable(false), TAliasType(typeof(TCollectionItem.ItemFactory))]
		public TCollectionItem.ItemFactory ItemClass
		{
			[return: TAliasType(typeof(TCollectionItem.ItemFactory))]
			get
			{
				return FItemClass;
			}
		}

		/// <summary>
		/// Reading returns the stored item. Writing copies the value's contents into the existing
		/// item through SetItem rather than replacing the reference.
		/// </summary>
		[IndexerName("Items"), Browsable(false)]
		public TCollectionItem this[Int32 Index]
		{
			get
			{
				return this.GetItem(Index);
			}
			set
			{
				this.SetItem(Index, value);
			}
		}

		protected internal Int32 NextID
		{
			get
			{
				return this.FNextID;
			}
		}
		protected internal String PropName
		{
			get
			{
				return GetPropName();
			}
			set
			{
				this.FPropName = value;
			}
		}

		protected internal Int32 UpdateCount
		{
			get
			{
				return this.FUpdateCount;
			}
		}
		#endregion

		#endregion

		#region methods

		/// <summary>
		/// The designer is told about the new collection only after the factory and the list are in
		/// place.
		/// </summary>
		public TCollection([TAliasType(typeof(TCollectionItem.ItemFactory))] TCollectionItem.ItemFactory ItemClass)
        {
			TPersistentHelper.Create(this);
			this.FItemClass = ItemClass;
			this.FItems = new TList();
			ClassesUnit.NotifyDesigner(this, this, TOperation.opInsert);
		}
		protected internal virtual void Added(ref TCollectionItem Item)
		{
			return;
		}

		protected internal virtual void Deleting(TCollectionItem Item)
		{
			return;
		}

		/// <summary>
		/// Only cnAdded and cnDeleting reach a hook. Other actions, such as the cnExtracting that
		/// RemoveItem sends, do nothing here unless an override handles them.
		/// </summary>
		protected internal virtual void Notify(TCollectionItem Item, TCollectionNotification Action)
		{
			switch (Action)
			{
				case TCollectionNotification.cnAdded:
					this.Added(ref Item);
					break;
				case TCollectionNotification.cnDeleting:
					this.Deleting(Item);
					break;
			}
		}

		protected internal virtual Int32 GetAttrCount()
		{
			Int32 result;
			result = 0;
			return result;
		}
		int IDesignCollection.GetAttrCount()
		{
			return this.GetAttrCount();
		}

		protected internal virtual String GetAttr(Int32 Index)
		{
			String result;
			result = "";
			return result;
		}
		string IDesignCollection.GetAttr(int Index)
		{
			return this.GetAttr(Index);
		}

		/// <summary>
		/// Index is ignored; every attribute column shows the item's DisplayName.
		/// </summary>
		protected internal virtual String GetItemAttr(Int32 Index, Int32 ItemIndex)
		{
			String result;
			result = this[ItemIndex].DisplayName;
			return result;
		}
		string IDesignCollection.GetItemAttr(int Index, int ItemIndex)
		{
			return this.GetItemAttr(Index, ItemIndex);
		}

		/// <summary>
		/// Example: after two BeginUpdate calls FUpdateCount is 2 and Update is skipped. Only the
		/// EndUpdate that brings it back to 0 leads to Update(null).
		/// </summary>
		protected internal void Changed()
		{
			if (this.FUpdateCount == 0)
				this.Update(null);
		}

		protected internal TCollectionItem GetItem(Int32 Index)
		{
			TCollectionItem result;
			result = this.FItems[Index] as TCollectionItem;
			return result;
		}

		/// <summary>
		/// Copies Value into the item at Index through the item's Assign; the list keeps the same
		/// item object.
		/// </summary>
		protected internal void SetItem(Int32 Index, TCollectionItem Value)
		{
			(this.FItems[Index] as TCollectionItem).Assign(Value);
			return;
		}

		protected internal virtual void SetItemName(TCollectionItem Item)
		{
			return;
		}

		protected internal virtual void Update(TCollectionItem Item)
		{
			return;
		}

		/// <summary>
		/// FUpdateCount is forced to 1 so that freeing items during Clear never calls Update;
		/// Disposed_ then makes repeated calls no-ops.
		/// </summary>
		public virtual void Dispose()
		{
			if (!this.Disposed_)
			{
				this.FUpdateCount = 1;
				if (this.FItems != null)
					this.Clear();
				ClassesUnit.NotifyDesigner(this, this, TOperation.opRemove);
				this.FItems.Free();
				this.Disposed_ = true;
			}
		}

		public MarshalByRefObject Owner()
		{
			return this.GetOwner();
		}

		/// <summary>
		/// The factory receives this collection, and the Added hook then runs on the result. A
		/// factory result that is not a TCollectionItem becomes null through the as cast.
		/// </summary>
		public TCollectionItem Add()
		{
			TCollectionItem result;
			result = this.FItemClass.Create(this) as TCollectionItem;
			this.Added(ref result);
			return result;
		}

		/// <summary>
		/// When the source is a collection, this one is cleared and gets one new item per source
		/// item, each assigned from its counterpart. The finally block keeps BeginUpdate and
		/// EndUpdate balanced even if an Assign throws, so only one Update runs at the end. Any
		/// other source goes to the persistent helper.
		/// </summary>
		public virtual void Assign(MarshalByRefObject Source)
		{
			if (Source is TCollection)
			{
				this.BeginUpdate();
				try
				{
					this.Clear();
					Int32 LCount = (Source as TCollection).Count;
					for (Int32 I = 0; I < LCount; I++)
					{
						this.Add().Assign((Source as TCollection)[I]);
					}
				}
				finally
				{
					this.EndUpdate();
				}
			}
			else
				TPersistentHelper.Assign(this, Source);
		}

		public virtual void BeginUpdate()
		{
			this.FUpdateCount++;
		}

		/// <summary>
		/// Items are freed from the end while updates are held, so at most one Update runs. The
		/// loop relies on each Free taking its item out of FItems; otherwise Count never drops.
		/// </summary>
		public void Clear()
		{
			if (this.FItems.Count > 0)
			{
				this.BeginUpdate();
				try
				{
					while (this.FItems.Count > 0)
					{
						(this.FItems.Last() as TCollectionItem).Free();
					}
				}
				finally
				{
					this.EndUpdate();
				}
			}
		}

		/// <summary>
		/// The Deleting hook fires before the item at Index is freed.
		/// </summary>
		public void Delete(Int32 Index)
		{
			this.Notify(this.FItems[Index] as TCollectionItem, TCollectionNotification.cnDeleting);
			(this.FItems[Index] as TCollectionItem).Free();
			return;

		}

		/// <summary>
		/// Changed updates only when the counter has returned to exactly zero, so every EndUpdate
		/// must pair with an earlier BeginUpdate.
		/// </summary>
		public virtual void EndUpdate()
		{
			this.FUpdateCount--;
			this.Changed();
			return;
		}

		/// <summary>
		/// Linear scan by ID that returns null when no item matches. InsertItem gives every item a
		/// distinct ID, so the first match is the only one.
		/// </summary>
		public TCollectionItem FindItemID(Int32 ID)
		{
			TCollectionItem result = null;
			TCollectionItem LItem;
			Int32 LCount = this.FItems.Count;
			for (Int32 I = 0; I < LCount; I++)
			{
				LItem = this.FItems[I] as TCollectionItem;
				if (LItem.ID == ID)
				{
					result = LItem;
					break;
				}
			}
			return result;
		}

		public TCollectionEnumerator GetEnumerator()
		{
			return new TCollectionEnumerator(this);
		}

		/// <summary>
		/// Starts from the class name. When there is an owner whose name path is non-empty and
		/// PropName is also non-empty, the result becomes the owner path, a dot and the property
		/// name. For example, "Owner1" and "Items" give "Owner1.Items". In every other case the
		/// class name is returned.
		/// </summary>
		public virtual String GetNamePath()
		{
			String LItemName;
			LItemName = TCollection.ClassName(Borland.Delphi.Units.System.GetMetaClassOf(this) as MetaTCollection);
			if (this.GetOwner() != null)
			{
				String LOwnerPath;
				LOwnerPath = (Borland.Delphi.Units.System.GetClassHelper(this.GetOwner(), typeof(TPersistentHelper)) as IPersistentNamed).GetNamePath();
				if (Borland.Delphi.Units.System.CompareStrings(LOwnerPath, "") != 0)
				{
					String LPropName;
					LPropName = this.PropName;
					if (Borland.Delphi.Units.System.CompareStrings(LPropName, "") != 0)
						LItemName = LOwnerPath + "." + LPropName;
				}
			}
			return LItemName;
		}

		/// <summary>
		/// The new item is added at the end and then moved to Index by setting its Index property.
		/// </summary>
		public TCollectionItem Insert(Int32 Index)
		{
			TCollectionItem result;
			result = this.Add();
			result.Index = Index;
			return result;
		}

		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{
			TPersistentHelper.AssignTo(this, Dest);
		}

		protected internal virtual void DefineProperties(TFiler Filer)
		{
			TPersistentHelper.DefineProperties(this, Filer);
		}

		protected internal virtual MarshalByRefObject GetOwner()
		{
			return TPersistentHelper.GetOwner(this);
		}
		
		MarshalByRefObject IPersistentNamed.GetOwner()
		{
			return this.GetOwner();
		}
		
		public virtual IDesignerNotify GetRootDesigner()
		{
			return TPersistentHelper.GetRootDesigner(this);
		}
		
		void IPersistentNamed.AssignTo(MarshalByRefObject Dest)
		{
			this.AssignTo(Dest);
		}
		
		void IPersistentNamed.DefineProperties(TFiler Filer)
		{
			this.DefineProperties(Filer);
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(Borland.Delphi.ClassReference))]
		public Borland.Delphi.ClassReference ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		/// <summary>
		/// These static methods take the class reference as Self and forward to TObjectHelper, so
		/// class-level queries work without an instance.
		/// </summary>
		[TMethodAttribute(4u)]
		public static String ClassName(MetaTCollection Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		[TMethodAttribute(4u)]
		public static Boolean ClassNameIs(MetaTCollection Self, [In] String Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[TMethodAttribute(4u)]
		[return: TAliasType(typeof(Borland.Delphi.ClassReference))]
		public static Borland.Delphi.ClassReference ClassParent(MetaTCollection Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		[TMethodAttribute(4u)]
		public static Type ClassInfo(MetaTCollection Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		[TMethodAttribute(4u)]
		public static bool InheritsFrom(MetaTCollection Self, Borland.Delphi.ClassReference AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		[TMethodAttribute(4u)]
		public static System.Reflection.MemberInfo MethodAddress(MetaTCollection Self, [In] String AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		[TMethodAttribute(4u)]
		public static String MethodName(MetaTCollection Self, System.Reflection.MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		public Object FieldAddress([In] String AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref Object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
		#endregion
	}
}
