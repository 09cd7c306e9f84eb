using Borland.Delphi;
using Borland.Vcl.Units;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
	/// <summary>
	/// An item of a TCollection. The item links itself into its collection when created and
	/// unlinks itself when disposed; its ID is handed out by the collection and never reused.
	/// </summary>
	[TUnitName("Borland.Vcl.Classes")]
	public class TCollectionItem : MarshalByRefObject, IDisposable, IPersistentNamed
	{
		static TCollectionItem()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
		}

		/// <summary>
		/// Class reference of TCollectionItem; Create is the virtual constructor that collections
		/// call to make items of their item class.
		/// </summary>
		[CLSCompliant(false), ComVisible(false)]
		public class ItemFactory : ClassReference
		{
			public static ItemFactory Instance;

			public ItemFactory()
			{
				this.FInstanceTypeHandle = typeof(TCollectionItem).TypeHandle;
			}

			static ItemFactory()
			{
				Instance = new ItemFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TCollectionItem).TypeHandle);
			}

			public virtual object Create(TCollection Collection)
			{
				return new TCollectionItem(Collection);
			}
		}

		internal TCollection FCollection;
		internal Int32 FID;
		protected internal Boolean Disposed_;

		public TCollectionItem(TCollection Collection)
		{
			TPersistentHelper.Create(this);
			this.SetCollection(Collection);
		}

		internal Int32 GetIndex()
		{
			// An item outside any collection has no position.
			if (this.FCollection != null)
				return this.FCollection.FItems.IndexOf(this);
			else
				return -1;
		}

		internal void SetCollection(TCollection Value)
		{
			// Moving to another collection takes the item out of the old one first, which clears
			// FCollection, then inserts it into the new one.
			if (!object.Equals(this.FCollection, Value))
			{
				if (this.FCollection != null)
					this.FCollection.RemoveItem(this);
				if (Value != null)
					Value.InsertItem(this);
			}
		}

		protected internal virtual void SetIndex(Int32 Value)
		{
			Int32 LCurIndex;
			LCurIndex = this.GetIndex();
			// Only an item that is in a collection moves; the list position is changed in place and
			// the whole collection is reported as changed.
			if ((LCurIndex >= 0) && (LCurIndex != Value))
			{
				this.FCollection.FItems.Delete(LCurIndex);
				this.FCollection.FItems.Insert(Value, this);
				this.Changed(true);
			}
		}

		/// <summary>
		/// Reports a change to the collection unless it is inside BeginUpdate/EndUpdate. With
		/// AllItems the collection is told that every item may have changed (Update(null)).
		/// </summary>
		protected internal void Changed(Boolean AllItems)
		{
			TCollectionItem LItem;
			if ((this.FCollection != null) && (this.FCollection.FUpdateCount == 0))
			{
				if (AllItems)
					LItem = null;
				else
					LItem = this;
				this.FCollection.Update(LItem);
			}
		}

		/// <summary>
		/// The class name unless a descendant gives the item a name of its own.
		/// </summary>
		protected internal virtual String GetDisplayName()
		{
			return TObjectHelper.ClassName(TObjectHelper.ClassType(this));
		}

		protected internal virtual void SetDisplayName([In] String Value)
		{
			this.Changed(false);
		}

		protected internal virtual MarshalByRefObject GetOwner()
		{
			return this.FCollection;
		}

		MarshalByRefObject IPersistentNamed.GetOwner()
		{
			return this.GetOwner();
		}

		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{
			TPersistentHelper.AssignTo(this, Dest);
		}

		void IPersistentNamed.AssignTo(MarshalByRefObject Dest)
		{
			this.AssignTo(Dest);
		}

		protected internal virtual void DefineProperties(TFiler Filer)
		{
			TPersistentHelper.DefineProperties(this, Filer);
		}

		void IPersistentNamed.DefineProperties(TFiler Filer)
		{
			this.DefineProperties(Filer);
		}

		public virtual void Assign(MarshalByRefObject Source)
		{
			TPersistentHelper.Assign(this, Source);
		}

		public virtual IDesignerNotify GetRootDesigner()
		{
			return TPersistentHelper.GetRootDesigner(this);
		}

		/// <summary>
		/// The collection's name path with the item's index, e.g. "Table1.FieldDefs[2]"; the class
		/// name for an item outside any collection.
		/// </summary>
		public virtual String GetNamePath()
		{
			if (this.FCollection != null)
				return this.FCollection.GetNamePath() + "[" + Convert.ToString(this.GetIndex()) + "]";
			else
				return TObjectHelper.ClassName(TObjectHelper.ClassType(this));
		}

		/// <summary>
		/// Takes the item out of its collection once; later calls do nothing.
		/// </summary>
		public virtual void Dispose()
		{
			if (!this.Disposed_)
			{
				this.SetCollection(null);
				this.Disposed_ = true;
			}
		}

		[Browsable(false)]
		public TCollection Collection
		{
			get
			{
				return this.FCollection;
			}
			set
			{
				this.SetCollection(value);
			}
		}

		[Browsable(false)]
		public Int32 ID
		{
			get
			{
				return this.FID;
			}
		}

		[Browsable(false)]
		public Int32 Index
		{
			get
			{
				return this.GetIndex();
			}
			set
			{
				this.SetIndex(value);
			}
		}

		public String DisplayName
		{
			get
			{
				return this.GetDisplayName();
			}
			set
			{
				this.SetDisplayName(value);
			}
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(ClassReference))]
		public ClassReference ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		[TMethodAttribute(4u)]
		public static String ClassName(ItemFactory Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		[TMethodAttribute(4u)]
		public static Boolean ClassNameIs(ItemFactory Self, [In] String Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[TMethodAttribute(4u)]
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference ClassParent(ItemFactory Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		[TMethodAttribute(4u)]
		public static Type ClassInfo(ItemFactory Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		[TMethodAttribute(4u)]
		public static bool InheritsFrom(ItemFactory Self, ClassReference AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		[TMethodAttribute(4u)]
		public static System.Reflection.MemberInfo MethodAddress(ItemFactory Self, [In] String AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		[TMethodAttribute(4u)]
		public static String MethodName(ItemFactory Self, System.Reflection.MemberInfo ACode)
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
	}
}
