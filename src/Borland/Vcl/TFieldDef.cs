/*
 * Holds the metadata for dataset fields, turns it into live field objects, and adds a design-time
 * helper and a simple key/value lookup list. A TFieldDef stores a name, data type, size,
 * precision, attribute flags and optional child definitions, and most of its setters call
 * Changed(false). CreateField asks the owning dataset for the field class that matches the data
 * type, builds and configures that field, then recurses into the child definitions to build
 * subfields. TDataSetDesigner attaches itself to one dataset, and EndDesign reopens the dataset
 * only if the BeginDesign call before it found the dataset active. TLookupList holds
 * TLookupListEntry key/value pairs and answers a lookup by scanning for the first equal key.
 */
namespace Borland.Vcl
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Xml.Serialization;
	using Borland.Delphi;
	using Borland.Vcl.Units;

	[Borland.Delphi.TUnitName("Borland.Vcl.Db")]
	public partial class TFieldDef : TNamedItem
	{
		/// <summary>
		/// Created on first read of ChildDefs, so null means no children were ever requested;
		/// HasChildDefs treats null and empty the same way.
		/// </summary>
		internal TFieldDefs FChildDefs;

		/// <summary>
		/// Reset to 0 whenever DataType changes, and copied to a field only when nonzero.
		/// </summary>
		internal int FPrecision;

		/// <summary>
		/// Zero or negative means unassigned, and GetFieldNo then uses the 1-based position in the
		/// collection instead.
		/// </summary>
		internal int FFieldNo;

		/// <summary>
		/// When this definition has children, a zero here makes GetSize report the child count
		/// instead.
		/// </summary>
		internal int FSize;

		/// <summary>
		/// Makes CreateFieldComponent build the field as fkInternalCalc; unlike most setters, the
		/// setter for this flag does not call Changed.
		/// </summary>
		internal bool FInternalCalcField;

		internal TFieldType FDataType;

		/// <summary>
		/// Bit set: faRequired backs the Required property, and faReadonly, faFixed and faUnNamed
		/// shape the field that CreateFieldComponent builds.
		/// </summary>
		internal TFieldAttributes FAttributes;

		/// <summary>
		/// Builds one field from this definition without its children: it resolves the field class
		/// through the owning dataset, creates the field for Owner, then copies the size, name,
		/// flags and type. An empty FieldName falls back to this definition's Name. If any step
		/// after the field is created throws, the field is freed and the exception rethrown, so the
		/// caller never receives a partly set-up field.
		/// </summary>
		internal TField CreateFieldComponent(System.ComponentModel.Component Owner, [DefaultParameterValue(null)] TObjectField ParentField, [DefaultParameterValue("")] string FieldName)
		{
			TField Field;
			TField.TFieldClass iClass;
			System.Reflection.MemberInfo LPropInfo;
			iClass = this.GetFieldClass();
			// The class is null when this definition is not held in a TFieldDefs or the dataset
			// returns none for DataType; the error message carries the definition's name.
			if (iClass == null)
			{
				string Msg = Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SUnknownFieldType");
				Borland.Vcl.Units.Db.DatabaseErrorFmt(Msg, new object[]{Name}, null);
			}
			Field = (iClass.CreateInstance(Owner) as TField);
			try
			{
				Field.Size = Size;
				if (Borland.Delphi.Units.System.CompareStrings(FieldName, "") != 0)
				{
					Field.FieldName = FieldName;
				}
				else
				{
					Field.FieldName = this.Name;
				}
				Field.Required = (Attributes & TFieldAttributes.faRequired) != 0;
				Field.ReadOnly = (Attributes & TFieldAttributes.faReadonly) != 0;
				Field.SetFieldType(DataType);
				// Precision is set through a property lookup because only some field classes have
				// it; a field without a Precision property simply does not get the value.
				if (Precision != 0)
				{
					LPropInfo = Borland.Vcl.Units.TypInfo.GetPropInfo(Field, "Precision", default(TTypeKinds));
					if (LPropInfo != null)
					{
						Borland.Vcl.Units.TypInfo.SetOrdProp(Field, LPropInfo, Precision);
					}
				}
				// A subfield is attached to its parent object field and gets no dataset or field
				// number here; a top-level field joins the dataset of the owning TFieldDefs and
				// takes this definition's number.
				if (ParentField != null)
				{
					Field.ParentField = ParentField;
				}
				else
				{
					Field.DataSet = ((Collection as TFieldDefs)).DataSet;
					Field.FFieldNo = FieldNo;
				}
				// Fixed-width storage applies when either faFixed is set or the type is
				// ftFixedChar, and only string fields accept it.
				if ((((Attributes & TFieldAttributes.faFixed) != 0)) || (DataType == TFieldType.ftFixedChar))
				{
					if (Field is TStringField)
					{
						(Field as TStringField).FixedChar = true;
					}
				}
				if (((InternalCalcField)))
				{
					Field.FieldKind = TFieldKind.fkInternalCalc;
				}
				if ((((Attributes & TFieldAttributes.faUnNamed) != 0)) && Field is TObjectField)
				{
					((Field as TObjectField)).SetUnNamed(true);
				}
			}
			catch (Exception E)
			{
				// RuntimeWrappedException carries values that were thrown but are not Exception
				// objects, so the inner value is recorded as the current exception.
				object ExceptObject = E;
				if (E is RuntimeWrappedException)
				{
					ExceptObject = (E as RuntimeWrappedException).WrappedException;
				}
				Borland.Delphi.Units.System.CurrentException = ExceptObject;
				// Frees the partly configured field before the bare throw passes the original
				// exception on.
				Field.Free();
				throw;
			}
			return Field;
		}

		/// <summary>
		/// Reading ChildDefs therefore never returns null, but the first read allocates a child
		/// collection that this definition owns.
		/// </summary>
		internal TFieldDefs GetChildDefs()
		{
			TFieldDefs RESULT;
			if (FChildDefs == null)
			{
				FChildDefs = new TFieldDefs(this);
			}
			RESULT = FChildDefs;
			return RESULT;
		}

		[return: Borland.Delphi.TAliasType(typeof(TField.TFieldClass))]
		internal TField.TFieldClass GetFieldClass()
		{
			TField.TFieldClass RESULT;
			// Definitions held by any other kind of collection have no dataset to ask, so the
			// result is null.
			if (Collection is TFieldDefs)
			{
				RESULT = ((Collection as TFieldDefs)).DataSet.GetFieldClass(DataType);
				return RESULT;
			}
			RESULT = null;
			return RESULT;
		}

		/// <summary>
		/// Example: an unnumbered definition at Index 2 reports field number 3.
		/// </summary>
		internal int GetFieldNo()
		{
			int RESULT;
			if (FFieldNo > 0)
			{
				RESULT = FFieldNo;
			}
			else
			{
				RESULT = Index + 1;
			}
			return RESULT;
		}

		internal TFieldDef GetParentDef()
		{
			TFieldDef RESULT;
			// Requires the owning collection to be a TFieldDefs; otherwise the cast yields null
			// and the property access throws NullReferenceException.
			RESULT = ((Collection as TFieldDefs)).ParentDef;
			return RESULT;
		}

		internal bool GetRequired()
		{
			bool RESULT;
			RESULT = ((Attributes & TFieldAttributes.faRequired) != 0);
			return RESULT;
		}

		internal int GetSize()
		{
			int RESULT;
			// Example: with three children and FSize 0, Size reports 3; with FSize 5, it reports
			// 5.
			if ((HasChildDefs()) && FSize == 0)
			{
				RESULT = FChildDefs.Count;
			}
			else
			{
				RESULT = FSize;
			}
			return RESULT;
		}

		/// <summary>
		/// Reads a stored Required value and folds it into the faRequired bit of Attributes.
		/// </summary>
		internal void ReadRequired(TReader Reader)
		{
			SetRequired(Reader.ReadBoolean());
		}

		internal void SetAttributes(TFieldAttributes Value)
		{
			FAttributes = Value;
			Changed(false);
		}

		/// <summary>
		/// Copies the contents of Value into this definition's own child collection, creating that
		/// collection if needed, rather than replacing the reference.
		/// </summary>
		internal void SetChildDefs(TFieldDefs Value)
		{
			ChildDefs.Assign(Value);
		}

		/// <summary>
		/// Changing the type resets Precision to 0 and Size to the TypeSizes entry for that type,
		/// indexed by the type's ordinal. Callers must therefore set Size and Precision after
		/// DataType.
		/// </summary>
		internal void SetDataType(TFieldType Value)
		{
			FDataType = Value;
			FPrecision = 0;
			FSize = Borland.Vcl.Units.Db.TypeSizes[(byte) Value];
			Changed(false);
		}

		internal void SetPrecision(int Value)
		{
			FPrecision = Value;
			Changed(false);
		}

		internal void SetRequired(bool Value)
		{
			// Goes through the Attributes property so that the change calls Changed.
			if (((Value)))
			{
				Attributes |= TFieldAttributes.faRequired;
			}
			else
			{
				Attributes &= ~TFieldAttributes.faRequired;
			}
		}

		/// <summary>
		/// The value is ignored when children exist, unless the type is ftArray, because in that
		/// case Size comes from the child count. Once the value is stored, the field class, if one
		/// is found, checks any nonzero size through CheckTypeSize.
		/// </summary>
		internal void SetSize(int Value)
		{
			TField.TFieldClass LFieldClass;
			if (!HasChildDefs() || DataType == TFieldType.ftArray)
			{
				FSize = Value;
				Changed(false);
				LFieldClass = this.FieldClass;
				if (LFieldClass != null && Size != 0)
				{
					LFieldClass.CheckTypeSize(Size);
				}
			}
		}

		/// <summary>
		/// Registers a Required entry that can be read but not written, since the flag is already
		/// held in Attributes.
		/// </summary>
		protected internal override void DefineProperties(TFiler Filer)
		{
			base.DefineProperties(Filer);
			Filer.DefineProperty("Required", new TReaderProc(ReadRequired), null, false);
		}

		/// <summary>
		/// Frees the child definitions after the base disposal; the Disposed_ flag makes a second
		/// call do nothing.
		/// </summary>
		public override void Dispose()
		{
			if (!Disposed_)
			{
				base.Dispose();
				object VLocal0 = FChildDefs;
				SysUtils.FreeAndNil(ref VLocal0);
				FChildDefs = VLocal0 as TFieldDefs;
				Disposed_ = true;
			}
		}

		/// <summary>
		/// Creates the child collection on first use, then appends a new definition to it.
		/// </summary>
		public TFieldDef AddChild()
		{
			TFieldDef RESULT;
			RESULT = ChildDefs.AddFieldDef();
			return RESULT;
		}

		/// <summary>
		/// Copies another definition, including a deep copy of its children made recursively
		/// through AddChild and Assign. The copy runs between BeginUpdate and EndUpdate on the
		/// owning collection, and the finally block ensures EndUpdate runs even when a step throws.
		/// DataType is assigned before Size and Precision because SetDataType resets both. A source
		/// that is not a TFieldDef goes to the base class.
		/// </summary>
		public override void Assign(System.MarshalByRefObject Source)
		{
			TFieldDef SourceDef;
			if (Source is TFieldDef)
			{
				if (Collection != null)
				{
					Collection.BeginUpdate();
				}
				try
				{
					SourceDef = (Source as TFieldDef);
					Name = SourceDef.Name;
					DataType = SourceDef.DataType;
					Size = SourceDef.Size;
					Precision = SourceDef.Precision;
					Attributes = SourceDef.Attributes;
					InternalCalcField = SourceDef.InternalCalcField;
					// Clears the existing children first, so the copy replaces them instead of
					// adding to them.
					if (HasChildDefs())
					{
						ChildDefs.Clear();
					}
					if (SourceDef.HasChildDefs())
					{
						int LastIndex = SourceDef.ChildDefs.Count - 1;
						for (int i = 0; i <= LastIndex; i++)
						{
							this.AddChild().Assign(SourceDef.ChildDefs[i]);
						}
					}
				}
				finally
				{
					if (Collection != null)
					{
						Collection.EndUpdate();
					}
				}
			}
			else
			{
				base.Assign(Source);
			}
		}

		/// <summary>
		/// Creates the field for this definition and, when CreateChildren is true, its subfields
		/// beneath it. An array uses its first child as the element template and makes one element
		/// per Size: for Size 3 and name A, the elements are A[0], A[1] and A[2]. If the dataset
		/// has SparseArrays set, only A[0] is made. Other structured types make one subfield per
		/// child, each under its own name.
		/// </summary>
		public TField CreateField(System.ComponentModel.Component Owner, [DefaultParameterValue(null)] TObjectField ParentField, [In] [DefaultParameterValue("")] string FieldName, [DefaultParameterValue(true)] bool CreateChildren)
		{
			TField RESULT;
			int i;
			RESULT = CreateFieldComponent(Owner, ParentField, FieldName);
			if ((((CreateChildren)) && HasChildDefs()))
			{
				if (DataType == TFieldType.ftArray)
				{
					int ElementCount;
					if (((Collection as TFieldDefs)).DataSet.SparseArrays)
					{
						ElementCount = 1;
					}
					else
					{
						ElementCount = Size;
					}
					for (i = 0; i <= ElementCount - 1; i++)
					{
						// Subfields are created with a null Owner and attached through
						// ParentField; RESULT as TObjectField yields null if the created field is
						// not an object field.
						ChildDefs[0].CreateField(null, RESULT as TObjectField, Borland.Vcl.Units.SysUtils.Format("%s[%d]", new object[]{RESULT.FieldName, i}), true);
					}
				}
				else
				{
					int LastIndex = ChildDefs.Count - 1;
					for (i = 0; i <= LastIndex; i++)
					{
						// An empty name makes each child use its own definition name.
						ChildDefs[i].CreateField(null, RESULT as TObjectField, "", true);
					}
				}
			}
			return RESULT;
		}

		/// <summary>
		/// Returns false both when no child collection exists and when it is empty; unlike
		/// ChildDefs, it never allocates a collection.
		/// </summary>
		public bool HasChildDefs()
		{
			bool RESULT;
			RESULT = ((FChildDefs != null) && FChildDefs.Count > 0);
			return RESULT;
		}

		[Borland.Delphi.TAliasType(typeof(TField.TFieldClass))]
		[Browsable(false)]
		public TField.TFieldClass FieldClass
		{
			[return: Borland.Delphi.TAliasType(typeof(TField.TFieldClass))]
			get
			{
				TField.TFieldClass RESULT;
				RESULT = GetFieldClass();
				return RESULT;
			}
		}

		/// <summary>
		/// The getter can return a number derived from the position, while the setter stores the
		/// raw value.
		/// </summary>
		[Browsable(false)]
		public int FieldNo
		{
			get
			{
				return GetFieldNo();
			}
			set
			{
				FFieldNo = value;
			}
		}

		public bool stored_FieldNo()
		{
			return false;
		}

		[Browsable(false)]
		public bool InternalCalcField
		{
			get
			{
				return FInternalCalcField;
			}
			set
			{
				FInternalCalcField = value;
			}
		}

		[Browsable(false)]
		public TFieldDef ParentDef
		{
			get
			{
				TFieldDef RESULT;
				RESULT = GetParentDef();
				return RESULT;
			}
		}

		/// <summary>
		/// A view over the faRequired bit of Attributes, not separate state.
		/// </summary>
		[Browsable(false)]
		public bool Required
		{
			get
			{
				return GetRequired();
			}
			set
			{
				SetRequired(value);
			}
		}

		[Browsable(true)]
		[DefaultValue(((System.Int16) 0))]
		public TFieldAttributes Attributes
		{
			get
			{
				return FAttributes;
			}
			set
			{
				SetAttributes(value);
			}
		}

		/// <summary>
		/// Reading this property creates the collection on demand; use HasChildDefs to test for
		/// children without allocating.
		/// </summary>
		[Browsable(true)]
		public TFieldDefs ChildDefs
		{
			get
			{
				return GetChildDefs();
			}
			set
			{
				SetChildDefs(value);
			}
		}

		public bool stored_ChildDefs()
		{
			return HasChildDefs();
		}

		[Browsable(true)]
		[DefaultValue(((System.Int16) 0))]
		public TFieldType DataType
		{
			get
			{
				return FDataType;
			}
			set
			{
				SetDataType(value);
			}
		}

		[Browsable(true)]
		[DefaultValue((System.Int32) 0)]
		public int Precision
		{
			get
			{
				return FPrecision;
			}
			set
			{
				SetPrecision(value);
			}
		}

		[Browsable(true)]
		[DefaultValue((System.Int32) 0)]
		public int Size
		{
			get
			{
				int RESULT;
				RESULT = GetSize();
				return RESULT;
			}
			set
			{
				SetSize(value);
			}
		}

		/// <summary>
		/// Forces the class constructor of the Db unit to run first, so that shared tables such as
		/// TypeSizes are set up before any definition uses them.
		/// </summary>
		static TFieldDef()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
		}

		public TFieldDef(TCollection Collection) : base(Collection)
		{
		}

		/// <summary>
		/// Adds a definition to Owner with its name, type, size, required flag and field number set.
		/// </summary>
		public TFieldDef(TFieldDefs Owner, [In] string Name, TFieldType DataType, int Size, bool Required, int FieldNo) : base(Owner)
		{
			// Writes the fields directly rather than through the setters, so SetDataType cannot
			// overwrite Size with the type default and Changed is not called during construction.
			FFieldNo = FieldNo;
			this.Name = Name;
			FDataType = DataType;
			FSize = Size;
			if (Required)
				FAttributes |= TFieldAttributes.faRequired;
		}

		/// <summary>
		/// Class reference for TFieldDef: its static constructor creates the shared Instance, and
		/// its Create overloads build definitions through that reference.
		/// </summary>
		[System.CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaTFieldDef : TNamedItem.NamedItemMetaclass
		{
			public static TFieldDef.MetaTFieldDef Instance;

			public MetaTFieldDef()
			{
				this.FInstanceTypeHandle = typeof(TFieldDef).TypeHandle;
				this.FClassParent = TNamedItem.NamedItemMetaclass.Prototype;
			}

			static MetaTFieldDef()
			{
				// Instance is assigned before the outer class's static constructor is forced to
				// run.
				TFieldDef.MetaTFieldDef.Instance = new TFieldDef.MetaTFieldDef();
				RuntimeHelpers.RunClassConstructor(typeof(TFieldDef).TypeHandle);
			}

			public virtual object Create(TFieldDefs Owner, [In] string Name, TFieldType DataType, int Size, bool Required, int FieldNo)
			{
				return new TFieldDef(Owner, Name, DataType, Size, Required, FieldNo);
			}

			public override object Create(TCollection Collection)
			{
				return new TFieldDef(Collection);
			}
		}
	}

	/// <summary>
	/// Links itself to one dataset by storing itself in that dataset's FDesigner field, and unlinks
	/// on Dispose. BeginDesign closes an active dataset and EndDesign reopens it, with FSaveActive
	/// recording between the two calls whether the dataset was active.
	/// </summary>
	[Borland.Delphi.TUnitName("Borland.Vcl.Db")]
	public class TDataSetDesigner : System.IDisposable
	{
		internal TDataSet FDataSet;

		/// <summary>
		/// True only between a BeginDesign call that closed an active dataset and the EndDesign
		/// call that reopens it.
		/// </summary>
		internal bool FSaveActive;

		protected internal bool Disposed_;

		public TDataSetDesigner(TDataSet DataSet) : base()
		{
			FDataSet = DataSet;
			FDataSet.FDesigner = this;
		}

		/// <summary>
		/// Clears the dataset's link back to this designer; the Disposed_ flag makes repeated calls
		/// do nothing.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				FDataSet.FDesigner = null;
				this.Disposed_ = true;
			}
		}

		public void BeginDesign()
		{
			FSaveActive = FDataSet.Active;
			if (((FSaveActive)))
			{
				FDataSet.SetState(TDataSetState.dsInactive);
				FDataSet.CloseCursor();
			}
		}

		/// <summary>
		/// Empty hook that subclasses can override to react to dataset events.
		/// </summary>
		public virtual void DataEvent(TDataEvent Event, object Info)
		{
		}

		public void EndDesign()
		{
			if (((FSaveActive)))
			{
				// If reopening fails, the dataset is set back to inactive with its cursor closed
				// before the exception propagates.
				try
				{
					FDataSet.OpenCursor(false);
					FDataSet.SetState(TDataSetState.dsBrowse);
				}
				catch (Exception E)
				{
					object ExceptObject = E;
					if (E is RuntimeWrappedException)
					{
						ExceptObject = (E as RuntimeWrappedException).WrappedException;
					}
					Borland.Delphi.Units.System.CurrentException = ExceptObject;
					FDataSet.SetState(TDataSetState.dsInactive);
					FDataSet.CloseCursor();
					throw;
				}
			}
			FSaveActive = false;
		}

		[Browsable(false)]
		public TDataSet DataSet
		{
			get
			{
				return FDataSet;
			}
		}

		/// <summary>
		/// Delegates to the shared object helper, as do the class-query methods below, which take
		/// the metaclass instance as Self.
		/// </summary>
		public void Free()
		{
			global::Borland.Delphi.TObjectHelper.Free(this);
		}

		[return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.ClassReference))]
		public Borland.Delphi.ClassReference ClassType()
		{
			return global::Borland.Delphi.TObjectHelper.ClassType(this);
		}

		[Borland.Delphi.TMethod(0x4)]
		public static string ClassName(TDataSetDesigner.MetaTDataSetDesigner Self)
		{
			return global::Borland.Delphi.TObjectHelper.ClassName(Self);
		}

		[Borland.Delphi.TMethod(0x4)]
		public static bool ClassNameIs(TDataSetDesigner.MetaTDataSetDesigner Self, [In] string Name)
		{
			return global::Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
		}

		[Borland.Delphi.TMethod(0x4)]
		[return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.ClassReference))]
		public static Borland.Delphi.ClassReference ClassParent(TDataSetDesigner.MetaTDataSetDesigner Self)
		{
			return global::Borland.Delphi.TObjectHelper.ClassParent(Self);
		}

		[Borland.Delphi.TMethod(0x4)]
		public static System.Type ClassInfo(TDataSetDesigner.MetaTDataSetDesigner Self)
		{
			return global::Borland.Delphi.TObjectHelper.ClassInfo(Self);
		}

		[Borland.Delphi.TMethod(0x4)]
		public static bool InheritsFrom(TDataSetDesigner.MetaTDataSetDesigner Self, Borland.Delphi.ClassReference AClass)
		{
			return global::Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
		}

		[Borland.Delphi.TMethod(0x4)]
		public static System.Reflection.MemberInfo MethodAddress(TDataSetDesigner.MetaTDataSetDesigner Self, [In] string AName)
		{
			return global::Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
		}

		[Borland.Delphi.TMethod(0x4)]
		public static string MethodName(TDataSetDesigner.MetaTDataSetDesigner Self, System.Reflection.MemberInfo ACode)
		{
			return global::Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return global::Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			global::Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
		}

		/// <summary>
		/// Makes the Db unit's class constructor run before this class is used.
		/// </summary>
		static TDataSetDesigner()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
		}

		/// <summary>
		/// Class reference for TDataSetDesigner; its static constructor creates the shared
		/// Instance, and Create builds a designer for a given dataset.
		/// </summary>
		[System.CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaTDataSetDesigner : global::Borland.Delphi.ClassReference
		{
			public static TDataSetDesigner.MetaTDataSetDesigner Instance;

			public MetaTDataSetDesigner() : base()
			{
				this.FInstanceTypeHandle = typeof(TDataSetDesigner).TypeHandle;
			}

			static MetaTDataSetDesigner()
			{
				TDataSetDesigner.MetaTDataSetDesigner.Instance = new TDataSetDesigner.MetaTDataSetDesigner();
				RuntimeHelpers.RunClassConstructor(typeof(TDataSetDesigner).TypeHandle);
			}

			public virtual object Create(TDataSet DataSet)
			{
				return new TDataSetDesigner(DataSet);
			}
		}
	}

	/// <summary>
	/// An object list of TLookupListEntry pairs; Add does not check for duplicate keys, and
	/// ValueOfKey returns the value of the first matching key.
	/// </summary>
	[Borland.Delphi.TUnitName("Borland.Vcl.Db")]
	public class TLookupList : TObjectList
	{
		/// <summary>
		/// Wraps the pair in a new entry; adding a key that is already present appends a second
		/// entry that ValueOfKey never reaches.
		/// </summary>
		public void Add([In] [Variant] object AKey, [In] [Variant] object AValue)
		{
			TLookupListEntry NewEntry;
			NewEntry = new TLookupListEntry(AKey, AValue);
			Add(NewEntry);
		}

		/// <summary>
		/// Linear search using variant equality. A null key returns Null without scanning, and so
		/// does a key with no match. Example: entries (1, x) and (1, y) give x for key 1.
		/// </summary>
		[return: Variant]
		public object ValueOfKey([In] [Variant] object AKey)
		{
			int i;
			object RESULT;
			RESULT = Borland.Vcl.Units.Variants.Null();
			if (!Borland.Vcl.Units.Variants.VarIsNull(AKey))
			{
				int LastIndex = Count - 1;
				for (i = 0; i <= LastIndex; i++)
				{
					// Each element is cast to TLookupListEntry, so any other kind of object in the
					// list makes the cast throw.
					if (((VariantHelper.op_Equality(((TLookupListEntry) this[i]).Key, AKey))))
					{
						RESULT = ((TLookupListEntry) this[i]).Value;
						break;
					}
				}
			}
			return RESULT;
		}

		static TLookupList()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
		}

		public TLookupList() : base()
		{
		}

		public TLookupList(bool AOwnsObjects) : base(AOwnsObjects)
		{
		}

		/// <summary>
		/// Class reference for TLookupList that records the base list's metaclass as its parent;
		/// its Create overloads match the two constructors.
		/// </summary>
		[System.CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaTLookupList : TObjectList.MetaTObjectList
		{
			public static TLookupList.MetaTLookupList Instance;

			public MetaTLookupList()
			{
				this.FInstanceTypeHandle = typeof(TLookupList).TypeHandle;
				this.FClassParent = TObjectList.MetaTObjectList.Instance;
			}

			static MetaTLookupList()
			{
				TLookupList.MetaTLookupList.Instance = new TLookupList.MetaTLookupList();
				RuntimeHelpers.RunClassConstructor(typeof(TLookupList).TypeHandle);
			}

			public virtual object Create()
			{
				return new TLookupList();
			}

			public virtual object Create(bool AOwnsObjects)
			{
				return new TLookupList(AOwnsObjects);
			}
		}
	}

	/// <summary>
	/// Mutable key/value pair held by TLookupList, storing both as the objects passed in.
	/// </summary>
	[Borland.Delphi.TUnitName("Borland.Vcl.Db")]
	public class TLookupListEntry
	{
		internal object FKey;

		internal object FValue;

		public TLookupListEntry([In] [Variant] object AKey, [In] [Variant] object AValue) : base()
		{
			FKey = AKey;
			FValue = AValue;
		}

		[Variant]
		[Browsable(false)]
		public object Key
		{
			[return: Variant]
			get
			{
				return FKey;
			}
			[param: Variant]
			set
			{
				FKey = value;
			}
		}

		[Browsable(false)]
		[Variant]
		public object Value
		{
			[return: Variant]
			get
			{
				return FValue;
			}
			[param: Variant]
			set
			{
				FValue = value;
			}
		}

		public void Free()
		{
			global::Borland.Delphi.TObjectHelper.Free(this);
		}

		[return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.ClassReference))]
		public Borland.Delphi.ClassReference ClassType()
		{
			return global::Borland.Delphi.TObjectHelper.ClassType(this);
		}

		[Borland.Delphi.TMethod(0x4)]
		public static string ClassName(TLookupListEntry.MetaTLookupListEntry Self)
		{
			return global::Borland.Delphi.TObjectHelper.ClassName(Self);
		}

		[Borland.Delphi.TMethod(0x4)]
		public static bool ClassNameIs(TLookupListEntry.MetaTLookupListEntry Self, [In] string Name)
		{
			return global::Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
		}

		[Borland.Delphi.TMethod(0x4)]
		[return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.ClassReference))]
		public static Borland.Delphi.ClassReference ClassParent(TLookupListEntry.MetaTLookupListEntry Self)
		{
			return global::Borland.Delphi.TObjectHelper.ClassParent(Self);
		}

		[Borland.Delphi.TMethod(0x4)]
		public static System.Type ClassInfo(TLookupListEntry.MetaTLookupListEntry Self)
		{
			return global::Borland.Delphi.TObjectHelper.ClassInfo(Self);
		}

		[Borland.Delphi.TMethod(0x4)]
		public static bool InheritsFrom(TLookupListEntry.MetaTLookupListEntry Self, Borland.Delphi.ClassReference AClass)
		{
			return global::Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
		}

		[Borland.Delphi.TMethod(0x4)]
		public static System.Reflection.MemberInfo MethodAddress(TLookupListEntry.MetaTLookupListEntry Self, [In] string AName)
		{
			return global::Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
		}

		[Borland.Delphi.TMethod(0x4)]
		public static string MethodName(TLookupListEntry.MetaTLookupListEntry Self, System.Reflection.MemberInfo ACode)
		{
			return global::Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return global::Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			global::Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
		}

		static TLookupListEntry()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
		}

		/// <summary>
		/// Class reference for TLookupListEntry; its static constructor creates the shared
		/// Instance, and Create builds an entry from a key and a value.
		/// </summary>
		[ComVisible(false)]
		[System.CLSCompliant(false)]
		public class MetaTLookupListEntry : global::Borland.Delphi.ClassReference
		{
			public static TLookupListEntry.MetaTLookupListEntry Instance;

			public MetaTLookupListEntry() : base()
			{
				this.FInstanceTypeHandle = typeof(TLookupListEntry).TypeHandle;
			}

			static MetaTLookupListEntry()
			{
				TLookupListEntry.MetaTLookupListEntry.Instance = new TLookupListEntry.MetaTLookupListEntry();
				RuntimeHelpers.RunClassConstructor(typeof(TLookupListEntry).TypeHandle);
			}

			public virtual object Create([In] [Variant] object AKey, [In] [Variant] object AValue)
			{
				return new TLookupListEntry(AKey, AValue);
			}
		}
	}
}
