namespace Borland {
	namespace Vcl {
		/// <summary>
		/// Members are byte ordinals counted from 0, not bit values, so combining them with |
		/// produces another member.
		/// </summary>
		public enum ComponentStateFlags : byte {
			csInheritable,
			csCheckPropAvail,
			csSubComponent,
			csTransient
		}
		
		public delegate void NotifyEvent(object Sender);
		public delegate void ExceptionEvent(System.Exception E);
		
		/// <summary>
		/// ssShift is 0, so default(ShiftState) equals ssShift. Also ssShift | ssAlt = 0 | 1 = 1,
		/// which is just ssAlt.
		/// </summary>
		public enum ShiftState : byte {
			ssShift,
			ssAlt,
			ssCtrl,
			ssLeft,
			ssRight,
			ssMiddle,
			ssDouble
		}
		
		public enum SearchMode : byte {
			mdReverseDir,
			mdUpperCase,
			mdLowerCase,
			mdLiteralChar
		}
		
		/// <summary>
		/// rfReplaceAll | rfIgnoreCase = 0 | 1 = 1, which equals rfIgnoreCase alone; the ordinals
		/// can't hold both options in one value.
		/// </summary>
		public enum ReplaceFlags : byte {
			rfReplaceAll,
			rfIgnoreCase
		}
		
		public enum SplitOptions : byte {
			sdDelimiter,
			sdQuoteChar,
			sdNameValueSeparator,
			sdLineBreak,
			sdStrictDelimiter
		}
		
		/// <summary>
		/// There are 15 ordinals, 0 to 14, and each fits a byte. Stored one bit per state, they
		/// would need 15 bits.
		/// </summary>
		public enum ControlState : byte {
			csLButtonDown,
			csClicked,
			csPalette,
			csReadingState,
			csAlignmentNeeded,
			csFocusing,
			csCreating,
			csPaintCopy,
			csCustomPaint,
			csDestroyingHandle,
			csDocking,
			csDesignerHide,
			csPanning,
			csRecreating,
			csAligning
		}
		
		public enum ResizeMode : byte {
			rmExact,
			rmCenter
		}
		
		/// <summary>
		/// There are 21 ordinals, 0 to 20. The byte holds them as ordinals, but one bit per style
		/// would take 21 bits, more than a byte has.
		/// </summary>
		public enum ControlStyle : byte {
			csAcceptsControls,
			csCaptureMouse,
			csDesignInteractive,
			csClickEvents,
			csFramed,
			csSetCaption,
			csOpaque,
			csDoubleClicks,
			csFixedWidth,
			csFixedHeight,
			csNoDesignVisible,
			csReplicatable,
			csNoStdEvents,
			csDisplayDragImage,
			csReflector,
			csActionClient,
			csMenuEvents,
			csNeedsBorderPaint,
			csParentBackground,
			csPannable,
			csAlignWithMargins
		}
		
		public enum FormState : byte {
			fsCreating,
			fsVisible,
			fsShowing,
			fsModal,
			fsCreatedMDIChild,
			fsActivated
		}
		
		public enum FormStoredProperty : byte {
			sfLeft,
			sfTop,
			sfWidth,
			sfHeight,
			sfFont,
			sfDesignSize
		}
		
		/// <summary>
		/// There are 12 ordinals, 0 to 11, and default(ComponentLifecycle) is csLoading.
		/// </summary>
		public enum ComponentLifecycle : byte {
			csLoading,
			csReading,
			csWriting,
			csDestroying,
			csDesigning,
			csAncestor,
			csUpdating,
			csFixups,
			csFreeNotification,
			csInline,
			csDesignInstance,
			csNotificationSent
		}
		
		/// <summary>
		/// LayoutKind.Auto lets the runtime order fields as it chooses, so these structs can't be
		/// marshaled to native code through P/Invoke. Being value types, they are copied on
		/// assignment and when passed by value. A change to a copy's field doesn't reach the
		/// original, though reference-type fields in both copies still point to the same object.
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct GroupClassHolder {
			public Borland.Delphi.ClassReference AGroupClass;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct ValueHolder {
			public object Value;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct InterfaceValueHolder {
			public object Intf;
			public System.ComponentModel.Component Value;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct ListPairHolder {
			public TList FinishedList;
			public TList NotFinishedList;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct WriterHolder {
			public TWriter Writer;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct DefineFilerScope {
			public TFiler Filer;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct ReadFilerScope {
			public TFiler Filer;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct WriteFilerScope {
			public TFiler Filer;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct ResultHolder {
			public string Result;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct BindingFlag {
			public bool Binding;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct InstancePropPath {
			public System.MarshalByRefObject AInstance;
			public string PropPath;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct EventInfoHolder {
			public object Info;
			public TDataEvent Event;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct RenameValueHolder {
			public string OldName;
			public string Value;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct FilerHolder {
			public TFiler Filer;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct AncestorInstanceHolder {
			public System.ComponentModel.Component Instance;
			public Borland.Delphi.ClassReference RootAncestor;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct InstancePropInfo {
			public System.MarshalByRefObject Instance;
			public System.Reflection.MemberInfo PropInfo;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct ResourceLookup {
			public string BaseName;
			public System.Reflection.Assembly ResourceAssembly;
			public string ResName;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct AncestorHolder {
			public TDataModule Ancestor;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct RangeAlignState {
			public int AlignMargin;
			public int NewRange;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct ScrollBarState {
			public bool ControlSB;
			public bool AssumeSB;
			public int BorderAdjust;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct StringHolder {
			public string S;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct FilerContextHolder {
			public TFiler Filer;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct ActionUpdateState {
			public TBasicAction Action;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct ActionExecuteState {
			public TBasicAction Action;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct IteratorState {
			/// <summary>
			/// IIndex is a byte, 0 to 255; in an unchecked context, incrementing 255 wraps it to 0.
			/// </summary>
			public byte IIndex;
			public TIterator Func;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct AvailabilityState {
			public string LAvailable;
			public TStringList LBest;
			public TStringList LDid;
			public int LBestCount;
			public TStringList LDoing;
			public string LBestAvailable;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct ShortCutPair {
			public ShortCutEntry ShortCutItem;
			public TShortCut ShortCut;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct LastGoodViewerHolder {
			public int LastGoodViewer;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct DragPositionState {
			public TPoint P;
			public bool AllowDisabled;
			public TPoint Pos;
			public TControl LControl;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct OwnerDrawParams {
			public int DrawStyle;
			public TMenu ParentMenu;
			public TPopupAlignment Alignment;
			public bool TopLevel;
			public TCanvas ACanvas;
			public TOwnerDrawState State;
			public bool DrawImage;
			public TColor OldBrushColor;
			public TCustomImageList ImageList;
			public TRect ARect;
			public bool Selected;
			public TRect SaveRect;
			public bool WinXP;
			public bool WinXPFlatMenus;
			public bool DrawGlyph;
			public TRect GlyphRect;
			public TBitmap Glyph;
			public bool Win98Plus;
			public bool Win2K;
			public bool WinVista;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct ThemedMenuDrawParams {
			public int DrawStyle;
			public TPopupAlignment Alignment;
			public bool TopLevel;
			public TCanvas ACanvas;
			public string Text;
			public TMenu ParentMenu;
			public TRect R;
			/// <summary>
			/// LTheme is nint, so its size follows the process: 4 bytes in a 32-bit process, 8 in a
			/// 64-bit one.
			/// </summary>
			public nint LTheme;
			public TCustomImageList ImageList;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct DockDropState {
			public TPoint MousePos;
			public TControl Client;
			public bool CanDock;
			public TWinControl Site;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct SiteHolder {
			public TWinControl ASite;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct DropFlag {
			public bool Drop;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct FormAlignState {
			public TList AlignList;
			public TCustomForm AForm;
		}
		
		/// <summary>
		/// These have the same signatures as NotifyEvent and ExceptionEvent but are separate
		/// delegate types. A NotifyEvent instance can't be assigned to an InternalNotifyEvent
		/// variable without wrapping it in a new delegate.
		/// </summary>
		internal delegate void InternalNotifyEvent(object Sender);
		internal delegate void InternalExceptionEvent(System.Exception E);
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct ControlAlignState {
			public TList AlignList;
			public TControl AControl;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct ComponentReaderState {
			public string CompName;
			/// <summary>
			/// SubComponents is an array reference, so copying the struct shares the same array
			/// rather than duplicating it.
			/// </summary>
			public System.ComponentModel.Component[] SubComponents;
			public TFilerFlags Flags;
			public System.ComponentModel.Component Component;
			public string CompClass;
			public System.ComponentModel.Component Result;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct FilerHolderA {
			public TFiler Filer;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct FilerHolderB {
			public TFiler Filer;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct RectHolder {
			public TRect Rect;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct DockSourceHolder {
			public TDragDockObject DockSource;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct ZoneProcHolder {
			public TForEachZoneProc Proc;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct ControlZonePair {
			public TControl Control;
			public TDockZone CtlZone;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct PropertyAncestorState {
			public System.Reflection.MemberInfo PropInfo;
			public System.Type PropType;
			public System.MarshalByRefObject Instance;
			public bool AncestorValid;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct DockZoneResult {
			public TPoint MousePos;
			public TDockZone ResultZone;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct DockZoneLimit {
			public TDockZone AZone;
			public int LimitResult;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct StreamReadState {
			public TStream Stream;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct CanvasHolder {
			public TCanvas Canvas;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct StreamWriteState {
			public TStream Stream;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct FilerHolderC {
			public TFiler Filer;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct ReaderLookupState {
			public object Instance;
			public System.Reflection.MemberInfo PropInfo;
			public bool AncestorValid;
			public System.MarshalByRefObject Ancestor;
			public System.ComponentModel.Component RootAncestor;
			public System.ComponentModel.Component Root;
			public TFindMethodNameEvent OnFindMethodName;
			public TWriter Writer;
			public System.ComponentModel.Component LookupRoot;
		}
		
		/// <summary>
		/// ComVisible(false) hides the interface from COM. CLSCompliant(false) marks it as not
		/// guaranteed usable from every CLS language.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public interface IComponentHost {
			void set_Name([System.Runtime.InteropServices.In()] [TComponentName()] string NewName);
			bool UpdateAction(TBasicAction Action);
			void SetParentComponent(System.ComponentModel.Component Value);
			bool HasParent();
			System.ComponentModel.Component GetParentComponent();
			bool ExecuteAction(TBasicAction Action);
			void WriteState(TWriter Writer);
			void ValidateInsert(System.ComponentModel.Component AComponent);
			void ValidateContainer(System.ComponentModel.Component AComponent);
			void ValidateRename(System.ComponentModel.Component AComponent, [System.Runtime.InteropServices.In()] string CurName, [System.Runtime.InteropServices.In()] string NewName);
			void Updated();
			void Updating();
			void SetChildOrder(System.ComponentModel.Component Child, int Order);
			void SetName([System.Runtime.InteropServices.In()] [TComponentName()] string NewName);
			void ReadState(TReader Reader);
			void PaletteCreated();
			void Notification(System.ComponentModel.Component AComponent, TOperation Operation);
			void Loaded();
			System.ComponentModel.Component GetChildParent();
			System.ComponentModel.Component GetChildOwner();
			void GetChildren(TGetChildProc Proc, System.ComponentModel.Component Root);
		}
		
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public interface IPersistentNamed {
			void AssignTo(System.MarshalByRefObject Dest);
			void DefineProperties(TFiler Filer);
			void Assign(System.MarshalByRefObject Source);
			IDesignerNotify GetRootDesigner();
			string GetNamePath();
			System.MarshalByRefObject GetOwner();
		}
		
		public delegate void DataModuleEvent(TDataModule DataModule);
		public delegate void DataModuleHandler(TDataModule DataModule);
		/// <summary>
		/// Every pointer argument arrives as a raw nint, so the handler reads through pszText and
		/// prc itself; nothing is marshaled into a string or rectangle.
		/// </summary>
		public delegate int DTT_CALLBACK_PROC([THandle()] nint hdc, nint pszText, int cchText, nint prc, uint dwFlags, [THandle()] nint lParam);
		
		/// <summary>
		/// The Guid attribute fixes the interface's COM identity, so code that matches on this
		/// value stops matching if it changes.
		/// </summary>
		[System.Runtime.InteropServices.Guid("1FB62321-44A7-11D0-9E93-0020AF3D82DA")]
		public interface IChangeNotifier {
			void Changed();
		}
		
		public interface IControl {
			[System.ComponentModel.Browsable(false)]
			TDragMode DragMode {
				get;
				set;
			}
			
			[System.ComponentModel.Browsable(false)]
			TPopupMenu PopupMenu {
				get;
				set;
			}
			
			[System.ComponentModel.Browsable(false)]
			bool MouseCapture {
				// A LinkDemand is checked once, against the immediate caller, when the call is
				// linked. That caller needs AllWindows UI permission for both the getter and the
				// setter.
				[System.Security.Permissions.UIPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Window = System.Security.Permissions.UIPermissionWindow.AllWindows)]
				get;
				[System.Security.Permissions.UIPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Window = System.Security.Permissions.UIPermissionWindow.AllWindows)]
				set;
			}
			
			void HookDelegate(string EventName, System.MulticastDelegate Handler);
			void UnhookDelegate(string EventName, System.MulticastDelegate Handler);
			void WndProc(ref TMessage Msg);
			void RestoreWndProc();
			TFont GetFont();
		}
		
		[System.Runtime.InteropServices.Guid("B0FC9364-5F0E-11D3-A3B9-00C04F79AD3A")]
		public interface ICustomHelpViewer {
			string GetViewerName();
			int UnderstandsKeyword([System.Runtime.InteropServices.In()] string HelpString);
			TStringList GetHelpStrings([System.Runtime.InteropServices.In()] string HelpString);
			bool CanShowTableOfContents();
			void ShowTableOfContents();
			void ShowHelp([System.Runtime.InteropServices.In()] string HelpString);
			void NotifyID([System.Runtime.InteropServices.In()] int ViewerID);
			void SoftShutDown();
			void ShutDown();
		}
		
		[System.Runtime.InteropServices.Guid("FAA0DF76-EC6A-48AA-9754-2D36DF815C0D")]
		public interface IDBApplication {
			void ProcessMessages();
		}
		
		public interface IDesignCollection {
			int GetAttrCount();
			string GetAttr(int Index);
			string GetItemAttr(int Index, int ItemIndex);
		}
		
		public interface IDesignCollectionItem {
			System.MarshalByRefObject GetOwner();
		}
		
		/// <summary>
		/// The interface inherits IServiceProvider both directly and through IDesignerNotify, and
		/// an implementation supplies GetService only once.
		/// </summary>
		public interface IDesignerHook : IDesignerNotify, System.IServiceProvider {
			[System.ComponentModel.Browsable(false)]
			TCustomForm Form {
				get;
				set;
			}
			
			[System.ComponentModel.Browsable(false)]
			bool IsControl {
				get;
				set;
			}
			
			bool IsDesignMsg(TControl Sender, ref TMessage Message);
			void PaintGrid();
			void PaintMenu();
			/// <summary>
			/// This signature is identical to ValidateRename in IComponentHost, so a class
			/// implementing both interfaces can satisfy both with one public method.
			/// </summary>
			void ValidateRename(System.ComponentModel.Component AComponent, [System.Runtime.InteropServices.In()] string CurName, [System.Runtime.InteropServices.In()] string NewName);
			string UniqueName([System.Runtime.InteropServices.In()] string BaseName);
			System.ComponentModel.Component GetRoot();
		}
		
		[System.Runtime.InteropServices.Guid("B971E807-E3A6-11D1-AAB1-00C04FB16FBC")]
		public interface IDesignerNotify : System.IServiceProvider {
			void Modified();
			void Notification(System.MarshalByRefObject AnObject, TOperation Operation);
		}
		
		[System.Runtime.InteropServices.Guid("8619FD79-C281-11D1-AA60-00C04FA370E8")]
		public interface IDockManager {
			void BeginUpdate();
			void EndUpdate();
			void GetControlBounds(TControl Control, out TRect CtlBounds);
			void InsertControl(TControl Control, TAlign InsertAt, TControl DropCtl);
			void LoadFromStream(TStream Stream);
			void PaintSite([THandle()] nint DC);
			void PositionDockRect(TControl Client, TControl DropCtl, TAlign DropAlign, ref TRect DockRect);
			void RemoveControl(TControl Control);
			void ResetBounds(bool Force);
			void SaveToStream(TStream Stream);
			void SetReplacingControl(TControl Control);
		}
		
		[System.Runtime.InteropServices.Guid("B0FC9366-5F0E-11D3-A3B9-00C04F79AD3A")]
		public interface IExtendedHelpViewer : ICustomHelpViewer {
			bool UnderstandsTopic([System.Runtime.InteropServices.In()] string Topic);
			void DisplayTopic([System.Runtime.InteropServices.In()] string Topic);
			bool UnderstandsContext([System.Runtime.InteropServices.In()] int ContextID, [System.Runtime.InteropServices.In()] string HelpFileName);
			void DisplayHelpByContext([System.Runtime.InteropServices.In()] int ContextID, [System.Runtime.InteropServices.In()] string HelpFileName);
		}
		
		[System.Runtime.InteropServices.Guid("6B0CDB05-C30A-414B-99C4-F11CD195385E")]
		public interface IHelpManager {
			int GetHandle();
			string GetHelpFile();
			void Release([System.Runtime.InteropServices.In()] int ViewerID);
		}
		
		[System.Runtime.InteropServices.Guid("B0FC9358-5F0E-11D3-A3B9-00C04F79AD3A")]
		public interface IHelpSelector {
			int SelectKeyword(TStrings Keywords);
			int TableOfContents(TStrings Contents);
		}
		
		[System.Runtime.InteropServices.Guid("F65368F4-CA3B-482C-ABD2-3FC23F801D8B")]
		public interface IHelpSelector2 : IHelpSelector {
			int SelectContext(TStrings Viewers);
		}
		
		/// <summary>
		/// This sits on IExtendedHelpViewer and through it on ICustomHelpViewer, so an implementer
		/// supplies all three sets of members.
		/// </summary>
		[System.Runtime.InteropServices.Guid("69418F09-5E49-4899-9E13-9FE3C1497566")]
		public interface IHelpSystemFlags : IExtendedHelpViewer {
			bool GetUseDefaultTopic();
			void SetUseDefaultTopic(bool AValue);
		}
		
		[System.Runtime.InteropServices.Guid("4CF9EA88-BD20-4045-B9BE-1F23BA11335C")]
		internal interface IHelpViewerRegistry {
			IHelpManager RegisterViewer([System.Runtime.InteropServices.In()] ICustomHelpViewer newViewer);
		}
		
		public interface IMDIForm {
			TFormStyle GetFormStyle();
		}
		
		public interface IMenuItem {
			void MeasureItem(TCanvas ACanvas, ref int Width, ref int Height);
		}
		
		public interface IOleForm {
			void OnDestroy();
			void OnResize();
		}
		
		[System.Runtime.InteropServices.Guid("7AF8F684-0660-47B5-A1B3-E168D2ACB908")]
		public interface IProviderSupport {
			void PSEndTransaction(bool Commit);
			void PSExecute();
			/// <summary>
			/// ResultSet is ref with both In and Out, so the caller's value goes in and the
			/// implementer's value comes back through the same variable.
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
			/// A caller that omits IndexTypes and honors DefaultParameterValue passes all six
			/// listed options combined.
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
		
		public interface IProxyTypInfoSupport {
			/// <summary>
			/// AMethod and AUnitName are out parameters, so implementations must assign them on
			/// every path, including when they return false.
			/// </summary>
			bool GetMethodProp(object AInstance, System.Reflection.MemberInfo APropInfo, out Borland.Delphi.TMethod AMethod);
			bool SetMethodProp(object AInstance, System.Reflection.MemberInfo APropInfo, [System.Runtime.InteropServices.In()] Borland.Delphi.TMethod AMethod);
			bool GetUnitName(System.Type ATypeInfo, out string AUnitName);
		}
	}
}
