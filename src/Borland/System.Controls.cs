/*
 * Declares types shared in Borland.Vcl and holds no executable code: byte-based enums, internal
 * structs that only bundle fields, one callback delegate with native-style arguments, and
 * interfaces for controls, designer hooks, docking, help, menus and forms. Each enum takes
 * implicit values from 0 in declaration order, so any stored or compared value depends on that
 * order. Several interfaces extend others, and the help viewers form a chain (IHelpSystemFlags,
 * IExtendedHelpViewer, ICustomHelpViewer), so an implementer of the lowest one must supply every
 * member up the chain.
 */
namespace Borland.Vcl {
		
		/// <summary>
		/// The 15 members take the values 0 to 14 in order, well inside the byte base; inserting or
		/// moving a member shifts every later value.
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
		
		/// <summary>
		/// rmExact is 0 and rmCenter is 1, so a zero-initialized field or default(ResizeMode) reads
		/// as rmExact.
		/// </summary>
		public enum ResizeMode : byte {
			rmExact,
			rmCenter
		}
		
		/// <summary>
		/// The 21 members hold the ordinals 0 to 20 rather than separate bits, and the enum has no
		/// Flags attribute, so combining members with | gives another member: csCaptureMouse (1) |
		/// csDesignInteractive (2) is 3, which is csClickEvents.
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
		
		/// <summary>
		/// The six members take the values 0 to 5, so default(FormState) is fsCreating.
		/// </summary>
		public enum FormState : byte {
			fsCreating,
			fsVisible,
			fsShowing,
			fsModal,
			fsCreatedMDIChild,
			fsActivated
		}
		
		/// <summary>
		/// sfLeft through sfDesignSize take the values 0 to 5 in declaration order.
		/// </summary>
		public enum FormStoredProperty : byte {
			sfLeft,
			sfTop,
			sfWidth,
			sfHeight,
			sfFont,
			sfDesignSize
		}
		
		/// <summary>
		/// LayoutKind.Auto lets the runtime choose the field order, so neither this struct nor any
		/// other struct marked this way can be marshalled to unmanaged code, and no code may rely
		/// on field offsets.
		/// </summary>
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
		internal struct IteratorState {
			/// <summary>
			/// IIndex is a byte and holds 0 to 255; an unchecked increment past 255 wraps to 0.
			/// </summary>
			public byte IIndex;
			public TIterator Func;
		}
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct AvailabilityState {
			/// <summary>
			/// Copying this struct copies the three TStringList references but not the lists, so
			/// every copy shares the same list objects.
			/// </summary>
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
		
		/// <summary>
		/// A copy of this struct copies each field by value, including the three TRect fields,
		/// while ACanvas, ImageList, Glyph and ParentMenu still refer to the same objects.
		/// </summary>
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
			/// LTheme is a native-sized integer, so it keeps a handle or pointer at full width in
			/// both 32-bit and 64-bit processes.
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
		
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
		internal struct ControlAlignState {
			public TList AlignList;
			public TControl AControl;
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
		internal struct CanvasHolder {
			public TCanvas Canvas;
		}
		/// <summary>
		/// hdc and lParam are marked THandle, while pszText and prc arrive as raw nint addresses,
		/// so a handler has to read the text and the rectangle itself, with cchText as the length
		/// argument.
		/// </summary>
		public delegate int DTT_CALLBACK_PROC([THandle()] nint hdc, nint pszText, int cchText, nint prc, uint dwFlags, [THandle()] nint lParam);
		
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
			
			/// <summary>
			/// A LinkDemand checks only the immediate caller, at JIT time, for permission over all
			/// windows; the getter and the setter each carry one.
			/// </summary>
			[System.ComponentModel.Browsable(false)]
			bool MouseCapture {
				[System.Security.Permissions.UIPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Window = System.Security.Permissions.UIPermissionWindow.AllWindows)]
				get;
				[System.Security.Permissions.UIPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Window = System.Security.Permissions.UIPermissionWindow.AllWindows)]
				set;
			}
			
			/// <summary>
			/// The event is named by a string and the handler is typed only as MulticastDelegate,
			/// so the compiler cannot check that the name and the delegate type match, and the
			/// implementation has to check them at run time.
			/// </summary>
			void HookDelegate(string EventName, System.MulticastDelegate Handler);
			void UnhookDelegate(string EventName, System.MulticastDelegate Handler);
			void WndProc(ref TMessage Msg);
			void RestoreWndProc();
			TFont GetFont();
		}
		
		/// <summary>
		/// The Guid attribute fixes the interface ID seen through COM interop, so code that looks
		/// an interface up by ID depends on these values staying the same.
		/// </summary>
		[System.Runtime.InteropServices.Guid("B0FC9364-5F0E-11D3-A3B9-00C04F79AD3A")]
		public interface ICustomHelpViewer {
			string GetViewerName();
			/// <summary>
			/// [In] only sets the marshalling direction and changes nothing for a managed call.
			/// </summary>
			int UnderstandsKeyword([System.Runtime.InteropServices.In()] string HelpString);
			TStringList GetHelpStrings([System.Runtime.InteropServices.In()] string HelpString);
			bool CanShowTableOfContents();
			void ShowTableOfContents();
			void ShowHelp([System.Runtime.InteropServices.In()] string HelpString);
			void NotifyID([System.Runtime.InteropServices.In()] int ViewerID);
			void SoftShutDown();
			void ShutDown();
		}
		
		/// <summary>
		/// Because the interface also extends System.IServiceProvider, an implementer must supply
		/// GetService as well as the IDesignerNotify members.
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
			void ValidateRename(System.ComponentModel.Component AComponent, [System.Runtime.InteropServices.In()] string CurName, [System.Runtime.InteropServices.In()] string NewName);
			string UniqueName([System.Runtime.InteropServices.In()] string BaseName);
			System.ComponentModel.Component GetRoot();
		}
		
		[System.Runtime.InteropServices.Guid("8619FD79-C281-11D1-AA60-00C04FA370E8")]
		public interface IDockManager {
			void BeginUpdate();
			void EndUpdate();
			/// <summary>
			/// CtlBounds is an out parameter, so each implementation must assign it on every return
			/// path and cannot read the caller's earlier value.
			/// </summary>
			void GetControlBounds(TControl Control, out TRect CtlBounds);
			void InsertControl(TControl Control, TAlign InsertAt, TControl DropCtl);
			void LoadFromStream(TStream Stream);
			void PaintSite([THandle()] nint DC);
			/// <summary>
			/// DockRect is passed by ref: the caller supplies a rectangle and the implementation
			/// may change it in place.
			/// </summary>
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
		
		[System.Runtime.InteropServices.Guid("69418F09-5E49-4899-9E13-9FE3C1497566")]
		public interface IHelpSystemFlags : IExtendedHelpViewer {
			bool GetUseDefaultTopic();
			void SetUseDefaultTopic(bool AValue);
		}
		
		/// <summary>
		/// Because the interface is internal, only code in this assembly can call RegisterViewer,
		/// which returns an IHelpManager.
		/// </summary>
		[System.Runtime.InteropServices.Guid("4CF9EA88-BD20-4045-B9BE-1F23BA11335C")]
		internal interface IHelpViewerRegistry {
			IHelpManager RegisterViewer([System.Runtime.InteropServices.In()] ICustomHelpViewer newViewer);
		}
		
		public interface IMDIForm {
			TFormStyle GetFormStyle();
		}
		
		public interface IMenuItem {
			/// <summary>
			/// Width and Height are passed by ref, so the caller supplies starting sizes that the
			/// implementation may keep or overwrite.
			/// </summary>
			void MeasureItem(TCanvas ACanvas, ref int Width, ref int Height);
		}
		
		public interface IOleForm {
			void OnDestroy();
			void OnResize();
		}

}
