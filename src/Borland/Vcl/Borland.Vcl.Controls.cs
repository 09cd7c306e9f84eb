/*
 * Keeps device contexts for control canvases and lets them be released when their window goes
 * away. THwndWrapper holds a window handle and a list of TFinalizeHWNDNotify callbacks, and
 * CallNotifies invokes each callback with the handle and then frees the list.
 * TControlCanvas.CreateHandle gets a DC from its control and stores it in a TCanvasDC. It
 * registers that object's FinalizeNotify delegate on the wrapper and adds the canvas to the shared
 * CanvasList while the list is locked. FreeHandle undoes these steps, and FinalizeNotify releases
 * the DC itself when the window is finalized first; both paths zero FDC, which stops the other
 * from releasing it again. Each nested Meta class is a class-reference object whose Create builds
 * a new instance.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;



namespace Borland.Vcl
{
	/// <summary>
	/// D#2 Class THwndWrapper declared in Borland.Vcl.Controls
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class THwndWrapper
	{
		/// <summary>
		/// Callbacks to run when the window handle is finalized. RegisterFinalizeNotify creates the
		/// list on demand, and CallNotifies frees it and leaves the field null.
		/// </summary>
		internal TList FNotifies;
		
		/// <summary>
		/// D#2 Field THwndWrapper.ObjInstance declared in Borland.Vcl.Controls
		/// </summary>
		public TFNWndProc FObjInstance;
		
		/// <summary>
		/// D#2 Field THwndWrapper.Handle declared in Borland.Vcl.Controls
		/// </summary>
		public IntPtr Handle;
		
		/// <summary>
		/// D#3 Method THwndWrapper.CallNotifies declared in Borland.Vcl.Controls
		/// </summary>
		protected void  CallNotifies()
		{
			// Null means nothing was registered or the list was already used up, and then no
			// callback is called.
			if (FNotifies != null)
			{
				int I;
				
				// The bound is taken once before the loop. With an empty list stop is -1 and no
				// callback runs. Each entry is cast back to TFinalizeHWNDNotify, the type
				// RegisterFinalizeNotify adds.
				int stop = FNotifies.Count - 1;
				for (I = 0; I <= stop; I++)
					(FNotifies[I] as TFinalizeHWNDNotify).Invoke(Handle);
                // FreeAndNil takes a ref object, so the list goes through a local and is read
                // back. FNotifies ends up null, so a second call does nothing and a later
                // registration starts a fresh list.
                object _o = FNotifies; Borland.Vcl.Units.SysUtils.FreeAndNil(ref _o); FNotifies = _o as TList;
			}
		}
		
		/// <summary>
		/// D#3 Method THwndWrapper.RegisterFinalizeNotify declared in Borland.Vcl.Controls
		/// </summary>
		public void  RegisterFinalizeNotify(TFinalizeHWNDNotify Proc)
		{
			// The list is created on first registration.
			if (FNotifies == null) FNotifies = new TList();
			// Duplicates are not checked, so registering the same delegate twice adds two entries
			// and it is invoked twice.
			FNotifies.Add((object) Proc as object);
		}
		
		/// <summary>
		/// D#3 Method THwndWrapper.UnregisterFinalizeNotify declared in Borland.Vcl.Controls
		/// </summary>
		public void  UnregisterFinalizeNotify(TFinalizeHWNDNotify Proc)
		{
			// Remove drops one matching entry. With no list there is nothing to remove.
			if (FNotifies != null) FNotifies.Remove((object) Proc as object);
		}
		/// <summary>
		/// Free and the class-reference members below forward to TObjectHelper. The static ones
		/// take the metaclass object as Self.
		/// </summary>
		public void Free() => TObjectHelper.Free(this);
		
		[return:TAliasType(typeof(ClassReference))]
		public ClassReference ClassType() => TObjectHelper.ClassType(this);
		
		[TMethod(4u)]
		public static string ClassName(MetaTHwndWrapper Self) => TObjectHelper.ClassName(Self);
		
		[TMethod(4u)]
		public static bool ClassNameIs(MetaTHwndWrapper Self, [In]string Name) => TObjectHelper.ClassNameIs(Self, Name);
		
		[TMethod(4u)]
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference ClassParent(MetaTHwndWrapper Self) => TObjectHelper.ClassParent(Self);
		
		[TMethod(4u)]
		public static System.Type ClassInfo(MetaTHwndWrapper Self) => TObjectHelper.ClassInfo(Self);
		
		[TMethod(4u)]
		public static bool InheritsFrom(MetaTHwndWrapper Self, ClassReference AClass) => TObjectHelper.InheritsFrom(Self, AClass);
		
		[TMethod(4u)]
		public static System.Reflection.MemberInfo MethodAddress(MetaTHwndWrapper Self, [In]string AName) => TObjectHelper.MethodAddress(Self, AName);
		
		[TMethod(4u)]
		public static string MethodName(MetaTHwndWrapper Self, System.Reflection.MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);
		public object FieldAddress([In]string AName) => TObjectHelper.FieldAddress(this, AName);
		
		public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);
		/// <summary>
		/// Forces the class constructor of Borland.Vcl.Units.Controls to run before this type is
		/// first used.
		/// </summary>
		static THwndWrapper()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls)
				.TypeHandle);
		}
		
		/// <summary>
		/// D#3 Methodclass THwndWrapper.MetaTHwndWrapper declared in Borland.Vcl.Controls
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTHwndWrapper : Borland.Delphi.ClassReference
		{
			/// <summary>
			/// Shared class-reference object for THwndWrapper.
			/// </summary>
			public static MetaTHwndWrapper Instance = new MetaTHwndWrapper();
			
			/// <summary>
			/// D#3 Constructor THwndWrapper.MetaTHwndWrapper.Create declared in Borland.Vcl.Controls
			/// </summary>
			public MetaTHwndWrapper() => FInstanceTypeHandle = typeof(THwndWrapper).TypeHandle;
			/// <summary>
			/// Runs THwndWrapper's static constructor, and through it the unit's, before the
			/// metaclass is used.
			/// </summary>
			static MetaTHwndWrapper()
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(THwndWrapper).TypeHandle);
			}
			
			/// <summary>
			/// Virtual constructor: creating through the class reference gives a new THwndWrapper.
			/// </summary>
			virtual public object Create() => new THwndWrapper();
		}
	}
	
	/// <summary>
	/// D#2 Class TControlCanvas declared in Borland.Vcl.Controls
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TControlCanvas : TCanvas
	{
		/// <summary>
		/// Control whose DC the canvas draws on. When it is null, CreateHandle falls back to
		/// TCanvas's own handle creation.
		/// </summary>
		internal TControl FControl;
		/// <summary>
		/// Created on the first CreateHandle and then kept. It holds the DC, the wrapper of the
		/// window the DC came from, and the finalize callback.
		/// </summary>
		internal TCanvasDC FDeviceContext;
		internal void  SetControl(TControl AControl)
		{
			// Switching to another control releases the old control's DC first. Setting the same
			// control keeps the current DC.
			if (!object.Equals(FControl, AControl))
			{
				FreeHandle();
				FControl = AControl;
			}
		}
		
		[UIPermissionAttribute(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		protected internal override void  CreateHandle()
		{
			if (FControl == null) base.CreateHandle();
			else
			{
				if (FDeviceContext == null) FDeviceContext = new TCanvasDC();
				// An existing DC is reused, and a new one is fetched only when FDC is zero.
				if (THandleHelper.op_Equality(FDeviceContext.FDC, 0L))
				{
					// The shared list stays locked while its count is checked and this canvas is
					// added. The finally unlocks it even if GetDeviceContext throws.
					TList Lst = Borland.Vcl.Units.Controls.CanvasList.LockList();
					try
					{
						// With four or more canvases already in the list, FreeDeviceContext is
						// called before taking a new DC. For example, a fifth canvas triggers it
						// when the list holds four.
						if (Lst.Count >= 4) Borland.Vcl.Units.Controls.FreeDeviceContext();
						// GetDeviceContext may set FWindowHandle through the ref parameter. That
						// value decides below whether a finalize callback is registered.
						FDeviceContext.FDC = FControl.GetDeviceContext(ref FDeviceContext.FWindowHandle);
						// If the window is finalized while this canvas still holds the DC, the
						// callback releases it.
						if (FDeviceContext.FWindowHandle != null) FDeviceContext.FWindowHandle.RegisterFinalizeNotify(FDeviceContext.FNotifyDelegate);
						Lst.Add(this);
					}
					finally
					{
						Borland.Vcl.Units.Controls.CanvasList.UnlockList();
					}
				}
				// Handle is set whether the DC is new or reused, and the text flags are then
				// synced to the control's reading order.
				Handle = FDeviceContext.FDC;
				UpdateTextFlags();
			}
		}
		
		/// <summary>
		/// FreeHandle runs before base.Dispose, so the DC is released and the canvas is off
		/// CanvasList before TCanvas tears down. Disposed_ makes repeated calls do nothing.
		/// </summary>
		public override void  Dispose()
		{
			if (!Disposed_)
			{
				FreeHandle();
				base.Dispose();
				Disposed_ = true;
			}
		}
		
		/// <summary>
		/// D#3 Method TControlCanvas.FreeHandle declared in Borland.Vcl.Controls
		/// </summary>
		[UIPermissionAttribute(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		public void  FreeHandle()
		{
			// Nothing happens when no DC was taken or it is already released, for example by
			// FinalizeNotify.
			if (FDeviceContext != null && THandleHelper.op_Inequality(FDeviceContext.FDC, 0L))
			{
				// Handle is cleared first, so the canvas no longer draws through the DC that is
				// being released.
				Handle = IntPtr.Zero;
				// Takes the canvas off the shared list that CreateHandle added it to.
				Borland.Vcl.Units.Controls.CanvasList.Remove(this);
				if (FDeviceContext.FWindowHandle != null)
				{
					// The callback is dropped before ReleaseDC so the wrapper will not release
					// this DC again. The DC is released against the window it came from, or
					// against a zero window when none was recorded.
					FDeviceContext.FWindowHandle.UnregisterFinalizeNotify(FDeviceContext.FNotifyDelegate);
                    Borland.Vcl.Units.Windows.ReleaseDC(FDeviceContext.FWindowHandle.Handle, FDeviceContext.FDC);
				}
				else Borland.Vcl.Units.Windows.ReleaseDC(IntPtr.Zero, FDeviceContext.FDC);
				// A zero FDC marks the holder empty, so the next CreateHandle fetches a new DC.
				FDeviceContext.FDC = IntPtr.Zero;
			}
		}
		
		/// <summary>
		/// D#3 Method TControlCanvas.UpdateTextFlags declared in Borland.Vcl.Controls
		/// </summary>
		public void  UpdateTextFlags()
		{
			// Sets bit 0x80 of TextFlags when the control reads right to left and clears it
			// otherwise. Without a control the flags are left as they are.
			if (Control != null)
				if (Control.UseRightToLeftReading()) TextFlags |= 0x80;
				else TextFlags &= ~0x80;
		}
		
		/// <summary>
		/// D#2 Property TControlCanvas.Control declared in Borland.Vcl.Controls
		/// </summary>
		[Browsable(false)]
		public TControl Control
		{
			get
			{
				return FControl;
			}
			// Goes through SetControl, so a change of control releases the held DC.
			set
			{
				SetControl(value);
			}
		}
		/// <summary>
		/// Forces the Controls unit's class constructor to run before this type is first used.
		/// </summary>
		static TControlCanvas()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls)
				.TypeHandle);
		}
		
		/// <summary>
		/// D#3 Methodclass TControlCanvas.MetaTControlCanvas declared in Borland.Vcl.Controls
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTControlCanvas : Borland.Vcl.TCanvas.MetaTCanvas
		{
			public static TControlCanvas.MetaTControlCanvas Instance = new MetaTControlCanvas();
			
			/// <summary>
			/// D#3 Constructor TControlCanvas.MetaTControlCanvas.Create declared in Borland.Vcl.Controls
			/// </summary>
			public MetaTControlCanvas()
			{
				FInstanceTypeHandle = typeof(TControlCanvas).TypeHandle;
				// Links this class reference to TCanvas's metaclass instance as its parent.
				FClassParent = Borland.Vcl.TCanvas.MetaTCanvas.Instance;
			}
			static MetaTControlCanvas()
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TControlCanvas).TypeHandle);
			}
			
			/// <summary>
			/// Virtual constructor used when a TControlCanvas is created through its class
			/// reference.
			/// </summary>
			virtual public object Create()
			{
				return new TControlCanvas();
			}
		}
	}
	
	/// <summary>
	/// D#2 Class TCanvasDC declared in Borland.Vcl.Controls
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TCanvasDC
	{
		
		/// <summary>
		/// D#2 Field TCanvasDC.DC declared in Borland.Vcl.Controls
		/// </summary>
		internal IntPtr FDC;
		
		/// <summary>
		/// D#2 Field TCanvasDC.WindowHandle declared in Borland.Vcl.Controls
		/// </summary>
		internal THwndWrapper FWindowHandle;
		/// <summary>
		/// Bound once in the constructor. The same instance is passed to RegisterFinalizeNotify and
		/// UnregisterFinalizeNotify, so the wrapper's list can find it.
		/// </summary>
		internal TFinalizeHWNDNotify FNotifyDelegate;
		
		/// <summary>
		/// D#3 Method TCanvasDC.FinalizeNotify declared in Borland.Vcl.Controls
		/// </summary>
		protected void  FinalizeNotify([THandle]IntPtr Handle)
		{
			// Called through THwndWrapper.CallNotifies. The DC is released against the wrapper's
			// Handle only while one is held, and FDC is zeroed so FreeHandle skips its own
			// release.
			if (FWindowHandle != null && THandleHelper.op_Inequality(FDC, 0L))
			{
                Borland.Vcl.Units.Windows.ReleaseDC(FWindowHandle.Handle, FDC);
				FDC = IntPtr.Zero;
			}
			// With the wrapper reference dropped, a later FreeHandle neither unregisters nor
			// releases through it.
			FWindowHandle = null;
		}
		/// <summary>
		/// Creates the delegate that ties the window's finalization to this holder's
		/// FinalizeNotify.
		/// </summary>
		public TCanvasDC() => FNotifyDelegate = new TFinalizeHWNDNotify(FinalizeNotify);
		public void Free() => TObjectHelper.Free(this);
		
		[return:TAliasType(typeof(ClassReference))]
		public ClassReference ClassType() => TObjectHelper.ClassType(this);
		
		[TMethod(4u)]
		public static string ClassName(MetaTCanvasDC Self) => TObjectHelper.ClassName(Self);
		
		[TMethod(4u)]
		public static bool ClassNameIs(MetaTCanvasDC Self, [In]string Name) => TObjectHelper.ClassNameIs(Self, Name);
		
		[TMethod(4u)]
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference ClassParent(MetaTCanvasDC Self) => TObjectHelper.ClassParent(Self);
		
		[TMethod(4u)]
		public static System.Type ClassInfo(MetaTCanvasDC Self) => TObjectHelper.ClassInfo(Self);
		
		[TMethod(4u)]
		public static bool InheritsFrom(MetaTCanvasDC Self, ClassReference AClass) => TObjectHelper.InheritsFrom(Self, AClass);
		
		[TMethod(4u)]
		public static System.Reflection.MemberInfo MethodAddress(MetaTCanvasDC Self, [In]string AName) => TObjectHelper.MethodAddress(Self, AName);
		
		[TMethod(4u)]
		public static string MethodName(MetaTCanvasDC Self, System.Reflection.MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);
		public object FieldAddress([In]string AName) => TObjectHelper.FieldAddress(this, AName);
		
		public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);
		/// <summary>
		/// Forces the Controls unit's class constructor to run before this type is first used.
		/// </summary>
		static TCanvasDC()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls)
				.TypeHandle);
		}
		
		/// <summary>
		/// D#3 Methodclass TCanvasDC.MetaTCanvasDC declared in Borland.Vcl.Controls
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTCanvasDC : Borland.Delphi.ClassReference
		{
			/// <summary>
			/// Shared class-reference object for TCanvasDC.
			/// </summary>
			public static TCanvasDC.MetaTCanvasDC Instance = new MetaTCanvasDC();
			
			/// <summary>
			/// D#3 Constructor TCanvasDC.MetaTCanvasDC.Create declared in Borland.Vcl.Controls
			/// </summary>
			public MetaTCanvasDC() => FInstanceTypeHandle = typeof(TCanvasDC).TypeHandle;
			/// <summary>
			/// Runs TCanvasDC's static constructor before the metaclass is used.
			/// </summary>
			static MetaTCanvasDC()
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCanvasDC).TypeHandle);
			}
			
			/// <summary>
			/// Virtual constructor: creating through the class reference gives a new TCanvasDC.
			/// </summary>
			virtual public object Create() => new TCanvasDC();
		}
	}
}
