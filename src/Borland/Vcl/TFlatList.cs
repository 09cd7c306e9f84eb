/*
 * Keeps field names and data-aware links in step with a dataset. TFlatList is a name-to-object
 * string list that is filled on demand. Reading Count, FindItem, or GetField on a stale list runs
 * Update, which clears the list and has the subclass refill it. TFieldList fills it with the
 * dataset's fields, flattening nested fields. TDataLink attaches one consumer to a TDataSource. It
 * follows DataEvent notifications to keep a window of FBufferCount records around the dataset's
 * active record, and passes changes on to virtual hooks that subclasses override.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
	/// <summary>
	/// Abstract list that subclasses fill through UpdateList; outside edits are rejected while it
	/// is locked.
	/// </summary>
	[TUnitName("Borland.Vcl.Db")]
	public abstract class TFlatList : TStringList
	{
		internal TDataSet FDataSet;
		/// <summary>
		/// While true, ListChanging reports an error for any change to the list; Update lowers it
		/// only for its own rebuild.
		/// </summary>
		internal bool FLocked;
		/// <summary>
		/// False marks the contents stale, so the next Count read, FindItem, GetField or Update
		/// rebuilds them.
		/// </summary>
		internal bool FUpdated;

		protected internal abstract void UpdateList();
		/// <summary>
		/// Hooked to OnChanging by the constructor; while locked it reports a read-only property
		/// error against the owning dataset.
		/// </summary>
		protected internal void ListChanging(Object Sender)
		{
			if (Locked)
				Db.DatabaseError(Borland.Delphi.Units.System.LoadTypeResString(typeof(RTLConsts), "Borland.Vcl.RTLConsts:SReadOnlyProperty"), DataSet);
		}

		/// <summary>
		/// Rebuilds first if stale, then finds Name with IndexOf and returns the attached object.
		/// An absent name returns null when MustExist is false; when it is true, it gives a
		/// field-not-found error with Name as the argument.
		/// </summary>
		protected internal Object FindItem([In] string Name, bool MustExist)
		{
			int Index;
			if (!Updated)
				Update();
			Index = IndexOf(Name);
				
			if (Index > -1)
				return GetObject(Index);
			if (MustExist)
				Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SFieldNotFound"), new object[]{Name}, DataSet);
			return null;
		}

		/// <summary>
		/// Counting forces a rebuild, so callers never count a stale or not-yet-filled list.
		/// </summary>
		protected internal override int GetCount()
		{
			if (!Updated)
				Update();
			return base.GetCount();
		}

		/// <summary>
		/// Virtual read of the stale flag; the Updated setter still writes FUpdated directly.
		/// </summary>
		protected internal virtual bool GetUpdated()
		{
			return FUpdated;
		}

		protected internal bool Updated
		{
			get
			{
				return GetUpdated();
			}
			set
			{
				FUpdated = value;
			}
		}

		protected internal bool Locked
		{
			get
			{
				return FLocked;
			}
			set
			{
				FLocked = value;
			}
		}

		/// <summary>
		/// Starts locked with FUpdated at its default false, so the first read fills the list.
		/// </summary>
		public TFlatList(TDataSet ADataSet)
		{
			FDataSet = ADataSet;
			set_OnChanging(new TNotifyEvent(ListChanging));
			FLocked = true;
		}


		/// <summary>
		/// The list is unlocked only around Clear and UpdateList, and the finally block relocks it
		/// even if UpdateList throws. FUpdated is set only after UpdateList returns, so a failed
		/// rebuild is tried again on the next access.
		/// </summary>
		public void  Update()
		{
			if (!Updated)
			{
				Locked = false;
				BeginUpdate();
				try
				{
					Clear();
					UpdateList();
					FUpdated = true;
				}
				finally
				{
					EndUpdate();
					Locked = true;
				}
			}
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
        /// Makes the Db unit's class constructor run before this type is used.
        /// </summary>
        static TFlatList()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }

		#region Class TFlatList.MetaTFlatList

		/// <summary>
		/// Class reference for TFlatList. Its CreateInstance returns null; MetaTFieldList overrides
		/// it to build a TFieldList.
		/// </summary>
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaTFlatList : TStringList.MetaTStringList
		{
			public static MetaTFlatList FlatListClass;

			public MetaTFlatList()
			{
				FInstanceTypeHandle = typeof(TFlatList).TypeHandle;
				FClassParent = Instance;
			}

			/// <summary>
			/// Creates the shared class-reference instance, then runs TFlatList's own static
			/// constructor.
			/// </summary>
			static MetaTFlatList()
			{
				FlatListClass = new MetaTFlatList();
				RuntimeHelpers.RunClassConstructor(typeof(TFlatList).TypeHandle);
			}

			public virtual Object CreateInstance(TDataSet ADataSet)
			{
				return null;
			}
		}
		#endregion
	}


	[TUnitName("Borland.Vcl.Db")]
	public class TFieldList : TFlatList
	{
		/// <summary>
		/// Index counts positions in the flattened list, which includes the child fields of ADT and
		/// array fields. So it need not match the field's index in the dataset's own collection. A
		/// non-TField object yields null through the as cast.
		/// </summary>
		internal TField GetField(int Index)
		{
			if (!Updated)
				Update();
			return get_Objects(Index) as TField;
		}


		/// <summary>
		/// Starts from the dataset's top-level FFields; AddFields descends into nested fields.
		/// </summary>
		protected internal override void UpdateList()
		{
			AddFields(this, DataSet.FFields);
		}

		
		/// <summary>
		/// Looks up by the FullName each field was added under, and reports an error if it is
		/// absent.
		/// </summary>
		public TField FieldByName([In] string Name)
		{
			return (TField) FindItem(Name, true);
		}

		/// <summary>
		/// Same lookup as FieldByName, but an absent name returns null instead of an error.
		/// </summary>
		public TField Find([In] string Name)
		{
			return (TField) FindItem(Name, false);
		}

		[Browsable(false), IndexerName("Fields")]
		public TField this[int Index]
		{
			get
			{
				return GetField(Index);
			}
		}

		static TFieldList()
		{
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
		}

		public TFieldList(TDataSet ADataSet)
			: base(ADataSet)
		{
		}

		/// <summary>
		/// Depth-first: each field is added before its owned fields. A record field R with children
		/// A and B gives the order R, A, B, then the next top-level field. Only ftADT and ftArray
		/// fields are cast to TObjectField to reach FOwnedFields.
		/// </summary>
		private static void AddFields([In] TFieldList Self, [In] TFields AFields)
		{
			int I = 0;
			TField Field;
			{
				// The upper bound is taken once; an empty collection gives -1, so the loop body
				// never runs.
				int _TempP = AFields.FList.Count - 1;
				for (I = 0; I <= _TempP; I++)
				{
					Field = AFields[I];
					Self.AddObject(Field.FullName, Field);
					if ((Field.DataType == TFieldType.ftADT) || (Field.DataType == TFieldType.ftArray))
						AddFields(Self, (Field as TObjectField).FOwnedFields);
				}
			}
		}
		#region Class TFieldList.MetaTFieldList

		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaTFieldList : TFlatList.MetaTFlatList
		{
			public static MetaTFieldList FieldListClass;

			public MetaTFieldList()
			{
				FInstanceTypeHandle = typeof(TFieldList).TypeHandle;
				FClassParent = TFlatList.MetaTFlatList.FlatListClass;
			}

			static MetaTFieldList()
			{
				FieldListClass = new MetaTFieldList();
				RuntimeHelpers.RunClassConstructor(typeof(TFieldList).TypeHandle);
			}

			/// <summary>
			/// Builds a TFieldList bound to the given dataset.
			/// </summary>
			public override Object CreateInstance(TDataSet ADataSet)
			{
				return new TFieldList(ADataSet);
			}
		}
		#endregion
	}


	/// <summary>
	/// Joins one consumer to a TDataSource and keeps a window of FBufferCount buffered records,
	/// starting at FFirstRecord, that holds the dataset's active record.
	/// </summary>
	[TUnitName("Borland.Vcl.Db")]
	public class TDataLink : MarshalByRefObject, IDisposable, IPersistentNamed
	{
		internal TDataSource FDataSource;
		internal TDataLink FNext;
		/// <summary>
		/// Window size in records; the constructor sets it to 1.
		/// </summary>
		internal int FBufferCount;
		/// <summary>
		/// Buffer index of the window's first record; reset to 0 when the link becomes inactive.
		/// </summary>
		internal int FFirstRecord;
		internal bool FReadOnly;
		internal bool FActive;
		internal bool FVisualControl;
		internal bool FEditing;
		/// <summary>
		/// True while UpdateRecord runs, so field and record change events raised by writing data
		/// back skip RecordChanged.
		/// </summary>
		internal bool FUpdating;
		internal bool FDataSourceFixed;
		protected internal bool Disposed_;
		/// <summary>
		/// On activation, UpdateRange clamps the window before ActiveChanged runs, so the hook sees
		/// a valid FFirstRecord.
		/// </summary>
		internal void SetActive(bool Value)
		{
			if (FActive != Value)
			{
				FActive = Value;
				if (Value)
					UpdateRange();
				else
					FFirstRecord = 0;
				ActiveChanged();
			}
		}

		internal TDataSet GetDataSet()
		{
			if (DataSource != null)
				return DataSource.DataSet;
			else
				return null;
		}

		/// <summary>
		/// FDataSource is not assigned in this method; the link is detached from the old source and
		/// attached to the new one. A fixed link gets a data-source-change error, checked before
		/// the old source is detached.
		/// </summary>
		internal void SetDataSource(TDataSource ADataSource)
		{
			if (!TObjectHelper.Equals(FDataSource, ADataSource))
			{
				if (FDataSourceFixed)
					Db.DatabaseError(Borland.Delphi.Units.System.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SDataSourceChange"), FDataSource);
				if (FDataSource != null)
					FDataSource.RemoveDataLink(this);
				if (ADataSource != null)
					ADataSource.AddDataLink(this);
			}
		}

		internal void SetEditing(bool Value)
		{
			if (FEditing != Value)
			{
				FEditing = Value;
				EditingChanged();
			}
		}

		internal void SetReadOnly(bool Value)
		{
			if (FReadOnly != Value)
			{
				FReadOnly = Value;
				UpdateState();
			}
		}

		/// <summary>
		/// Clamps FFirstRecord so the window holds the active record and does not run past the
		/// buffered records. A non-zero start then moves back one row when the active record is not
		/// on the window's bottom row. Example: ActiveRecord 10, FBufferCount 5, FRecordCount 20,
		/// FFirstRecord 8 gives the range 6..10, so 8 is kept; then 10-8=2 &lt; 4, so FFirstRecord
		/// becomes 7.
		/// </summary>
		internal void UpdateRange()
		{
			int MinValue;
			int MaxValue;
			MinValue = DataSet.FActiveRecord - FBufferCount + 1;
			if (MinValue < 0)
				MinValue = 0;
			MaxValue = DataSet.FRecordCount - FBufferCount;
			if (MaxValue < 0)
				MaxValue = 0;
			if (MaxValue > DataSet.FActiveRecord)
				MaxValue = DataSet.FActiveRecord;
			if (FFirstRecord < MinValue)
				FFirstRecord = MinValue;
			if (FFirstRecord > MaxValue)
				FFirstRecord = MaxValue;
			if ((FFirstRecord != 0) && (DataSet.FActiveRecord - FFirstRecord < FBufferCount - 1))
				FFirstRecord--;
		}

		/// <summary>
		/// SetActive runs before SetEditing. Editing needs dsEdit, dsInsert or dsSetKey and a link
		/// that is not read-only.
		/// </summary>
		internal void UpdateState()
		{
			SetActive((DataSource != null) && (DataSource.State != TDataSetState.dsInactive));
			SetEditing((DataSource != null) && ((DataSource.State == TDataSetState.dsEdit) || (DataSource.State == TDataSetState.dsInsert) || (DataSource.State == TDataSetState.dsSetKey)) && !FReadOnly);
		}

		protected internal virtual void ActiveChanged()
		{
		}

		protected internal virtual void CheckBrowseMode()
		{
		}

		/// <summary>
		/// deUpdateState is handled even while inactive; every other event is ignored until Active.
		/// </summary>
		protected internal virtual void DataEvent(TDataEvent Event, Object Info)
		{
			int Distance = 0;
			int FirstRecord = 0;
			if (Event == TDataEvent.deUpdateState) UpdateState();
			else if (FActive)
			{
				switch (Event)
				{
					case TDataEvent.deFieldChange: 
					case TDataEvent.deRecordChange: 
						// Skipped while UpdateRecord is writing data back.
						if (!FUpdating)
							RecordChanged((TField) Info);
						break;
					
					case TDataEvent.deDataSetChange: 
					case TDataEvent.deDataSetScroll: 
					case TDataEvent.deLayoutChange: 
						// Info is the buffer shift. The window moves by it first, then by whatever
						// Distance brings the active record back inside. Example: FFirstRecord 2,
						// Info 1, FBufferCount 4, ActiveRecord 7 gives a window of 3..6, Distance
						// 1 and FFirstRecord 4, and DataSetScrolled receives 1. In dsSetKey the
						// window stays put and Distance is 0.
						Distance = 0;
						if (!object.Equals(DataSource.State, TDataSetState.dsSetKey))
						{
							int ARecord = DataSource.DataSet.FActiveRecord;
							FirstRecord = FFirstRecord + (int) Info;
							int ALastRecord = FirstRecord + FBufferCount - 1;
							if (ARecord > ALastRecord)
								Distance = ARecord - ALastRecord;
							else if (ARecord < FirstRecord)
								Distance = ARecord - FirstRecord;
							FFirstRecord = FirstRecord + Distance;
						}
						if (Event == TDataEvent.deDataSetChange)
							DataSetChanged();
						else if (Event == TDataEvent.deDataSetScroll)
							DataSetScrolled(Distance);
						else
							LayoutChanged();
						break;
					
					case TDataEvent.deUpdateRecord: 
						UpdateRecord();
						break;
					
					case TDataEvent.deCheckBrowseMode: 
						CheckBrowseMode();
						break;
					
					case TDataEvent.deFocusControl: 
						FocusControl((TField) Info);
						break;
				}
			}
		}

		protected internal virtual void DataSetChanged()
		{
			RecordChanged(null);
		}

		protected internal virtual void DataSetScrolled(int Distance)
		{
			DataSetChanged();
		}

		protected internal virtual void EditingChanged()
		{
		}

		protected internal virtual void FocusControl([In] TField Field)
		{
		}

		/// <summary>
		/// Row of the active record inside this window; in dsSetKey it is always row 0.
		/// </summary>
		protected internal virtual int GetActiveRecord()
		{
			if (object.Equals(DataSource.State, TDataSetState.dsSetKey))
				return 0;
			else
				return DataSource.DataSet.FActiveRecord - FFirstRecord;
		}

		protected internal virtual bool GetBOF()
		{
			return DataSet.Bof;
		}

		protected internal virtual int GetBufferCount()
		{
			return FBufferCount;
		}

		protected internal virtual bool GetEOF()
		{
			return DataSet.Eof;
		}

		/// <summary>
		/// Rows visible in the window: the dataset's buffered record count capped at FBufferCount.
		/// For example, 3 records with a buffer of 5 gives 3. In dsSetKey there is a single key
		/// row.
		/// </summary>
		protected internal virtual int GetRecordCount()
		{
			int RecordCount;
			if (object.Equals(DataSource.State, TDataSetState.dsSetKey))
				RecordCount = 1;
			else
			{
				RecordCount = DataSource.DataSet.FRecordCount;
				if (RecordCount > FBufferCount)
					RecordCount = FBufferCount;
			}
			return RecordCount;
		}

		protected internal virtual void LayoutChanged()
		{
			DataSetChanged();
		}

		protected internal virtual int MoveBy(int Distance)
		{
			return DataSet.MoveBy(Distance);
		}

		protected internal virtual void RecordChanged(TField Field)
		{
		}

		/// <summary>
		/// Inverse of GetActiveRecord: it turns a window row into a buffer index. It is ignored in
		/// dsSetKey, and the value is not range-checked.
		/// </summary>
		protected internal virtual void SetActiveRecord(int Value)
		{
			if (!object.Equals(DataSource.State, TDataSetState.dsSetKey))
				DataSource.DataSet.FActiveRecord = Value + FFirstRecord;
		}

		/// <summary>
		/// When active, the window is clamped for the new size, the dataset resizes its buffers
		/// with UpdateBufferCount, and the window is clamped again against whatever buffer state
		/// that leaves.
		/// </summary>
		protected internal virtual void SetBufferCount(int Value)
		{
			if (FBufferCount != Value)
			{
				FBufferCount = Value;
				if (Active)
				{
					UpdateRange();
					DataSet.UpdateBufferCount();
					UpdateRange();
				}
			}
		}

		protected internal virtual void UpdateData()
		{
		}

		protected internal bool VisualControl
		{
			get
			{
				return FVisualControl;
			}
			set
			{
				FVisualControl = value;
			}
		}

		/// <summary>
		/// A new link starts with a one-record window.
		/// </summary>
		public TDataLink()
		{
			TPersistentHelper.Create(this);
			FBufferCount = 1;
		}

		/// <summary>
		/// Flags are cleared directly, not through SetActive or SetEditing, so ActiveChanged and
		/// EditingChanged do not run. DataSourceFixed is cleared before SetDataSource(null), so
		/// detaching does not hit the fixed-source error. Repeated calls do nothing.
		/// </summary>
		public virtual void  Dispose()
		{
			if (!Disposed_)
			{
				FActive = false;
				FEditing = false;
				FDataSourceFixed = false;
				SetDataSource(null);
				Disposed_ = true;
			}
		}

		/// <summary>
		/// Asks the data source to edit unless the link is read-only or unattached, then reports
		/// FEditing. The result is false if the link did not end up editing.
		/// </summary>
		public bool Edit()
		{
			if (!FReadOnly && (DataSource != null))
				DataSource.Edit();
			return FEditing;
		}

		/// <summary>
		/// The action targets the data source, not the link; the method returns true only when the
		/// action accepts that target.
		/// </summary>
		public virtual bool ExecuteAction(TBasicAction Action)
		{
			if (Action.HandlesTarget(DataSource))
			{
				Action.ExecuteTarget(DataSource);
				return true;
			}
			else
				return false;
		}

		public virtual bool UpdateAction(TBasicAction Action)
		{
			if (Action.HandlesTarget(DataSource))
			{
				Action.UpdateTarget(DataSource);
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// FUpdating is cleared in finally, so a throwing UpdateData does not leave change events
		/// suppressed.
		/// </summary>
		public void UpdateRecord()
		{
			FUpdating = true;
			try
			{
				UpdateData();
			}
			finally
			{
				FUpdating = false;
			}
		}

        [Browsable(false)]
        public bool Active
        {
            get
            {
                return FActive;
            }
        }

        [Browsable(false)]
        public int ActiveRecord
        {
            get
            {
                return GetActiveRecord();
            }
            set
            {
                SetActiveRecord(value);
            }
        }

        [Browsable(false)]
        public bool BOF
        {
            get
            {
                return GetBOF();
            }
        }

        [Browsable(false)]
        public int BufferCount
        {
            get
            {
                return FBufferCount;
            }
            set
            {
                SetBufferCount(value);
            }
        }

        [Browsable(false)]
        public TDataSet DataSet
        {
            get
            {
                return GetDataSet();
            }
        }

        [Browsable(false)]
        public TDataSource DataSource
        {
            get
            {
                return FDataSource;
            }
            set
            {
                // Goes through SetDataSource, so a fixed link rejects reassignment.
                SetDataSource((TDataSource)value);
            }
        }

        [Browsable(false)]
        public bool DataSourceFixed
        {
            get
            {
                return FDataSourceFixed;
            }
            set
            {
                FDataSourceFixed = value;
            }
        }

        [Browsable(false)]
        public bool Editing
        {
            get
            {
                return FEditing;
            }
        }

        [Browsable(false)]
        public bool Eof
        {
            get
            {
                return GetEOF();
            }
        }

        [Browsable(false)]
        public bool ReadOnly
        {
            get
            {
                return FReadOnly;
            }
            set
            {
                SetReadOnly(value);
            }
        }

        [Browsable(false)]
        public int RecordCount
        {
            get
            {
                return GetRecordCount();
            }
        }

        /// <summary>
        /// Makes the Db unit's class constructor run before TDataLink is used.
        /// </summary>
        static TDataLink()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }

		#region Interface methods

		/// <summary>
		/// Explicit interface members forward to the virtual versions below, so subclasses can
		/// override persistence behaviour.
		/// </summary>
		void IPersistentNamed.AssignTo(MarshalByRefObject Dest)
		{
			AssignTo(Dest);
		}


		void IPersistentNamed.DefineProperties(TFiler Filer)
		{
			DefineProperties(Filer);
		}


		MarshalByRefObject IPersistentNamed.GetOwner()
		{
			return GetOwner();
		}
		#endregion


		#region base methods

		/// <summary>
		/// Each persistence member delegates to TPersistentHelper with this link as the object.
		/// </summary>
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


		public virtual void  Assign(MarshalByRefObject Source)
		{
			TPersistentHelper.Assign(this, Source);
		}


		public virtual string  GetNamePath()
		{
			return TPersistentHelper.GetNamePath(this);
		}


		public virtual IDesignerNotify GetRootDesigner()
		{
			return TPersistentHelper.GetRootDesigner(this);
		}
		#endregion
		#region TObject methods

		/// <summary>
		/// TObject-style members delegate to TObjectHelper; the static ones take the class
		/// reference as Self instead of an instance.
		/// </summary>
		public void  Free()
		{
			TObjectHelper.Free(this);
		}


		[return: TAliasType(typeof(ClassReference))]
		public ClassReference ClassType()
		{
			return TObjectHelper.ClassType(this);
		}


		[TMethod(4u)]
		public static string ClassName(MetaTDataLink Self)
		{
			return TObjectHelper.ClassName(Self);
		}


		[TMethod(4u)]
		public static bool ClassNameIs(MetaTDataLink Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}


		[TMethod(4u)]
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference ClassParent(MetaTDataLink Self)
		{
			return TObjectHelper.ClassParent(Self);
		}


		[TMethod(4u)]
		public static Type ClassInfo(MetaTDataLink Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}


		[TMethod(4u)]
		public static bool InheritsFrom(MetaTDataLink Self, ClassReference AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}


		[TMethod(4u)]
		public static MemberInfo MethodAddress(MetaTDataLink Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}


		[TMethod(4u)]
		public static string MethodName(MetaTDataLink Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}


		public Object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}


		public void Dispatch(ref Object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
		#endregion
		#region Class TDataLink.MetaTDataLink

		/// <summary>
		/// Class reference for TDataLink; CreateInstance builds a link with the parameterless
		/// constructor.
		/// </summary>
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaTDataLink : ClassReference
		{
			public static MetaTDataLink DataLinkClass;

			public MetaTDataLink()
			{
				FInstanceTypeHandle = typeof(TDataLink).TypeHandle;
			}

			static MetaTDataLink()
			{
				DataLinkClass = new MetaTDataLink();
				RuntimeHelpers.RunClassConstructor(typeof(TDataLink).TypeHandle);
			}

			public virtual Object CreateInstance()
			{
				return new TDataLink();
			}
		}
		#endregion
	}
}
