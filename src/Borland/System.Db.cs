/*
 * Declares shared database types and holds no executable code: event delegates for datasets and
 * fields, interfaces for a screen cursor, stream persistence, message processing and provider
 * support, and one internal struct that bundles fields. The delegates return void, so the ref
 * parameters they declare are how a handler sends a decision back to its caller.
 */
namespace Borland.Vcl {
		
		public delegate void TDataSetNotifyEvent(TDataSet DataSet);
		/// <summary>
		/// The handler sets Action: daFail rethrows the error, daAbort aborts silently, daRetry runs
		/// the operation again.
		/// </summary>
		public delegate void TDataSetErrorEvent(TDataSet DataSet, EDatabaseError E, ref TDataAction Action);
		/// <summary>
		/// Accept is passed by ref, so the caller reads whatever value the handler leaves in it.
		/// </summary>
		public delegate void TFilterRecordEvent(TDataSet DataSet, ref bool Accept);
		public delegate void TDataOperation();
		public delegate void TDefUpdateMethod();
		public delegate void TFieldNotifyEvent(TField Sender);
		/// <summary>
		/// DisplayText is true when the text is for display, false when it is for editing.
		/// </summary>
		public delegate void TFieldGetTextEvent(TField Sender, ref string Text, bool DisplayText);
		public delegate void TFieldSetTextEvent(TField Sender, [System.Runtime.InteropServices.In()] string Text);
		/// <summary>
		/// Field is the changed field, or null when the whole record or dataset changed.
		/// </summary>
		public delegate void TDataChangeEvent(object Sender, TField Field);

		public interface IDBScreen {
			TDBScreenCursor GetCursor();
			void SetCursor(TDBScreenCursor Cursor);
		}

		public interface IStreamPersist {
			void LoadFromStream(TStream Stream);
			void SaveToStream(TStream Stream);
		}

		/// <summary>
		/// LayoutKind.Auto leaves the field order to the runtime, and because Info is typed as
		/// object, a value type stored in it is boxed.
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct EventInfoHolder {
			public object Info;
			public TDataEvent Event;
		}
		
		[System.Runtime.InteropServices.Guid("FAA0DF76-EC6A-48AA-9754-2D36DF815C0D")]
		public interface IDBApplication {
			void ProcessMessages();
		}
		
		[System.Runtime.InteropServices.Guid("7AF8F684-0660-47B5-A1B3-E168D2ACB908")]
		public interface IProviderSupport {
			void PSEndTransaction(bool Commit);
			void PSExecute();
			/// <summary>
			/// ResultSet is passed by ref and marked both In and Out: the caller's value goes in
			/// and the implementation may replace it.
			/// </summary>
			int PSExecuteStatement([System.Runtime.InteropServices.In()] string ASQL, TParams AParams, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Out()] ref object ResultSet);
			void PSGetAttributes(TList List);
			string PSGetCommandText();
			TPSCommandType PSGetCommandType();
			TIndexDef PSGetDefaultOrder();
			string PSGetKeyFields();
			TParams PSGetParams();
			string PSGetQuoteChar();
			string PSGetTableName();
			/// <summary>
			/// The default value is the bitwise OR of the six TIndexOptions members named here, so
			/// a call that relies on it asks with every one of those options set.
			/// </summary>
			TIndexDefs PSGetIndexDefs([System.Runtime.InteropServices.DefaultParameterValue(TIndexOptions.ixPrimary | TIndexOptions.ixUnique | TIndexOptions.ixDescending | TIndexOptions.ixCaseInsensitive | TIndexOptions.ixExpression | TIndexOptions.ixNonMaintained)] TIndexOptions IndexTypes);
			EUpdateError PSGetUpdateException(System.Exception E, EUpdateError Prev);
			bool PSInTransaction();
			bool PSIsSQLBased();
			bool PSIsSQLSupported();
			void PSReset();
			void PSSetParams(TParams AParams);
			void PSSetCommandText([System.Runtime.InteropServices.In()] string CommandText);
			void PSStartTransaction();
			bool PSUpdateRecord(TUpdateKind UpdateKind, TDataSet Delta);
		}

}
