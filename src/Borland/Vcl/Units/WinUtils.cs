/*
 * Wraps Win32 for managed code: hidden utility windows whose messages go to a managed method,
 * copying between byte arrays and structures, module handles and the startup show state.
 * AllocateHWnd registers the shared window class when it is missing, creates a zero-size popup,
 * and subclasses it with a delegate built by MakeObjectInstance. Instances holds that delegate
 * under the window handle until DeallocateHWnd clears it. The static constructor fills
 * UtilWindowClass and the default window procedure delegate before any static member is first
 * used.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Delphi.Units;

namespace Borland.Vcl.Units{
  public sealed class WinUtils{
    private class TypeReferences {
      private TWndMethod TWndMethod;
      private TSafeModuleHandle TSafeModuleHandle;
    }

    [DllImportAttribute("kernel32.dll", EntryPoint="GetStartupInfo", CharSet=CharSet.Auto, SetLastError=true)]
    internal static extern void _GetStartupInfo(ref _STARTUPINFO lpStartupInfo);
    internal static TFNWndProc DefWindowProcDelegate; //static constructor created
    internal static tagWNDCLASS UtilWindowClass;
    /// <summary>
    /// Maps each window handle to its subclassing delegate, so the delegate stays referenced while
    /// native code can still call it.
    /// </summary>
    internal static System.Collections.Hashtable Instances;

    /// <summary>
    /// Wraps Method in a WndProcHandler and returns that object's WndProc as the callback.
    /// </summary>
    public static TFNWndProc MakeObjectInstance(TWndMethod Method){
      var utilityWindowProc = new WndProcHandler(Method);   
      return utilityWindowProc.WndProc;
    }

    public static void FreeObjectInstance(TFNWndProc ObjectInstance){
    }

	[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, UnmanagedCode=true)]
	[return: THandle() ]
	public static IntPtr AllocateHWnd(TWndMethod Method){
		UtilWindowClass.lpfnWndProc = DefWindowProcDelegate;
		UtilWindowClass.hInstance = HInstance();
		// The app domain hash code is appended, for example TPUtilWindow.12345678, so each domain
		// registers its own class.
		UtilWindowClass.lpszClassName = SysUtils.Format("%s.%d", new object[] { "TPUtilWindow", System.AppDomain.CurrentDomain.GetHashCode() });
		TWndClassInfo var_classInfo = new TWndClassInfo();
		// Registers only when the lookup fails, so later calls reuse the class.
		if (Windows.GetClassInfo(HInstance(), UtilWindowClass.lpszClassName, out var_classInfo) == 0) {
			Windows.RegisterClass(ref UtilWindowClass);
		}
		// Creates a popup with zero size, no parent and no title.
		IntPtr wndHandle = Windows.CreateWindowEx((uint)(WS.WS_EX_TOOLWINDOW), UtilWindowClass.lpszClassName, "", WS.WS_POPUP, 0, 0, 0, 0, (IntPtr)(0), (IntPtr)(0), HInstance(), (IntPtr)(0));
		// A window made with a null Method keeps the default window procedure.
		if (Method != null) {
			TFNWndProc wndProcInstance = MakeObjectInstance(Method);
			if (Instances == null) 
				Instances = new System.Collections.Hashtable();

			// Stored before SetWindowLong, so the delegate is already referenced when native code
			// receives it.
			Instances[wndHandle] = wndProcInstance;
			Windows.SetWindowLong(wndHandle, GWL.GWL_WNDPROC, wndProcInstance);
		}
		return wndHandle;
	}

    [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, UnmanagedCode=true)]
    public static void DeallocateHWnd([THandle()] IntPtr Wnd){
      Windows.DestroyWindow(Wnd);
      if (Instances != null) Instances[Wnd] = null;
    }

    [return: THandle()]
    public static IntPtr PointToLParam(TPoint P){
      // Packs X into the low 16 bits and Y into the high 16 bits: X=10 and Y=3 give 0x0003000A.
      // Coordinates beyond 16 bits are cut off.
      return (IntPtr)((Int32)((P.X & 0xFFFF) | (Int32)((UInt32)(P.Y) << 16)));
    }

    public static int CmdShow(){
      int RESULT = SW.SW_SHOWDEFAULT;
      var var_startupInfo = new _STARTUPINFO();
      // cb must hold the structure size before the call.
      var_startupInfo.cb = (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(_STARTUPINFO));
      _GetStartupInfo(ref var_startupInfo);
      // wShowWindow counts only when STARTF_USESHOWWINDOW is set; otherwise SW_SHOWDEFAULT is
      // returned.
      if ((var_startupInfo.dwFlags & STARTF.STARTF_USESHOWWINDOW) != 0) RESULT = var_startupInfo.wShowWindow;
      return RESULT;
    }

    public static object BytesToStructure([In()] byte[] Bytes, Type AType){
      var num = System.Runtime.InteropServices.Marshal.SizeOf(AType);
      var intPtr = Marshal.AllocHGlobal(num);
      object result;
      try {
        // Copies exactly SizeOf(AType) bytes from the start of Bytes, so Bytes must be at least
        // that long.
        Marshal.Copy(Bytes, 0, intPtr, num);
        result = Marshal.PtrToStructure(intPtr, AType);
      }finally{
          Marshal.FreeHGlobal(intPtr);
      }

      return result;
    }

    public static byte[] StructureToBytes([In()] object Struct){
      byte[] RESULT = null;
      var intPtr = Marshal.AllocHGlobal(Marshal.SizeOf(Struct.GetType()));
      try {
        // The structure goes through a temporary unmanaged buffer into an array of the same size;
        // finally frees the buffer even on failure.
        Marshal.StructureToPtr(Struct, intPtr, false);
        Borland.Delphi.Units.System.SetBytesLength(ref RESULT, Marshal.SizeOf(Struct.GetType()));
        Marshal.Copy(intPtr, RESULT, 0, RESULT != null ? RESULT.Length : 0);
      }finally{
          Marshal.FreeHGlobal(intPtr);
      }

      return RESULT;
    }

    [return: THandle()]
    public static IntPtr HInstance(){
      // Uses the assembly that called this method; when AllocateHWnd calls it, that is this
      // assembly.
      return Marshal.GetHINSTANCE(Assembly.GetCallingAssembly().GetModules()[0]);
    }

    [return: THandle()]
    public static IntPtr MainInstance(){
      // Libraries get zero; executables get the entry assembly's first module.
      if (Borland.Delphi.Units.System.IsLibrary() == false)
        return Marshal.GetHINSTANCE(Assembly.GetEntryAssembly().GetModules()[0]);
      return (IntPtr)(0);
    }

    public static void BindProcAddress(ref object Proc, Type ProcType, [THandle()] IntPtr LibHandle, [In()] string EntryPoint){
      var gptr = Windows.GetProcAddress(LibHandle, EntryPoint);
      // If the export is not found, Proc keeps its previous value.
      if (gptr != IntPtr.Zero){
        Proc = Marshal.GetDelegateForFunctionPointer(gptr, ProcType);
      }
    }

    static WinUtils () {
      UtilWindowClass = new tagWNDCLASS();
      UtilWindowClass.style = (uint)(0);
      UtilWindowClass.lpfnWndProc = null;
      UtilWindowClass.cbClsExtra = 0;
      UtilWindowClass.cbWndExtra = 0;
      UtilWindowClass.hInstance = (IntPtr)(0);
      UtilWindowClass.hIcon = (IntPtr)(0);
      UtilWindowClass.hCursor = (IntPtr)(0);
      UtilWindowClass.hbrBackground = (IntPtr)(0);
      UtilWindowClass.lpszMenuName = "";
      UtilWindowClass.lpszClassName = "TPUtilWindow";
      // Runs after the class record is filled, so AllocateHWnd finds both set.
      InitDefWindowProcDelegate();
    }

    public static void InitDefWindowProcDelegate () {
        DefWindowProcDelegate = new TFNWndProc(Windows.DefWindowProc);
    }
  }
}
