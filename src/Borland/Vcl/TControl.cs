/*
 * Implements the base visual control. It keeps one child control's bounds, alignment, anchors,
 * text, font, colour, action link, drag state and dock state, and sends all message traffic
 * through a replaceable window procedure. Most property setters change a field and then announce
 * the change with Perform. Perform hands the message id to FWindowProc (WndProc by default), then
 * to Dispatch and finally to DefaultHandler. Every change of bounds ends in SetBounds, which runs
 * CheckNewSize (OnCanResize, the constraints, auto size) before storing the values and asking the
 * parent to realign. Naming, ownership and streaming are forwarded to TComponentHelper,
 * TPersistentHelper and TObjectHelper. Many paths check csLoading, csReading or csDesigning and
 * skip their side effects while a form is read or designed.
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
	using Windows = Borland.Vcl.Units.Windows;
	/// <summary>
	/// Base of every visual control: position and size inside its Parent, alignment and anchors,
	/// visibility, text, font and colour, mouse, drag and dock handling. Messages reach a control
	/// through Perform, which hands them to WindowProc (WndProc by default); WndProc dispatches
	/// them to the [MessageMethod] handlers and DefaultHandler.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TControl : global::System.ComponentModel.Component, IDisposable, IComponentHost, IPersistentNamed
	{
		/// <summary>
		/// Class object for TControl: Instance is its single copy, and Create builds a control of the class
		/// for the given owner.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class ControlClass : ClassReference
		{
			/// <summary>
			/// Built once by the static constructor. The static class methods of TControl take this
			/// object as their Self argument.
			/// </summary>
			public static TControl.ControlClass Instance;

			public ControlClass()
			{
				// Stores TControl's runtime type handle in the field inherited from
				// ClassReference, so this class object stands for TControl.
				FInstanceTypeHandle = typeof(TControl).TypeHandle;
			}

			static ControlClass()
			{
				Instance = new TControl.ControlClass();
				// Instance is built first, then TControl's static constructor is forced to run,
				// and that one runs the constructor of Controls in turn. The unit state that
				// controls use therefore exists before any Create call.
				RuntimeHelpers.RunClassConstructor(typeof(TControl).TypeHandle);
			}

			/// <summary>
			/// A derived class object can override this. Here it always returns a new plain
			/// TControl owned by AOwner.
			/// </summary>
			public virtual object Create(global::System.ComponentModel.Component AOwner)
			{
				return new TControl(AOwner);
			}
		}

		/// <summary>
		/// Each explicit IComponentHost or IPersistentNamed member below only calls the matching
		/// virtual method. A caller using the interface therefore reaches any override in a
		/// subclass.
		/// </summary>
		void IComponentHost.Loaded()
		{ this.Loaded(); }

		void IComponentHost.Notification(global::System.ComponentModel.Component AComponent, TOperation Operation)
		{ this.Notification(AComponent, Operation); }

		/// <summary>
		/// Child order, names, tags, ownership, renaming checks and streaming are handled by
		/// TComponentHelper, which receives this control as its first argument. The virtual
		/// wrappers here only forward to it.
		/// </summary>
		protected internal virtual void SetChildOrder(global::System.ComponentModel.Component Child, int Order) { TComponentHelper.SetChildOrder(this, Child, Order); }
		void IComponentHost.SetChildOrder(global::System.ComponentModel.Component Child, int Order)
		{ this.SetChildOrder(Child, Order); }

		protected internal virtual void GetChildren(TGetChildProc Proc, global::System.ComponentModel.Component Root) { TComponentHelper.GetChildren(this, Proc, Root); }
		void IComponentHost.GetChildren(TGetChildProc Proc, global::System.ComponentModel.Component Root)
		{ this.GetChildren(Proc, Root); }

		[return: TComponentName]
		protected internal string GetName() { return TComponentHelper.GetName(this); }
		protected internal virtual void SetName([In] [TComponentName] string NewName) { TComponentHelper.SetName(this,NewName); }
		void IComponentHost.SetName(string NewName)
		{ this.SetName(NewName); }

		void IComponentHost.set_Name(string NewName)
		{ SetName(NewName); }

		[Browsable(true)]
		public string Name
		{
			[return: TComponentName] get { return GetName(); }
			[param: In, TComponentName] set { SetName(value); }
		}
		public bool stored_Name() { return TComponentHelper.stored_Name(this); }
		[return: Variant]
		protected internal object GetTag() { return TComponentHelper.GetTag(this); }
		[Browsable(true)]
		[Variant]
		public object Tag
		{
			[return: Variant] get { return GetTag(); }
			[param: Variant] set { SetTag(value); }
		}

		protected internal void SetTag([Variant] object Value) { TComponentHelper.SetTag(this,Value); }
		protected internal void ChangeName([In] [TComponentName] string NewName) { TComponentHelper.ChangeName(this,NewName); }
		protected internal virtual void DefineProperties(TFiler Filer) { TComponentHelper.DefineProperties(this,Filer); }
		void IPersistentNamed.DefineProperties(TFiler Filer)
		{ this.DefineProperties(Filer); }

		protected internal virtual global::System.ComponentModel.Component GetChildOwner() { return TComponentHelper.GetChildOwner(this); }
		global::System.ComponentModel.Component IComponentHost.GetChildOwner()
		{ return this.GetChildOwner(); }

		protected internal virtual global::System.ComponentModel.Component GetChildParent() { return TComponentHelper.GetChildParent(this); }
		global::System.ComponentModel.Component IComponentHost.GetChildParent()
		{ return this.GetChildParent(); }

		protected internal virtual MarshalByRefObject GetOwner() { return TComponentHelper.GetOwner(this); }
		MarshalByRefObject IPersistentNamed.GetOwner()
		{ return this.GetOwner(); }

		protected internal TComponentSite GetSiteObject() { return TComponentHelper.GetSiteObject(this); }
		protected internal void HandleDisposed(object Sender, EventArgs Args) { TComponentHelper.HandleDisposed(this,Sender,Args); }
		protected internal virtual void PaletteCreated() { TComponentHelper.PaletteCreated(this); }
		void IComponentHost.PaletteCreated()
		{ this.PaletteCreated(); }

		void IComponentHost.ReadState(TReader Reader)
		{ this.ReadState(Reader); }

		protected internal void SetAncestor(bool Value) { TComponentHelper.SetAncestor(this,Value); }
		protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren) { TComponentHelper.SetDesigning(this,Value,SetChildren); }
		protected internal void SetInline(bool Value) { TComponentHelper.SetInline(this,Value); }
		protected internal void SetDesignInstance(bool Value) { TComponentHelper.SetDesignInstance(this,Value); }
		protected internal virtual void Updating() { TComponentHelper.Updating(this); }
		void IComponentHost.Updating()
		{ this.Updating(); }

		protected internal virtual void Updated() { TComponentHelper.Updated(this); }
		void IComponentHost.Updated()
		{ this.Updated(); }

		protected internal virtual void ValidateRename(global::System.ComponentModel.Component AComponent, [In] string CurName, [In] string NewName) { TComponentHelper.ValidateRename(this,AComponent,CurName,NewName); }
		void IComponentHost.ValidateRename(global::System.ComponentModel.Component AComponent, string CurName, string NewName)
		{ this.ValidateRename(AComponent,CurName,NewName); }

		protected internal virtual void ValidateContainer(global::System.ComponentModel.Component AComponent) { TComponentHelper.ValidateContainer(this,AComponent); }
		void IComponentHost.ValidateContainer(global::System.ComponentModel.Component AComponent)
		{ this.ValidateContainer(AComponent); }

		protected internal virtual void ValidateInsert(global::System.ComponentModel.Component AComponent) { TComponentHelper.ValidateInsert(this,AComponent); }
		void IComponentHost.ValidateInsert(global::System.ComponentModel.Component AComponent)
		{ this.ValidateInsert(AComponent); }

		protected internal virtual void WriteState(TWriter Writer) { TComponentHelper.WriteState(this,Writer); }
		void IComponentHost.WriteState(TWriter Writer)
		{ this.WriteState(Writer); }

		public void DestroyComponents() { TComponentHelper.DestroyComponents(this); }
		public void Destroying() { TComponentHelper.Destroying(this); }
		public virtual bool ExecuteAction(TBasicAction Action) { return TComponentHelper.ExecuteAction(this,Action); }
		public global::System.ComponentModel.Component FindComponent([In] string AName) { return TComponentHelper.FindComponent(this,AName); }
		public void FreeNotification(global::System.ComponentModel.Component AComponent) { TComponentHelper.FreeNotification(this,AComponent); }
		public void RemoveFreeNotification(global::System.ComponentModel.Component AComponent) { TComponentHelper.RemoveFreeNotification(this,AComponent); }
		public TComponentEnumerator GetEnumerator() { return TComponentHelper.GetEnumerator(this); }
		/// <summary>
		/// The parent component is the visual Parent (FParent), not the Owner, and HasParent below
		/// always answers true.
		/// </summary>
		public virtual global::System.ComponentModel.Component GetParentComponent() { return FParent; }
		public virtual string GetNamePath() { return TComponentHelper.GetNamePath(this); }
		public virtual bool HasParent() { return true; }
		public void InsertComponent(global::System.ComponentModel.Component AComponent) { TComponentHelper.InsertComponent(this,AComponent); }
		public void RemoveComponent(global::System.ComponentModel.Component AComponent) { TComponentHelper.RemoveComponent(this,AComponent); }
		/// <summary>
		/// Only a TWinControl can become the parent. Any other component, including null, is
		/// ignored, so this call never clears Parent.
		/// </summary>
		public virtual void SetParentComponent(global::System.ComponentModel.Component Value) { if (Value is TWinControl) Parent = (TWinControl)Value; }
		public void SetSubComponent(bool IsSubComponent) { TComponentHelper.SetSubComponent(this,IsSubComponent); }
		public virtual bool UpdateAction(TBasicAction Action) { return TComponentHelper.UpdateAction(this,Action); }
		public bool IsImplementorOf([In] [IInterface] object I) { return TComponentHelper.IsImplementorOf(this,I); }
		public bool ReferenceInterface([In] [IInterface] object I, TOperation Operation) { return TComponentHelper.ReferenceInterface(this,I,Operation); }

		public static void ChangeComponentName(global::System.ComponentModel.Component Instance, [In] string NewName) { TComponentHelper.ChangeComponentName(Instance,NewName); }
		public static void SetComponentParent(global::System.ComponentModel.Component Instance, global::System.ComponentModel.Component Parent) { TComponentHelper.SetComponentParent(Instance,Parent); }

		/// <summary>
		/// Copies Enabled, Caption, Hint, Visible and the help fields to an action, as the VCL does
		/// when an action is created from a control; other targets go to the base rule.
		/// </summary>
		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{
			if (Dest is TCustomAction)
			{
				TCustomAction Action = (TCustomAction)(object)Dest;
				Action.Enabled = Enabled;
				Action.Hint = Hint;
				Action.Caption = Caption;
				Action.Visible = Visible;
				// The action's OnExecute receives the control's OnClick delegate itself, so
				// executing the action runs the same handler the control had.
				Action.set_OnExecute(FOnClick);
				Action.HelpContext = HelpContext;
				Action.HelpKeyword = HelpKeyword;
				Action.HelpType = HelpType;
			}
			else TPersistentHelper.AssignTo(this, Dest);
		}

		void IPersistentNamed.AssignTo(MarshalByRefObject Dest)
		{ this.AssignTo(Dest); }

		public virtual void Assign(MarshalByRefObject Source)
		{
			TPersistentHelper.Assign(this,Source);
		}

		public virtual IDesignerNotify GetRootDesigner()
		{
			return TPersistentHelper.GetRootDesigner(this);
		}

		public void Free() { TObjectHelper.Free(this); }

		[return: TAliasType(typeof(ClassReference))]
		public ClassReference ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		/// <summary>
		/// These class methods are static and take the class object explicitly,
		/// ControlClass.Instance for TControl, in place of a virtual class method. Each one
		/// forwards to TObjectHelper.
		/// </summary>
		[TMethod(4u)]
		public static string ClassName(ControlClass Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		[TMethod(4u)]
		public static bool ClassNameIs(ControlClass Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self,Name);
		}

		[TMethod(4u)]
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference ClassParent(ControlClass Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		[TMethod(4u)]
		public static Type ClassInfo(ControlClass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		[TMethod(4u)]
		public static bool InheritsFrom(ControlClass Self, ClassReference AClass)
		{
			return TObjectHelper.InheritsFrom(Self,AClass);
		}

		[TMethod(4u)]
		public static MemberInfo MethodAddress(ControlClass Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self,AName);
		}

		[TMethod(4u)]
		public static string MethodName(ControlClass Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self,ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this,AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this,ref Message);
		}

		// ---- state ----
		internal TWinControl FParent;
		/// <summary>
		/// Position and size in the parent's client coordinates; GetClientOrigin adds FLeft and
		/// FTop to the parent's origin. In this class only SetBounds writes these four fields.
		/// </summary>
		internal int FLeft;
		internal int FTop;
		internal int FWidth;
		internal int FHeight;
		/// <summary>
		/// The last bounds set outside alignment and outside reading. SetAlign restores them when
		/// the control goes back to alNone.
		/// </summary>
		internal int FExplicitLeft;
		internal int FExplicitTop;
		internal int FExplicitWidth;
		internal int FExplicitHeight;
		/// <summary>
		/// For each axis: the kept width (or height) when both sides are anchored, the left (or
		/// top) offset when only the far side is anchored, and the centre when neither side is. See
		/// UpdateAnchorRules.
		/// </summary>
		internal TPoint FAnchorRules;
		internal TPoint FAnchorOrigin;
		/// <summary>
		/// The parent's client size, less its padding, at the time the anchor rules were taken. It
		/// is zero for the default left-top anchors.
		/// </summary>
		internal TPoint FOriginalParentSize;
		internal TAlign FAlign;
		internal TAnchors FAnchors;
		internal TMargins FMargins;
		internal TSizeConstraints FConstraints;
		internal bool FAutoSize;
		/// <summary>
		/// While this is true, UpdateAnchorRules leaves the rules and the recorded parent size
		/// untouched.
		/// </summary>
		internal bool FAnchorMove;
		internal TControlState FControlState;
		internal TControlStyle FControlStyle;
		/// <summary>
		/// Records which of left, top, width, height and font ChangeScale still scales. The Left,
		/// Top, Width and Height setters drop their own flag outside loading, and ChangeScale
		/// clears all flags.
		/// </summary>
		internal TScalingFlags FScalingFlags;
		internal bool FVisible;
		internal bool FEnabled;
		internal string FText;
		internal TFont FFont;
		internal TColor FColor;
		internal bool FParentFont;
		internal bool FParentColor;
		internal bool FParentShowHint;
		internal bool FShowHint;
		internal string FHint;
		internal TBiDiMode FBiDiMode;
		internal bool FParentBiDiMode;
		internal TCursor FCursor;
		internal TCursor FDragCursor;
		internal TDragKind FDragKind;
		internal TDragMode FDragMode;
		internal TDockOrientation FDockOrientation;
		internal TWinControl FHostDockSite;
		/// <summary>
		/// Zero means unset. The UndockWidth, UndockHeight, LRDockWidth and TBDockHeight getters
		/// then fall back to another size.
		/// </summary>
		internal int FUndockWidth;
		internal int FUndockHeight;
		internal int FLRDockWidth;
		internal int FTBDockHeight;
		internal TWinControl.WinControlClass FFloatingDockSiteClass;
		internal THelpType FHelpType;
		internal THelpContext FHelpContext;
		internal string FHelpKeyword;
		internal TPopupMenu FPopupMenu;
		internal TControlActionLink FActionLink;
		/// <summary>
		/// The message entry point used by every Perform overload. The constructor points it at
		/// WndProc.
		/// </summary>
		internal TWndMethod FWindowProc;
		internal bool FIsControl;
		/// <summary>
		/// True while the font follows the screen's icon font. FontChanged clears it, and
		/// CMSysFontChanged restores it after reloading that font.
		/// </summary>
		internal bool FDesktopFont;
		/// <summary>
		/// The wheel delta not yet turned into whole up or down steps. The remainder carries over
		/// between calls to DoMouseWheel.
		/// </summary>
		internal int FWheelAccumulator;
		internal TNotifyEvent FOnClick;
		internal TNotifyEvent FOnDblClick;
		internal TNotifyEvent FOnResize;
		internal TNotifyEvent FOnMouseEnter;
		internal TNotifyEvent FOnMouseLeave;
		internal TMouseEvent FOnMouseDown;
		internal TMouseEvent FOnMouseUp;
		internal TMouseMoveEvent FOnMouseMove;
		internal TMouseActivateEvent FOnMouseActivate;
		internal TMouseWheelEvent FOnMouseWheel;
		internal TMouseWheelUpDownEvent FOnMouseWheelDown;
		internal TMouseWheelUpDownEvent FOnMouseWheelUp;
		internal TDragDropEvent FOnDragDrop;
		internal TDragOverEvent FOnDragOver;
		internal TStartDragEvent FOnStartDrag;
		internal TEndDragEvent FOnEndDrag;
		internal TStartDockEvent FOnStartDock;
		internal TEndDragEvent FOnEndDock;
		internal TCanResizeEvent FOnCanResize;
		internal TConstrainedResizeEvent FOnConstrainedResize;
		internal TContextPopupEvent FOnContextPopup;

		/// <summary>
		/// A control starts visible and enabled at 65 x 65 pixels, anchored left and top, with
		/// its own font and the parent's colour, font, hint and reading-order settings.
		/// </summary>
		public TControl(global::System.ComponentModel.Component AOwner)
		{
			// The component part is set up first and the window procedure next. From here on, any
			// Perform already reaches WndProc.
			TComponentHelper.Create(this, AOwner);
			FWindowProc = new TWndMethod(WndProc);
			FControlStyle = TControlStyle.csCaptureMouse | TControlStyle.csClickEvents | TControlStyle.csSetCaption | TControlStyle.csDoubleClicks;
			FFont = new TFont();
			// From this point every change to the font runs FontChanged, which turns ParentFont
			// off. The defaults below set FParentFont afterwards, so it still starts true.
			FFont.set_OnChange(new TNotifyEvent(FontChanged));
			FAnchors = TAnchors.akLeft | TAnchors.akTop;
			FConstraints = new TSizeConstraints(this);
			// A change to the constraints reapplies the current bounds through
			// DoConstraintsChange. A change to the margins only requests a realign.
			FConstraints.set_OnChange(new TNotifyEvent(DoConstraintsChange));
			FMargins = new TMargins(this);
			FMargins.set_OnChange(new TNotifyEvent(DoMarginChange));
			FColor = (TColor)(-16777201);
			FVisible = true;
			FEnabled = true;
			FParentFont = true;
			FParentColor = true;
			FParentShowHint = true;
			FParentBiDiMode = true;
			FIsControl = false;
			FDragCursor = TCursor.crDrag;
			FFloatingDockSiteClass = null;
			FHelpType = THelpType.htContext;
			// The text lives in FText and DefaultHandler answers from it, so a new control reports
			// a text length of 0.
			FText = "";
		}

		/// <summary>
		/// Leaves the parent, drops the action link and frees the font, margins and constraints.
		/// The flag makes repeated calls do nothing.
		/// </summary>
		public virtual new void Dispose()
		{
			if (!Disposed_)
			{
				// Mouse capture and the application's reference to this control are dropped first,
				// before any of its parts are freed.
				Application_ControlDestroyed();
				// The host records the undock size only when the control is not itself being
				// destroyed. FHostDockSite is cleared in that case only.
				if (FHostDockSite != null && (TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) == 0)
				{
					FHostDockSite.SetUndockBounds(this);
					FHostDockSite = null;
				}
				// SetParent(null) runs the old parent's RemoveControl while the font, margins and
				// constraints still exist.
				SetParent(null);
				if (FActionLink != null) { FActionLink.Free(); FActionLink = null; }
				FConstraints.Free();
				FMargins.Free();
				FFont.Free();
				base.Dispose();
				// The flag is set after the base Component.Dispose, so any later call skips the
				// whole sequence.
				Disposed_ = true;
			}
		}

		private void Application_ControlDestroyed()
		{
			// A destroyed control must not stay the capture control. The test compares references.
			if (Controls.CaptureControl == this) Controls.CaptureControl = null;
			if (Forms.Application != null) Forms.Application.ControlDestroyed(this);
		}

		// ---- messages ----

		/// <summary>
		/// The handler every message of the control goes through; by default WndProc. A caller may
		/// hook it (and must restore it) to see the messages first.
		/// </summary>
		public TWndMethod get_WindowProc() => FWindowProc;

		/// <summary>
		/// Precondition: Value must not be null, because every Perform calls FWindowProc directly.
		/// A hook should pass on what it does not handle.
		/// </summary>
		public void set_WindowProc(TWndMethod Value) => FWindowProc = Value;

		/// <summary>
		/// Sends a message straight to the control's WindowProc, without a window, and returns
		/// the handler's result.
		/// </summary>
		public IntPtr Perform(uint Msg, IntPtr WParam, IntPtr LParam)
		{
			// Result starts at zero, so a message that no handler answers returns IntPtr.Zero.
			TMessage Message = new TMessage();
			Message.Msg = (int)Msg;
			Message.WParam = WParam;
			Message.LParam = LParam;
			Message.Result = IntPtr.Zero;
			if (this != null) FWindowProc(ref Message);
			return Message.Result;
		}

		/// <summary>
		/// Sends a message object: its original message gets the id and goes to WindowProc, so a
		/// handler can fill in the object and the caller reads it back.
		/// </summary>
		public IntPtr Perform(uint Msg, TMessageCracker AObjectMsg)
		{
			// Only Msg is overwritten here. WParam, LParam and Result come from the cracker's
			// original message.
			TMessage Message = AObjectMsg.OriginalMessage;
			Message.Msg = (int)Msg;
			FWindowProc(ref Message);
			return Message.Result;
		}

		/// <summary>
		/// Sends a message whose LParam is a text buffer of BufLen characters (WM_GETTEXT). The
		/// text the handler writes there comes back in LParam; with ResultIsLen the result counts
		/// the characters to keep.
		/// </summary>
		public IntPtr Perform(uint Msg, int WParam, ref string LParam, uint BufLen, bool ResultIsLen)
		{
			// Room for BufLen + 1 UTF-16 characters of two bytes each; the extra character holds
			// the terminating NUL. For example, BufLen 6 gives 14 bytes.
			IntPtr Buffer = Marshal.AllocHGlobal((int)(BufLen + 1) * 2);
			try
			{
				// A NUL at the start makes the buffer read back as an empty string when the
				// handler writes nothing.
				Marshal.WriteInt16(Buffer, 0);
				IntPtr Result = Perform(Msg, (IntPtr)WParam, Buffer);
				string Text = Marshal.PtrToStringUni(Buffer);
				// With ResultIsLen, the result cuts the text: "Hello" read back with a result of 3
				// becomes "Hel". A negative result, or one not shorter than the text, leaves the
				// text whole.
				if (ResultIsLen && Text != null && (long)Result >= 0 && (long)Result < Text.Length)
					Text = Text.Substring(0, (int)Result);
				LParam = Text;
				return Result;
			}
			finally
			{
				// The unmanaged buffer is freed on every path, including an exception thrown
				// inside the handler.
				Marshal.FreeHGlobal(Buffer);
			}
		}

		/// <summary>
		/// Default message handling: the mouse and control messages go to the [MessageMethod]
		/// handlers through Dispatch; anything unhandled ends in DefaultHandler.
		/// </summary>
		protected internal virtual void WndProc(ref TMessage Message)
		{
			// At design time the button tracking and the automatic drag are skipped, and the
			// message goes straight to Dispatch.
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
			{
				switch (Message.Msg)
				{
					// WM_LBUTTONDOWN, WM_LBUTTONDBLCLK: a control with csCaptureMouse takes the mouse.
					case 513:
					case 515:
						// With automatic dragging of kind dkDrag, a press starts a drag instead.
						// The return means that neither the [MessageMethod] handlers nor
						// DefaultHandler see this press.
						if (FDragMode == TDragMode.dmAutomatic && FDragKind == TDragKind.dkDrag)
						{
							BeginAutoDrag();
							return;
						}
						// BeginDrag checks csLButtonDown to decide whether it must first send a
						// release.
						FControlState |= TControlState.csLButtonDown;
						break;
					// This id clears the flag. BeginDrag sends the same id through Perform to end
					// a held press.
					case 514:
						FControlState &= ~TControlState.csLButtonDown;
						break;
				}
			}
			// Dispatch takes the message as an object by reference. The object is copied back only
			// while it is still a TMessage, so a handler that replaces it with another type leaves
			// Message as it was.
			object M = Message;
			Dispatch(ref M);
			if (M is TMessage) Message = (TMessage)M;
		}

		/// <summary>
		/// Messages no handler took: WM_GETTEXT and WM_GETTEXTLENGTH answer from FText,
		/// WM_SETTEXT stores the text and sends CM_TEXTCHANGED; the rest get result 0.
		/// </summary>
		public virtual void DefaultHandler(ref object Message)
		{
			// A message that can't be unwrapped to a TMessage is left alone, and no result is set.
			TMessage LM = Messages.UnwrapMessage(Message);
			if (LM == null) return;
			// A null FText is treated as an empty string.
			string P = FText ?? "";
			switch (LM.Msg)
			{
				case 13:
					// WParam is the buffer size in characters, including the NUL. Without a
					// buffer, or with a size of 0 or less, nothing is copied and the result is 0.
					if (LM.LParam != IntPtr.Zero && (long)LM.WParam > 0)
					{
						// At most WParam - 1 characters fit before the NUL. For example, FText
						// "Hello" with WParam 4 copies "Hel" plus the NUL and returns 3; WParam 1
						// writes only the NUL and returns 0.
						int Count = Math.Min(P.Length, (int)LM.WParam - 1);
						char[] Chars = (P.Substring(0, Count) + "\0").ToCharArray();
						// The characters go into the caller's buffer as UTF-16. Chars.Length is
						// Count + 1 because of the NUL.
						Marshal.Copy(Chars, 0, LM.LParam, Chars.Length);
						LM.Result = (IntPtr)Count;
					}
					else LM.Result = IntPtr.Zero;
					break;
				case 14:
					// The length in characters, without a terminator.
					LM.Result = (IntPtr)P.Length;
					break;
				case 12:
					// A null LParam sets the text to empty.
					string NewText = LM.LParam != IntPtr.Zero ? Marshal.PtrToStringUni(LM.LParam) : "";
					// Only a real change updates FText and tells the dock host. The result 1 and
					// the text-changed message are sent even when the text was the same.
					if (NewText != FText)
					{
						FText = NewText;
						SendDockNotification(12u, LM.WParam, LM.LParam);
					}
					LM.Result = (IntPtr)1;
					Perform(45074u, IntPtr.Zero, IntPtr.Zero);
					break;
				default:
					LM.Result = IntPtr.Zero;
					break;
			}
		}

		/// <summary>
		/// Passes a docking-related message on to the host dock site (CM_DOCKNOTIFICATION).
		/// </summary>
		protected internal void SendDockNotification(uint Msg, IntPtr WParam, IntPtr LParam)
		{
			// Only a control whose dock host differs from its Parent sends a notification. A
			// control hosted directly in its parent sends nothing.
			if (FHostDockSite != null && (Parent == null || FHostDockSite != Parent))
			{
				// The client travels in WParam as a handle, the record in LParam as a pointer to
				// a copy the host reads while the message is handled.
				TDockNotifyRec Rec = new TDockNotifyRec();
				Rec.ClientMsg = Msg;
				Rec.MsgWParam = WParam;
				Rec.MsgLParam = LParam;
				// The GCHandle carries the control as an IntPtr. The host must turn it back into
				// the control during the Perform, because the handle and the record are freed as
				// soon as Perform returns.
				GCHandle Client = GCHandle.Alloc(this);
				IntPtr RecPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TDockNotifyRec)));
				try
				{
					// false, because the freshly allocated block holds no earlier structure to
					// release.
					Marshal.StructureToPtr(Rec, RecPtr, false);
					FHostDockSite.Perform(45382u, GCHandle.ToIntPtr(Client), RecPtr);
				}
				finally
				{
					Marshal.FreeHGlobal(RecPtr);
					Client.Free();
				}
			}
		}

		// ---- parent and bounds ----

		[Browsable(false)]
		public TWinControl Parent
		{
			get { return FParent; }
			set { SetParent(value); }
		}

		/// <summary>
		/// Moves the control to another parent: removed from the old one's lists, inserted in the
		/// new one's, and re-aligned there. A control can't be its own parent.
		/// </summary>
		protected internal virtual void SetParent(TWinControl AParent)
		{
			// Setting the same parent again does nothing, so no remove-and-insert round trip
			// happens.
			if (FParent != AParent)
			{
				// A control that is given itself as parent raises EInvalidOperation before
				// anything changes.
				if (AParent == (object)this)
					throw new EInvalidOperation(Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SControlParentSetToSelf"));
				// No line here assigns FParent. The move itself is done by the old parent's
				// RemoveControl and the new parent's InsertControl.
				if (FParent != null) FParent.RemoveControl(this);
				if (AParent != null)
				{
					AParent.InsertControl(this);
					// The anchor rules are taken again after insertion, measured against the new
					// parent's size.
					UpdateAnchorRules();
				}
			}
		}

		[Browsable(false)]
		public int Left { get { return FLeft; } set { SetLeft(value); } }
		[Browsable(false)]
		public int Top { get { return FTop; } set { SetTop(value); } }
		public int Width { get { return FWidth; } set { SetWidth(value); } }
		public int Height { get { return FHeight; } set { SetHeight(value); } }

		/// <summary>
		/// Each single-side setter keeps the other three bounds. Unless loading, it also drops the
		/// matching scaling flag, so ChangeScale will not rescale a value set by code.
		/// </summary>
		internal void SetLeft(int Value)
		{
			SetBounds(Value, FTop, FWidth, FHeight);
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) FScalingFlags &= ~TScalingFlags.sfLeft;
		}

		internal void SetTop(int Value)
		{
			SetBounds(FLeft, Value, FWidth, FHeight);
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) FScalingFlags &= ~TScalingFlags.sfTop;
		}

		internal void SetWidth(int Value)
		{
			SetBounds(FLeft, FTop, Value, FHeight);
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) FScalingFlags &= ~TScalingFlags.sfWidth;
		}

		internal void SetHeight(int Value)
		{
			SetBounds(FLeft, FTop, FWidth, Value);
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) FScalingFlags &= ~TScalingFlags.sfHeight;
		}

		/// <summary>
		/// Sets all four bounds at once. A size change first goes through CheckNewSize (OnCanResize
		/// and the constraints); on a change the old area is repainted, the anchor rules and the
		/// explicit bounds are brought up to date, the parent realigns and WM_WINDOWPOSCHANGED
		/// tells the control.
		/// </summary>
		public virtual void SetBounds(int ALeft, int ATop, int AWidth, int AHeight)
		{
			// If CheckNewSize refuses the size, nothing changes, not even the position. The size
			// may also come back adjusted: a requested width of 50 with Constraints.MinWidth 80
			// stores 80.
			if (CheckNewSize(ref AWidth, ref AHeight) &&
				(ALeft != FLeft || ATop != FTop || AWidth != FWidth || AHeight != FHeight))
			{
				// The old area is invalidated, with erasing, before the fields change. Invalidate
				// below then repaints the new area.
				InvalidateControl(Visible, false);
				FLeft = ALeft;
				FTop = ATop;
				FWidth = AWidth;
				FHeight = AHeight;
				// The anchor rules and the explicit bounds follow the new values before the parent
				// is asked to realign.
				UpdateAnchorRules();
				UpdateExplicitBounds();
				Invalidate();
				// The new size is packed into LParam: height in the high 16 bits, width in the low
				// 16. For example, 200 x 100 gives (100 << 16) | 200 = 6553800.
				Perform(5u, IntPtr.Zero, (IntPtr)((FHeight << 16) | (FWidth & 0xFFFF)));
				RequestAlign();
				// OnResize does not fire while loading.
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) Resize();
			}
		}

		/// <summary>
		/// Remembers the bounds last set by the program, not by alignment; ExplicitLeft and the
		/// others restore them when Align goes back to alNone.
		/// </summary>
		protected internal void UpdateExplicitBounds()
		{
			// Skipped while the parent aligns this control or while properties are read. Bounds
			// produced by alignment therefore never replace the ones set by code.
			if ((FControlState & TControlState.csAligning) == 0 && (TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0)
			{
				FExplicitLeft = FLeft;
				FExplicitTop = FTop;
				FExplicitWidth = FWidth;
				FExplicitHeight = FHeight;
			}
		}

		[Browsable(false)] public int ExplicitLeft => FExplicitLeft;
		[Browsable(false)] public int ExplicitTop => FExplicitTop;
		[Browsable(false)] public int ExplicitWidth => FExplicitWidth;
		[Browsable(false)] public int ExplicitHeight => FExplicitHeight;

		/// <summary>
		/// Records where the control stands in its parent so that anchors can keep the distances
		/// when the parent resizes: for an anchored side its offset, otherwise the centre.
		/// </summary>
		protected internal void UpdateAnchorRules()
		{
			// Does nothing while FAnchorMove is set or while loading. Loaded calls it once loading
			// has finished.
			if (!FAnchorMove && (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
			{
				TAnchors Anchors = FAnchors;
				// The default left-top anchors need no rules, only a zero original parent size.
				if (Anchors == (TAnchors.akLeft | TAnchors.akTop))
				{
					FOriginalParentSize.X = 0;
					FOriginalParentSize.Y = 0;
					return;
				}
				// With both horizontal sides anchored the width is kept: width 100 stores 100.
				// With only the right side anchored, the left offset is stored. With neither, the
				// centre is stored: left 10 and width 100 store 10 + 50 = 60. The vertical axis
				// follows the same rules.
				if ((Anchors & TAnchors.akRight) != 0)
				{
					if ((Anchors & TAnchors.akLeft) != 0) FAnchorRules.X = FWidth;
					else FAnchorRules.X = FLeft;
				}
				else FAnchorRules.X = FLeft + FWidth / 2;
				if ((Anchors & TAnchors.akBottom) != 0)
				{
					if ((Anchors & TAnchors.akTop) != 0) FAnchorRules.Y = FHeight;
					else FAnchorRules.Y = FTop;
				}
				else FAnchorRules.Y = FTop + FHeight / 2;
				if (FParent != null)
				{
					// While the parent is loading, its size is taken only once, when the recorded
					// value is still zero.
					if ((TComponentHelper.get_ComponentState(FParent) & TComponentState.csLoading) == 0 || FOriginalParentSize.X == 0)
					{
						// With a window handle the parent's client rectangle is used, otherwise
						// its outer size. The padding is subtracted in both cases: a 300 x 200
						// parent with padding 5 on every side records 290 x 190.
						if (FParent.HandleAllocated())
							FOriginalParentSize = FParent.ClientRect.BottomRight;
						else
						{
							FOriginalParentSize.X = FParent.Width;
							FOriginalParentSize.Y = FParent.Height;
						}
						FOriginalParentSize.X -= (int)FParent.Padding.Left + (int)FParent.Padding.Right;
						FOriginalParentSize.Y -= (int)FParent.Padding.Top + (int)FParent.Padding.Bottom;
					}
				}
			}
		}

		[Browsable(false)]
		public TRect BoundsRect
		{
			// Right and Bottom are exclusive: left 10 and width 100 give Right 110. The setter
			// reverses this through SetBounds.
			get { return Types.Rect(FLeft, FTop, FLeft + FWidth, FTop + FHeight); }
			set { SetBounds(value.Left, value.Top, value.Right - value.Left, value.Bottom - value.Top); }
		}

		/// <summary>
		/// Client area in client coordinates; for a control without a window it is its whole size.
		/// </summary>
		protected internal virtual TRect GetClientRect() => Types.Rect(0, 0, FWidth, FHeight);

		[Browsable(false)]
		public TRect ClientRect => GetClientRect();

		public int ClientWidth
		{
			get { return ClientRect.Right; }
			set { SetClientSize(Types.Point(value, ClientHeight)); }
		}

		public int ClientHeight
		{
			get { return ClientRect.Bottom; }
			set { SetClientSize(Types.Point(ClientWidth, value)); }
		}

		/// <summary>
		/// Grows or shrinks the bounds by the difference between the wanted and the current client
		/// size, so the border stays the same.
		/// </summary>
		protected internal virtual void SetClientSize(TPoint Value)
		{
			// The border is the outer size minus the client size, and it stays fixed. For example,
			// width 100, a client width of 96 and a wanted client width of 200 give 100 - 96 + 200
			// = 204.
			TRect Client = GetClientRect();
			SetBounds(FLeft, FTop, FWidth - Client.Right + Value.X, FHeight - Client.Bottom + Value.Y);
		}

		/// <summary>
		/// Screen position of the client area's top-left corner: the parent's origin plus Left and
		/// Top.
		/// </summary>
		protected internal virtual TPoint GetClientOrigin()
		{
			// A control without a parent has no screen position, so this raises an error naming
			// the control.
			if (FParent == null)
				throw EInvalidOperation.CreateFmt(EInvalidOperation.MetaEInvalidOperation.Instance,
					Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SParentRequired"), new object[] { Name });
			TPoint Result = FParent.ClientOrigin;
			Result.X += FLeft;
			Result.Y += FTop;
			return Result;
		}

		[Browsable(false)]
		public TPoint ClientOrigin => GetClientOrigin();

		public TPoint ClientToScreen([In] TPoint Point)
		{
			TPoint Origin = GetClientOrigin();
			return Types.Point(Point.X + Origin.X, Point.Y + Origin.Y);
		}

		public TPoint ScreenToClient([In] TPoint Point)
		{
			TPoint Origin = GetClientOrigin();
			return Types.Point(Point.X - Origin.X, Point.Y - Origin.Y);
		}

		public TPoint ClientToParent([In] TPoint Point, [DefaultParameterValue(null)] TWinControl AParent)
		{
			// A null AParent means the direct parent, which gives the control's own Left and Top
			// added to Point.
			if (AParent == null) AParent = FParent;
			TPoint Result = Point;
			TControl Control = this;
			// Each step adds a control's offset inside its parent. If AParent is not an ancestor,
			// the walk runs to the top and sums every offset on the way.
			while (Control != null && Control != AParent)
			{
				Result.X += Control.FLeft;
				Result.Y += Control.FTop;
				Control = Control.FParent;
			}
			return Result;
		}

		// ---- alignment, anchors, margins, constraints ----

		public TAlign Align
		{
			get { return FAlign; }
			set { SetAlign(value); }
		}

		internal void SetAlign(TAlign Value)
		{
			if (FAlign != Value)
			{
				// Setting Align also resets Anchors to the table entry for the new alignment.
				TAlign OldAlign = FAlign;
				FAlign = Value;
				FAnchors = Controls.AnchorAlign[(int)Value];
				// Sizes change here only at run time and with a parent. Going back to alNone
				// restores the explicit bounds kept by UpdateExplicitBounds.
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 &&
					(TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && FParent != null)
				{
					// Switching between a top or bottom edge and a left or right edge swaps width
					// and height: alTop at 300 x 25 turned to alLeft becomes 25 x 300. Switching
					// from alTop to alBottom keeps the size.
					if ((OldAlign == TAlign.alTop || OldAlign == TAlign.alBottom) == (Value == TAlign.alRight || Value == TAlign.alLeft) &&
						OldAlign != TAlign.alNone && OldAlign != TAlign.alClient && Value != TAlign.alNone && Value != TAlign.alClient)
						SetBounds(FLeft, FTop, FHeight, FWidth);
					else if (Value == TAlign.alNone)
						SetBounds(FExplicitLeft, FExplicitTop, FExplicitWidth, FExplicitHeight);
				}
				// The parent is asked to realign even while loading or designing.
				RequestAlign();
			}
		}

		public TAnchors Anchors
		{
			get { return FAnchors; }
			set
			{
				if (FAnchors != value)
				{
					FAnchors = value;
					// Unless loading, the new anchors are recorded at once against the current
					// position.
					if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) UpdateAnchorRules();
				}
			}
		}

		/// <summary>
		/// True only when the anchors differ from the ones the current Align assigns.
		/// </summary>
		public bool stored_Anchors() => FAnchors != Controls.AnchorAlign[(int)FAlign];

		/// <summary>
		/// Asks the parent to realign its children (CM_CONTROLCHANGE-like request).
		/// </summary>
		protected internal virtual void RequestAlign()
		{
			// A control without a parent does nothing.
			if (FParent != null) FParent.AlignControl(this);
		}

		public TMargins Margins
		{
			get { return FMargins; }
			set { FMargins.Assign(value); }
		}

		internal void DoMarginChange(object Sender)
		{
			RequestAlign();
		}

		public TSizeConstraints Constraints
		{
			get { return FConstraints; }
			set { FConstraints.Assign(value); }
		}

		internal void DoConstraintsChange(object Sender)
		{
			// Reapplying the same bounds makes SetBounds run CheckNewSize, which clamps to the new
			// limits. The bounds change only if the clamped size differs.
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
				SetBounds(FLeft, FTop, FWidth, FHeight);
		}

		/// <summary>
		/// Passes the size limits of Constraints through ConstrainedResize (and OnConstrainedResize)
		/// and clamps the new size to them; 0 means no limit.
		/// </summary>
		protected internal virtual void DoConstrainedResize(ref int NewWidth, ref int NewHeight)
		{
			// The limits are copied so that ConstrainedResize and its handler can tighten them for
			// this resize only, without changing Constraints.
			int MinWidth = (int)FConstraints.MinWidth;
			int MinHeight = (int)FConstraints.MinHeight;
			int MaxWidth = (int)FConstraints.MaxWidth;
			int MaxHeight = (int)FConstraints.MaxHeight;
			ConstrainedResize(ref MinWidth, ref MinHeight, ref MaxWidth, ref MaxHeight);
			// The minimum is tested before the maximum, joined by else: with MinWidth 80 and
			// MaxWidth 60, a width of 50 becomes 80 and the maximum is not checked. A limit of 0
			// never applies.
			if (MinWidth > 0 && NewWidth < MinWidth) NewWidth = MinWidth;
			else if (MaxWidth > 0 && NewWidth > MaxWidth) NewWidth = MaxWidth;
			if (MinHeight > 0 && NewHeight < MinHeight) NewHeight = MinHeight;
			else if (MaxHeight > 0 && NewHeight > MaxHeight) NewHeight = MaxHeight;
		}

		protected internal virtual void ConstrainedResize(ref int MinWidth, ref int MinHeight, ref int MaxWidth, ref int MaxHeight)
		{
			if (FOnConstrainedResize != null) FOnConstrainedResize(this, ref MinWidth, ref MinHeight, ref MaxWidth, ref MaxHeight);
		}

		protected internal virtual bool DoCanResize(ref int NewWidth, ref int NewHeight)
		{
			// OnCanResize can refuse or change the size first. The constraints are applied only
			// when it agrees.
			bool Result = CanResize(ref NewWidth, ref NewHeight);
			if (Result) DoConstrainedResize(ref NewWidth, ref NewHeight);
			return Result;
		}

		protected internal virtual bool CanResize(ref int NewWidth, ref int NewHeight)
		{
			bool Result = true;
			// Result starts true, so without a handler every resize is allowed.
			if (FOnCanResize != null) FOnCanResize(this, ref NewWidth, ref NewHeight, ref Result);
			return Result;
		}

		protected internal virtual bool CanAutoSize(ref int NewWidth, ref int NewHeight) => true;

		/// <summary>
		/// True when the size may change to the given one; the size may be adjusted by the
		/// handlers and constraints first. Same sizes pass unchanged.
		/// </summary>
		protected internal bool CheckNewSize(ref int NewWidth, ref int NewHeight)
		{
			// Works on the copies W and H, so a refusal leaves the caller's values as they were.
			bool Result = false;
			int W = NewWidth, H = NewHeight;
			if (DoCanResize(ref W, ref H))
			{
				int W2 = W, H2 = H;
				// Without AutoSize, or when auto size agrees with the constrained size, that size
				// is used. Otherwise the auto-size result W2, H2 wins and is not passed through
				// the constraints again.
				if (!FAutoSize || (DoCanAutoSize(ref W2, ref H2) && W2 == W && H2 == H))
				{
					Result = true;
					NewWidth = W;
					NewHeight = H;
				}
				else if (FAutoSize)
				{
					Result = true;
					NewWidth = W2;
					NewHeight = H2;
				}
			}
			return Result;
		}

		internal bool DoCanAutoSize(ref int NewWidth, ref int NewHeight)
		{
			int W = NewWidth, H = NewHeight;
			// A client-aligned control never auto-sizes. Top or bottom alignment keeps the
			// caller's width, and left or right alignment keeps the caller's height.
			bool Result = FAlign != TAlign.alClient && CanAutoSize(ref W, ref H);
			if (Result)
			{
				if (FAlign != TAlign.alTop && FAlign != TAlign.alBottom) NewWidth = W;
				if (FAlign != TAlign.alLeft && FAlign != TAlign.alRight) NewHeight = H;
			}
			return Result;
		}

		public bool AutoSize
		{
			get { return FAutoSize; }
			set { SetAutoSize(value); }
		}

		protected internal virtual void SetAutoSize(bool Value)
		{
			if (FAutoSize != Value)
			{
				FAutoSize = Value;
				// Turning AutoSize on reapplies the bounds at once. Turning it off leaves the
				// current size.
				if (Value) AdjustSize();
			}
		}

		/// <summary>
		/// Re-applies the current bounds so that AutoSize and the constraints take effect.
		/// </summary>
		protected internal virtual void AdjustSize()
		{
			// Passes the same bounds, so only CheckNewSize can change anything.
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
				SetBounds(FLeft, FTop, FWidth, FHeight);
		}

		protected internal virtual void Resize()
		{
			if (FOnResize != null) FOnResize(this);
		}

		/// <summary>
		/// Scales position and size by M / D (pixels-per-inch change) as far as ScalingFlags still
		/// asks for it, and the font when ParentFont is off.
		/// </summary>
		protected internal virtual void ChangeScale(int M, int D)
		{
			// When M equals D, the scaling is skipped, but ScalingFlags is still cleared below.
			if (M != D)
			{
				int X = FLeft, Y = FTop, W = FWidth, H = FHeight;
				TScalingFlags Flags = FScalingFlags;
				if ((Flags & TScalingFlags.sfLeft) != 0) X = Windows.MulDiv(X, M, D);
				if ((Flags & TScalingFlags.sfTop) != 0) Y = Windows.MulDiv(Y, M, D);
				if ((Flags & TScalingFlags.sfWidth) != 0)
				{
					// When the left side is scaled too, the width comes from the scaled right
					// edge, so adjacent edges stay together. M 120, D 96, Left 8 and Width 40 give
					// X 10 and W = 60 - 10 = 50. Height follows the same rule with Top.
					if ((Flags & TScalingFlags.sfLeft) != 0) W = Windows.MulDiv(FLeft + FWidth, M, D) - X;
					else W = Windows.MulDiv(FWidth, M, D);
				}
				if ((Flags & TScalingFlags.sfHeight) != 0)
				{
					if ((Flags & TScalingFlags.sfTop) != 0) H = Windows.MulDiv(FTop + FHeight, M, D) - Y;
					else H = Windows.MulDiv(FHeight, M, D);
				}
				ScaleConstraints(M, D);
				ScaleMargins(M, D);
				// Constraints and margins are scaled before SetBounds, so the scaled limits
				// already apply to the scaled size.
				SetBounds(X, Y, W, H);
				// The font is scaled only when it is the control's own and is still marked for
				// scaling.
				if (!FParentFont && (Flags & TScalingFlags.sfFont) != 0)
					FFont.Size = Windows.MulDiv(FFont.Size, M, D);
			}
			// Cleared even when nothing was scaled, so a later call scales nothing until the flags
			// are set again.
			FScalingFlags = (TScalingFlags)0;
		}

		protected internal virtual void ScaleConstraints(int M, int D)
		{
			// A limit of 0, meaning no limit, stays 0 after scaling.
			FConstraints.FMaxHeight = (TConstraintSize)Windows.MulDiv((int)FConstraints.FMaxHeight, M, D);
			FConstraints.FMaxWidth = (TConstraintSize)Windows.MulDiv((int)FConstraints.FMaxWidth, M, D);
			FConstraints.FMinHeight = (TConstraintSize)Windows.MulDiv((int)FConstraints.FMinHeight, M, D);
			FConstraints.FMinWidth = (TConstraintSize)Windows.MulDiv((int)FConstraints.FMinWidth, M, D);
		}

		protected internal virtual void ScaleMargins(int M, int D)
		{
			FMargins.SetBounds(Windows.MulDiv((int)FMargins.Left, M, D), Windows.MulDiv((int)FMargins.Top, M, D),
				Windows.MulDiv((int)FMargins.Right, M, D), Windows.MulDiv((int)FMargins.Bottom, M, D));
		}

		[Browsable(false)]
		public TScalingFlags ScalingFlags
		{
			get { return FScalingFlags; }
			set { FScalingFlags = value; }
		}

		// ---- state and style ----

		[Browsable(false)]
		public TControlState ControlState
		{
			get { return FControlState; }
			set { FControlState = value; }
		}

		[Browsable(false)]
		public TControlStyle ControlStyle
		{
			get { return FControlStyle; }
			set { FControlStyle = value; }
		}

		/// <summary>
		/// Marks the control as being re-created (csRecreating) or clears the mark, for it and
		/// every child.
		/// </summary>
		protected internal virtual void UpdateRecreatingFlag(bool Recreating)
		{
			if (Recreating) FControlState |= TControlState.csRecreating;
			else FControlState &= ~TControlState.csRecreating;
		}

		[Browsable(false)]
		public bool IsControl
		{
			get { return FIsControl; }
			set { FIsControl = value; }
		}

		// ---- visibility and enabling ----

		public bool Visible
		{
			get { return FVisible; }
			set { SetVisible(value); }
		}

		protected internal virtual void SetVisible(bool Value)
		{
			// VisibleChanging runs before the field changes. The message carries the new value in
			// WParam, as 1 or 0.
			if (FVisible != Value)
			{
				VisibleChanging();
				FVisible = Value;
				Perform(45067u, (IntPtr)(Value ? 1 : 0), IntPtr.Zero);
				RequestAlign();
			}
		}

		/// <summary>
		/// True when the control is hidden, the value that differs from the constructor's default.
		/// </summary>
		public bool stored_Visible() => !FVisible;

		protected internal virtual void VisibleChanging()
		{
		}

		public void Show()
		{
			// The parent is asked to show this control first. At design time with a parent,
			// Visible is left as it is.
			if (FParent != null) FParent.ShowControl(this);
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 || FParent == null) Visible = true;
		}

		public void Hide() => Visible = false;

		public bool Enabled
		{
			get { return GetEnabled(); }
			set { SetEnabled(value); }
		}

		protected internal virtual bool GetEnabled() => FEnabled;

		protected internal virtual void SetEnabled(bool Value)
		{
			if (FEnabled != Value)
			{
				FEnabled = Value;
				Perform(45068u, IntPtr.Zero, IntPtr.Zero);
			}
		}

		public bool stored_Enabled() => !FEnabled;

		// ---- text ----

		[return: TCaption]
		protected internal string GetText()
		{
			// Reading the text takes two messages: the length first, then a buffer of that size.
			// An empty text stops after the first message.
			int Len = GetTextLen();
			if (Len == 0) return "";
			return GetTextPiece(Len);
		}

		protected internal void SetTextBuf([In, TCaption] string Value) => SetText(Value);

		/// <summary>
		/// The text as WM_GETTEXT gives it, at most Size characters.
		/// </summary>
		[return: TCaption]
		public virtual string GetTextPiece(int Size)
		{
			string Buffer = null;
			// WParam and the buffer both get Size + 1, so DefaultHandler copies up to Size
			// characters plus the NUL. With FText "Hello" and Size 5, the result is 5 and "Hello"
			// comes back whole.
			Perform(13u, Size + 1, ref Buffer, (uint)(Size + 1), true);
			return Buffer ?? "";
		}

		/// <summary>
		/// Returns whatever the handler leaves as result, cast to int.
		/// </summary>
		public virtual int GetTextLen() => (int)Perform(14u, IntPtr.Zero, IntPtr.Zero);

		/// <summary>
		/// Sends WM_SETTEXT with the new text when it differs from the current one.
		/// </summary>
		public virtual void SetText([In, TCaption] string Value)
		{
			// The same text sends nothing. A null Value is sent as an empty string.
			if (GetText() != Value)
			{
				// The unmanaged copy stays valid for the whole Perform and is freed afterwards in
				// every case.
				IntPtr Buffer = Marshal.StringToHGlobalUni(Value ?? "");
				try
				{
					Perform(12u, IntPtr.Zero, Buffer);
				}
				finally
				{
					Marshal.FreeHGlobal(Buffer);
				}
			}
		}

		protected internal string Text
		{
			[return: TCaption] get { return GetText(); }
			[param: In, TCaption] set { SetText(value); }
		}

		protected internal string Caption
		{
			[return: TCaption] get { return GetText(); }
			[param: In, TCaption] set { SetText(value); }
		}

		/// <summary>
		/// The caption is stored only when no action link supplies it.
		/// </summary>
		public bool stored_Caption() => FActionLink == null || !FActionLink.IsCaptionLinked();

		// ---- font, colour, hint, bidi ----

		protected internal TFont Font
		{
			get { return FFont; }
			set { FFont.Assign(value); }
		}

		public TFont GetFont() => FFont;

		internal void FontChanged(object Sender)
		{
			// Any change to the font makes it the control's own, so ParentFont and DesktopFont
			// both go off.
			FParentFont = false;
			FDesktopFont = false;
			// A height that no longer matches the parent's font marks the font as set by code, so
			// ChangeScale leaves it alone. Without a parent the control's own height is compared,
			// so the flag stays.
			if (FFont.Height != GetParentFontHeight()) FScalingFlags &= ~TScalingFlags.sfFont;
			Invalidate();
			Perform(45070u, IntPtr.Zero, IntPtr.Zero);
		}

		private int GetParentFontHeight() => FParent != null ? FParent.FFont.Height : FFont.Height;

		/// <summary>
		/// Stored only when the font is neither inherited from the parent nor the desktop font.
		/// </summary>
		public bool stored_Font() => !FParentFont && !FDesktopFont;

		protected internal bool ParentFont
		{
			get { return FParentFont; }
			set
			{
				if (FParentFont != value)
				{
					FParentFont = value;
					// The parent's value is fetched only when there is a parent and properties are
					// not being read. Loaded sends the same message after reading.
					if (FParent != null && (TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0)
						Perform(45320u, IntPtr.Zero, IntPtr.Zero);
				}
			}
		}

		protected internal TColor Color
		{
			get { return FColor; }
			set
			{
				if (FColor != value)
				{
					FColor = value;
					// An explicit colour turns ParentColor off, even when it equals the parent's
					// colour.
					FParentColor = false;
					Perform(45069u, IntPtr.Zero, IntPtr.Zero);
				}
			}
		}

		public bool stored_Color() => !FParentColor;

		protected internal bool ParentColor
		{
			get { return FParentColor; }
			set
			{
				if (FParentColor != value)
				{
					FParentColor = value;
					if (FParent != null && (TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0)
						Perform(45065u, IntPtr.Zero, IntPtr.Zero);
				}
			}
		}

		public string Hint
		{
			// A null hint reads as empty, which ActionChange counts as the default.
			get { return FHint ?? ""; }
			set { FHint = value; }
		}

		public bool ShowHint
		{
			get { return FShowHint; }
			set
			{
				if (FShowHint != value)
				{
					FShowHint = value;
					FParentShowHint = false;
					Perform(45090u, IntPtr.Zero, IntPtr.Zero);
				}
			}
		}

		public bool stored_ShowHint() => !FParentShowHint;

		protected internal bool ParentShowHint
		{
			get { return FParentShowHint; }
			set
			{
				if (FParentShowHint != value)
				{
					FParentShowHint = value;
					if (FParent != null && (TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0)
						Perform(45091u, IntPtr.Zero, IntPtr.Zero);
				}
			}
		}

		public TBiDiMode BiDiMode
		{
			get { return FBiDiMode; }
			set { SetBiDiMode(value); }
		}

		protected internal virtual void SetBiDiMode(TBiDiMode Value)
		{
			if (FBiDiMode != Value)
			{
				FBiDiMode = Value;
				FParentBiDiMode = false;
				Perform(45116u, IntPtr.Zero, IntPtr.Zero);
			}
		}

		public bool stored_BiDiMode() => !FParentBiDiMode;

		public bool ParentBiDiMode
		{
			get { return FParentBiDiMode; }
			set { SetParentBiDiMode(value); }
		}

		protected internal virtual void SetParentBiDiMode(bool Value)
		{
			if (FParentBiDiMode != Value)
			{
				FParentBiDiMode = Value;
				if (FParent != null && (TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0)
					Perform(45117u, IntPtr.Zero, IntPtr.Zero);
			}
		}

		/// <summary>
		/// All four answer false unless the system locale is marked MiddleEast. Alignment flips
		/// only for bdRightToLeft, and the scroll bar flips for every mode except bdLeftToRight and
		/// bdRightToLeftNoAlign.
		/// </summary>
		public bool IsRightToLeft() => SysUtils.SysLocale.MiddleEast && FBiDiMode != TBiDiMode.bdLeftToRight;
		public bool UseRightToLeftReading() => SysUtils.SysLocale.MiddleEast && FBiDiMode != TBiDiMode.bdLeftToRight;
		public bool UseRightToLeftAlignment() => SysUtils.SysLocale.MiddleEast && FBiDiMode == TBiDiMode.bdRightToLeft;
		public bool UseRightToLeftScrollBar() => SysUtils.SysLocale.MiddleEast && FBiDiMode != TBiDiMode.bdLeftToRight && FBiDiMode != TBiDiMode.bdRightToLeftNoAlign;

		public TCursor Cursor
		{
			get { return FCursor; }
			set
			{
				if (FCursor != value)
				{
					FCursor = value;
					Perform(45071u, IntPtr.Zero, IntPtr.Zero);
				}
			}
		}

		// ---- help ----

		public THelpType HelpType { get { return FHelpType; } set { FHelpType = value; } }

		public THelpContext HelpContext
		{
			get { return FHelpContext; }
			set
			{
				// Outside loading, setting a context switches HelpType to htContext, and setting a
				// keyword switches it to htKeyword. While loading, the streamed HelpType is kept
				// whatever order the values are read in.
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) FHelpType = THelpType.htContext;
				FHelpContext = value;
			}
		}

		public string HelpKeyword
		{
			get { return FHelpKeyword ?? ""; }
			set
			{
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) FHelpType = THelpType.htKeyword;
				FHelpKeyword = value;
			}
		}

		// ---- popup menu ----

		protected internal TPopupMenu PopupMenu
		{
			get { return GetPopupMenu(); }
			set
			{
				FPopupMenu = value;
				// FreeNotification makes Notification clear FPopupMenu when the menu is removed.
				if (value != null) value.FreeNotification(this);
			}
		}

		protected internal virtual TPopupMenu GetPopupMenu() => FPopupMenu;

		// ---- painting ----

		/// <summary>
		/// Repaints the control's area in its parent's window (a control without a window has
		/// none of its own).
		/// </summary>
		public virtual void Invalidate() => InvalidateControl(Visible, (FControlStyle & TControlStyle.csOpaque) != 0);

		protected internal void InvalidateControl(bool IsVisible, bool IsOpaque)
		{
			// At design time a hidden control still invalidates unless its style has
			// csNoDesignVisible. Nothing happens without a parent whose window handle exists.
			if ((IsVisible || ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 &&
				(FControlStyle & TControlStyle.csNoDesignVisible) == 0)) && FParent != null && FParent.HandleAllocated())
			{
				TRect Rect = BoundsRect;
				// The background is erased unless the control is opaque or the parent is double
				// buffered.
				Windows.InvalidateRect(FParent.Handle, ref Rect, !(IsOpaque || (FParent.FDoubleBuffered)));
			}
		}

		public virtual void Update()
		{
			// A control without its own window is brought up to date by updating its parent.
			if (FParent != null) FParent.Update();
		}

		public virtual void Repaint()
		{
			Invalidate();
			Update();
		}

		public void Refresh() => Repaint();

		/// <summary>
		/// Device context of the parent's window for this control, with the origin moved to the
		/// control's top left. The handle of the window it belongs to comes back in WindowHandle.
		/// </summary>
		protected internal virtual IntPtr GetDeviceContext(ref IntPtr WindowHandle)
		{
			if (FParent == null)
				throw EInvalidOperation.CreateFmt(EInvalidOperation.MetaEInvalidOperation.Instance,
					Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SParentRequired"), new object[] { Name });
			IntPtr Result = FParent.GetDeviceContext(ref WindowHandle);
			// Moving the origin to Left, Top and clipping to Width x Height lets the control paint
			// from 0, 0 without drawing over its neighbours.
			Windows.SetViewportOrgEx(Result, FLeft, FTop, IntPtr.Zero);
			Windows.IntersectClipRect(Result, 0, 0, FWidth, FHeight);
			return Result;
		}

		protected internal virtual IntPtr GetDeviceContext(ref THwndWrapper WindowHandle)
		{
			// A null wrapper is passed on as a zero handle, and nothing is written back to it.
			IntPtr Handle = WindowHandle != null ? WindowHandle.Handle : IntPtr.Zero;
			IntPtr Result = GetDeviceContext(ref Handle);
			if (WindowHandle != null) WindowHandle.Handle = Handle;
			return Result;
		}

		protected internal virtual bool PaletteChanged(bool Foreground) => false;

		protected internal virtual IntPtr GetPalette() => IntPtr.Zero;

		// ---- z-order ----

		public void BringToFront() => SetZOrder(true);

		public void SendToBack() => SetZOrder(false);

		protected internal virtual void SetZOrder(bool TopMost)
		{
			if (FParent != null)
			{
				// The front is the end of the parent's FControls list, and the back is its start.
				if (TopMost) SetZOrderPosition(FParent.FControls.Count - 1);
				else SetZOrderPosition(0);
			}
		}

		/// <summary>
		/// Moves the control to Position in its parent's list of controls without a window and
		/// repaints it.
		/// </summary>
		protected internal void SetZOrderPosition(int Position)
		{
			if (FParent != null && FParent.FControls != null)
			{
				int I = FParent.FControls.IndexOf(this);
				if (I >= 0)
				{
					int Count = FParent.FControls.Count;
					// Positions out of range are clamped: -5 becomes 0, and 10 with three controls
					// becomes 2.
					if (Position < 0) Position = 0;
					if (Position >= Count) Position = Count - 1;
					if (Position != I)
					{
						// The control is deleted first and then inserted, so Position indexes the
						// shortened list. With [A, B, C], moving A to 2 gives [B, C, A].
						FParent.FControls.Delete(I);
						FParent.FControls.Insert(Position, this);
						// Invalidated as opaque, so the background is not erased.
						InvalidateControl(Visible, true);
					}
				}
			}
		}

		// ---- streaming ----

		/// <summary>
		/// The controls read while loading take the reader's parent; ReadState marks the control
		/// while its properties are read (csReadingState).
		/// </summary>
		protected internal virtual void ReadState(TReader Reader)
		{
			// csReadingState is cleared in finally, even when reading fails.
			FControlState |= TControlState.csReadingState;
			try
			{
				// Parent is set before the properties are read, so the control sits in the
				// reader's parent from the start.
				if (Reader.Parent is TWinControl) Parent = (TWinControl)(object)Reader.Parent;
				TComponentHelper.ReadState(this, Reader);
			}
			finally
			{
				FControlState &= ~TControlState.csReadingState;
			}
		}

		/// <summary>
		/// After loading the parent's font, colour, hint and reading order take effect for the
		/// Parent* properties still on, and the anchors are recorded.
		/// </summary>
		protected internal virtual void Loaded()
		{
			// Each inherited setting still switched on is fetched from the parent now, using the
			// messages the ParentColor, ParentFont, ParentShowHint and ParentBiDiMode setters
			// send. Those setters skip the message while properties are being read.
			TComponentHelper.Loaded(this);
			if (FParent != null)
			{
				if (FParentColor) Perform(45065u, IntPtr.Zero, IntPtr.Zero);
				if (FParentFont) Perform(45320u, IntPtr.Zero, IntPtr.Zero);
				if (FParentShowHint) Perform(45091u, IntPtr.Zero, IntPtr.Zero);
				if (FParentBiDiMode) Perform(45117u, IntPtr.Zero, IntPtr.Zero);
			}
			// The anchor rules and explicit bounds were skipped during loading and reading, so
			// they are taken once here.
			UpdateAnchorRules();
			UpdateExplicitBounds();
		}

		protected internal virtual void Notification(global::System.ComponentModel.Component AComponent, TOperation Operation)
		{
			TComponentHelper.Notification(this, AComponent, Operation);
			// On removal the reference to the menu or the action is dropped. Setting Action to
			// null also frees the link.
			if (Operation == TOperation.opRemove)
			{
				if (AComponent == FPopupMenu) FPopupMenu = null;
				else if (FActionLink != null && (object)AComponent == (object)FActionLink.Action) Action = null;
			}
		}


		// ---- actions ----

		public TBasicAction Action
		{
			get { return FActionLink != null ? FActionLink.Action : null; }
			set
			{
				// null frees the link and clears csActionClient.
				if (value == null)
				{
					if (FActionLink != null) { FActionLink.Free(); FActionLink = null; }
					FControlStyle &= ~TControlStyle.csActionClient;
				}
				else
				{
					FControlStyle |= TControlStyle.csActionClient;
					// The link is created once and reused when another action is assigned.
					if (FActionLink == null) FActionLink = (TControlActionLink)GetActionLinkClass().Create(this);
					FActionLink.Action = value;
					FActionLink.set_OnChange(new TNotifyEvent(DoActionChange));
					// An action that is still loading is applied with CheckDefaults, so values
					// already set on the control are kept.
					ActionChange(value, (TComponentHelper.get_ComponentState(value) & TComponentState.csLoading) != 0);
					// FreeNotification lets Notification clear Action when the action is removed.
					value.FreeNotification(this);
				}
			}
		}

		protected internal TControlActionLink ActionLink => FActionLink;

		protected internal virtual TControlActionLink.MetaTControlActionLink GetActionLinkClass() => TControlActionLink.MetaTControlActionLink.Instance;

		internal void DoActionChange(object Sender)
		{
			// Change notices from anything other than the linked action are ignored. These notices
			// always overwrite, without CheckDefaults.
			if (FActionLink != null && Sender == (object)FActionLink.Action) ActionChange(Sender, false);
		}

		/// <summary>
		/// Takes over the action's caption, enabling, hint, visibility, help and OnExecute. With
		/// CheckDefaults only the values still at their defaults are replaced.
		/// </summary>
		protected internal virtual void ActionChange(object Sender, bool CheckDefaults)
		{
			if (Sender is TCustomAction)
			{
				TCustomAction A = (TCustomAction)Sender;
				// The defaults checked below are: an empty caption or one equal to Name, Enabled
				// true, an empty hint, Visible true, no OnClick, help context 0, an empty keyword,
				// and htContext.
				if (!CheckDefaults || Caption == "" || Caption == Name) Caption = A.Caption;
				if (!CheckDefaults || Enabled) Enabled = A.Enabled;
				if (!CheckDefaults || Hint == "") Hint = A.Hint;
				if (!CheckDefaults || Visible) Visible = A.Visible;
				if (!CheckDefaults || FOnClick == null) FOnClick = A.get_OnExecute();
				if (!CheckDefaults || HelpContext == 0) HelpContext = A.HelpContext;
				if (!CheckDefaults || HelpKeyword == "") HelpKeyword = A.HelpKeyword;
				if (!CheckDefaults || HelpType == THelpType.htContext) HelpType = A.HelpType;
			}
		}

		public void InitiateAction()
		{
			// Without a link this does nothing. With one, the link refreshes the control from its
			// action.
			if (FActionLink != null) FActionLink.Update();
		}

		public bool stored_OnClick() => FActionLink == null || !FActionLink.IsOnExecuteLinked();

		// ---- mouse ----

		/// <summary>
		/// Runs the click: the action when linked and OnClick differs from its OnExecute,
		/// otherwise OnClick.
		/// </summary>
		protected internal virtual void Click()
		{
			// An OnClick that differs from the action's OnExecute takes priority. Otherwise, at
			// run time a linked action executes through the link. In all remaining cases OnClick
			// runs alone, so at design time the action never executes.
			if (FOnClick != null && FActionLink != null && !DelegatesEqual(FOnClick, FActionLink.Action.get_OnExecute()))
				FOnClick(this);
			else if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && FActionLink != null)
				FActionLink.Execute(this);
			else if (FOnClick != null) FOnClick(this);
		}

		/// <summary>
		/// object.Equals compares delegates by target and method; two nulls count as equal.
		/// </summary>
		private static bool DelegatesEqual(Delegate A, Delegate B) => object.Equals(A, B);

		protected internal virtual void DblClick()
		{
			if (FOnDblClick != null) FOnDblClick(this);
		}

		protected internal virtual void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y)
		{
			if (FOnMouseDown != null) FOnMouseDown(this, Button, Shift, X, Y);
		}

		protected internal virtual void MouseUp(TMouseButton Button, TShiftState Shift, int X, int Y)
		{
			if (FOnMouseUp != null) FOnMouseUp(this, Button, Shift, X, Y);
		}

		protected internal virtual void MouseMove(TShiftState Shift, int X, int Y)
		{
			if (FOnMouseMove != null) FOnMouseMove(this, Shift, X, Y);
		}

		protected internal virtual void DoMouseEnter()
		{
			if (FOnMouseEnter != null) FOnMouseEnter(this);
		}

		protected internal virtual void DoMouseLeave()
		{
			if (FOnMouseLeave != null) FOnMouseLeave(this);
		}

		protected internal virtual TMouseActivate MouseActivate(TMouseButton Button, TShiftState Shift, int X, int Y, int HitTest)
		{
			TMouseActivate Result = TMouseActivate.maDefault;
			if (FOnMouseActivate != null) FOnMouseActivate(this, Button, Shift, X, Y, HitTest, ref Result);
			// maDefault hands the decision to the parent, with X and Y moved into the parent's
			// client coordinates by Left and Top.
			if (Result == TMouseActivate.maDefault && FParent != null)
				Result = FParent.MouseActivate(Button, Shift, X + FLeft, Y + FTop, HitTest);
			return Result;
		}

		/// <summary>
		/// The wheel: OnMouseWheel first, then OnMouseWheelDown or OnMouseWheelUp by the sign of
		/// the delta. True when a handler took it.
		/// </summary>
		protected internal virtual bool DoMouseWheel(TShiftState Shift, int WheelDelta, TPoint MousePos)
		{
			bool Result = false;
			if (FOnMouseWheel != null) FOnMouseWheel(this, Shift, WheelDelta, MousePos, ref Result);
			// The delta feeds the up and down steps only when OnMouseWheel leaves the message
			// unhandled.
			if (!Result)
			{
				FWheelAccumulator += WheelDelta;
				// Each 120 units make one step, and the rest is kept with its sign: +240 gives two
				// up steps and leaves 0, while -180 gives one down step and keeps -60 for the next
				// call. Result is that of the last step.
				while (Math.Abs(FWheelAccumulator) >= 120)
				{
					bool IsNeg = FWheelAccumulator < 0;
					FWheelAccumulator = Math.Abs(FWheelAccumulator) - 120;
					if (IsNeg)
					{
						if (FWheelAccumulator != 0) FWheelAccumulator = -FWheelAccumulator;
						Result = DoMouseWheelDown(Shift, MousePos);
					}
					else Result = DoMouseWheelUp(Shift, MousePos);
				}
			}
			return Result;
		}

		protected internal virtual bool DoMouseWheelDown(TShiftState Shift, TPoint MousePos)
		{
			bool Result = false;
			if (FOnMouseWheelDown != null) FOnMouseWheelDown(this, Shift, MousePos, ref Result);
			return Result;
		}

		protected internal virtual bool DoMouseWheelUp(TShiftState Shift, TPoint MousePos)
		{
			bool Result = false;
			if (FOnMouseWheelUp != null) FOnMouseWheelUp(this, Shift, MousePos, ref Result);
			return Result;
		}

		/// <summary>
		/// Gives a wheel message to the form, which passes it to the focused control; without a
		/// form the control handles it itself.
		/// </summary>
		public virtual void MouseWheelHandler(ref TMessage Message)
		{
			TCustomForm Form = Forms.GetParentForm(this, true);
			// The form handles the message only when it is not this control itself; otherwise the
			// control takes the else branch.
			if (Form != null && Form != (object)this) Form.MouseWheelHandler(ref Message);
			else
			{
				TMessage M = Message;
				// The message is sent again to WindowProc under another id, and only its result is
				// copied back.
				M.Msg = 45131 - 8;
				FWindowProc(ref M);
				Message.Result = M.Result;
			}
		}

		protected internal virtual void DoContextPopup(TPoint MousePos, ref bool Handled)
		{
			if (FOnContextPopup != null) FOnContextPopup(this, MousePos, ref Handled);
		}

		[Browsable(false)]
		public bool MouseCapture
		{
			// Capture is held in shared state in Controls. Setting false releases it only when
			// this control holds it.
			get { return Controls.CaptureControl == this; }
			set
			{
				if (MouseCapture != value)
				{
					if (value) Controls.SetCaptureControl(this);
					else Controls.SetCaptureControl(null);
				}
			}
		}

		// ---- drag ----

		protected internal TDragMode DragMode
		{
			get { return FDragMode; }
			set { FDragMode = value; }
		}

		protected internal TDragKind DragKind
		{
			get { return FDragKind; }
			set { FDragKind = value; }
		}

		protected internal TCursor DragCursor
		{
			get { return FDragCursor; }
			set { FDragCursor = value; }
		}

		public bool Dragging() => Controls.DragControl == this;

		/// <summary>
		/// Starts a drag of this control; with Immediate false it waits until the mouse has moved
		/// Threshold pixels (-1 for the default). A dock drag when DragKind is dkDock.
		/// </summary>
		public void BeginDrag(bool Immediate, [DefaultParameterValue(-1)] int Threshold)
		{
			if (FDragKind != TDragKind.dkDrag) BeginAutoDrag();
			else
			{
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) return;
				// A drag starts only when none is running, or when the current DragControl is the
				// FlagControl marker.
				if (Controls.DragControl == null || Controls.DragControl == Controls.FlagControl)
				{
					Controls.DragControl = null;
					// If the left button is still held, a release at the cursor's client position
					// is sent first. WndProc clears csLButtonDown on that message.
					if ((FControlState & TControlState.csLButtonDown) != 0)
					{
						TPoint P = Types.Point(0, 0);
						Windows.GetCursorPos(out P);
						P = ScreenToClient(P);
						Perform(514u, IntPtr.Zero, WinUtils.PointToLParam(P));
					}
					// A negative threshold takes the Mouse object's setting, or 5 when there is no
					// Mouse object.
					if (Threshold < 0) Threshold = Controls.Mouse != null ? Controls.Mouse.DragThreshold : 5;
					// Checked again because the message sent above can change DragControl.
					if (Controls.DragControl != Controls.FlagControl)
						Controls.DragInitControl(this, Immediate, Threshold);
				}
			}
		}

		protected internal virtual void BeginAutoDrag()
		{
			// Uses the Mouse object's DragImmediate and DragThreshold, or an immediate start with
			// 5 pixels when there is no Mouse object.
			BeginDrag(Controls.Mouse != null ? Controls.Mouse.DragImmediate : true, Controls.Mouse != null ? Controls.Mouse.DragThreshold : 5);
		}

		public void EndDrag(bool Drop)
		{
			// Only the control being dragged can end the drag.
			if (Dragging()) Controls.DragDone(Drop);
		}

		protected internal virtual void DoStartDrag(ref TDragObject DragObject)
		{
			if (FOnStartDrag != null) FOnStartDrag(this, ref DragObject);
		}

		protected internal virtual void DoEndDrag(object Target, int X, int Y)
		{
			if (FOnEndDrag != null) FOnEndDrag(this, Target, X, Y);
		}

		protected internal virtual void DragOver(object Source, int X, int Y, TDragState State, ref bool Accept)
		{
			// Without OnDragOver the control refuses. With a handler, Accept starts as true before
			// the handler runs.
			Accept = false;
			if (FOnDragOver != null)
			{
				Accept = true;
				FOnDragOver(this, Source, X, Y, State, ref Accept);
			}
		}

		public virtual void DragDrop(object Source, int X, int Y)
		{
			if (FOnDragDrop != null) FOnDragDrop(this, Source, X, Y);
		}

		/// <summary>
		/// Handles a CM_DRAG step addressed to this control: drag over (enter, move, leave) asks
		/// DragOver, a drop calls DragDrop, a cancel nothing.
		/// </summary>
		protected internal void DoDragMsg(ref TCMDrag DragMsg)
		{
			TDragRec Rec = DragMsg.DragRec;
			TDragObject S = Rec.Source;
			// Drag positions arrive in screen coordinates and are converted to client coordinates
			// for the handlers.
			TPoint P = ScreenToClient(Rec.Pos);
			switch (DragMsg.DragMessage)
			{
				case TDragMessage.dmDragEnter:
				case TDragMessage.dmDragLeave:
				case TDragMessage.dmDragMove:
					// A dock drag or a null source never reaches DragOver, and in both cases the
					// answer stays 1, meaning accept.
					bool Accepts = true;
					TDragState State = (TDragState)(int)DragMsg.DragMessage;
					// A control drag object is unwrapped, so the handlers receive the dragged
					// control itself.
					object Src = S is TDragControlObject ? (object)((TDragControlObject)S).Control : S;
					if (S != null && !(S is TDragDockObject)) DragOver(Src, P.X, P.Y, State, ref Accepts);
					DragMsg.Result = (IntPtr)(Accepts ? 1 : 0);
					break;
				case TDragMessage.dmDragDrop:
					if (!(S is TDragDockObject))
						DragDrop(S is TDragControlObject ? (object)((TDragControlObject)S).Control : S, P.X, P.Y);
					break;
			}
		}

		// ---- dock ----

		[Browsable(false)]
		public TWinControl HostDockSite
		{
			get { return FHostDockSite; }
			// Setting this docks the control through ManualDock with no drop control and alNone,
			// and the result is ignored.
			set { ManualDock(value, null, TAlign.alNone); }
		}

		[Browsable(false)]
		public bool Floating => GetFloating();

		/// <summary>
		/// The control floats when it has no host, or when its host is a TCustomDockForm.
		/// </summary>
		protected internal virtual bool GetFloating() => FHostDockSite == null || FHostDockSite is TCustomDockForm;

		[Browsable(false)]
		public TWinControl.WinControlClass FloatingDockSiteClass
		{
			get { return FFloatingDockSiteClass; }
			set { FFloatingDockSiteClass = value; }
		}

		[Browsable(false)]
		public TDockOrientation DockOrientation
		{
			get { return FDockOrientation; }
			set { FDockOrientation = value; }
		}

		/// <summary>
		/// Fallback chain: LRDockWidth falls back to UndockWidth, which falls back to Width. With
		/// all three fields 0 and Width 150, both getters give 150.
		/// </summary>
		public int UndockWidth { get { return FUndockWidth > 0 ? FUndockWidth : FWidth; } set { FUndockWidth = value; } }
		public int UndockHeight { get { return FUndockHeight > 0 ? FUndockHeight : FHeight; } set { FUndockHeight = value; } }
		public int LRDockWidth { get { return FLRDockWidth > 0 ? FLRDockWidth : UndockWidth; } set { FLRDockWidth = value; } }
		public int TBDockHeight { get { return FTBDockHeight > 0 ? FTBDockHeight : UndockHeight; } set { FTBDockHeight = value; } }

		/// <summary>
		/// Puts the control on NewDockSite at ARect: DoDock moves it, the old host is told
		/// (CM_UNDOCKCLIENT) and the new one becomes HostDockSite.
		/// </summary>
		public virtual void Dock(TWinControl NewDockSite, TRect ARect)
		{
			// csDocking marks the move only when the host really changes, and it is cleared in
			// finally.
			if (FHostDockSite != NewDockSite) FControlState |= TControlState.csDocking;
			try
			{
				bool PrevDockSite = FHostDockSite != null;
				TWinControl OldHost = FHostDockSite;
				DoDock(NewDockSite, ref ARect);
				// The old host is told only when it differs from the new one. The new host gets
				// its message after FHostDockSite has been set.
				if (PrevDockSite && OldHost != NewDockSite) OldHost.Perform(45381u, IntPtr.Zero, IntPtr.Zero);
				FHostDockSite = NewDockSite;
				if (NewDockSite != null) NewDockSite.Perform(45380u, IntPtr.Zero, IntPtr.Zero);
			}
			finally
			{
				FControlState &= ~TControlState.csDocking;
			}
		}

		/// <summary>
		/// Moves the control into NewDockSite (or floats it when that is null) with the bounds
		/// given, in the new parent's client coordinates.
		/// </summary>
		protected internal virtual void DoDock(TWinControl NewDockSite, ref TRect ARect)
		{
			// A null site takes the control off its parent. NullDockSite leaves the parent as it
			// is.
			if (NewDockSite == null || NewDockSite == Controls.NullDockSite)
			{
				if (NewDockSite == null) Parent = null;
			}
			else Parent = NewDockSite;
			// A site with a dock manager places its clients itself, so ARect is not applied.
			if (NewDockSite != null && NewDockSite != Controls.NullDockSite && NewDockSite.UseDockManager && NewDockSite.DockManager != null) return;
			SetBounds(ARect.Left, ARect.Top, ARect.Right - ARect.Left, ARect.Bottom - ARect.Top);
		}

		/// <summary>
		/// Docks the control onto NewDockSite by program, as a drop at DropControl with ControlSide.
		/// A null site floats it.
		/// </summary>
		public bool ManualDock(TWinControl NewDockSite, [DefaultParameterValue(null)] TControl DropControl, [DefaultParameterValue(TAlign.alNone)] TAlign ControlSide)
		{
			bool Result = false;
			// An existing host must agree to the undock through DoUnDock. Otherwise nothing
			// changes and the result is false.
			if (FHostDockSite == null || FHostDockSite.DoUnDock(NewDockSite, this))
			{
				if (NewDockSite == null) Dock(null, BoundsRect);
				else
				{
					TRect R = BoundsRect;
					// The manager learns where to insert the control before Dock moves it.
					if (NewDockSite.UseDockManager && NewDockSite.DockManager != null)
						NewDockSite.DockManager.InsertControl(this, ControlSide, DropControl);
					Dock(NewDockSite, R);
				}
				Result = true;
			}
			return Result;
		}

		/// <summary>
		/// Makes a docked control float: its own floating host window when it has none.
		/// </summary>
		protected internal virtual void FloatControl(TDragDockObject DockSource)
		{
			TRect R = DockSource.DockRect;
			Dock(null, R);
		}

		protected internal virtual void DoStartDock(ref TDragObject DragObject)
		{
			if (FOnStartDock != null)
			{
				// A drag object that is not a TDragDockObject reaches the handler as null.
				// Whatever the handler leaves in the reference is written back.
				TDragDockObject Dock = DragObject as TDragDockObject;
				FOnStartDock(this, ref Dock);
				DragObject = Dock;
			}
		}

		protected internal virtual void DoEndDock(object Target, int X, int Y)
		{
			if (FOnEndDock != null) FOnEndDock(this, Target, X, Y);
		}

		protected internal virtual void PositionDockRect(TDragDockObject DragDockObject)
		{
			TRect NewRect = DragDockObject.DockRect;
			// With no target, the rectangle keeps its top left and takes the undocked size: from
			// (10, 10), with UndockWidth 150 and UndockHeight 80, it ends at (160, 90).
			if (DragDockObject.DragTarget == null)
			{
				NewRect.Right = NewRect.Left + UndockWidth;
				NewRect.Bottom = NewRect.Top + UndockHeight;
			}
			DragDockObject.DockRect = NewRect;
		}

		/// <summary>
		/// Called when a drag of this control was not accepted; a dock drag that ends over no
		/// site floats the control elsewhere, so nothing is left to do here.
		/// </summary>
		protected internal virtual void DragCanceled()
		{
		}

		/// <summary>
		/// While dock-dragging over no site: the outline shows the undocked size at the mouse.
		/// </summary>
		protected internal virtual void DockTrackNoTarget(TDragDockObject Source, int X, int Y)
		{
			PositionDockRect(Source);
		}

		/// <summary>
		/// The side of this control nearest to MousePos (client coordinates): the one with the
		/// smallest distance, left before top before right before bottom on a tie.
		/// </summary>
		public virtual TAlign GetDockEdge(TPoint MousePos)
		{
			// Distances to each edge: width 100, height 50 and the mouse at (30, 10) give 30, 10,
			// 70 and 40, so the result is alTop. Strict less-than keeps the earlier side on a tie.
			int L = MousePos.X, T = MousePos.Y, R = FWidth - MousePos.X, B = FHeight - MousePos.Y;
			TAlign Result = TAlign.alLeft;
			int Min = L;
			if (T < Min) { Min = T; Result = TAlign.alTop; }
			if (R < Min) { Min = R; Result = TAlign.alRight; }
			if (B < Min) Result = TAlign.alBottom;
			return Result;
		}

		// ---- alignment queries ----

		protected internal virtual TAlignment GetControlsAlignment() => TAlignment.taLeftJustify;

		// ---- events ----
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnClick() => FOnClick;
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnClick(TNotifyEvent Value) => FOnClick = Value;
		/// <summary>
		/// Each event holds a single handler. add replaces the current one, and remove clears it
		/// only when given the same delegate. The accessors lock on the instance.
		/// </summary>
		protected internal event TNotifyEvent OnClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { set_OnClick(value); }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { if (object.Equals(get_OnClick(), value)) set_OnClick(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnDblClick() => FOnDblClick;
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnDblClick(TNotifyEvent Value) => FOnDblClick = Value;
		protected internal event TNotifyEvent OnDblClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { set_OnDblClick(value); }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { if (object.Equals(get_OnDblClick(), value)) set_OnDblClick(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnResize() => FOnResize;
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnResize(TNotifyEvent Value) => FOnResize = Value;
		protected internal event TNotifyEvent OnResize
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { set_OnResize(value); }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { if (object.Equals(get_OnResize(), value)) set_OnResize(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnMouseEnter() => FOnMouseEnter;
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnMouseEnter(TNotifyEvent Value) => FOnMouseEnter = Value;
		protected internal event TNotifyEvent OnMouseEnter
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { set_OnMouseEnter(value); }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { if (object.Equals(get_OnMouseEnter(), value)) set_OnMouseEnter(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnMouseLeave() => FOnMouseLeave;
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnMouseLeave(TNotifyEvent Value) => FOnMouseLeave = Value;
		protected internal event TNotifyEvent OnMouseLeave
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { set_OnMouseLeave(value); }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { if (object.Equals(get_OnMouseLeave(), value)) set_OnMouseLeave(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TMouseEvent get_OnMouseDown() => FOnMouseDown;
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnMouseDown(TMouseEvent Value) => FOnMouseDown = Value;
		protected internal event TMouseEvent OnMouseDown
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { set_OnMouseDown(value); }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { if (object.Equals(get_OnMouseDown(), value)) set_OnMouseDown(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TMouseEvent get_OnMouseUp() => FOnMouseUp;
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnMouseUp(TMouseEvent Value) => FOnMouseUp = Value;
		protected internal event TMouseEvent OnMouseUp
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { set_OnMouseUp(value); }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { if (object.Equals(get_OnMouseUp(), value)) set_OnMouseUp(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TMouseMoveEvent get_OnMouseMove() => FOnMouseMove;
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnMouseMove(TMouseMoveEvent Value) => FOnMouseMove = Value;
		protected internal event TMouseMoveEvent OnMouseMove
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { set_OnMouseMove(value); }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { if (object.Equals(get_OnMouseMove(), value)) set_OnMouseMove(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TMouseActivateEvent get_OnMouseActivate() => FOnMouseActivate;
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnMouseActivate(TMouseActivateEvent Value) => FOnMouseActivate = Value;
		protected internal event TMouseActivateEvent OnMouseActivate
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { set_OnMouseActivate(value); }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { if (object.Equals(get_OnMouseActivate(), value)) set_OnMouseActivate(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TMouseWheelEvent get_OnMouseWheel() => FOnMouseWheel;
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnMouseWheel(TMouseWheelEvent Value) => FOnMouseWheel = Value;
		protected internal event TMouseWheelEvent OnMouseWheel
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { set_OnMouseWheel(value); }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { if (object.Equals(get_OnMouseWheel(), value)) set_OnMouseWheel(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TMouseWheelUpDownEvent get_OnMouseWheelDown() => FOnMouseWheelDown;
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnMouseWheelDown(TMouseWheelUpDownEvent Value) => FOnMouseWheelDown = Value;
		protected internal event TMouseWheelUpDownEvent OnMouseWheelDown
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { set_OnMouseWheelDown(value); }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { if (object.Equals(get_OnMouseWheelDown(), value)) set_OnMouseWheelDown(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TMouseWheelUpDownEvent get_OnMouseWheelUp() => FOnMouseWheelUp;
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnMouseWheelUp(TMouseWheelUpDownEvent Value) => FOnMouseWheelUp = Value;
		protected internal event TMouseWheelUpDownEvent OnMouseWheelUp
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { set_OnMouseWheelUp(value); }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { if (object.Equals(get_OnMouseWheelUp(), value)) set_OnMouseWheelUp(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TDragDropEvent get_OnDragDrop() => FOnDragDrop;
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnDragDrop(TDragDropEvent Value) => FOnDragDrop = Value;
		protected internal event TDragDropEvent OnDragDrop
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { set_OnDragDrop(value); }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { if (object.Equals(get_OnDragDrop(), value)) set_OnDragDrop(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TDragOverEvent get_OnDragOver() => FOnDragOver;
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnDragOver(TDragOverEvent Value) => FOnDragOver = Value;
		protected internal event TDragOverEvent OnDragOver
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { set_OnDragOver(value); }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { if (object.Equals(get_OnDragOver(), value)) set_OnDragOver(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TStartDragEvent get_OnStartDrag() => FOnStartDrag;
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnStartDrag(TStartDragEvent Value) => FOnStartDrag = Value;
		protected internal event TStartDragEvent OnStartDrag
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { set_OnStartDrag(value); }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { if (object.Equals(get_OnStartDrag(), value)) set_OnStartDrag(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TEndDragEvent get_OnEndDrag() => FOnEndDrag;
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnEndDrag(TEndDragEvent Value) => FOnEndDrag = Value;
		protected internal event TEndDragEvent OnEndDrag
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { set_OnEndDrag(value); }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { if (object.Equals(get_OnEndDrag(), value)) set_OnEndDrag(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TStartDockEvent get_OnStartDock() => FOnStartDock;
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnStartDock(TStartDockEvent Value) => FOnStartDock = Value;
		protected internal event TStartDockEvent OnStartDock
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { set_OnStartDock(value); }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { if (object.Equals(get_OnStartDock(), value)) set_OnStartDock(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TEndDragEvent get_OnEndDock() => FOnEndDock;
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnEndDock(TEndDragEvent Value) => FOnEndDock = Value;
		protected internal event TEndDragEvent OnEndDock
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { set_OnEndDock(value); }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { if (object.Equals(get_OnEndDock(), value)) set_OnEndDock(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TCanResizeEvent get_OnCanResize() => FOnCanResize;
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnCanResize(TCanResizeEvent Value) => FOnCanResize = Value;
		protected internal event TCanResizeEvent OnCanResize
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { set_OnCanResize(value); }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { if (object.Equals(get_OnCanResize(), value)) set_OnCanResize(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TConstrainedResizeEvent get_OnConstrainedResize() => FOnConstrainedResize;
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnConstrainedResize(TConstrainedResizeEvent Value) => FOnConstrainedResize = Value;
		protected internal event TConstrainedResizeEvent OnConstrainedResize
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { set_OnConstrainedResize(value); }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { if (object.Equals(get_OnConstrainedResize(), value)) set_OnConstrainedResize(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TContextPopupEvent get_OnContextPopup() => FOnContextPopup;
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnContextPopup(TContextPopupEvent Value) => FOnContextPopup = Value;
		protected internal event TContextPopupEvent OnContextPopup
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { set_OnContextPopup(value); }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { if (object.Equals(get_OnContextPopup(), value)) set_OnContextPopup(null); }
		}

		static TControl()
		{
			// Makes sure the static state of Controls exists before any TControl is used.
			RuntimeHelpers.RunClassConstructor(typeof(Controls).TypeHandle);
		}

		/// <summary>
		/// Set at the end of Dispose; a true value makes later Dispose calls do nothing.
		/// </summary>
		protected internal bool Disposed_;

		[MessageMethod(71)]
		public virtual void WMWindowPosChanged(ref TWMWindowPosMsg Message)
		{
			object M = Message;
			DefaultHandler(ref M);
			Message = M as TWMWindowPosMsg;
		}

		[MessageMethod(123)]
		public virtual void WMContextMenu(ref TWMContextMenu Message)
		{
			// A message that is already answered, or one arriving at design time, is left alone.
			if (Message.Result != IntPtr.Zero || (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) return;
			TPoint Pt, TempPt;
			Pt.X = Message.Pos.X;
			Pt.Y = Message.Pos.Y;
			// (-1, -1) marks a keyboard request, and that position is passed on unchanged. Any
			// other position is converted to client coordinates.
			bool ByKeyboard = Pt.X == -1 && Pt.Y == -1;
			TempPt = ByKeyboard ? Pt : ScreenToClient(Pt);
			bool Handled = false;
			DoContextPopup(TempPt, ref Handled);
			// A handler that sets Handled stops the popup and marks the message as answered.
			if (Handled)
			{
				Message.Result = (IntPtr)1;
				return;
			}
			TPopupMenu LPopupMenu = GetPopupMenu();
			// Only a menu with AutoPopup is shown. From the keyboard it appears at the control's
			// top left, in screen coordinates.
			if (LPopupMenu != null && LPopupMenu.AutoPopup)
			{
				LPopupMenu.PopupComponent = this;
				if (ByKeyboard) Pt = ClientToScreen(Types.Point(0, 0));
				LPopupMenu.Popup(Pt.X, Pt.Y);
				Message.Result = (IntPtr)1;
			}
			// A message still unanswered goes to DefaultHandler.
			if (Message.Result == IntPtr.Zero)
			{
				object M = Message;
				DefaultHandler(ref M);
				Message = M as TWMContextMenu;
			}
		}

		[MessageMethod(45069)]
		public virtual void CMColorChanged(ref TMessage Message) => Invalidate();

		[MessageMethod(45070)]
		public virtual void CMFontChanged(ref TMessage Message) => Invalidate();

		[MessageMethod(45084)]
		public virtual void CMDesignHitTest(ref TWMMouse Message)
		{
			object M = Message;
			DefaultHandler(ref M);
			Message = M as TWMMouse;
		}

		[MessageMethod(45109)]
		public virtual void CMSysFontChanged(ref TMessage Message)
		{
			if (FDesktopFont)
			{
				// FontChanged, hooked to the font's OnChange, turns FDesktopFont off, so the flag
				// is set again after the icon font is taken.
				Font = Forms.Screen.IconFont;
				FDesktopFont = true;
			}
		}

		[MessageMethod(45116)]
		public virtual void CMBiDiModeChanged(ref TMessage Message)
		{
			// Repaints only under a MiddleEast locale and only when WParam is zero.
			if (SysUtils.SysLocale.MiddleEast && Message.WParam == IntPtr.Zero) Invalidate();
		}

	}
}
