/*
 * Abstract base for a record-oriented dataset component. It keeps a window of record buffers
 * (FBuffers) tracked by FRecordCount, FActiveRecord and FCurrentRecord, and fills that window
 * through a descendant's GetRecord. It moves through states (inactive, opening, browse, edit,
 * insert and others) with SetState, and every change is broadcast through DataEvent to attached
 * data sources and the designer. Opening runs SetActive, then OpenCursor and DoInternalOpen, then
 * OpenCursorComplete. Navigation (First, Last, MoveBy, Resync) refills the window with
 * GetNextRecord and GetPriorRecord, while editing runs Edit, Insert or Append followed by Post or
 * Cancel, with CheckOperation retrying descendant work as the error events decide. Fields are
 * bound to definitions by BindFields, the window size follows the largest BufferCount among
 * attached data links, and the remaining members forward component, persistence and provider
 * behavior to helpers or default replies.
 */
namespace Borland.Vcl
{
	using Borland.Delphi;
	using Borland.Vcl.Units;
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using static Borland.Vcl.Units.Db;
	using static Borland.Vcl.TBookmarkFlag;
	using static Borland.Vcl.TDataAction;
	using static Borland.Vcl.TDataEvent;
	using static Borland.Vcl.TDataSetState;
	using static Borland.Vcl.TFieldKind;
	using static Borland.Vcl.TFieldType;
	using static Borland.Vcl.TGetMode;
	using static Borland.Vcl.TGetResult;
	using DelphiSystem = Borland.Delphi.Units.System;

	/// <summary>
	/// Descendants must implement GetRecord, InternalOpen, InternalClose, InternalInitFieldDefs and
	/// IsCursorOpen. Many other virtual members here have empty bodies or fixed defaults (false,
	/// -1, null, a zero pointer) that a descendant overrides to supply real storage, bookmarks and
	/// field data.
	/// </summary>
	[RootDesignerSerializer("", "", false)]
	[TUnitName("Borland.Vcl.Db")]
	public abstract class TDataSet : Component, IProviderSupport, IDisposable, IComponentHost, IPersistentNamed
	{
		internal TFields FFields;
		internal TFields FAggFields;
		internal TFieldDefs FFieldDefs;
		internal TFieldDefList FFieldDefList;
		internal TFieldList FFieldList;
		/// <summary>
		/// Data sources attached through AddDataSource. The list is created with owns-objects
		/// false, and DataEvent, UpdateBufferCount and GetDetailDataSets walk it.
		/// </summary>
		internal TObjectList FDataSources;
		/// <summary>
		/// Head of a singly linked chain, joined through each link's FNext, that holds every data
		/// link of every attached source. UpdateBufferCount rebuilds it; SetBufferCount and
		/// ShiftFirstRecords walk it.
		/// </summary>
		internal TDataLink FFirstDataLink;
		/// <summary>
		/// Number of rows the buffer window holds. Once SetBufferCount has run, FBuffers has one
		/// more slot than this; CloseCursor resets it to 0.
		/// </summary>
		internal int FBufferCount;
		/// <summary>
		/// Number of window slots, counted from 0, that currently hold fetched rows; IsEmpty
		/// compares FActiveRecord against it.
		/// </summary>
		internal int FRecordCount;
		/// <summary>
		/// Index in FBuffers of the row the user is positioned on; ActiveBuffer returns the pointer
		/// at this index.
		/// </summary>
		internal int FActiveRecord;
		/// <summary>
		/// Index of the buffer whose record the underlying cursor sits on. It is -1 when unknown
		/// (after ClearBuffers or CursorPosChanged), which forces the next SetCurrentRecord to
		/// reposition the cursor.
		/// </summary>
		internal int FCurrentRecord;
		/// <summary>
		/// Record buffer pointers, with slot i holding window row i. Slot FRecordCount is the spare
		/// that GetNextRecord, GetPriorRecord, Resync and AddRecord fetch or build into before
		/// MoveBuffer rotates it into place.
		/// </summary>
		internal IntPtr[] FBuffers;
		/// <summary>
		/// Buffer last handed to CalculateFields, exposed as CalcBuffer while calculated and lookup
		/// values are produced.
		/// </summary>
		internal IntPtr FCalcBuffer;
		internal int FBookmarkSize;
		/// <summary>
		/// Total bytes of the calculated-field area, summed by BindFieldList. When it is zero,
		/// GetCalcFields skips calculation unless internal calc fields exist.
		/// </summary>
		internal int FCalcFieldsSize;
		internal TDataSetDesigner FDesigner;
		/// <summary>
		/// Nesting depth shared by DisableControls/EnableControls and SetTempState/RestoreState.
		/// While it is non-zero, DataEvent forwards nothing to data sources or the designer except
		/// the disabled-state notice.
		/// </summary>
		internal int FDisableCount;
		internal int FBlobFieldCount;
		internal string FFilterText;
		internal int FBlockReadSize;
		internal TCheckConstraints FConstraints;
		internal TDataSetField FDataSetField;
		internal bool FIsUniDirectional;
		internal bool FIsManaged;
		internal TObjectList FNestedDataSets;
		/// <summary>
		/// Class reference that a dataset attached through SetDataSetField must inherit from; the
		/// constructor starts it at this dataset's own class.
		/// </summary>
		internal DataSetClass FNestedDatasetClass;
		internal object FReserved;
		/// <summary>
		/// Offset added to a field definition's list index to form FFieldNo in BindFieldList. The
		/// constructor sets 1, so the first definition gets field number 1.
		/// </summary>
		internal int FFieldNoOfs;
		internal TFilterOptions FFilterOptions;
		internal TDataSetState FState;
		/// <summary>
		/// Event that EnableControls fires once the disable depth returns to zero. DisableControls
		/// starts it at deDataSetChange, and DataEvent raises it to deLayoutChange when the layout
		/// or state changes meanwhile.
		/// </summary>
		internal TDataEvent FEnableEvent;
		/// <summary>
		/// State captured by the outermost DisableControls; EnableControls compares it with FState
		/// to decide whether a deUpdateState is owed.
		/// </summary>
		internal TDataSetState FDisableState;
		internal bool FBOF;
		internal bool FEOF;
		internal bool FModified;
		/// <summary>
		/// Active value read while the component was being streamed in; Loaded applies it
		/// afterwards.
		/// </summary>
		internal bool FStreamedActive;
		internal bool FInternalCalcFields;
		internal bool FFound;
		/// <summary>
		/// True when the dataset had no fields at the moment DoInternalOpen ran; CloseCursor clears
		/// it.
		/// </summary>
		internal bool FDefaultFields;
		internal bool FAutoCalcFields;
		internal bool FFiltered;
		internal bool FObjectView;
		internal bool FSparseArrays;
		/// <summary>
		/// Set only after InternalOpen returns; OpenCursorComplete uses it to choose between
		/// finishing the open and closing again.
		/// </summary>
		internal bool FInternalOpenComplete;
		internal TDataSetNotifyEvent FBeforeOpen;
		internal TDataSetNotifyEvent FAfterOpen;
		internal TDataSetNotifyEvent FBeforeClose;
		internal TDataSetNotifyEvent FAfterClose;
		internal TDataSetNotifyEvent FBeforeInsert;
		internal TDataSetNotifyEvent FAfterInsert;
		internal TDataSetNotifyEvent FBeforeEdit;
		internal TDataSetNotifyEvent FAfterEdit;
		internal TDataSetNotifyEvent FBeforePost;
		internal TDataSetNotifyEvent FAfterPost;
		internal TDataSetNotifyEvent FBeforeCancel;
		internal TDataSetNotifyEvent FAfterCancel;
		internal TDataSetNotifyEvent FBeforeDelete;
		internal TDataSetNotifyEvent FAfterDelete;
		internal TDataSetNotifyEvent FBeforeRefresh;
		internal TDataSetNotifyEvent FAfterRefresh;
		internal TDataSetNotifyEvent FBeforeScroll;
		internal TDataSetNotifyEvent FAfterScroll;
		internal TDataSetNotifyEvent FOnNewRecord;
		internal TDataSetNotifyEvent FOnCalcFields;
		internal TDataSetErrorEvent FOnEditError;
		internal TDataSetErrorEvent FOnPostError;
		internal TDataSetErrorEvent FOnDeleteError;
		internal TFilterRecordEvent FOnFilterRecord;
		/// <summary>
		/// Set at the end of Dispose, so a second call does nothing.
		/// </summary>
		protected internal bool Disposed_;

		/// <summary>
		/// Each message property below reloads its text through this lookup on every read,
		/// prefixing the resource name with the DBConsts unit name.
		/// </summary>
		private static string DbConst(string Name) => DelphiSystem.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:" + Name);
		private static string SDataSetReadOnly => DbConst("SDataSetReadOnly");
		private static string SFieldRequired => DbConst("SFieldRequired");
		private static string SProviderExecuteNotSupported => DbConst("SProviderExecuteNotSupported");
		private static string SProviderSQLNotSupported => DbConst("SProviderSQLNotSupported");
		private static string SDataSetClosed => DbConst("SDataSetClosed");
		private static string SDataSetUnidirectional => DbConst("SDataSetUnidirectional");
		private static string SFieldTypeMismatch => DbConst("SFieldTypeMismatch");
		private static string SFieldSizeMismatch => DbConst("SFieldSizeMismatch");
		private static string SDataSetOpen => DbConst("SDataSetOpen");
		private static string SCircularDataLink => DbConst("SCircularDataLink");
		private static string SNestedDataSetClass => DbConst("SNestedDataSetClass");
		private static string SNotEditing => DbConst("SNotEditing");
		private static string SDataSetEmpty => DbConst("SDataSetEmpty");
		private static string SFieldNotFound => DbConst("SFieldNotFound");
		private static string SRecordNotFound => DbConst("SRecordNotFound");
		private static string SInvalidCalcType => DbConst("SInvalidCalcType");

		private TComponentState ComponentState => TComponentHelper.get_ComponentState(this);

		/// <summary>
		/// GetRecord fills Buffer with the record that GetMode selects relative to the cursor.
		/// Callers treat any result other than grOK as no record; Resync passes DoCheck false when
		/// it probes current, next and prior in turn.
		/// </summary>
		protected internal abstract TGetResult GetRecord(IntPtr Buffer, TGetMode GetMode, bool DoCheck);
		protected internal abstract void InternalClose();
		protected internal abstract void InternalInitFieldDefs();
		protected internal abstract void InternalOpen();
		protected internal abstract bool IsCursorOpen();

		/// <summary>
		/// The source is added before UpdateBufferCount runs, so the new source's links can enlarge
		/// the window. UpdateState runs last, so the source sees the dataset's state after the
		/// buffers are resized.
		/// </summary>
		internal void AddDataSource(TDataSource DataSource)
		{
			FDataSources.Add(DataSource);
			DataSource.FDataSet = this;
			UpdateBufferCount();
			DataSource.UpdateState();
		}

		/// <summary>
		/// Shared opening steps for Insert, Append and AddRecord. A pending edit is posted or
		/// cancelled, a read-only dataset raises, BeforeInsert fires, a parent dataset (nested
		/// case) is put into edit, and BeforeScroll fires. Nothing in the buffer window has moved
		/// yet, so an exception here leaves the row layout intact.
		/// </summary>
		internal void BeginInsertAppend()
		{
			CheckBrowseMode();
			CheckCanModify();
			DoBeforeInsert();
			CheckParentState();
			DoBeforeScroll();
		}

		internal void CheckCanModify()
		{
			if (!CanModify)
				DatabaseError(SDataSetReadOnly, this);
		}

		/// <summary>
		/// Runs Operation until it succeeds. When it throws EDatabaseError, the error event may set
		/// Action: daFail (the default, also used when no handler is assigned) rethrows and daAbort
		/// aborts silently. Any other value loops back, repositions the cursor and tries again.
		/// Exceptions of other types propagate without reaching the handler.
		/// </summary>
		internal void CheckOperation(TDataOperation Operation, TDataSetErrorEvent ErrorEvent)
		{
			bool Done = false;

			do
			{
				try
				{
					// The cursor is moved back to the active row before every attempt, because a
					// failed attempt may have left it elsewhere.
					UpdateCursorPos();
					Operation();
					Done = true;
				}
				catch (EDatabaseError E)
				{
					TDataAction Action;

					Action = daFail;
					ErrorEvent?.Invoke(this, E, ref Action);
					if (Action == daFail)
						throw;
					if (Action == daAbort)
						SysUtils.Abort();
				}
			} while (!Done);
		}

		/// <summary>
		/// For a nested dataset, the parent must be in edit state before the child can be modified.
		/// </summary>
		internal void CheckParentState()
		{
			if (DataSetField != null)
				DataSetField.DataSet.Edit();
		}

		/// <summary>
		/// Only top-level entries of FFields are checked. Calculated, lookup, read-only and
		/// non-required fields are skipped. The first null required data field receives focus and
		/// raises, so later fields are not examined.
		/// </summary>
		internal void CheckRequiredFields()
		{
			TField field;
			int i;

			for (i = 0; i <= FFields.Count - 1; i++)
			{
				field = FFields[i];
				if (field.Required && !field.ReadOnly && (field.FieldKind == fkData) && field.IsNull)
				{
					field.FocusControl();
					DatabaseErrorFmt(SFieldRequired, new object[] { field.DisplayName }, null);
				}
			}
		}

		/// <summary>
		/// FDefaultFields is computed before InternalOpen, so it reflects whether fields existed
		/// before opening. The completion flag is set only if InternalOpen returns normally;
		/// UpdateBufferCount then sizes the window and may fetch rows.
		/// </summary>
		internal void DoInternalOpen()
		{
			FDefaultFields = FieldCount == 0;
			InternalOpen();
			FInternalOpenComplete = true;
			UpdateBufferCount();
			FBOF = true;
		}

		/// <summary>
		/// Closing steps for Insert and Append once the new row is in place. If OnNewRecord throws,
		/// the dataset is returned to browse: the cursor is repositioned, field buffers are freed,
		/// the state is reset and Resync(0) refills the window before the exception continues.
		/// </summary>
		internal void EndInsertAppend()
		{
			SetState(dsInsert);
			try
			{
				DoOnNewRecord();
			}
			catch
			{
				UpdateCursorPos();
				FreeFieldBuffers();
				SetState(dsBrowse);
				Resync(0);
				throw;
			}
			// Values assigned in OnNewRecord set FModified through deFieldChange. Clearing it here
			// means CheckBrowseMode cancels, rather than posts, a row touched only by that
			// handler.
			FModified = false;
			DataEvent(deDataSetChange, 0);
			DoAfterInsert();
			DoAfterScroll();
		}

		/// <summary>
		/// dsOpening counts as inactive, so Active stays false while a parent dataset is being
		/// opened for a nested one.
		/// </summary>
		internal bool GetActive()
		{
			bool Result;

			switch (State)
			{
				case dsInactive:
				case dsOpening:
				Result = false;
				break;
				default:
				Result = true;
				break;
			}
			return Result;
		}

		/// <summary>
		/// Returns IntPtr.Zero for any index past the end of FBuffers, or when FBuffers is null.
		/// </summary>
		internal IntPtr GetBuffer(int Index)
		{
			if (Index <= (FBuffers?.Length ?? 0) - 1)
				return FBuffers[Index];
			else
				return IntPtr.Zero;
		}

		internal int GetFieldCount()
		{
			int result;
			result = FFields.Count;
			return result;
		}

		/// <summary>
		/// A name list containing ';' yields an object[] with one value per field, in list order:
		/// "A;B" gives {A.Value, B.Value}. Without ';' the single field's value is returned
		/// directly. An unknown name raises through FieldByName.
		/// </summary>
		[return: Variant]
		internal object GetFieldValue([In] string FieldName)
		{
			object Result;
			TObjectList Fields;
			int i;

			if (DelphiSystem.Pos(";", FieldName) != 0)
			{
				Fields = new TObjectList(false);
				try
				{
					GetFieldList(Fields, FieldName);
					object[] Values = new object[Fields.Count];
					for (i = 0; i <= Fields.Count - 1; i++)
						Values[i] = ((TField)Fields[i]).Value;
					Result = Values;
				}
				finally
				{
					Fields.Free();
				}
			}
			else
				Result = FieldByName(FieldName).Value;
			return Result;
		}

		internal bool GetFound()
		{
			bool result;
			result = FFound;
			return result;
		}

		internal TObjectList GetNestedDataSets()
		{
			TObjectList result;
			if (FNestedDataSets == null)
				FNestedDataSets = new TObjectList(false);
			result = FNestedDataSets;
			return result;
		}

		/// <summary>
		/// Rotates one pointer from CurIndex to NewIndex and shifts the pointers between them by
		/// one. For example, [a,b,c,d] with (3,1) becomes [a,d,b,c], and with (0,3) becomes
		/// [b,c,d,a]. It does nothing for unidirectional or managed datasets.
		/// </summary>
		internal void MoveBuffer(int CurIndex, int NewIndex)
		{
			int i;
			IntPtr TempBuff;

			if (!IsUniDirectional && !IsManaged && (CurIndex != NewIndex))
			{
				TempBuff = FBuffers[CurIndex];
				if (CurIndex < NewIndex)
					for (i = CurIndex; i <= NewIndex - 1; i++)
						FBuffers[i] = FBuffers[i + 1];
				else
					for (i = CurIndex; i >= NewIndex + 1; i--)
						FBuffers[i] = FBuffers[i - 1];
				FBuffers[NewIndex] = TempBuff;
			}
		}

		internal void RemoveDataSource(TDataSource DataSource)
		{
			DataSource.FDataSet = null;
			FDataSources.Remove(DataSource);
			DataSource.UpdateState();
			UpdateBufferCount();
		}

		/// <summary>
		/// Resizes the window to Value rows. When shrinking a populated window, it keeps the Value
		/// buffers that start at the earliest row still in view.
		/// </summary>
		internal void SetBufferCount(int Value)
		{
			int Offset;
			TDataLink Link;
			int Delta;
			int i;

			if (FBufferCount != Value)
			{ /* free extra record buffers */
				if ((FBufferCount > Value) && (FRecordCount > 0))
				{ /* find first buffer that needs to be kept */
					// Offset starts at the active row and drops to the lowest FFirstRecord of any
					// active link. It is then clamped so the kept run fits: with 11 slots, Value 3
					// and Offset 7, 7+3 < 11, so buffers 7, 8 and 9 move to 0, 1 and 2.
					Offset = FActiveRecord;
					Link = FFirstDataLink;
					if (Link != null)
						do
						{
							if (Link.Active && (Link.FFirstRecord < Offset))
								Offset = Link.FFirstRecord;
							Link = Link.FNext;
						} while (Link != null);
					if (Offset + Value >= (FBuffers?.Length ?? 0))
						Offset = (FBuffers?.Length ?? 0) - Value - 1;
					for (i = 0; i <= Value - 1; i++)
						MoveBuffer(i + Offset, i);
					// Every index is shifted down by the same Offset, so the active row, the
					// cursor row and each link's first row keep pointing at the same records.
					FActiveRecord -= Offset;
					if (FCurrentRecord != -1)
						FCurrentRecord -= Offset;
					if (FRecordCount > Value)
						FRecordCount = Value;
					Delta = -Offset;
					ShiftFirstRecords(this, Delta);
				}
				// The extra slot beyond Value is the spare buffer used while fetching.
				SetBufListSize(Value + 1);
				FBufferCount = Value;
				// During destruction the window is not refilled. Otherwise the window is topped up
				// with following rows and then preceding rows.
				if ((ComponentState & TComponentState.csDestroying) == 0)
				{
					GetNextRecords();
					// Each row prepended by GetPriorRecords pushes the visible rows down one slot,
					// so links' first-row indexes are shifted by that count.
					Delta = GetPriorRecords();
					ShiftFirstRecords(this, Delta);
				}
			}
		}

		/// <summary>
		/// Copies the given constraints into the dataset's own collection instead of taking the
		/// reference.
		/// </summary>
		internal void SetConstraints(TCheckConstraints Value)
		{
			FConstraints.Assign(Value);
		}

		internal void SetFieldDefs(TFieldDefs Value)
		{
			FieldDefs.Assign(Value);
		}

		/// <summary>
		/// With ';' in the name list, Value must be an array, and element i is assigned to the i-th
		/// named field.
		/// </summary>
		internal void SetFieldValue([In] string FieldName, [In][Variant] object Value)
		{
			TObjectList Fields;
			int i;

			if (DelphiSystem.Pos(";", FieldName) != 0)
			{
				Fields = new TObjectList(false);
				try
				{
					GetFieldList(Fields, FieldName);
					for (i = 0; i <= Fields.Count - 1; i++)
						(Fields[i] as TField).Value = ((Array)Value).GetValue(i);
				}
				finally
				{
					Fields.Free();
				}
			}
			else
				FieldByName(FieldName).Value = Value;
		}

		/// <summary>
		/// CheckInactive closes the dataset when it is in design or updating state, and raises
		/// otherwise.
		/// </summary>
		internal void SetSparseArrays(bool Value)
		{
			CheckInactive();
			FSparseArrays = Value;
		}

		/// <summary>
		/// Provider hooks: each explicit IProviderSupport member below calls the matching protected
		/// virtual, so a descendant override is what the interface reaches. The base bodies do
		/// nothing, return empty or default values, or report that the operation is not supported.
		/// </summary>
		protected internal virtual void PSEndTransaction(bool Commit)
		{
		}

		void IProviderSupport.PSEndTransaction(bool Commit)
		{
			this.PSEndTransaction(Commit);
		}

		protected internal virtual void PSExecute()
		{
			DatabaseError(SProviderExecuteNotSupported, this);
		}

		void IProviderSupport.PSExecute()
		{
			this.PSExecute();
		}

		protected internal virtual int PSExecuteStatement([In] string ASQL, TParams AParams, ref object ResultSet)
		{
			int Result = 0;
			DatabaseError(SProviderSQLNotSupported, this);
			return Result;
		}

		int IProviderSupport.PSExecuteStatement(string ASQL, TParams AParams, ref object ResultSet)
		{
			return this.PSExecuteStatement(ASQL, AParams, ref ResultSet);
		}

		protected internal virtual void PSGetAttributes(TList List)
		{
		}

		void IProviderSupport.PSGetAttributes(TList List)
		{
			this.PSGetAttributes(List);
		}

		protected internal virtual string PSGetCommandText() => "";

		string IProviderSupport.PSGetCommandText()
		{
			return this.PSGetCommandText();
		}

		protected internal virtual TPSCommandType PSGetCommandType() => TPSCommandType.ctUnknown;

		TPSCommandType IProviderSupport.PSGetCommandType()
		{
			return this.PSGetCommandType();
		}

		protected internal virtual TIndexDef PSGetDefaultOrder() => null;

		TIndexDef IProviderSupport.PSGetDefaultOrder()
		{
			return this.PSGetDefaultOrder();
		}

		/// <summary>
		/// Joins the names of fields whose ProviderFlags include pfInKey, separated by ';'. Fields
		/// ID(key), Name and Code(key) give "ID;Code". It returns null when no field is flagged.
		/// SetKeyFieldFlags reads this result back.
		/// </summary>
		protected internal virtual string PSGetKeyFields()
		{
			int i;
			string Result = null;

			for (i = 0; i <= Fields.Count - 1; i++)
			{
				if ((Fields[i].ProviderFlags & TProviderFlags.pfInKey) != 0)
				{
					if (!string.IsNullOrEmpty(Result))
						Result += ";";
					Result += Fields[i].FieldName;
				}
			}
			return Result;
		}

		string IProviderSupport.PSGetKeyFields()
		{
			return this.PSGetKeyFields();
		}

		protected internal virtual TParams PSGetParams() => null;

		TParams IProviderSupport.PSGetParams()
		{
			return this.PSGetParams();
		}

		protected internal virtual string PSGetQuoteChar() => "";

		string IProviderSupport.PSGetQuoteChar()
		{
			return this.PSGetQuoteChar();
		}

		protected internal virtual string PSGetTableName() => "";

		string IProviderSupport.PSGetTableName()
		{
			return this.PSGetTableName();
		}

		protected internal virtual TIndexDefs PSGetIndexDefs(TIndexOptions IndexTypes) => null;

		TIndexDefs IProviderSupport.PSGetIndexDefs(TIndexOptions IndexTypes)
		{
			return this.PSGetIndexDefs(IndexTypes);
		}

		/// <summary>
		/// Wraps E's message and inner exception in an EUpdateError, carrying forward the previous
		/// error's code, or 0 when Prev is null.
		/// </summary>
		protected internal virtual EUpdateError PSGetUpdateException(Exception E, EUpdateError Prev)
		{
			int PrevErrorCode;

			if (Prev != null)
				PrevErrorCode = Prev.ErrorCode;
			else
				PrevErrorCode = 0;
			return new EUpdateError(E.Message, "", 1, PrevErrorCode, E);
		}

		EUpdateError IProviderSupport.PSGetUpdateException(Exception E, EUpdateError Prev)
		{
			return this.PSGetUpdateException(E, Prev);
		}

		protected internal virtual bool PSInTransaction() => false;

		bool IProviderSupport.PSInTransaction()
		{
			return this.PSInTransaction();
		}

		protected internal virtual bool PSIsSQLBased() => false;

		bool IProviderSupport.PSIsSQLBased()
		{
			return this.PSIsSQLBased();
		}

		protected internal virtual bool PSIsSQLSupported() => false;

		bool IProviderSupport.PSIsSQLSupported()
		{
			return this.PSIsSQLSupported();
		}

		protected internal virtual void PSReset()
		{
		}

		void IProviderSupport.PSReset()
		{
			this.PSReset();
		}

		protected internal virtual void PSSetParams(TParams AParams)
		{
		}

		void IProviderSupport.PSSetParams(TParams AParams)
		{
			this.PSSetParams(AParams);
		}

		protected internal virtual void PSSetCommandText([In] string CommandText)
		{
		}

		void IProviderSupport.PSSetCommandText(string CommandText)
		{
			this.PSSetCommandText(CommandText);
		}

		protected internal virtual void PSStartTransaction()
		{
		}

		void IProviderSupport.PSStartTransaction()
		{
			this.PSStartTransaction();
		}

		protected internal virtual bool PSUpdateRecord(TUpdateKind UpdateKind, TDataSet Delta) => false;

		bool IProviderSupport.PSUpdateRecord(TUpdateKind UpdateKind, TDataSet Delta)
		{
			return this.PSUpdateRecord(UpdateKind, Delta);
		}

		protected internal virtual void ResetAggField(TField Field)
		{
		}

		/// <summary>
		/// The calc size, blob count and internal-calc flag are reset first, so binding recomputes
		/// them from scratch while BindFieldList walks every field, including nested ones.
		/// </summary>
		protected internal void BindFields(bool Binding)
		{
			BindingFlag ProcBindFields = default(BindingFlag);

			ProcBindFields.Binding = Binding;
			FCalcFieldsSize = 0;
			FBlobFieldCount = 0;
			FInternalCalcFields = false;
			BindFieldList(this, ref ProcBindFields, Fields);
		}

		/// <summary>
		/// A bookmark exists only for a bidirectional, unmanaged dataset in browse, edit or insert
		/// state whose window is not empty and whose active buffer is flagged bfCurrent. Rows
		/// flagged as inserted or as BOF/EOF placeholders have none.
		/// </summary>
		protected internal bool BookmarkAvailable()
		{
			bool Result;

			if (IsUniDirectional || IsManaged)
				Result = false;
			else
			{
				switch (State)
				{
					case dsBrowse:
					case dsEdit:
					case dsInsert:
					Result = !IsEmpty() && (GetBookmarkFlag(ActiveBuffer()) == bfCurrent);
					break;
					default:
					Result = false;
					break;
				}
			}
			return Result;
		}

		/// <summary>
		/// FCalcBuffer is set first, so calculated values go to this buffer. In dsInternalCalc
		/// state, or for unidirectional or managed datasets, clearing and lookup evaluation are
		/// skipped, but OnCalcFields still fires.
		/// </summary>
		protected internal virtual void CalculateFields(IntPtr Buffer)
		{
			TField Field;
			int i;

			FCalcBuffer = Buffer;
			if ((State != dsInternalCalc) && !IsUniDirectional && !IsManaged)
			{
				ClearCalcFields(CalcBuffer);
				for (i = 0; i <= FFields.Count - 1; i++)
				{
					Field = FFields[i];
					if (Field.FieldKind == fkLookup)
						Field.CalcLookupValue();
				}
			}
			DoOnCalcFields();
		}

		/// <summary>
		/// Only dsInactive raises; dsOpening passes this check.
		/// </summary>
		protected internal virtual void CheckActive()
		{
			if (State == dsInactive)
				DatabaseError(SDataSetClosed, this);
		}

		protected internal void CheckBiDirectional()
		{
			if (IsUniDirectional)
				DatabaseError(SDataSetUnidirectional, this);
		}

		/// <summary>
		/// Types are compared through BaseFieldTypes, so a field and a definition whose types share
		/// a base type pass. BCD, bytes, var-bytes and reference types must then match in size
		/// exactly. String types whose field is larger than the definition are cut down to it
		/// unless the field is read-only.
		/// </summary>
		protected internal virtual void CheckFieldCompatibility(TField Field, TFieldDef FieldDef)
		{
			if (BaseFieldTypes[(int)Field.DataType] != BaseFieldTypes[(int)FieldDef.DataType])
				DatabaseErrorFmt(SFieldTypeMismatch, new object[] {
				  Field.DisplayName, FieldTypeNames[(int)Field.DataType],
					FieldTypeNames[(int)FieldDef.DataType] }, this);
			switch (Field.DataType)
			{
				case ftBCD:
				case ftBytes:
				case ftVarBytes:
				case ftReference:
				if (Field.Size != FieldDef.Size)
					DatabaseErrorFmt(SFieldSizeMismatch, new object[] { Field.DisplayName,
						Field.Size, FieldDef.Size }, this);
				break;
			}
			switch (Field.DataType)
			{
				case ftString:
				case ftFixedChar:
				case ftWideString:
				case ftFixedWideChar:
				if ((Field.Size > FieldDef.Size) && !Field.ReadOnly)
					Field.Size = FieldDef.Size; //cut down
				break;
			}
		}

		/// <summary>
		/// An open dataset is closed quietly at design time or while updating; otherwise being open
		/// raises.
		/// </summary>
		protected internal virtual void CheckInactive()
		{
			if (Active)
				if ((ComponentState & (TComponentState.csDesigning | TComponentState.csUpdating)) != 0)
					Close();
				else
					DatabaseError(SDataSetOpen, this);
		}

		/// <summary>
		/// Only the window counters are reset; the allocated buffers stay. BOF and EOF both true,
		/// with the active index equal to the row count, is how an empty window reads.
		/// </summary>
		protected internal virtual void ClearBuffers()
		{
			FRecordCount = 0;
			FActiveRecord = 0;
			FCurrentRecord = -1;
			FBOF = true;
			FEOF = true;
		}

		protected internal virtual void ClearCalcFields(IntPtr Buffer)
		{
		}

		protected internal virtual void CloseBlob(TField Field)
		{
		}

		/// <summary>
		/// Block reading is switched off first, and field and record buffers are released before
		/// InternalClose lets the descendant close its cursor.
		/// </summary>
		protected internal virtual void CloseCursor()
		{
			BlockReadSize = 0;
			FInternalOpenComplete = false;
			FreeFieldBuffers();
			ClearBuffers();
			SetBufListSize(0);
			InternalClose();
			FBufferCount = 0;
			FDefaultFields = false;
		}

		/// <summary>
		/// In object view, one field is created per top-level definition. Otherwise fields are
		/// created from FieldDefList, whose strings give the names, skipping ADT, array, reference
		/// and dataset definitions. Hidden columns are included only when HiddenFields is set. Key
		/// flags are applied afterwards from PSGetKeyFields.
		/// </summary>
		protected internal virtual void CreateFields()
		{
			int i;
			TFieldDef Def;

			if (ObjectView)
			{
				for (i = 0; i <= FieldDefs.Count - 1; i++)
				{
					TFieldDef FieldDef = FieldDefs[i];

					if ((FieldDef.DataType != ftUnknown) &&
						(((FieldDef.Attributes & TFieldAttributes.faHiddenCol) == 0) || FieldDefs.HiddenFields))
						FieldDef.CreateField(this, null, "", true);
				}
			}
			else
			{
				for (i = 0; i <= FieldDefList.Count - 1; i++)
				{
					Def = FieldDefList[i];
					if (Def.DataType != ftUnknown)
						switch (Def.DataType)
						{
							case ftADT:
							case ftArray:
							case ftReference:
							case ftDataSet:
							break;
							default:
							if (((Def.Attributes & TFieldAttributes.faHiddenCol) == 0) || FieldDefs.HiddenFields)
								Def.CreateField(this, null, ((TStrings)FieldDefList).get_Strings(i), true);
							break;
						}
				}
			}
			SetKeyFieldFlags(this);
		}

		/// <summary>
		/// If setting ObjectView or DataSetField throws (SetDataSetField checks circularity and
		/// class), the new instance is freed before rethrowing, so no half-linked dataset is
		/// returned.
		/// </summary>
		protected internal virtual TDataSet CreateNestedDataSet(TDataSetField DataSetField)
		{
			TDataSet Result;
			Result = NestedDataSetClass.CreateInstance(DataSetField) as TDataSet;
			try
			{
				Result.ObjectView = true;
				Result.DataSetField = DataSetField;
			}
			catch
			{
				Result.Free();
				throw;
			}
			return Result;
		}

		/// <summary>
		/// Converts one value between the field's format and the record buffer's native format:
		/// ToNative true when writing (SetFieldData), false when reading (GetFieldData). Types
		/// without a case here are left untouched.
		/// </summary>
		protected internal virtual void DataConvert(TField Field, IntPtr Source, IntPtr Dest, bool ToNative)
		{
			int i;
			ushort Size;
			TBcd Bcd;
			Currency Curr;
			byte[] Temp;
			TTimeStamp TimeStamp = default(TTimeStamp);
			double E;

			switch (Field.DataType)
			{
				// BCD: the field side holds an 8-byte OLE-automation currency, and the native side
				// holds the byte form of a TBcd built with Field.Size.
				case ftBCD:
				if (ToNative)
				{
					Bcd = new TBcd(Currency.FromOACurrency(Marshal.ReadInt64(Source)), 32, Field.Size);
					Bcd.UnshareFraction();
					Temp = TBcd.ToBytes(Bcd);
					Marshal.Copy(Temp, 0, Dest, 34);
				}
				else
				{
					Temp = new byte[34];
					Marshal.Copy(Source, Temp, 0, 34);
					Curr = (Currency)TBcd.FromBytes(Temp);
					Marshal.WriteInt64(Dest, Curr.ToOACurrency());
				}
				break;
				// Date: the native side stores only the timestamp's day count as a 32-bit integer.
				// Reading back sets the time part to 0.
				case ftDate:
				if (ToNative)
				{
					TimeStamp = SysUtils.DateTimeToTimeStamp((TDateTime)BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Source)));
					Marshal.WriteInt32(Dest, TimeStamp.Date);
				}
				else
				{
					TimeStamp.Time = 0;
					TimeStamp.Date = Marshal.ReadInt32(Source);
					Marshal.WriteInt64(Dest, BitConverter.DoubleToInt64Bits((double)SysUtils.TimeStampToDateTime(TimeStamp)));
				}
				break;
				// Time: the native side stores only the timestamp's time part. Reading back
				// supplies a fixed day count before converting to a date-time.
				case ftTime:
				if (ToNative)
				{
					TimeStamp = SysUtils.DateTimeToTimeStamp((TDateTime)BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Source)));
					Marshal.WriteInt32(Dest, TimeStamp.Time);
				}
				else
				{
					TimeStamp.Time = Marshal.ReadInt32(Source);
					TimeStamp.Date = 693594;
					Marshal.WriteInt64(Dest, BitConverter.DoubleToInt64Bits((double)SysUtils.TimeStampToDateTime(TimeStamp)));
				}
				break;
				// Date-time: the native side stores milliseconds as a double, and an infinite or
				// NaN result raises OverflowException. Reading back truncates the milliseconds
				// before converting.
				case ftDateTime:
				if (ToNative)
				{
					E = (double)SysUtils.TimeStampToMSecs(SysUtils.DateTimeToTimeStamp((TDateTime)BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Source))));
					if (double.IsInfinity(E) || double.IsNaN(E))
						throw new OverflowException();
					Marshal.WriteInt64(Dest, BitConverter.DoubleToInt64Bits(E));
				}
				else
				{
					TimeStamp = SysUtils.MSecsToTimeStamp(DelphiSystem.Trunc(BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Source))));
					Marshal.WriteInt64(Dest, BitConverter.DoubleToInt64Bits((double)SysUtils.TimeStampToDateTime(TimeStamp)));
				}
				break;
				case ftBytes:
				Field.CopyData(Source, Dest);
				break;
				// Var-bytes: the native side has a 2-byte length prefix followed by the bytes, and
				// FActualSize records the length. A 3-byte value is written as the length 3 in
				// bytes 0–1 and the data in bytes 2–4.
				case ftVarBytes:
				if (ToNative)
				{
					Size = (ushort)((TVarBytesField)Field).FActualSize;
					Temp = BitConverter.GetBytes(Size);
					Marshal.Copy(Temp, 0, Dest, 2);
					for (i = 0; i <= Size - 1; i++)
						Marshal.WriteByte(Dest, 2 + i, Marshal.ReadByte(Source, i));
				}
				else
				{
					Size = (ushort)Marshal.ReadInt16(Source);
					((TVarBytesField)Field).FActualSize = Size;
					for (i = 0; i <= Size - 1; i++)
						Marshal.WriteByte(Dest, i, Marshal.ReadByte(Source, 2 + i));
				}
				break;
				case ftWideString:
				Field.CopyData(Source, Dest);
				break;
				case ftTimeStamp:
				Field.CopyData(Source, Dest);
				break;
				case ftFMTBcd:
				Field.CopyData(Source, Dest);
				break;
			}
		}

		protected internal virtual void DataConvert(TField Field, [Variant] object Source, [Variant] out object Dest, bool ToNative)
		{
			Dest = Source;
		}

		/// <summary>
		/// Central notification. Some events first update dataset state; the event is then sent to
		/// every data source and the designer only when controls are enabled and the state is not
		/// dsBlockRead.
		/// </summary>
		protected internal virtual void DataEvent(TDataEvent Event, object Info)
		{
			EventInfoHolder ProcDataEvent = default(EventInfoHolder);
			bool NotifyDisabled;
			int i;

			ProcDataEvent.Info = Info;
			ProcDataEvent.Event = Event;
			NotifyDisabled = !ControlsDisabled() && (State != dsBlockRead);
			switch (ProcDataEvent.Event)
			{
				case deFieldChange:
				// Only changes to data and internal-calc fields mark the record modified;
				// calculated and lookup changes do not.
				if (((TField)ProcDataEvent.Info).FieldKind is fkData or fkInternalCalc)
					SetModified(true);
				NotifyFieldChange(ref ProcDataEvent, this);
				break;
				case deFieldListChange:
				FieldList.Updated = false;
				break;
				case dePropertyChange:
				FieldDefs.Updated = false;
				break;
				case deCheckBrowseMode:
				CheckNestedBrowseMode(this);
				break;
				case deDataSetChange:
				case deDataSetScroll:
				NotifyDataSetScroll(ref ProcDataEvent, this);
				break;
				case deLayoutChange:
				FieldList.Updated = false;
				if (ControlsDisabled())
					FEnableEvent = deLayoutChange;
				break;
				// While controls are disabled, a state change is sent anyway as
				// deDisabledStateChange carrying whether the dataset is active, and a layout
				// refresh is queued for EnableControls.
				case deUpdateState:
				if (ControlsDisabled())
				{
					ProcDataEvent.Event = deDisabledStateChange;
					ProcDataEvent.Info = State != dsInactive;
					NotifyDisabled = true;
					FEnableEvent = deLayoutChange;
				}
				break;
			}
			if (NotifyDisabled)
			{
				for (i = 0; i <= FDataSources.Count - 1; i++)
					(FDataSources[i] as TDataSource).DataEvent(ProcDataEvent.Event, ProcDataEvent.Info);
				if (FDesigner != null)
					FDesigner.DataEvent(ProcDataEvent.Event, ProcDataEvent.Info);
			}
		}

		protected internal virtual void DefChanged(object Sender)
		{
		}

		protected internal virtual void DestroyFields()
		{
			FFields.Clear();
			if (FNestedDataSets != null)
				FNestedDataSets.Clear();
		}

		protected internal virtual void DoAfterCancel()
		{
			FAfterCancel?.Invoke(this);
		}

		protected internal virtual void DoAfterClose()
		{
			FAfterClose?.Invoke(this);
		}

		protected internal virtual void DoAfterDelete()
		{
			FAfterDelete?.Invoke(this);
		}

		protected internal virtual void DoAfterEdit()
		{
			FAfterEdit?.Invoke(this);
		}

		protected internal virtual void DoAfterInsert()
		{
			FAfterInsert?.Invoke(this);
		}

		/// <summary>
		/// AfterScroll follows AfterOpen only when the opened dataset has a current row.
		/// </summary>
		protected internal virtual void DoAfterOpen()
		{
			FAfterOpen?.Invoke(this);
			if (!IsEmpty())
				DoAfterScroll();
		}

		protected internal virtual void DoAfterPost()
		{
			FAfterPost?.Invoke(this);
		}

		protected internal virtual void DoAfterRefresh()
		{
			FAfterRefresh?.Invoke(this);
		}

		protected internal virtual void DoAfterScroll()
		{
			FAfterScroll?.Invoke(this);
		}

		protected internal virtual void DoBeforeCancel()
		{
			FBeforeCancel?.Invoke(this);
		}

		protected internal virtual void DoBeforeClose()
		{
			FBeforeClose?.Invoke(this);
		}

		protected internal virtual void DoBeforeDelete()
		{
			FBeforeDelete?.Invoke(this);
		}

		protected internal virtual void DoBeforeEdit()
		{
			FBeforeEdit?.Invoke(this);
		}

		protected internal virtual void DoBeforeInsert()
		{
			FBeforeInsert?.Invoke(this);
		}

		protected internal virtual void DoBeforeOpen()
		{
			FBeforeOpen?.Invoke(this);
		}

		protected internal virtual void DoBeforePost()
		{
			FBeforePost?.Invoke(this);
		}

		protected internal virtual void DoBeforeRefresh()
		{
			FBeforeRefresh?.Invoke(this);
		}

		protected internal virtual void DoBeforeScroll()
		{
			FBeforeScroll?.Invoke(this);
		}

		protected internal virtual void DoOnCalcFields()
		{
			FOnCalcFields?.Invoke(this);
		}

		protected internal virtual void DoOnNewRecord()
		{
			FOnNewRecord?.Invoke(this);
		}

		protected internal TField FieldByNumber(int FieldNo)
		{
			return FFields.FieldByNumber(FieldNo);
		}

		/// <summary>
		/// The base finds nothing, so FindFirst, FindLast, FindNext and FindPrior return false
		/// unless overridden.
		/// </summary>
		protected internal virtual bool FindRecord(bool Restart, bool GoForward)
		{
			return false;
		}

		/// <summary>
		/// Post, Cancel, Delete, AddRecord and failed inserts call this to drop per-field buffers.
		/// </summary>
		protected internal virtual void FreeFieldBuffers()
		{
			int i;

			for (i = 0; i <= FFields.Count - 1; i++)
				FFields[i].FreeBuffers();
		}

		[return: Variant]
		protected internal virtual object GetAggregateValue(TField Field)
		{
			object Result;
			Result = Variants.Null();
			return Result;
		}

		protected internal virtual int GetAggRecordCount(TGroupPosInd Grp)
		{
			int Result;
			Result = 0;
			return Result;
		}

		/// <summary>
		/// Sets up a window holding exactly one row in slot 0, with the cursor on it;
		/// GetNextRecord, GetPriorRecord and Resync use it when the first row lands in an empty
		/// window.
		/// </summary>
		protected internal virtual void ActivateBuffers()
		{
			FRecordCount = 1;
			FActiveRecord = 0;
			FCurrentRecord = 0;
			FBOF = false;
			FEOF = false;
		}

		/// <summary>
		/// Allocates BookmarkSize zeroed unmanaged bytes, lets the descendant copy the active row's
		/// bookmark into them, and reads that many ANSI characters back as a string. The memory is
		/// released in finally. It returns "" when no bookmark is available.
		/// </summary>
		protected internal virtual string GetBookmarkStr()
		{
			string Result;
			IntPtr TempBuff;

			if (BookmarkAvailable())
			{
				TempBuff = Marshal.AllocHGlobal(BookmarkSize);
				try
				{
					DBCommon.InitializeBuffer(TempBuff, BookmarkSize, 0);
					GetBookmarkData(ActiveBuffer(), ref TempBuff);
					Result = Marshal.PtrToStringAnsi(TempBuff, BookmarkSize);
				}
				finally
				{
					Marshal.FreeHGlobal(TempBuff);
				}
			}
			else
				Result = "";
			return Result;
		}

		/// <summary>
		/// For an inactive dataset, FEOF is cleared during calculation and restored afterwards.
		/// State reads dsCalcFields while CalculateFields runs, and the previous state is restored
		/// even if it throws. Nothing happens when there is neither calc storage nor an internal
		/// calc field.
		/// </summary>
		protected internal virtual void GetCalcFields(IntPtr Buffer)
		{
			bool SaveState;

			SaveState = false;
			if (FState == dsInactive)
			{
				SaveState = FEOF;
				FEOF = false;
			}
			if ((FCalcFieldsSize > 0) || FInternalCalcFields)
			{
				TDataSetState SaveSetState;
				SaveSetState = FState;
				FState = dsCalcFields;
				try
				{
					CalculateFields(Buffer);
				}
				finally
				{
					FState = SaveSetState;
					if (FState == dsInactive)
						FEOF = SaveState;
				}
			}
		}

		protected internal virtual bool GetCanModify()
		{
			bool Result;
			Result = true;
			return Result;
		}

		protected internal virtual TDataSource GetDataSource()
		{
			TDataSource Result;
			Result = null;
			return Result;
		}

		[return: TAliasType(typeof(TField.TFieldClass))]
		protected internal virtual TField.TFieldClass GetFieldClass(TFieldType FieldType)
		{
			TField.TFieldClass Result;
			Result = DefaultFieldClasses[(int)FieldType];
			return Result;
		}

		/// <summary>
		/// Prefixes the name of each parent field, moving outward and skipping array and unnamed
		/// parents. Street inside ADT Address inside ADT Customer gives "Customer.Address.Street".
		/// </summary>
		protected internal virtual string GetFieldFullName(TField Field)
		{
			string Result;
			TObjectField ParentField;

			Result = Field.FieldName;
			ParentField = Field.ParentField;
			if (ParentField != null)
				do
				{
					if ((ParentField.DataType != ftArray) && !ParentField.UnNamed)
						Result = SysUtils.Format("%s.%s", new object[] { ParentField.FieldName, Result });
					ParentField = ParentField.ParentField;
				} while (ParentField != null);
			return Result;
		}

		/// <summary>
		/// Switches FState for the duration of the read, so AsVariant reads as it would in State;
		/// the old state is restored even on an exception. Only data and internal-calc fields are
		/// read; other kinds give Null.
		/// </summary>
		[return: Variant]
		protected internal virtual object GetStateFieldValue(TDataSetState State, TField Field)
		{
			object Result;
			TDataSetState SaveState;

			switch (Field.FieldKind)
			{
				case fkData:
				case fkInternalCalc:
				SaveState = FState;
				FState = State;
				try
				{
					Result = Field.AsVariant;
				}
				finally
				{
					FState = SaveState;
				}
				break;
				default:
				Result = Variants.Null();
				break;
			}
			return Result;
		}

		protected internal virtual bool GetIsIndexField(TField Field)
		{
			bool Result;
			Result = false;
			return Result;
		}

		/// <summary>
		/// Returns a filtered copy of IndexDefs, or null when none qualify. An entry is dropped
		/// when IndexTypes is non-zero and shares no option with it, or when any of its field names
		/// fails to resolve through GetFieldList. Entries are visited from the end, so freeing one
		/// does not disturb those still to be checked. Any other exception empties the result.
		/// </summary>
		protected internal TIndexDefs GetIndexDefs(TIndexDefs IndexDefs, TIndexOptions IndexTypes)
		{
			int i;
			TIndexDefs Result = null;

			try
			{
				IndexDefs.Update();
				if (IndexDefs.Count == 0)
					return Result;
				Result = new TIndexDefs(null);
				Result.Assign(IndexDefs);
				for (i = Result.Count - 1; i >= 0; i--)
				{
					if ((IndexTypes != 0) && ((Result[i].Options & IndexTypes) == 0))
						Result[i].Free();
					else
					{
						try
						{
							GetFieldList(null, Result[i].Fields);
						}
						catch
						{
							Result[i].Free();
						}
					}
				}
			}
			catch
			{
				Result?.Clear();
			}
			if ((Result != null) && (Result.Count == 0))
			{
				Result.Free();
				Result = null;
			}
			return Result;
		}

		/// <summary>
		/// Appends rows until the window is full or no next record exists, and returns how many
		/// were added.
		/// </summary>
		protected internal virtual int GetNextRecords()
		{
			int i;

			i = 0;
			while ((FRecordCount < FBufferCount) && GetNextRecord())
				++i;
			return i;
		}

		/// <summary>
		/// Positions the cursor on the last buffered row and fetches the following record into the
		/// spare slot.
		/// </summary>
		protected internal virtual bool GetNextRecord()
		{
			bool Result;
			TGetMode GetMode;

			GetMode = gmNext;
			if (FRecordCount > 0)
			{
				SetCurrentRecord(FRecordCount - 1);
				// While inserting, if the active row is the last buffered one and is flagged
				// bfCurrent, the fetch asks for gmCurrent instead of gmNext.
				if ((State == dsInsert) && (FCurrentRecord == FActiveRecord) &&
					(GetBookmarkFlag(ActiveBuffer()) == bfCurrent))
					GetMode = gmCurrent;
			}
			else if ((DataSetField != null) && (DataSetField.DataSet.State != dsInsert))
				DataSetField.DataSet.UpdateCursorPos();
			Result = GetRecord(GetBuffer(FRecordCount), GetMode, true) == grOK;
			if (Result)
			{
				// On success, a first row activates the window, a window with room grows by one,
				// and a full window rotates slot 0 to the end. With three rows [a,b,c] and spare
				// s, the new row lands in s, and MoveBuffer(0,3) gives [b,c,new,a], with a
				// becoming the spare. FActiveRecord is not adjusted here; MoveBy compensates.
				if (FRecordCount == 0)
					ActivateBuffers();
				else if (FRecordCount < FBufferCount)
					FRecordCount++;
				else
					MoveBuffer(0, FRecordCount);
				FCurrentRecord = FRecordCount - 1;
				Result = true;
			}
			else
				CursorPosChanged();
			return Result;
		}

		protected internal virtual int GetPriorRecords()
		{
			int i;

			i = 0;
			// A unidirectional dataset never fetches earlier rows, so the count stays 0.
			if (!IsUniDirectional)
				while ((FRecordCount < FBufferCount) && GetPriorRecord())
					++i;
			return i;
		}

		/// <summary>
		/// Positions the cursor on the first buffered row, fetches the earlier record into the
		/// spare slot and rotates it to the front. In a window with room, the count and active
		/// index both grow, so the active row stays on the same record. In a full window, the old
		/// last row becomes the spare and FActiveRecord is left for the caller to adjust.
		/// </summary>
		protected internal virtual bool GetPriorRecord()
		{
			bool Result;

			CheckBiDirectional();
			if (FRecordCount > 0)
				SetCurrentRecord(0);
			Result = GetRecord(GetBuffer(FRecordCount), gmPrior, true) == grOK;
			if (Result)
			{
				if (FRecordCount == 0)
					ActivateBuffers();
				else
				{
					MoveBuffer(FRecordCount, 0);
					if (FRecordCount < FBufferCount)
					{
						FRecordCount++;
						FActiveRecord++;
					}
				}
				FCurrentRecord = 0;
			}
			else
				CursorPosChanged();
			return Result;
		}

		protected internal virtual int GetRecordCount()
		{
			int Result;
			Result = -1;
			return Result;
		}

		protected internal virtual int GetRecNo()
		{
			int Result;
			Result = -1;
			return Result;
		}

		/// <summary>
		/// With an open cursor, or when the designer is saving the active state, the descendant is
		/// asked for definitions directly. Otherwise the cursor is opened in info-only mode, where
		/// the base OpenCursor only calls InternalInitFieldDefs, and is always closed again.
		/// </summary>
		protected internal virtual void InitFieldDefs()
		{
			if (IsCursorOpen() || ((FDesigner != null) && FDesigner.FSaveActive))
				InternalInitFieldDefs();
			else
			{
				try
				{
					OpenCursor(true);
				}
				finally
				{
					CloseCursor();
				}
			}
		}

		/// <summary>
		/// Builds definitions from the current fields only when none exist. The internal update
		/// count is raised around BeginUpdate/EndUpdate for the duration of the build.
		/// </summary>
		protected internal void InitFieldDefsFromFields()
		{
			if (FieldDefs.Count == 0)
			{
				FieldDefs.FInternalUpdateCount++;
				FieldDefs.BeginUpdate();
				try
				{
					AddFieldDefs(FFields, FieldDefs);
				}
				finally
				{
					FieldDefs.EndUpdate();
					FieldDefs.FInternalUpdateCount--;
				}
			}
		}

		/// <summary>
		/// A freshly initialized buffer is flagged bfInserted. Insert and Append may then replace
		/// that flag with bfBOF or bfEOF, or stamp the buffer with a bookmark.
		/// </summary>
		protected internal virtual void InitRecord(IntPtr Buffer)
		{
			InternalInitRecord(Buffer);
			ClearCalcFields(Buffer);
			SetBookmarkFlag(Buffer, bfInserted);
		}

		protected internal virtual void InternalCancel()
		{
		}

		protected internal virtual void InternalEdit()
		{
		}

		protected internal virtual void InternalInsert()
		{
		}

		protected internal virtual void InternalRefresh()
		{
		}

		/// <summary>
		/// Applies the Active value captured during streaming. At design time, a failure to open
		/// goes to InternalHandleException instead of propagating.
		/// </summary>
		protected internal virtual void Loaded()
		{
			TComponentHelper.Loaded(this);
			try
			{
				if (FStreamedActive)
					Active = true;
			}
			catch
			{
				if ((ComponentState & TComponentState.csDesigning) != 0)
					InternalHandleException();
				else
					throw;
			}
		}

		void IComponentHost.Loaded()
		{
			this.Loaded();
		}

		/// <summary>
		/// When the state is already dsOpening, as set by OpenParentDataSet, the real open is left
		/// to OpenCursorComplete.
		/// </summary>
		protected internal virtual void OpenCursor(bool InfoQuery = false)
		{
			if (InfoQuery)
				InternalInitFieldDefs();
			else if (State != dsOpening)
				DoInternalOpen();
		}

		/// <summary>
		/// Success is judged by FInternalOpenComplete rather than by whether an exception occurred.
		/// On failure, the state returns to inactive and the cursor is closed to release buffers,
		/// while any exception still propagates.
		/// </summary>
		protected internal virtual void OpenCursorComplete()
		{
			try
			{
				if (State == dsOpening)
					DoInternalOpen();
			}
			finally
			{
				if (FInternalOpenComplete)
				{
					SetState(dsBrowse);
					DoAfterOpen();
				}
				else
				{
					SetState(dsInactive);
					CloseCursor();
				}
			}
		}

		/// <summary>
		/// While the parent opens, this dataset's state is dsOpening, and it is reset to dsInactive
		/// afterwards even if the open fails. A nested Open reached meanwhile therefore sees
		/// dsOpening, so OpenCursor skips DoInternalOpen and SetActive skips OpenCursorComplete.
		/// The parent's cursor is then synchronized unless the parent is inserting.
		/// </summary>
		protected internal void OpenParentDataSet(TDataSet ParentDataSet)
		{
			if (!ParentDataSet.IsCursorOpen())
			{
				FState = dsOpening;
				try
				{
					ParentDataSet.Open();
				}
				finally
				{
					FState = dsInactive;
				}
			}
			if (ParentDataSet.State != dsInsert)
				ParentDataSet.UpdateCursorPos();
		}

		/// <summary>
		/// Assigning each internal-calc value back to itself sends it through the field's Value
		/// setter again.
		/// </summary>
		protected internal virtual void RefreshInternalCalcFields(IntPtr Buffer)
		{
			TField Field;
			int i;

			for (i = 0; i <= FieldCount - 1; i++)
			{
				Field = Fields[i];
				if (Field.FieldKind == fkInternalCalc)
					Field.Value = Field.Value;
			}
		}

		/// <summary>
		/// Undoes SetTempState. It lowers the disable depth and restores the state directly without
		/// sending deUpdateState, unlike SetState. A typical pair is s = SetTempState(x), then
		/// RestoreState(s) in finally.
		/// </summary>
		protected internal void RestoreState([In] TDataSetState Value)
		{
			FState = Value;
			FDisableCount--;
			FModified = false;
		}

		protected internal virtual void BlockReadNext()
		{
			MoveBy(1);
		}

		/// <summary>
		/// While the component is being read, the value is only stored for Loaded. Opening fires
		/// BeforeOpen and then OpenCursor; OpenCursorComplete runs in finally, so failure cleanup
		/// runs even when OpenCursor throws, unless the open was deferred by dsOpening.
		/// </summary>
		protected internal virtual void SetActive(bool Value)
		{
			if ((ComponentState & TComponentState.csReading) != 0)
				FStreamedActive = Value;
			else if (Active != Value)
			if (Value)
			{
				DoBeforeOpen();
				try
				{
					OpenCursor(false);
				}
				finally
				{
					if (State != dsOpening)
						OpenCursorComplete();
				}
			}
			else
			{
				// During destruction, BeforeClose and AfterClose are skipped. The state change is
				// broadcast before CloseCursor frees the buffers.
				if ((ComponentState & TComponentState.csDestroying) == 0)
					DoBeforeClose();
				SetState(dsInactive);
				CloseCursor();
				if ((ComponentState & TComponentState.csDestroying) == 0)
					DoAfterClose();
			}
		}

		/// <summary>
		/// Copies the string to unmanaged ANSI memory for GotoBookmark and frees it afterwards. A
		/// null string yields a zero pointer, which GotoBookmark ignores.
		/// </summary>
		protected internal virtual void SetBookmarkStr([In] string Value)
		{
			IntPtr szValue = default(IntPtr);

			try
			{
				szValue = Marshal.StringToHGlobalAnsi(Value);
				GotoBookmark(szValue);
			}
			finally
			{
				Marshal.FreeHGlobal(szValue);
			}
		}

		/// <summary>
		/// A positive size requires an active dataset and enters dsBlockRead, where DataEvent stops
		/// forwarding events. Zero or a negative value returns to browse only if block reading was
		/// active.
		/// </summary>
		protected internal virtual void SetBlockReadSize(int Value)
		{
			if (Value > 0)
			{
				CheckActive();
				SetState(dsBlockRead);
			}
			else if (State == dsBlockRead)
				SetState(dsBrowse);
			FBlockReadSize = Value;
		}

		/// <summary>
		/// Resizes the pointer array to Value slots, allocating new record buffers with
		/// AllocRecordBuffer and releasing dropped ones with FreeRecordBuffer. Shrinking keeps the
		/// first Value pointers, and Value &lt;= 0 releases all and leaves FBuffers null.
		/// SetBufferCount passes FBufferCount + 1, so a window of 3 rows gets 4 slots.
		/// </summary>
		protected internal virtual void SetBufListSize(int Value)
		{
			int I, OldSize;
			IntPtr[] NewBuffers = null;

			OldSize = FBuffers != null ? FBuffers.Length : 0;
			if (OldSize != Value)
			{
				if (Value <= 0)
				{
					Value = 0;
					NewBuffers = null;
				}
				if (OldSize > Value)
				{
					if (Value != 0)
					{
						NewBuffers = new IntPtr[Value];
						Array.Copy(FBuffers, NewBuffers, Value);
					}
					for (I = Value; I <= OldSize - 1; I++)
						FreeRecordBuffer(ref FBuffers[I]);
				}
				else
				{
					NewBuffers = new IntPtr[Value];
					if (OldSize != 0)
						Array.Copy(FBuffers, NewBuffers, OldSize);
					I = OldSize;
					try
					{
						while (I < Value)
						{
							NewBuffers[I] = AllocRecordBuffer();
							++I;
						}
					}
					catch
					{
						while (I > OldSize)
						{
							FreeRecordBuffer(ref NewBuffers[I]);
							--I;
						}
						throw;
					}
				}
				FBuffers = NewBuffers;
			}
		}

		/// <summary>
		/// Only fields already in FFields are reordered. A component that is not a TField makes the
		/// cast throw.
		/// </summary>
		protected internal virtual void SetChildOrder(Component Component, int Order)
		{
			var Field = (TField)Component;
			if (FFields.IndexOf(Field) >= 0)
				Field.set_Index(Order);
		}

		void IComponentHost.SetChildOrder(Component Component, int Order)
		{
			this.SetChildOrder(Component, Order);
		}

		/// <summary>
		/// Moves the underlying cursor to match buffer Index, using that buffer's flag: current or
		/// inserted rows go through InternalSetToRecord, a BOF placeholder through InternalFirst
		/// and an EOF placeholder through InternalLast. A nested dataset repositions even when
		/// Index is unchanged. Unidirectional or managed datasets only record the index.
		/// </summary>
		protected internal virtual void SetCurrentRecord(int Index)
		{
			IntPtr TempBuf;

			if ((FCurrentRecord != Index) || (FDataSetField != null))
			{
				if ((DataSetField != null) && (DataSetField.DataSet.State != dsInsert))
					DataSetField.DataSet.UpdateCursorPos();
				if (!IsUniDirectional && !IsManaged)
				{
					TempBuf = FBuffers[Index];
					switch (GetBookmarkFlag(TempBuf))
					{
						case bfCurrent:
						case bfInserted:
						InternalSetToRecord(TempBuf);
						break;
						case bfBOF:
						InternalFirst();
						break;
						case bfEOF:
						InternalLast();
						break;
					}
				}
				FCurrentRecord = Index;
			}
		}

		/// <summary>
		/// Rejects a field belonging to this dataset, or to a dataset whose source's dataset is
		/// this one, and a dataset whose class does not inherit the parent's NestedDataSetClass. It
		/// then closes, detaches from the old field, attaches to the new one, and reopens if the
		/// new parent is active. Assigning the current value does nothing.
		/// </summary>
		protected internal virtual void SetDataSetField([In] TDataSetField Value)
		{
			if (!object.Equals(Value, FDataSetField))
			{
				if (Value != null)
					if (object.Equals(Value.DataSet, this) ||
					  ((Value.DataSet.GetDataSource() != null) && object.Equals(Value.DataSet.GetDataSource().DataSet, this)))
						DatabaseError(SCircularDataLink, this);
				if (Value != null && !InheritsFrom(ClassType() as DataSetClass, Value.DataSet.FNestedDatasetClass))
					DatabaseErrorFmt(SNestedDataSetClass, new object[] { ClassName(Value.DataSet.FNestedDatasetClass) }, this);
				if (Active)
					Close();
				if (FDataSetField != null)
					FDataSetField.AssignNestedDataSet(null);
				FDataSetField = Value;
				if (Value != null)
				{
					Value.AssignNestedDataSet(this);
					if (Value.DataSet.Active)
						Open();
				}
			}
		}

		protected internal void SetDefaultFields([In] bool Value)
		{
			FDefaultFields = Value;
		}

		/// <summary>
		/// Turning filtering on requires a bidirectional dataset; turning it off is allowed in any
		/// case.
		/// </summary>
		protected internal virtual void SetFiltered(bool Value)
		{
			bool Filtered;

			Filtered = true;
			if (Value == Filtered)
				CheckBiDirectional();
			FFiltered = Value;
		}

		protected internal virtual void SetFilterOptions(TFilterOptions Value)
		{
			CheckBiDirectional();
			FFilterOptions = Value;
		}

		protected internal virtual void SetFilterText([In] string Value)
		{
			CheckBiDirectional();
			FFilterText = Value;
		}

		protected internal void SetFound([In] bool Value) => FFound = Value;

		protected internal void SetModified(bool Value) => FModified = Value;

		/// <summary>
		/// At design time, a real rename also renames fields whose names begin with the old dataset
		/// name; see RenameFields.
		/// </summary>
		protected internal virtual void SetName([In][TComponentName] string Value)
		{
			RenameValueHolder ProcSetComponentName = default(RenameValueHolder);

			ProcSetComponentName.Value = Value;
			ProcSetComponentName.OldName = GetName();
			TComponentHelper.SetName(this, ProcSetComponentName.Value);
			if (((ComponentState & TComponentState.csDesigning) != 0) && ((GetName() ?? "") != (ProcSetComponentName.OldName ?? "")))
			{
				RenameFields(ref ProcSetComponentName, this, Fields);
				RenameFields(ref ProcSetComponentName, this, AggFields);
			}
		}

		void IComponentHost.SetName(string Value)
		{
			this.SetName(Value);
		}

		protected internal void SetObjectView([In] bool Value)
		{
			CheckInactive();
			FObjectView = Value;
		}

		protected internal virtual void SetOnFilterRecord([In] TFilterRecordEvent Value)
		{
			CheckBiDirectional();
			FOnFilterRecord = Value;
		}

		protected internal virtual void SetRecNo(int Value)
		{
		}

		/// <summary>
		/// Assigning the same state does nothing. A real change clears Modified and broadcasts
		/// deUpdateState.
		/// </summary>
		protected internal void SetState(TDataSetState Value)
		{
			if (FState != Value)
			{
				FState = Value;
				FModified = false;
				DataEvent(deUpdateState, null);
			}
		}

		/// <summary>
		/// Unlike GetStateFieldValue, only data fields are written; other kinds are ignored.
		/// </summary>
		protected internal virtual void SetStateFieldValue(TDataSetState State, TField Field, [In][Variant] object Value)
		{
			TDataSetState SaveState;

			if (Field.FieldKind == fkData)
			{
				SaveState = FState;
				FState = State;
				try
				{
					Field.AsVariant = Value;
				}
				finally
				{
					FState = SaveState;
				}
			}
		}

		/// <summary>
		/// Switches state silently for internal work. It returns the old state for RestoreState,
		/// clears Modified and raises the disable depth, so DataEvent forwards nothing until
		/// RestoreState.
		/// </summary>
		protected internal TDataSetState SetTempState([In] TDataSetState Value)
		{
			TDataSetState Result;
			Result = FState;
			FState = Value;
			FDisableCount++;
			FModified = false;
			return Result;
		}

		protected internal void SetUniDirectional([In] bool Value)
		{ FIsUniDirectional = Value; }

		protected internal void SetIsManaged([In] bool Value)
		{ FIsManaged = Value; }

		/// <summary>
		/// The spare slot one past the last filled row; it exists because the pointer array is
		/// allocated with FBufferCount + 1 entries.
		/// </summary>
		protected internal IntPtr TempBuffer()
		{
			return FBuffers[FRecordCount];
		}

		/// <summary>
		/// Rebuilds the link chain and sets the window to the largest BufferCount among all links,
		/// with a minimum of 1. Links with buffer counts 1 and 10 give a window of 10. Sources and
		/// links are walked backwards and each is prepended, so the chain ends up in forward order.
		/// Nothing happens while the cursor is closed.
		/// </summary>
		protected internal void UpdateBufferCount()
		{
			TDataLink Link;
			TDataSource DataSource;
			int CurDataSrc;
			int CurDataLink;
			int BufferCount;

			if (IsCursorOpen())
			{
				BufferCount = 1;
				FFirstDataLink = null;
				for (CurDataSrc = FDataSources.Count - 1; CurDataSrc >= 0; CurDataSrc--)
				{
					DataSource = FDataSources[CurDataSrc] as TDataSource;
					for (CurDataLink = DataSource.FDataLinks.Count - 1; CurDataLink >= 0; CurDataLink--)
					{
						Link = (TDataLink)DataSource.FDataLinks[CurDataLink];
						Link.FNext = FFirstDataLink;
						FFirstDataLink = Link;
						if (Link.FBufferCount > BufferCount)
							BufferCount = Link.FBufferCount;
					}
				}
				SetBufferCount(BufferCount);
			}
		}

		protected internal virtual void UpdateIndexDefs()
		{
		}

		protected internal int ActiveRecord
		{ get => FActiveRecord; }

		protected internal int CurrentRecord
		{ get => FCurrentRecord; }

		protected internal int BlobFieldCount
		{ get => FBlobFieldCount; }

		/// <summary>
		/// Descendants set this; GetBookmark and GetBookmarkStr allocate this many bytes per
		/// bookmark.
		/// </summary>
		protected internal int BookmarkSize
		{ get => FBookmarkSize; set => FBookmarkSize = value; }

		/// <summary>
		/// Indexer exposed as Buffers, reading through GetBuffer, so out-of-range indexes past the
		/// end give IntPtr.Zero.
		/// </summary>
		[IndexerName("Buffers")]
		protected internal IntPtr this[int Index]
		{ get => GetBuffer(Index); }

		protected internal int BufferCount
		{ get => FBufferCount; }

		protected internal IntPtr CalcBuffer
		{ get => FCalcBuffer; }

		protected internal int CalcFieldsSize
		{ get => FCalcFieldsSize; }

		protected internal TCheckConstraints Constraints
		{ get => FConstraints;
		  set => SetConstraints(value);
		}

		protected internal int FieldNoOfs
		{ get => FFieldNoOfs; set => FFieldNoOfs = value; }

		protected internal bool InternalCalcFields
		{ get => FInternalCalcFields; }

		protected internal TObjectList NestedDataSets
		{ get => GetNestedDataSets(); }

		[TAliasType(typeof(DataSetClass))]
		protected internal DataSetClass NestedDataSetClass
		{
			[return: TAliasType(typeof(DataSetClass))]
			get => FNestedDatasetClass;
			[param: TAliasType(typeof(DataSetClass))]
			set => FNestedDatasetClass = value;
		}

		protected internal object Reserved
		{ get => FReserved; set => FReserved = value; }

		/// <summary>
		/// The base gives no storage; a descendant that needs record buffers overrides this
		/// together with FreeRecordBuffer.
		/// </summary>
		protected internal virtual IntPtr AllocRecordBuffer()
		{
			return IntPtr.Zero;
		}

		protected internal virtual void FreeRecordBuffer(ref IntPtr Buffer)
		{
		}

		protected internal virtual void GetBookmarkData(IntPtr Buffer, ref IntPtr Bookmark)
		{
		}

		/// <summary>
		/// Without an override every buffer reads as bfCurrent, so SetCurrentRecord always goes
		/// through InternalSetToRecord.
		/// </summary>
		protected internal virtual TBookmarkFlag GetBookmarkFlag(IntPtr Buffer)
		{
			TBookmarkFlag Result;
			Result = bfCurrent;
			return Result;
		}

		protected internal virtual ushort GetRecordSize()
		{
			ushort Result;
			Result = 0;
			return Result;
		}

		protected internal virtual void InternalAddRecord(IntPtr Buffer, bool Append)
		{
		}

		protected internal virtual void InternalDelete()
		{
		}

		protected internal virtual void InternalFirst()
		{
		}

		protected internal virtual void InternalGotoBookmark([In] IntPtr Bookmark)
		{
		}

		/// <summary>
		/// Hands the current exception to the application-wide handler when one is assigned;
		/// otherwise it is dropped.
		/// </summary>
		protected internal virtual void InternalHandleException()
		{
			if (Classes.ApplicationHandleException != null)
				Classes.ApplicationHandleException(this);
		}

		protected internal virtual void InternalInitRecord(IntPtr Buffer)
		{
		}

		protected internal virtual void InternalLast()
		{
		}

		/// <summary>
		/// The base post only enforces required fields; descendants write the record.
		/// </summary>
		protected internal virtual void InternalPost()
		{
			CheckRequiredFields();
		}

		protected internal virtual void InternalSetToRecord(IntPtr Buffer)
		{
		}

		protected internal virtual void SetBookmarkFlag(IntPtr Buffer, TBookmarkFlag Value)
		{
		}

		protected internal virtual void SetBookmarkData(IntPtr Buffer, [In] IntPtr Bookmark)
		{
		}

		/// <summary>
		/// Counterpart of SetBookmarkStr for writing: Insert uses it to stamp the new row's buffer
		/// with the position saved before the insert.
		/// </summary>
		protected internal virtual void SetBookmarkStrData(IntPtr Buffer, [In] string BookmarkStr)
		{ IntPtr bookmark = default(IntPtr);
		  try
		  {
			  bookmark = Marshal.StringToHGlobalAnsi(BookmarkStr);
			  SetBookmarkData(Buffer, bookmark);
		  }
		  finally
		  {
			  Marshal.FreeHGlobal(bookmark);
		  }
		}

		protected internal virtual void SetFieldData(TField Field, IntPtr Buffer)
		{
		}

		/// <summary>
		/// When the field is not in native format and has a non-zero DataSize, the value is first
		/// converted into a temporary unmanaged block of DataSize bytes (DataConvert with ToNative
		/// true), written from there, and the block is freed.
		/// </summary>
		protected internal virtual void SetFieldData(TField Field, IntPtr Buffer, bool NativeFormat)
		{
		  if (NativeFormat || (Field.DataSize == 0))
			  SetFieldData(Field, Buffer);
		  else
		  { IntPtr Temp = Marshal.AllocHGlobal(Field.DataSize);
			  try
			  {
				  DataConvert(Field, Buffer, Temp, true);
				  SetFieldData(Field, Temp);
			  }
			  finally
			  {
				  Marshal.FreeHGlobal(Temp);
			  }
		  }
		}

		protected internal virtual void SetFieldData(TField Field, [Variant] object Buffer)
		{
		}

		protected internal virtual void SetFieldData(TField Field, [Variant] object Buffer, bool NativeFormat)
		{
		  if (NativeFormat || (Field.DataSize == 0))
			  SetFieldData(Field, Buffer);
		  else
		  { object Temp;
			  DataConvert(Field, Buffer, out Temp, true);
			  SetFieldData(Field, Temp);
		  }
		}

		/// <summary>
		/// Inserts or appends a complete record in one call with controls disabled. The spare
		/// buffer is rotated into the active slot to hold the new row. The state is set to dsInsert
		/// directly, with no broadcast, while OnNewRecord, AfterInsert, the value assignment,
		/// BeforePost and InternalAddRecord run in that order.
		/// </summary>
		internal void AddRecord([In] object[] Values, bool Append)
		{
			BeginInsertAppend();
			// An insert, unlike an append, needs the cursor on the active row so the descendant
			// knows where the record goes.
			if (!Append)
				UpdateCursorPos();
			DisableControls();
			try
			{
				MoveBuffer(FRecordCount, FActiveRecord);
				try
				{ /* Initialize record */
					var NewRecord = ActiveBuffer();
					InitRecord(NewRecord);
					FState = dsInsert;
					try
					{
						DoOnNewRecord();
						DoAfterInsert();
						SetFields(Values);
						DoBeforePost();
						InternalAddRecord(NewRecord, Append);
					}
					finally
					{
						// Runs whether or not posting succeeded, returning to browse without a
						// state broadcast and clearing Modified.
						FreeFieldBuffers();
						FState = dsBrowse;
						FModified = false;
					}
				}
				catch
				{
					// On failure the buffer rotation is undone, so the window shows the rows it
					// had before.
					MoveBuffer(FActiveRecord, FRecordCount);
					throw;
				}
				// After success, Resync(0) refetches the window around the cursor, AfterPost
				// fires, and EnableControls then sends a single pending notification.
				Resync(0);
				DoAfterPost();
			}
			finally
			{
				EnableControls();
			}
		}

		/// <summary>
		/// Creates the field and definition collections, restricts AggFields to aggregate kinds,
		/// defaults the nested class to this class and the field number offset to 1, and clears the
		/// window indexes so the dataset starts empty.
		/// </summary>
		public TDataSet(Component AOwner)
		{
			TComponentHelper.Create(this, AOwner);
			FIsUniDirectional = false;
			FIsManaged = false;
			FFieldDefs = new TFieldDefs(this);
			FFieldDefList = new TFieldDefList(this);
			FFields = new TFields(this);
			FFieldList = new TFieldList(this);
			FDataSources = new TObjectList(false);
			FAutoCalcFields = true;
			FConstraints = new TCheckConstraints(this);
			FNestedDatasetClass = ClassType() as DataSetClass;
			FAggFields = new TFields(this);
			FAggFields.ValidFieldKinds = TFieldKinds.fkAggregate;
			FFieldNoOfs = 1;
			ClearBuffers();
			Db.RPR();
		}

		/// <summary>
		/// Destroying runs first, so Close sees csDestroying and skips the close events. The
		/// dataset is then detached from any parent field, the designer is freed, and data sources
		/// are removed from the last one, each having its dataset reference cleared. The
		/// collections are freed last, through a temporary variable because FreeAndNil takes an
		/// object reference.
		/// </summary>
		public new virtual void Dispose()
		{
			object Temp;

			if (!Disposed_)
			{
				Destroying();
				Close();
				SetDataSetField(null);
				Temp = FDesigner;
				SysUtils.FreeAndNil(ref Temp);
				FDesigner = Temp as TDataSetDesigner;
				if (FDataSources != null)
					while (FDataSources.Count > 0)
						RemoveDataSource((TDataSource)FDataSources.Last());
				Temp = FDataSources;
				SysUtils.FreeAndNil(ref Temp);
				FDataSources = Temp as TObjectList;
				Temp = FFields;
				SysUtils.FreeAndNil(ref Temp);
				FFields = Temp as TFields;
				Temp = FAggFields;
				SysUtils.FreeAndNil(ref Temp);
				FAggFields = Temp as TFields;
				Temp = FFieldList;
				SysUtils.FreeAndNil(ref Temp);
				FFieldList = Temp as TFieldList;
				Temp = FFieldDefList;
				SysUtils.FreeAndNil(ref Temp);
				FFieldDefList = Temp as TFieldDefList;
				Temp = FFieldDefs;
				SysUtils.FreeAndNil(ref Temp);
				FFieldDefs = Temp as TFieldDefs;
				Temp = FConstraints;
				SysUtils.FreeAndNil(ref Temp);
				FConstraints = Temp as TCheckConstraints;
				Temp = FNestedDataSets;
				SysUtils.FreeAndNil(ref Temp);
				FNestedDataSets = Temp as TObjectList;
				base.Dispose();
				Disposed_ = true;
			}
		}

		/// <summary>
		/// Returns IntPtr.Zero when no buffer array exists, as after closing.
		/// </summary>
		public IntPtr ActiveBuffer()
		{
			if (FBuffers != null)
				return FBuffers[FActiveRecord];
			else
				return IntPtr.Zero;
		}

		/// <summary>
		/// Rebuilds the window around a new row placed after the last record. Starting from a
		/// cleared window, the new row sits in slot 0 flagged bfEOF, and GetPriorRecords fills
		/// earlier records in front of it. With a window of 4 over 10 records the result is
		/// [r8,r9,r10,new], with the active index at 3. For a managed dataset the row buffer stays
		/// a zero pointer.
		/// </summary>
		public void Append()
		{
			IntPtr NewRecord = IntPtr.Zero;

			BeginInsertAppend();
			ClearBuffers();
			if (!IsManaged)
				NewRecord = FBuffers[0];
			InitRecord(NewRecord);
			SetBookmarkFlag(NewRecord, bfEOF);
			FRecordCount = 1;
			FBOF = false;
			GetPriorRecords();
			InternalInsert();
			EndInsertAppend();
		}

		public void AppendRecord([In] params object[] Values)
		{
			AddRecord(Values, true);
		}

		public virtual bool BookmarkValid([In] IntPtr Bookmark)
		{
			return false;
		}

		/// <summary>
		/// Acts only in edit or insert state. Nested datasets are cancelled first, the descendant
		/// discards changes at the cursor, and Resync(0) redraws the window. Cancelling an insert
		/// is also bracketed by BeforeScroll and AfterScroll; cancelling an edit is not.
		/// </summary>
		public virtual void Cancel()
		{
			bool Append;
			var SaveState = State;
			switch (SaveState)
			{
				case dsEdit:
				case dsInsert:
				CancelNestedDataSets(this);
				DataEvent(deCheckBrowseMode, null);
				DoBeforeCancel();
				Append = State == dsInsert;
				if (Append)
					DoBeforeScroll();
				UpdateCursorPos();
				InternalCancel();
				FreeFieldBuffers();
				SetState(dsBrowse);
				Resync(0);
				DoAfterCancel();
				if (Append)
					DoAfterScroll();
				break;
			}
		}

		/// <summary>
		/// Raises when closed, then broadcasts deCheckBrowseMode, which also reaches active nested
		/// datasets. An edit or insert is posted when Modified and cancelled otherwise; dsSetKey is
		/// posted. Other states are left alone.
		/// </summary>
		public void CheckBrowseMode()
		{
			CheckActive();
			DataEvent(deCheckBrowseMode, null);
			switch (State)
			{
				case dsEdit:
				case dsInsert:
				UpdateRecord();
				if (Modified)
					Post();
				else
					Cancel();
				break;
				case dsSetKey:
				Post();
				break;
			}
		}

		/// <summary>
		/// Allowed only in edit, insert or set-key state. The active buffer is reinitialized
		/// through InternalInitRecord rather than InitRecord, so its bookmark flag is not reset.
		/// Calculated fields are recomputed except in set-key state.
		/// </summary>
		public void ClearFields()
		{
			switch (State)
			{
				case dsEdit:
				case dsInsert:
				case dsSetKey:
				break;
				default:
				DatabaseError(SNotEditing, this);
				break;
			}
			DataEvent(deCheckBrowseMode, null);
			FreeFieldBuffers();
			InternalInitRecord(ActiveBuffer());
			if (State != dsSetKey)
				GetCalcFields(ActiveBuffer());
			DataEvent(deRecordChange, null);
		}

		public void Close() => Active = false;

		public bool ControlsDisabled() => FDisableCount != 0;

		public virtual int CompareBookmarks([In] IntPtr Bookmark1, [In] IntPtr Bookmark2)
		{
			int Result;
			Result = 0;
			return Result;
		}

		/// <summary>
		/// Copies both strings to unmanaged ANSI memory for CompareBookmarks and releases the
		/// copies in finally.
		/// </summary>
		public virtual int CompareBookmarkStr([In] string Item1, [In] string Item2)
		{
			int Result;
			IntPtr szItem1 = default(IntPtr);
			IntPtr szItem2 = default(IntPtr);
			try
			{
				szItem1 = Marshal.StringToHGlobalAnsi(Item1);
				szItem2 = Marshal.StringToHGlobalAnsi(Item2);
				Result = CompareBookmarks(szItem1, szItem2);
			}
			finally
			{
				Marshal.FreeHGlobal(szItem1);
				if (szItem2 != IntPtr.Zero)
					Marshal.FreeHGlobal(szItem2);
			}
			return Result;
		}

		public virtual TStream CreateBlobStream(TField Field, TBlobStreamMode Mode)
		{
			TStream Result = null;
			return Result;
		}

		/// <summary>
		/// Marks the cursor position as unknown, so the next SetCurrentRecord repositions.
		/// </summary>
		public void CursorPosChanged() => FCurrentRecord = -1;

		/// <summary>
		/// In insert or set-key state, Delete just cancels. An empty window raises. InternalDelete
		/// is retried according to OnDeleteError, and Resync(0) rebuilds the window around the
		/// cursor's new position.
		/// </summary>
		public void Delete()
		{
			CheckActive();
			switch (State)
			{
				case dsInsert:
				case dsSetKey:
				Cancel();
				return;
			}
			if (FRecordCount == 0)
				DatabaseError(SDataSetEmpty, this);
			DataEvent(deCheckBrowseMode, null);
			DoBeforeDelete();
			DoBeforeScroll();
			CheckOperation(InternalDelete, FOnDeleteError);
			FreeFieldBuffers();
			SetState(dsBrowse);
			Resync(0);
			DoAfterDelete();
			DoAfterScroll();
		}

		/// <summary>
		/// Only the outermost call records the state and resets the pending event to
		/// deDataSetChange; nested calls only deepen the count.
		/// </summary>
		public void DisableControls()
		{
			if (FDisableCount == 0)
			{
				FDisableState = FState;
				FEnableEvent = deDataSetChange;
			}
			FDisableCount++;
		}

		/// <summary>
		/// Does nothing when already editing or inserting, and inserts instead when the window is
		/// empty. Otherwise it follows the same checks as insert, runs InternalEdit under
		/// OnEditError retries, and computes calculated fields before entering dsEdit.
		/// </summary>
		public void Edit()
		{
			switch (State)
			{
				case dsEdit:
				case dsInsert:
				break;
				default:
				if (FRecordCount == 0)
					Insert();
				else
				{
					CheckBrowseMode();
					CheckCanModify();
					DoBeforeEdit();
					CheckParentState();
					CheckOperation(InternalEdit, FOnEditError);
					GetCalcFields(ActiveBuffer());
					SetState(dsEdit);
					DataEvent(deRecordChange, null);
					DoAfterEdit();
				}
				break;
			}
		}

		/// <summary>
		/// Extra calls at depth 0 are ignored. When the last level is released, a state that
		/// differs from the snapshot is announced first. If neither the snapshot nor the current
		/// state is inactive, the queued event then fires once, so 100 Next calls between Disable
		/// and Enable yield one refresh.
		/// </summary>
		public void EnableControls()
		{
			if (FDisableCount != 0)
			{
				FDisableCount--;
				if (FDisableCount == 0)
				{
					if (FDisableState != FState)
						DataEvent(deUpdateState, null);

					if ((FDisableState != TDataSetState.dsInactive) &&
						(FState != TDataSetState.dsInactive))
						DataEvent(FEnableEvent, 0);
				}
			}
		}

		public TField FieldByName([In] string FieldName)
		{
			TField Result;
			Result = FindField(FieldName);
			if (Result == null)
				DatabaseErrorFmt(SFieldNotFound, new object[] { FieldName }, this);
			return Result;
		}

		/// <summary>
		/// Looks first in FFields, then, in object view, in FieldList, which also holds nested
		/// fields, and finally among aggregate fields. It returns null when none matches.
		/// </summary>
		public TField FindField([In] string FieldName)
		{
			TField Result;
			Result = FFields.FindField(FieldName);
			if ((Result == null) && ObjectView)
				Result = FieldList.Find(FieldName);
			if (Result == null)
				Result = FAggFields.FindField(FieldName);
			return Result;
		}

		public bool FindFirst() => FindRecord(true, true);

		public bool FindLast() => FindRecord(true, false);

		public bool FindNext() => FindRecord(false, true);

		public bool FindPrior() => FindRecord(false, false);

		/// <summary>
		/// A unidirectional dataset not at BOF is reopened by toggling Active, and the local named
		/// Append then suppresses the fetch. Otherwise the window is cleared and refilled from the
		/// first record. BOF, the change event and AfterScroll follow in finally, even if fetching
		/// fails.
		/// </summary>
		public void First()
		{
			CheckBrowseMode();
			DoBeforeScroll();
			bool Append = false;
			if (IsUniDirectional)
			{
				if (!Bof)
				{
					Active = false;
					Active = true;
				}
				Append = true;
			}
			else
				ClearBuffers();
			try
			{
				InternalFirst();
				if (!Append)
				{
					GetNextRecord();
					GetNextRecords();
				}
			}
			finally
			{
				FBOF = true;
				DataEvent(deDataSetChange, 0);
				DoAfterScroll();
			}
		}

		/// <summary>
		/// Releases memory that GetBookmark allocated; each non-zero GetBookmark result should go
		/// through here once.
		/// </summary>
		public virtual void FreeBookmark(ref IntPtr Bookmark)
		{
			NativeBuffers().FreeHGlobal(Bookmark);
		}

		/// <summary>
		/// Hands every regular field, then every aggregate field, owned by Root to Proc.
		/// </summary>
		public virtual void GetChildren(TGetChildProc Proc, Component Root)
		{
			int i;
			TField Field;

			for (i = 0; i <= FFields.Count - 1; i++)
			{
				Field = FFields[i];
				if (object.Equals(TComponentHelper.get_Owner(Field), Root))
					Proc(Field);
			}
			for (i = 0; i <= FAggFields.Count - 1; i++)
			{
				Field = FAggFields[i];
				if (object.Equals(TComponentHelper.get_Owner(Field), Root))
					Proc(Field);
			}
		}

		/// <summary>
		/// Returns unmanaged memory of BookmarkSize bytes holding the active row's bookmark, or
		/// IntPtr.Zero when none is available.
		/// </summary>
		public virtual IntPtr GetBookmark()
		{
			IntPtr Result;

			if (BookmarkAvailable())
			{
				Result = NativeBuffers().AllocHGlobal(FBookmarkSize);
				GetBookmarkData(ActiveBuffer(), ref Result);
			}
			else
				Result = IntPtr.Zero;
			return Result;
		}

		public virtual bool GetCurrentRecord(IntPtr Buffer) => false;

		/// <summary>
		/// Clears List and collects the detail datasets of every detail link on every attached
		/// source, excluding detail datasets that are nested through a DataSetField.
		/// </summary>
		public virtual void GetDetailDataSets(TObjectList List)
		{
			int CurDataLink;
			TDataSource DataSource;

			List.Clear();
			for (int i = FDataSources.Count - 1; i >= 0; i--)
			{
				DataSource = FDataSources[i] as TDataSource;
				for (CurDataLink = DataSource.FDataLinks.Count - 1; CurDataLink >= 0; CurDataLink--)
					if (((DataSource.FDataLinks[CurDataLink] as TDataLink) is TDetailDataLink)
						&& ((DataSource.FDataLinks[CurDataLink] as TDetailDataLink).DetailDataSet != null)
						&& ((DataSource.FDataLinks[CurDataLink] as TDetailDataLink).DetailDataSet.DataSetField == null))
						List.Add((DataSource.FDataLinks[CurDataLink] as TDetailDataLink).DetailDataSet);
			}
		}

		public virtual void GetDetailLinkFields(TObjectList MasterFields, TObjectList DetailFields)
		{
		}

		/// <summary>
		/// Reads the whole blob into Buffer and returns its size. When the buffer is not strictly
		/// larger than the blob, it grows to size + size/4: a 100-byte blob with a null or 100-byte
		/// buffer gives 125 bytes, while a 101-byte buffer is kept. A size of 0 leaves Buffer
		/// untouched.
		/// </summary>
		public virtual int GetBlobFieldData(int FieldNo, ref byte[] Buffer)
		{
			int Result;
			TStream Stream;

			Stream = CreateBlobStream((TBlobField)FieldByNumber(FieldNo), TBlobStreamMode.bmRead);
			try
			{
				Result = (int)Stream.Size;

				if (Result > 0)
				{
					if ((Buffer != null ? Buffer.Length : 0) <= Result)
						Array.Resize(ref Buffer, Result + Result / 4);
					Stream.Read(ref Buffer, Result);
				}
			}
			finally
			{
				Stream.Free();
			}
			return Result;
		}

		public virtual bool GetFieldData(TField Field, IntPtr Buffer)
		{
			bool Result;
			Result = false;
			return Result;
		}

		public virtual bool GetFieldData(int FieldNo, IntPtr Buffer)
		{
			bool Result;
			Result = GetFieldData(FieldByNumber(FieldNo), Buffer);
			return Result;
		}

		/// <summary>
		/// When the field is not in native format and has data size, the value is read into a
		/// temporary block and converted into Buffer only if a value was present.
		/// </summary>
		public virtual bool GetFieldData(TField Field, IntPtr Buffer, bool NativeFormat)
		{
			bool Result;
			IntPtr Temp;

			if (NativeFormat || (Field.DataSize == 0))
				Result = GetFieldData(Field, Buffer);
			else
			{
				Temp = Marshal.AllocHGlobal(Field.DataSize);
				try
				{
					Result = GetFieldData(Field, Temp);
					if (Result)
						DataConvert(Field, Temp, Buffer, false);
				}
				finally
				{
					Marshal.FreeHGlobal(Temp);
				}
			}
			return Result;
		}

		public virtual bool GetFieldData(TField Field, [Variant] out object Buffer)
		{
			bool Result;
			Buffer = null;
			Result = false;
			return Result;
		}

		public virtual bool GetFieldData(int FieldNo, [Variant] out object Buffer)
		{
			bool Result;
			Result = GetFieldData(FieldByNumber(FieldNo), out Buffer);
			return Result;
		}

		/// <summary>
		/// Unlike the pointer overload, the conversion runs even when no value was returned.
		/// </summary>
		public virtual bool GetFieldData(TField Field, [Variant] out object Buffer, bool NativeFormat)
		{
			bool Result;
			object Temp;

			if (NativeFormat || (Field.DataSize == 0))
				Result = GetFieldData(Field, out Buffer);
			else
			{
				Result = GetFieldData(Field, out Temp);
				DataConvert(Field, Temp, out Buffer, false);
			}
			return Result;
		}

		/// <summary>
		/// ExtractFieldName advances I, starting at 1, through the ';'-separated names. Every name
		/// must exist, since FieldByName raises otherwise. A null List only validates, which
		/// GetIndexDefs relies on, and a null or empty string adds nothing.
		/// </summary>
		public void GetFieldList(TObjectList List, [In] string FieldNames)
		{
			int I = 1;
			TField Field;
			while (I <= (FieldNames?.Length ?? 0))
			{
				Field = FieldByName(ExtractFieldName(FieldNames, ref I));
				List?.Add(Field);
			}
		}

		/// <summary>
		/// Names come from the fields when any exist, otherwise from freshly updated field
		/// definitions.
		/// </summary>
		public virtual void GetFieldNames(TStrings List)
		{
			if (FFields.Count > 0)
				List.Assign(FieldList);
			else
			{
				FieldDefs.Update();
				List.Assign(FieldDefList);
			}
		}

		/// <summary>
		/// A zero pointer is ignored. Otherwise the window is rebuilt with rmExact, which raises if
		/// the record is gone, and rmCenter, which places the row mid-window.
		/// </summary>
		public void GotoBookmark(IntPtr Bookmark)
		{
			if (Bookmark != IntPtr.Zero)
			{
				CheckBrowseMode();
				DoBeforeScroll();
				InternalGotoBookmark(Bookmark);
				Resync(TResyncMode.rmExact | TResyncMode.rmCenter);
				DoAfterScroll();
			}
		}

		/// <summary>
		/// The current position is saved as a bookmark string before any buffer moves. The spare
		/// slot then rotates into the active index, so the new row appears before the current one.
		/// </summary>
		public void Insert()
		{
			BeginInsertAppend();
			string SavePos = Bookmark;
			MoveBuffer(FRecordCount, FActiveRecord);
			var NewRecord = ActiveBuffer();
			InitRecord(NewRecord);
			// The new row is flagged bfBOF in an empty window; otherwise its buffer receives the
			// saved bookmark.
			if (FRecordCount == 0)
				SetBookmarkFlag(NewRecord, bfBOF);
			else
				SetBookmarkStrData(NewRecord, SavePos);
			// With rows [a,b,c] in a full window of 3 and the active index at 1, [a,b,c,s] becomes
			// [a,s,b,c]. The count stays 3, and c drops into the spare slot.
			if (FRecordCount < FBufferCount)
				FRecordCount++;
			InternalInsert();
			EndInsertAppend();
		}

		public void InsertRecord([In] params object[] Values)
		{
			AddRecord(Values, false);
		}

		/// <summary>
		/// True whenever the active index is not below the row count; after ClearBuffers both are
		/// 0.
		/// </summary>
		public bool IsEmpty() => FActiveRecord >= FRecordCount;

		/// <summary>
		/// Follows the master chain through each dataset's DataSource. It returns true if any
		/// dataset on it is this one or is nested in this one, and false on reaching a source
		/// without a dataset or the chain's end.
		/// </summary>
		public bool IsLinkedTo(TDataSource DataSource)
		{
			TDataSet ds;

			if (DataSource != null)
				do
				{
					ds = DataSource.DataSet;
					if (ds == null)
						break;
					if (object.Equals(ds, this) || ((ds.DataSetField != null) && object.Equals(ds.DataSetField.DataSet, this)))
						return true;
					DataSource = ds.DataSource;
				} while (DataSource != null);
			return false;
		}

		public virtual bool IsSequenced() => true;

		/// <summary>
		/// Mirror of First for the end of the data, but it requires a bidirectional dataset. EOF is
		/// set in finally.
		/// </summary>
		public void Last()
		{
			CheckBiDirectional();
			CheckBrowseMode();
			DoBeforeScroll();
			ClearBuffers();
			try
			{
				InternalLast();
				GetPriorRecord();
				GetPriorRecords();
			}
			finally
			{
				FEOF = true;
				DataEvent(deDataSetChange, 0);
				DoAfterScroll();
			}
		}

		public virtual bool Locate([In] string KeyFields, [In][Variant] object KeyValues, TLocateOptions Options)
		{
			bool Result;
			Result = false;
			return Result;
		}

		[return: Variant]
		public virtual object Lookup([In] string KeyFields, [In][Variant] object KeyValues, [In] string ResultFields)
		{
			object Result = false;
			return Result;
		}

		/// <summary>
		/// Moves the active row by Distance and returns the signed number of steps actually taken.
		/// Moving forward at EOF or backward at BOF returns 0 without AfterScroll; Distance 0 still
		/// fires CheckBrowseMode and BeforeScroll.
		/// </summary>
		public int MoveBy(int Distance)
		{
			CheckBrowseMode();
			int Result = 0;
			DoBeforeScroll();
			if (((Distance > 0) && !FEOF) || ((Distance < 0) && !FBOF))
			{
				FBOF = false;
				FEOF = false;
				int i;
				int j;
				int RecordCount = FRecordCount;
				i = 0;
				try
				{
					if (Distance > 0)
						do
						{
							if (FActiveRecord < FRecordCount - 1)
								FActiveRecord++;
							else
							{
								// j is 1 when the window is full: fetching then drops the first
								// row, so every visible row shifts up one slot. i accumulates that
								// shift for deDataSetScroll.
								if (FRecordCount < FBufferCount)
									j = 0;
								else
									j = 1;
								// For example, with a full window [r1,r2,r3] and the active index
								// at 2, MoveBy(2) fetches twice, ending with [r3,r4,r5], i = -2,
								// the active index still at 2 on r5, and a result of 2.
								if (GetNextRecord())
								{
									i -= j;
									if (FActiveRecord < FRecordCount - 1)
										FActiveRecord++;
								}
								else
								{
									// No further record: EOF is set and the loop stops early, so
									// the result counts only the completed steps.
									FEOF = true;
									break;
								}
							}
							Distance--;
							Result++;
						} while (Distance > 0);
					else if (Distance < 0)
						do
						{
							if (FActiveRecord > 0)
								FActiveRecord--;
							else
							{
								if (FRecordCount < FBufferCount)
									j = 0;
								else
									j = 1;
								if (GetPriorRecord())
								{
									i += j;
									if (FActiveRecord > 0)
										FActiveRecord--;
								}
								else
								{
									FBOF = true;
									break;
								}
							}
							Distance++;
							Result--;
						} while (Distance < 0);
				}
				finally
				{
					// If the row count changed, as when a partly filled window grew, a full
					// deDataSetChange is sent; otherwise deDataSetScroll carries the shift i.
					if (FRecordCount != RecordCount)
						DataEvent(deDataSetChange, 0);
					else
						DataEvent(deDataSetScroll, i);
					DoAfterScroll();
				}
			}
			return Result;
		}

		/// <summary>
		/// In block read mode, stepping goes through BlockReadNext so descendants can override it.
		/// </summary>
		public void Next()
		{
			if (BlockReadSize > 0)
				BlockReadNext();
			else
				MoveBy(1);
		}

		public void Open() => Active = true;

		/// <summary>
		/// UpdateRecord raises unless editing, inserting or in set-key state. Only edit and insert
		/// are posted here, with InternalPost retried according to OnPostError followed by a
		/// Resync(0) of the window; set-key state gets no further action.
		/// </summary>
		public virtual void Post()
		{
			UpdateRecord();
			switch (State)
			{
				case TDataSetState.dsEdit:
				case TDataSetState.dsInsert:
				DataEvent(deCheckBrowseMode, null);
				DoBeforePost();
				CheckOperation(InternalPost, FOnPostError);
				FreeFieldBuffers();
				SetState(TDataSetState.dsBrowse);
				Resync(0);
				DoAfterPost();
				break;
			}
		}

		public void Prior() => MoveBy(-1);

		/// <summary>
		/// BeforeRefresh fires before pending edits are posted. The window is resynchronized and
		/// AfterRefresh fires even when InternalRefresh throws.
		/// </summary>
		public void Refresh()
		{
			DoBeforeRefresh();
			CheckBrowseMode();
			UpdateCursorPos();
			try
			{
				InternalRefresh();
			}
			finally
			{
				Resync(0);
				DoAfterRefresh();
			}
		}

		/// <summary>
		/// Rebuilds the window around the cursor's record; unidirectional datasets are left alone.
		/// With rmExact the cursor's record must still exist, or an error is raised.
		/// </summary>
		public virtual void Resync(TResyncMode Mode)
		{
			int i;

			if (!IsUniDirectional)
			{
				if ((Mode & TResyncMode.rmExact) != 0)
				{
					CursorPosChanged();
					if (!IsManaged && GetRecord(FBuffers[FRecordCount], gmCurrent, true) != grOK)
						DatabaseError(SRecordNotFound, this);
				}
				else
				if (!IsManaged && (GetRecord(FBuffers[FRecordCount], gmCurrent, false) != grOK) &&
					 (GetRecord(FBuffers[FRecordCount], gmNext, false) != grOK) &&
					 (GetRecord(FBuffers[FRecordCount], gmPrior, false) != grOK))
				{
					ClearBuffers();
					DataEvent(deDataSetChange, 0);
					return;
				}
				// i is how many rows to place above the record. With rmCenter a window of 5 gives
				// (5-1)/2 = 2, and a window of 4 gives 1; otherwise the previous active index is
				// kept.
				if ((Mode & TResyncMode.rmCenter) != 0)
					i = (FBufferCount - 1) / 2;
				else
					i = FActiveRecord;
				if (!IsManaged)
				{
					// The fetched record becomes the only row in slot 0. Up to i earlier rows are
					// fetched in front of it, the rest of the window is filled forward, and any
					// remaining room is filled backward.
					MoveBuffer(FRecordCount, 0);
					ActivateBuffers();
				}
				try
				{
					for (; i > 0; i--)
					{
						if (!GetPriorRecord())
							break;
					}
					GetNextRecords();
					GetPriorRecords();
				}
				finally
				{
					DataEvent(deDataSetChange, 0);
				}
			}
		}

		/// <summary>
		/// Assigns values to fields by position; a null array assigns nothing, and fields beyond
		/// the array's length keep their values.
		/// </summary>
		public void SetFields([In] params object[] Values)
		{
			int i;

			for (i = 0; i <= (Values != null ? Values.Length : 0) - 1; i++)
				Fields[i].AssignValue(Values[i]);
		}

		/// <summary>
		/// Copies values from Source fields into same-named fields here and returns how many names
		/// matched. For a nested dataset field of exactly that class, the destination's nested rows
		/// are deleted, then each source nested row is appended, copied recursively and posted,
		/// leaving the source nested dataset at EOF.
		/// </summary>
		public int CopyFields(TDataSet Source)
		{
			TField Field, SourceField;
			int i;
			int Result = 0;

			for (i = 0; i <= Source.FieldCount - 1; i++)
			{
				SourceField = Source.Fields[i];
				Field = FindField(SourceField.FieldName);
				if (Field != null)
				{
					if (object.Equals(Field.ClassType(), TDataSetField.TDataSetFieldClass.Instance))
					{
						while ((Field as TDataSetField).NestedDataSet.RecordCount > 0)
							(Field as TDataSetField).NestedDataSet.Delete();
						(SourceField as TDataSetField).NestedDataSet.First();
						while (!(SourceField as TDataSetField).NestedDataSet.Eof)
						{
							(Field as TDataSetField).NestedDataSet.Append();
							(Field as TDataSetField).NestedDataSet.CopyFields((SourceField as TDataSetField).NestedDataSet);
							(Field as TDataSetField).NestedDataSet.Post();
							(SourceField as TDataSetField).NestedDataSet.Next();
						}
					}
					else
						Field.Value = SourceField.Value;
					Result++;
				}
			}
			return Result;
		}

		/// <summary>
		/// The base copies Src into Dest unless they are the same reference, and returns the byte
		/// length of Dest with leading and trailing NUL characters trimmed. ToOem is not used. A
		/// null or empty Src returns 0 and leaves Dest alone.
		/// </summary>
		public virtual int Translate([In] string Src, ref string Dest, bool ToOem)
		{
			int Result;

			if ((Src?.Length ?? 0) != 0)
			{
				if (!ReferenceEquals(Src, Dest))
					Dest = Src;
				byte[] Bytes = DelphiSystem.BytesOf(Dest.Trim('\0'));
				Result = Bytes != null ? Bytes.Length : 0;
			}
			else
				Result = 0;
			return Result;
		}

		/// <summary>
		/// Puts the cursor on the active row when the window holds any rows.
		/// </summary>
		public void UpdateCursorPos()
		{
			if (FRecordCount > 0)
				SetCurrentRecord(FActiveRecord);
		}

		/// <summary>
		/// Raises unless editing, inserting or in set-key state, then broadcasts deUpdateRecord to
		/// attached sources.
		/// </summary>
		public void UpdateRecord()
		{
			switch (State)
			{
				case TDataSetState.dsEdit:
				case TDataSetState.dsInsert:
				case TDataSetState.dsSetKey:
				break;
				default:
				DatabaseError(SNotEditing, this);
				break;
			}
			DataEvent(deUpdateRecord, null);
		}

		public virtual TUpdateStatus UpdateStatus() => TUpdateStatus.usUnmodified;

		[Browsable(false)]
		public TFields AggFields
		{ get => FAggFields; }

		[Browsable(false)]
		public bool Bof
		{ get => FBOF; }

		/// <summary>
		/// String form of the active row's bookmark; reading gives "" when none is available, and
		/// writing navigates through GotoBookmark.
		/// </summary>
		[Browsable(false)]
		public string Bookmark
		{ get => GetBookmarkStr();
			set => SetBookmarkStr(value);
		}

		[Browsable(false)]
		public bool CanModify
		{ get => GetCanModify(); }

		[Browsable(false)]
		public TDataSetField DataSetField
		{ get => FDataSetField;
			set => SetDataSetField(value);
		}

		[Browsable(false)]
		public TDataSource DataSource
		{ get => GetDataSource(); }

		[Browsable(false)]
		public bool DefaultFields
		{ get => FDefaultFields; }

		[Browsable(false)]
		public TDataSetDesigner Designer
		{ get => FDesigner; }

		[Browsable(false)]
		public bool Eof
		{ get => FEOF; }

		[Browsable(false)]
		public int BlockReadSize
		{ get => FBlockReadSize;
			set => SetBlockReadSize(value);
		}

		[Browsable(false)]
		public int FieldCount
		{ get => GetFieldCount(); }

		[Browsable(false)]
		public TFieldDefs FieldDefs
		{ get => FFieldDefs;
			set => SetFieldDefs(value);
		}

		[Browsable(false)]
		public TFieldDefList FieldDefList
		{ get => FFieldDefList; }

		[Browsable(false)]
		public TFields Fields
		{ get => FFields; }

		[Browsable(false)]
		public TFieldList FieldList
		{ get => FFieldList; }

		[SpecialName]
		[return: Variant]
		public object get_FieldValues([In] string FieldName) => GetFieldValue(FieldName);

		[SpecialName]
		public void set_FieldValues([In] string FieldName, [In][Variant] object Value) => SetFieldValue(FieldName, Value);

		[Browsable(false)]
		public bool Found
		{ get => GetFound(); }

		[Browsable(false)]
		public bool IsUniDirectional
		{ get => FIsUniDirectional; }

		[Browsable(false)]
		public bool IsManaged
		{ get => FIsManaged; }

		[Browsable(false)]
		public bool Modified
		{ get => FModified; }

		[Browsable(false)]
		public bool ObjectView
		{ get => FObjectView;
			set => SetObjectView(value);
		}

		[Browsable(false)]
		public int RecordCount
		{ get => GetRecordCount(); }

		[Browsable(false)]
		public int RecNo
		{ get => GetRecNo();
			set => SetRecNo(value);
		}

		[Browsable(false)]
		public ushort RecordSize
		{ get => GetRecordSize(); }

		[Browsable(false)]
		public bool SparseArrays
		{ get => FSparseArrays;
			set => SetSparseArrays(value);
		}

		[Browsable(false)]
		public TDataSetState State
		{ get => FState; }

		[Browsable(false)]
		public string Filter
		{ get => FFilterText;
			set => SetFilterText(value);
		}

		[Browsable(false)]
		public bool Filtered
		{ get => FFiltered;
			set => SetFiltered(value);
		}

		[Browsable(false)]
		public TFilterOptions FilterOptions
		{ get => FFilterOptions;
			set => SetFilterOptions(value);
		}

		/// <summary>
		/// Reading treats dsOpening as closed; writing runs the full open or close sequence in
		/// SetActive.
		/// </summary>
		[Browsable(false)]
		public bool Active
		{ get => GetActive();
			set => SetActive(value);
		}

		[Browsable(false)]
		public bool AutoCalcFields
		{ get => FAutoCalcFields;
			set => FAutoCalcFields = value;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeOpen() => FBeforeOpen;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeOpen(TDataSetNotifyEvent Value) => FBeforeOpen = Value;

		/// <summary>
		/// Each event holds one handler: add replaces the stored delegate instead of combining, and
		/// remove clears it only when the same delegate is passed. The accessor methods are
		/// synchronized on the instance.
		/// </summary>
		[Browsable(false)]
		public event TDataSetNotifyEvent BeforeOpen
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add => set_BeforeOpen(value);
			remove { if (FBeforeOpen == value) set_BeforeOpen(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterOpen() => FAfterOpen;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterOpen(TDataSetNotifyEvent Value) => FAfterOpen = Value;

		[Browsable(false)]
		public event TDataSetNotifyEvent AfterOpen
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add => set_AfterOpen(value);
			remove { if (FAfterOpen == value) set_AfterOpen(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeClose() => FBeforeClose;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeClose(TDataSetNotifyEvent Value) => FBeforeClose = Value;

		[Browsable(false)]
		public event TDataSetNotifyEvent BeforeClose
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add => set_BeforeClose(value);
			remove { if (FBeforeClose == value) set_BeforeClose(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterClose() => FAfterClose;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterClose(TDataSetNotifyEvent Value) => FAfterClose = Value;

		[Browsable(false)]
		public event TDataSetNotifyEvent AfterClose
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add => set_AfterClose(value);
			remove { if (FAfterClose == value) set_AfterClose(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeInsert() => FBeforeInsert;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeInsert(TDataSetNotifyEvent Value) => FBeforeInsert = Value;

		[Browsable(false)]
		public event TDataSetNotifyEvent BeforeInsert
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add => set_BeforeInsert(value);
			remove { if (FBeforeInsert == value) set_BeforeInsert(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterInsert() => FAfterInsert;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterInsert(TDataSetNotifyEvent Value) => FAfterInsert = Value;

		[Browsable(false)]
		public event TDataSetNotifyEvent AfterInsert
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add => set_AfterInsert(value);
			remove { if (FAfterInsert == value) set_AfterInsert(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeEdit() => FBeforeEdit;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeEdit(TDataSetNotifyEvent Value) => FBeforeEdit = Value;

		[Browsable(false)]
		public event TDataSetNotifyEvent BeforeEdit
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add => set_BeforeEdit(value);
			remove { if (FBeforeEdit == value) set_BeforeEdit(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterEdit() => FAfterEdit;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterEdit(TDataSetNotifyEvent Value) => FAfterEdit = Value;

		[Browsable(false)]
		public event TDataSetNotifyEvent AfterEdit
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add => set_AfterEdit(value);
			remove { if (FAfterEdit == value) set_AfterEdit(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforePost() => FBeforePost;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforePost(TDataSetNotifyEvent Value) => FBeforePost = Value;

		[Browsable(false)]
		public event TDataSetNotifyEvent BeforePost
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add => set_BeforePost(value);
			remove { if (FBeforePost == value) set_BeforePost(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterPost() => FAfterPost;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterPost(TDataSetNotifyEvent Value) => FAfterPost = Value;

		[Browsable(false)]
		public event TDataSetNotifyEvent AfterPost
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add => set_AfterPost(value);
			remove { if (FAfterPost == value) set_AfterPost(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeCancel() => FBeforeCancel;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeCancel(TDataSetNotifyEvent Value) => FBeforeCancel = Value;

		[Browsable(false)]
		public event TDataSetNotifyEvent BeforeCancel
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add => set_BeforeCancel(value);
			remove { if (FBeforeCancel == value) set_BeforeCancel(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterCancel() => FAfterCancel;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterCancel(TDataSetNotifyEvent Value) => FAfterCancel = Value;

		[Browsable(false)]
		public event TDataSetNotifyEvent AfterCancel
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add => set_AfterCancel(value);
			remove { if (FAfterCancel == value) set_AfterCancel(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeDelete() => FBeforeDelete;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeDelete(TDataSetNotifyEvent Value) => FBeforeDelete = Value;

		[Browsable(false)]
		public event TDataSetNotifyEvent BeforeDelete
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add => set_BeforeDelete(value);
			remove { if (FBeforeDelete == value) set_BeforeDelete(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterDelete() => FAfterDelete;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterDelete(TDataSetNotifyEvent Value) => FAfterDelete = Value;

		[Browsable(false)]
		public event TDataSetNotifyEvent AfterDelete
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add => set_AfterDelete(value);
			remove { if (FAfterDelete == value) set_AfterDelete(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeScroll() => FBeforeScroll;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeScroll(TDataSetNotifyEvent Value) => FBeforeScroll = Value;

		[Browsable(false)]
		public event TDataSetNotifyEvent BeforeScroll
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add => set_BeforeScroll(value);
			remove { if (FBeforeScroll == value) set_BeforeScroll(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterScroll() => FAfterScroll;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterScroll(TDataSetNotifyEvent Value) => FAfterScroll = Value;

		[Browsable(false)]
		public event TDataSetNotifyEvent AfterScroll
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add => set_AfterScroll(value);
			remove { if (FAfterScroll == value) set_AfterScroll(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeRefresh() => FBeforeRefresh;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeRefresh(TDataSetNotifyEvent Value) => FBeforeRefresh = Value;

		[Browsable(false)]
		public event TDataSetNotifyEvent BeforeRefresh
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add => set_BeforeRefresh(value);
			remove { if (FBeforeRefresh == value) set_BeforeRefresh(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterRefresh() => FAfterRefresh;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterRefresh(TDataSetNotifyEvent Value) => FAfterRefresh = Value;

		[Browsable(false)]
		public event TDataSetNotifyEvent AfterRefresh
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add => set_AfterRefresh(value);
			remove { if (FAfterRefresh == value) set_AfterRefresh(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_OnCalcFields() => FOnCalcFields;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnCalcFields(TDataSetNotifyEvent Value) => FOnCalcFields = Value;

		[Browsable(false)]
		public event TDataSetNotifyEvent OnCalcFields
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add => set_OnCalcFields(value);
			remove { if (FOnCalcFields == value) set_OnCalcFields(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetErrorEvent get_OnDeleteError() => FOnDeleteError;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnDeleteError(TDataSetErrorEvent Value) => FOnDeleteError = Value;

		[Browsable(false)]
		public event TDataSetErrorEvent OnDeleteError
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add => set_OnDeleteError(value);
			remove { if (FOnDeleteError == value) set_OnDeleteError(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetErrorEvent get_OnEditError() => FOnEditError;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnEditError(TDataSetErrorEvent Value) => FOnEditError = Value;

		[Browsable(false)]
		public event TDataSetErrorEvent OnEditError
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add => set_OnEditError(value);
			remove { if (FOnEditError == value) set_OnEditError(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TFilterRecordEvent get_OnFilterRecord() => FOnFilterRecord;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnFilterRecord([In] TFilterRecordEvent Value) => SetOnFilterRecord(Value);

		/// <summary>
		/// Adding a handler goes through SetOnFilterRecord and raises on a unidirectional dataset.
		/// Removing writes the field directly, so it works on any dataset.
		/// </summary>
		[Browsable(false)]
		public event TFilterRecordEvent OnFilterRecord
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add => set_OnFilterRecord(value);
			remove { if (FOnFilterRecord == value) FOnFilterRecord = null; }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_OnNewRecord() => FOnNewRecord;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnNewRecord(TDataSetNotifyEvent Value) => FOnNewRecord = Value;

		[Browsable(false)]
		public event TDataSetNotifyEvent OnNewRecord
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add => set_OnNewRecord(value);
			remove { if (FOnNewRecord == value) set_OnNewRecord(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetErrorEvent get_OnPostError() => FOnPostError;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnPostError(TDataSetErrorEvent Value) => FOnPostError = Value;

		[Browsable(false)]
		public event TDataSetErrorEvent OnPostError
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add => set_OnPostError(value);
			remove { if (FOnPostError == value) set_OnPostError(null); }
		}

		/// <summary>
		/// Naming and tag members route through TComponentHelper. SetName is the exception, since
		/// it also renames owned fields at design time.
		/// </summary>
		[return: TComponentName]
		protected internal string GetName() => TComponentHelper.GetName(this);

		[SpecialName]
		[return: TComponentName]
		public string get_Name() => GetName();

		[SpecialName]
		public void set_Name([In][TComponentName] string Value) => SetName(Value);

		public bool stored_Name() => TComponentHelper.stored_Name(this);

		[return: Variant]
		protected internal object GetTag() => TComponentHelper.GetTag(this);

		[Variant]
		[Browsable(true)]
		public object Tag
		{
			[return: Variant]
			get => GetTag();
			[param: Variant]
			set => SetTag(value);
		}

		protected internal void SetTag([Variant] object Value) => TComponentHelper.SetTag(this, Value);

		protected internal void ChangeName([In][TComponentName] string NewName) => TComponentHelper.ChangeName(this, NewName);

		/// <summary>
		/// From here on, component, persistence and object members forward to TComponentHelper,
		/// TPersistentHelper and TObjectHelper. Each explicit interface implementation calls the
		/// matching protected virtual, so a descendant override is reached through the interface
		/// too.
		/// </summary>
		protected internal virtual void DefineProperties(TFiler Filer) => TComponentHelper.DefineProperties(this, Filer);

		void IPersistentNamed.DefineProperties(TFiler Filer)
		{
			this.DefineProperties(Filer);
		}

		protected internal virtual Component GetChildOwner() => TComponentHelper.GetChildOwner(this);

		Component IComponentHost.GetChildOwner()
		{
			return this.GetChildOwner();
		}

		protected internal virtual Component GetChildParent() => TComponentHelper.GetChildParent(this);

		Component IComponentHost.GetChildParent()
		{
			return this.GetChildParent();
		}

		protected internal virtual MarshalByRefObject GetOwner() => TComponentHelper.GetOwner(this);

		MarshalByRefObject IPersistentNamed.GetOwner()
		{
			return this.GetOwner();
		}

		protected internal TComponentSite GetSiteObject() => TComponentHelper.GetSiteObject(this);

		protected internal void HandleDisposed(object Sender, EventArgs Args) => TComponentHelper.HandleDisposed(this, Sender, Args);

		protected internal virtual void Notification(Component AComponent, TOperation Operation) => TComponentHelper.Notification(this, AComponent, Operation);

		void IComponentHost.Notification(Component AComponent, TOperation Operation)
		{
			this.Notification(AComponent, Operation);
		}

		protected internal virtual void PaletteCreated() => TComponentHelper.PaletteCreated(this);

		void IComponentHost.PaletteCreated()
		{
			this.PaletteCreated();
		}

		protected internal virtual void ReadState(TReader Reader) => TComponentHelper.ReadState(this, Reader);

		void IComponentHost.ReadState(TReader Reader)
		{
			this.ReadState(Reader);
		}

		protected internal void SetAncestor(bool Value) => TComponentHelper.SetAncestor(this, Value);

		protected internal void SetDesigning(bool Value, bool SetChildren = true) => TComponentHelper.SetDesigning(this, Value, SetChildren);

		protected internal void SetInline(bool Value) => TComponentHelper.SetInline(this, Value);

		protected internal void SetDesignInstance(bool Value) => TComponentHelper.SetDesignInstance(this, Value);

		protected internal virtual void Updating() => TComponentHelper.Updating(this);

		void IComponentHost.Updating()
		{
			this.Updating();
		}

		protected internal virtual void Updated() => TComponentHelper.Updated(this);

		void IComponentHost.Updated()
		{
			this.Updated();
		}

		protected internal virtual void ValidateRename(Component AComponent, [In] string CurName, [In] string NewName) => TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);

		void IComponentHost.ValidateRename(Component AComponent, string CurName, string NewName)
		{
			this.ValidateRename(AComponent, CurName, NewName);
		}

		protected internal virtual void ValidateContainer(Component AComponent) => TComponentHelper.ValidateContainer(this, AComponent);

		void IComponentHost.ValidateContainer(Component AComponent)
		{
			this.ValidateContainer(AComponent);
		}

		protected internal virtual void ValidateInsert(Component AComponent) => TComponentHelper.ValidateInsert(this, AComponent);

		void IComponentHost.ValidateInsert(Component AComponent)
		{
			this.ValidateInsert(AComponent);
		}

		protected internal virtual void WriteState(TWriter Writer) => TComponentHelper.WriteState(this, Writer);

		void IComponentHost.WriteState(TWriter Writer)
		{
			this.WriteState(Writer);
		}

		public void DestroyComponents() => TComponentHelper.DestroyComponents(this);

		public void Destroying() => TComponentHelper.Destroying(this);

		public virtual bool ExecuteAction(TBasicAction Action) => TComponentHelper.ExecuteAction(this, Action);

		public Component FindComponent([In] string AName) => TComponentHelper.FindComponent(this, AName);

		public void FreeNotification(Component AComponent) => TComponentHelper.FreeNotification(this, AComponent);

		public void RemoveFreeNotification(Component AComponent) => TComponentHelper.RemoveFreeNotification(this, AComponent);

		public TComponentEnumerator GetEnumerator() => TComponentHelper.GetEnumerator(this);

		public virtual Component GetParentComponent() => TComponentHelper.GetParentComponent(this);

		public virtual string GetNamePath() => TComponentHelper.GetNamePath(this);

		public virtual bool HasParent() => TComponentHelper.HasParent(this);

		public void InsertComponent(Component AComponent) => TComponentHelper.InsertComponent(this, AComponent);

		public void RemoveComponent(Component AComponent) => TComponentHelper.RemoveComponent(this, AComponent);

		public virtual void SetParentComponent(Component Value) => TComponentHelper.SetParentComponent(this, Value);

		public void SetSubComponent(bool IsSubComponent) => TComponentHelper.SetSubComponent(this, IsSubComponent);

		public virtual bool UpdateAction(TBasicAction Action) => TComponentHelper.UpdateAction(this, Action);

		public bool IsImplementorOf([In][IInterface] object I) => TComponentHelper.IsImplementorOf(this, I);

		public bool ReferenceInterface([In][IInterface] object I, TOperation Operation) => TComponentHelper.ReferenceInterface(this, I, Operation);

		public static void ChangeComponentName(Component Instance, [In] string NewName) => TComponentHelper.ChangeComponentName(Instance, NewName);

		public static void SetComponentParent(Component Instance, Component Parent) => TComponentHelper.SetComponentParent(Instance, Parent);

		protected internal virtual void AssignTo(MarshalByRefObject Dest) => TPersistentHelper.AssignTo(this, Dest);

		void IPersistentNamed.AssignTo(MarshalByRefObject Dest)
		{
			this.AssignTo(Dest);
		}

		public virtual void Assign(MarshalByRefObject Source) => TPersistentHelper.Assign(this, Source);

		public virtual IDesignerNotify GetRootDesigner() => TPersistentHelper.GetRootDesigner(this);

		public void Free() => TObjectHelper.Free(this);

		[return: TAliasType(typeof(ClassReference))]
		public ClassReference ClassType() => TObjectHelper.ClassType(this);

		/// <summary>
		/// These static members take the class reference as Self and forward to TObjectHelper;
		/// SetDataSetField uses InheritsFrom and ClassName from this group.
		/// </summary>
		[TMethod(4u)]
		public static string ClassName(DataSetClass Self) => TObjectHelper.ClassName(Self);

		[TMethod(4u)]
		public static bool ClassNameIs(DataSetClass Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);

		[TMethod(4u)]
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference ClassParent(DataSetClass Self) => TObjectHelper.ClassParent(Self);

		[TMethod(4u)]
		public static Type ClassInfo(DataSetClass Self) => TObjectHelper.ClassInfo(Self);

		[TMethod(4u)]
		public static bool InheritsFrom(DataSetClass Self, ClassReference AClass) => TObjectHelper.InheritsFrom(Self, AClass);

		[TMethod(4u)]
		public static MemberInfo MethodAddress(DataSetClass Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);

		[TMethod(4u)]
		public static string MethodName(DataSetClass Self, MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);

		public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);

		public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);

		/// <summary>
		/// Forces the Db class's static constructor to run before TDataSet is first used.
		/// </summary>
		static TDataSet() => RuntimeHelpers.RunClassConstructor(typeof(Db).TypeHandle);

		/// <summary>
		/// Renames each field with the same owner as the dataset whose name is longer than the old
		/// dataset name and starts with it, ignoring case. With old name "Orders" and new name
		/// "Sales", "OrdersTotal" becomes "SalesTotal", while a field named exactly "Orders" is
		/// skipped. An EComponentError from the rename is swallowed, and children of ADT or array
		/// fields are processed recursively.
		/// </summary>
		private static void RenameFields([In] ref RenameValueHolder ProcSetComponentName, [In] TDataSet Self, TFields Fields)
		{
			int i;
			string OrgName;
			string Prefix;
			int Count;

			for (i = 0; i <= Fields.Count - 1; i++)
			{
				var Field = Fields[i];
				if (object.Equals(TComponentHelper.get_Owner(Field), TComponentHelper.get_Owner(Self)))
				{
					OrgName = Field.get_Name();
					Prefix = OrgName;
					if ((Prefix?.Length ?? 0) > (ProcSetComponentName.OldName?.Length ?? 0))
					{
						Count = ProcSetComponentName.OldName?.Length ?? 0;
						if (Prefix == null)
							Prefix = string.Empty;
						if (Count > Prefix.Length)
							Prefix = Prefix.PadRight(Count);
						else
							Prefix = Prefix.Substring(0, Count);
						if (SysUtils.CompareText(ProcSetComponentName.OldName, Prefix) == 0)
						{
							StrDelete(ref OrgName, 1, ProcSetComponentName.OldName?.Length ?? 0);
							StrInsert(ProcSetComponentName.Value, ref OrgName, 1);
							try
							{
								Field.set_Name(OrgName);
							}
							catch (EComponentError)
							{
							}
						}
					}
					if (Field.DataType is ftADT or ftArray)
						RenameFields(ref ProcSetComponentName, Self, (Field as TObjectField).Fields);
				}
			}
		}

		/// <summary>
		/// Adds one definition per data field, copying its name, type and size. A required field
		/// replaces the attributes with faRequired, and a read-only field then adds faReadonly.
		/// Precision is copied for BCD and FMTBcd fields, and object fields recurse into ChildDefs;
		/// calculated and lookup fields produce no definition.
		/// </summary>
		private static void AddFieldDefs(TFields Fields, TFieldDefs FieldDefs)
		{
			int i;
			TField Field;
			TFieldDef FieldDef;

			for (i = 0; i <= Fields.Count - 1; i++)
			{
				Field = Fields[i];
				if (Field.FieldKind == fkData)
				{
					FieldDef = FieldDefs.AddFieldDef();
					FieldDef.Name = Field.FieldName;
					FieldDef.DataType = Field.DataType;
					FieldDef.Size = Field.Size;
					if (Field.Required)
						FieldDef.Attributes = TFieldAttributes.faRequired;
					if (Field.ReadOnly)
						FieldDef.Attributes = FieldDef.Attributes | TFieldAttributes.faReadonly;
					if ((Field.DataType == ftBCD) && (Field is TBCDField))
						FieldDef.Precision = (Field as TBCDField).Precision;
					else if ((Field.DataType == ftFMTBcd) && (Field is TFMTBCDField))
						FieldDef.Precision = (Field as TFMTBCDField).Precision;
					if (Field is TObjectField)
						AddFieldDefs((Field as TObjectField).Fields, FieldDef.ChildDefs);
				}
			}
		}

		/// <summary>
		/// For each name in the key list, the first field whose name matches ignoring case gets
		/// pfInKey added. Names with no matching field are skipped.
		/// </summary>
		private static void SetKeyFieldFlags([In] TDataSet Self)
		{
			int i;
			string FieldName;
			int Start;
			int Result;
			Start = 1;
			string KeyFields = Self.PSGetKeyFields();
			while (Start <= (KeyFields?.Length ?? 0))
			{
				string KeyFieldName = ExtractFieldName(KeyFields, ref Start);
				for (i = 0; i <= Self.FieldCount - 1; i++)
				{
					FieldName = Self.Fields[i].FieldName;
					Result = string.Compare(KeyFieldName, FieldName, true);
					if (Result == 0)
					{
						Self.Fields[i].ProviderFlags = Self.Fields[i].ProviderFlags | TProviderFlags.pfInKey;
						break;
					}
				}
			}
		}

		/// <summary>
		/// When binding, calculated and lookup fields must have a type accepted by the ordinal
		/// range test, or SInvalidCalcType is raised. They get field number -1 and consecutive
		/// offsets in the calc area, each taking DataSize + 1 bytes: sizes 4 and 8 give offsets 0
		/// and 5 and a total of 14.
		/// </summary>
		private static void BindFieldList([In] TDataSet Self, [In] ref BindingFlag Params, TFields Fields)
		{
			int i;
			TField Field;
			TFieldDef FieldDef;
			int FieldDefIndex;
			TFieldKind FieldKind;
			TFieldType DataType;

			for (i = 0; i <= Fields.Count - 1; i++)
			{
				Field = Fields[i];
				if (Params.Binding)
				{
					FieldKind = Field.FieldKind;
					if (FieldKind is fkCalculated or fkLookup)
					{
						DataType = Field.DataType;
						if ((DataType < ftString) ||
							((DataType >= ftBytes) && ((DataType < ftWideString) ||
							((DataType > ftLargeint) && (DataType != ftVariant) && ((DataType < ftTimeStamp) || (DataType > ftFMTBcd))))))
							DatabaseErrorFmt(SInvalidCalcType, new object[] { Field.DisplayName }, Self);
						Field.FFieldNo = -1;
						Field.FOffset = Self.FCalcFieldsSize;
						Self.FCalcFieldsSize += Field.DataSize + 1;
					}
					else
					{
						// Aggregates get field number -1. Data and internal-calc fields must have
						// a definition under their full name, or SFieldNotFound is raised.
						// Internal-calc fields take the definition's FieldNo, while other fields
						// take the list index plus FFieldNoOfs, so index 0 gives 1.
						if (Field.FieldKind == fkAggregate)
							Field.FFieldNo = -1;
						else
						{
							FieldDef = null;
							FieldDefIndex = ((TStringList)Self.FieldDefList).IndexOf(Field.FullName);
							if (FieldDefIndex != -1)
								FieldDef = Self.FieldDefList[FieldDefIndex];
							else
								DatabaseErrorFmt(SFieldNotFound, new object[] { Field.DisplayName }, Self);
							if (Field.FieldKind == fkInternalCalc)
								Field.FFieldNo = FieldDef.FieldNo;
							else
								Field.FFieldNo = FieldDefIndex + Self.FFieldNoOfs;
							Self.CheckFieldCompatibility(Fields[i], FieldDef);
							if (FieldDef.InternalCalcField)
								Self.FInternalCalcFields = true;
							// Blob fields take their size from the definition and a running blob
							// index as their offset.
							if ((Field.ClassType() as TField.TFieldClass).IsBlob())
							{
								Field.FSize = FieldDef.Size;
								Field.FOffset = Self.FBlobFieldCount;
								Self.FBlobFieldCount++;
							}
						}
					}
					Field.Bind(true);
				}
				else
				{
					// Unbinding resets the field number to 0. ADT and array children are recursed
					// into whether binding or unbinding.
					Field.Bind(false);
					Field.FFieldNo = 0;
				}
				if (Fields[i].DataType is ftADT or ftArray)
					BindFieldList(Self, ref Params, (Fields[i] as TObjectField).Fields);
			}
		}

		/// <summary>
		/// Skipped in set-key state. A data-field change refreshes internal-calc fields when they
		/// exist, or else recomputes calculated fields when calc storage exists and AutoCalcFields
		/// is on; the field's own Change then runs.
		/// </summary>
		private static void NotifyFieldChange([In] ref EventInfoHolder ProcDataEvent, [In] TDataSet Self)
		{
			if (Self.State != TDataSetState.dsSetKey)
			{
				TField Field = (TField)ProcDataEvent.Info;
				if (Self.FInternalCalcFields && (Field.FieldKind == fkData))
					Self.RefreshInternalCalcFields(Self.ActiveBuffer());
				else if ((Self.FCalcFieldsSize != 0) && Self.FAutoCalcFields && (Field.FieldKind == fkData))
					Self.CalculateFields(Self.ActiveBuffer());
				Field.Change();
			}
		}

		/// <summary>
		/// Active nested datasets receive deParentScroll after the parent's cursor is synchronized,
		/// unless inserting. In block read state, where DataEvent forwards nothing, sources are
		/// told directly through NotifyLinkTypes.
		/// </summary>
		private static void NotifyDataSetScroll([In] ref EventInfoHolder ProcDataEvent, [In] TDataSet Self)
		{
			int i;
			TDataSet DataSet;

			if (Self.FNestedDataSets != null)
			{
				if (Self.State != TDataSetState.dsInsert)
					Self.UpdateCursorPos();
				for (i = 0; i <= Self.FNestedDataSets.Count - 1; i++)
				{
					DataSet = Self.FNestedDataSets[i] as TDataSet;
					if (DataSet.Active)
						DataSet.DataEvent(deParentScroll, null);
				}
			}
			if (Self.State == TDataSetState.dsBlockRead)
				for (i = 0; i <= Self.FDataSources.Count - 1; i++)
					(Self.FDataSources[i] as TDataSource).NotifyLinkTypes(ProcDataEvent.Event, ProcDataEvent.Info, false);
		}

		private static void CheckNestedBrowseMode([In] TDataSet Self)
		{
			int i;
			TDataSet DataSet;

			if (Self.FNestedDataSets != null)
				for (i = 0; i <= Self.FNestedDataSets.Count - 1; i++)
				{
					DataSet = Self.FNestedDataSets[i] as TDataSet;
					if (DataSet.Active)
						DataSet.CheckBrowseMode();
				}
		}

		/// <summary>
		/// Adds Delta to the first-row index of every active link; a Delta of zero does nothing.
		/// </summary>
		private static void ShiftFirstRecords([In] TDataSet Self, int Delta)
		{
			TDataLink Link;

			if (Delta != 0)
			{
				Link = Self.FFirstDataLink;
				if (Link != null)
					do
					{
						if (Link.Active)
							Link.FFirstRecord += Delta;
						Link = Link.FNext;
					} while (Link != null);
			}
		}

		private static void CancelNestedDataSets([In] TDataSet Self)
		{
			int i;
			TDataSet DataSet;

			if (Self.FNestedDataSets != null)
				for (i = 0; i <= Self.FNestedDataSets.Count - 1; i++)
				{
					DataSet = Self.FNestedDataSets[i] as TDataSet;
					if (DataSet.Active)
						DataSet.Cancel();
				}
		}

		/// <summary>
		/// Class reference for TDataSet. CreateInstance here returns null; CreateNestedDataSet gets
		/// its instance from the reference held in NestedDataSetClass. The static constructor
		/// creates the shared Instance and makes sure TDataSet's own static constructor has run.
		/// </summary>
		[ComVisible(false), CLSCompliant(false)]
		public class DataSetClass : ClassReference
		{
			public static DataSetClass Instance;

			public DataSetClass() => this.FInstanceTypeHandle = typeof(TDataSet).TypeHandle;

			static DataSetClass()
			{
				Instance = new DataSetClass();
				RuntimeHelpers.RunClassConstructor(typeof(TDataSet).TypeHandle);
			}

			public virtual object CreateInstance(Component AOwner) => null;

			protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, [In] string ProgID) => TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
		}
	}
}
