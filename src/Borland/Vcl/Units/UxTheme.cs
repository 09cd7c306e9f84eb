/*
 * Wraps visual-styles drawing and query functions from uxtheme.dll so callers can use them whether
 * or not that library is present. Each wrapper calls its private P/Invoke counterpart when
 * ThemeLibraryAvailable is set. Otherwise it returns a fixed fallback value and, on the first call
 * only, runs InitThemeLibrary and retries if the probe found the library. The two static flags are
 * shared by every wrapper: ThemeLibraryChecked stops the probe from repeating, and
 * ThemeLibraryAvailable records its outcome. UseThemes combines two wrappers into one yes/no
 * answer, but it reads the availability flag directly and never starts the probe itself.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;

namespace Borland.Vcl.Units
{
	/// <summary>
	/// Holds only static members, so all wrappers see the same two flags. The underscore-prefixed
	/// externs are reached through the wrappers, which keep the native library from being touched
	/// before the probe has found it.
	/// </summary>
	internal 
	sealed
	class UxTheme
	{
		/// <summary>
		/// Set once InitThemeLibrary has probed for the visual-styles library, loaded or not.
		/// </summary>
		internal static bool ThemeLibraryChecked;

		/// <summary>
		/// Whether the probe found the visual-styles library.
		/// </summary>
		internal static bool ThemeLibraryAvailable;

		/// <summary>
		/// Returns the native theme handle. On fallback it returns the failure number cast to
		/// IntPtr, which is non-zero rather than IntPtr.Zero.
		/// </summary>
		[return: THandle]
		internal static IntPtr OpenThemeData([THandle] IntPtr hwnd, string pszClassList) 
		{
			IntPtr Result = default(IntPtr);
			if (ThemeLibraryAvailable) 
			{
				Result = _OpenThemeData(hwnd, pszClassList);
			} 
			else 
			{
				// The same constant serves as the failure result in every HRESULT-style wrapper
				// below, so callers can test for it uniformly.
				Result = (IntPtr)(-2147467263);
				// Only a call made before any probe gets here. Once InitThemeLibrary has run and
				// found nothing, every later call returns the fallback at once without probing
				// again.
				if (!ThemeLibraryChecked) 
				{
					InitThemeLibrary();
					if (ThemeLibraryAvailable) 
					{
						// The retry repeats the available-path call, so the first call after a
						// successful probe gives a real result instead of the fallback.
						Result = _OpenThemeData(hwnd, pszClassList);
					}
				}
			}
			return Result;
		}


		/// <summary>
		/// Follows the same guard-probe-retry pattern, and its fallback is the failure code rather
		/// than a silent success.
		/// </summary>
		[return: HRESULT]
		internal static int CloseThemeData([THandle] IntPtr hTheme) 
		{
			int Result = default(int);
			if (ThemeLibraryAvailable) Result = _CloseThemeData(hTheme); else 
			{
				Result = -2147467263;
				if (!ThemeLibraryChecked) 
				{
					InitThemeLibrary();
					if (ThemeLibraryAvailable) Result = _CloseThemeData(hTheme);
				}
			}
			return Result;
		}


		/// <summary>
		/// pRect arrives by value, so the ref handed to the native call points at this method's
		/// copy, and any write the native side makes is not seen by the caller.
		/// </summary>
		[return: HRESULT]
		internal static int DrawThemeText([THandle] IntPtr hTheme, [THandle] IntPtr hdc, int iPartId, int iStateId, string pszText, int iCharCount, uint dwTextFlags, uint dwTextFlags2, [In] TRect pRect) 
		{
			int Result = default(int);
			if (ThemeLibraryAvailable) Result = _DrawThemeText(hTheme, hdc, iPartId, iStateId, pszText, iCharCount, dwTextFlags, dwTextFlags2, ref pRect); else 
			{
				Result = -2147467263;
				if (!ThemeLibraryChecked) 
				{
					InitThemeLibrary();
					if (ThemeLibraryAvailable) Result = _DrawThemeText(hTheme, hdc, iPartId, iStateId, pszText, iCharCount, dwTextFlags, dwTextFlags2, ref pRect);
				}
			}
			return Result;
		}


		/// <summary>
		/// Returns the content rectangle through pContentRect, computed natively from pBoundingRect
		/// for the given part and state.
		/// </summary>
		[return: HRESULT]
		internal static int GetThemeBackgroundContentRect([THandle] IntPtr hTheme, [THandle] IntPtr hdc, int iPartId, int iStateId, [In] TRect pBoundingRect, out TRect pContentRect) 
		{
			int Result = default(int);
			if (ThemeLibraryAvailable) Result = _GetThemeBackgroundContentRect(hTheme, hdc, iPartId, iStateId, ref pBoundingRect, out pContentRect); else 
			{
				Result = -2147467263;
				// C# requires an out argument to be assigned on every path, so the fallback sets
				// an all-zero rectangle. A successful retry then overwrites it.
				pContentRect = default(TRect);
				if (!ThemeLibraryChecked) 
				{
					InitThemeLibrary();
					if (ThemeLibraryAvailable) Result = _GetThemeBackgroundContentRect(hTheme, hdc, iPartId, iStateId, ref pBoundingRect, out pContentRect);
				}
			}
			return Result;
		}


		/// <summary>
		/// Overload for callers with a clip rectangle. The rectangle is copied in by value and then
		/// passed by ref, as in DrawThemeText.
		/// </summary>
		[return: HRESULT]
		internal static int DrawThemeBackground([THandle] IntPtr hTheme, [THandle] IntPtr hdc, int iPartId, int iStateId, [In] TRect pRect, [In] TRect pClipRect) 
		{
			int Result = default(int);
			if (ThemeLibraryAvailable) Result = _DrawThemeBackground(hTheme, hdc, iPartId, iStateId, ref pRect, ref pClipRect); else 
			{
				Result = -2147467263;
				if (!ThemeLibraryChecked) 
				{
					InitThemeLibrary();
					if (ThemeLibraryAvailable) Result = _DrawThemeBackground(hTheme, hdc, iPartId, iStateId, ref pRect, ref pClipRect);
				}
			}
			return Result;
		}


		/// <summary>
		/// Overload taking the clip rectangle as a raw pointer, so a caller can pass IntPtr.Zero to
		/// send a null pointer, which a ref TRect cannot express.
		/// </summary>
		[return: HRESULT]
		internal static int DrawThemeBackground([THandle] IntPtr hTheme, [THandle] IntPtr hdc, int iPartId, int iStateId, [In] TRect pRect, IntPtr pClipRect) 
		{
			int Result = default(int);
			if (ThemeLibraryAvailable) Result = _DrawThemeBackground(hTheme, hdc, iPartId, iStateId, ref pRect, pClipRect); else 
			{
				Result = -2147467263;
				if (!ThemeLibraryChecked) 
				{
					InitThemeLibrary();
					if (ThemeLibraryAvailable) Result = _DrawThemeBackground(hTheme, hdc, iPartId, iStateId, ref pRect, pClipRect);
				}
			}
			return Result;
		}


		/// <summary>
		/// prc is a raw pointer, so IntPtr.Zero passes a null pointer. eSize is marshalled as the
		/// THEMESIZE value and chooses which size the native call reports.
		/// </summary>
		[return: HRESULT]
		internal static int GetThemePartSize([THandle] IntPtr hTheme, [THandle] IntPtr hdc, int iPartId, int iStateId, IntPtr prc, THEMESIZE eSize, out TSize psz) 
		{
			int Result = default(int);
			if (ThemeLibraryAvailable) Result = _GetThemePartSize(hTheme, hdc, iPartId, iStateId, prc, eSize, out psz); else 
			{
				Result = -2147467263;
				// Zeroes the out size on fallback to satisfy definite assignment. A caller should
				// check the result code before using it.
				psz = default(TSize);
				if (!ThemeLibraryChecked) 
				{
					InitThemeLibrary();
					if (ThemeLibraryAvailable) Result = _GetThemePartSize(hTheme, hdc, iPartId, iStateId, prc, eSize, out psz);
				}
			}
			return Result;
		}


		/// <summary>
		/// himl and iImageIndex pass straight through. The wrapper only adds the availability
		/// guard.
		/// </summary>
		[return: HRESULT]
		internal static int DrawThemeIcon([THandle] IntPtr hTheme, [THandle] IntPtr hdc, int iPartId, int iStateId, [In] TRect pRect, [THandle] IntPtr himl, int iImageIndex) 
		{
			int Result = default(int);
			if (ThemeLibraryAvailable) Result = _DrawThemeIcon(hTheme, hdc, iPartId, iStateId, ref pRect, himl, iImageIndex); else 
			{
				Result = -2147467263;
				if (!ThemeLibraryChecked) 
				{
					InitThemeLibrary();
					if (ThemeLibraryAvailable) Result = _DrawThemeIcon(hTheme, hdc, iPartId, iStateId, ref pRect, himl, iImageIndex);
				}
			}
			return Result;
		}


		/// <summary>
		/// Unlike the HRESULT wrappers, the fallback here is a false LongBool, so a missing library
		/// reads as "not partially transparent" rather than as an error.
		/// </summary>
		internal static LongBool IsThemeBackgroundPartiallyTransparent([THandle] IntPtr hTheme, int iPartId, int iStateId) 
		{
			LongBool Result = default(LongBool);
			if (ThemeLibraryAvailable) Result = _IsThemeBackgroundPartiallyTransparent(hTheme, iPartId, iStateId); else 
			{
				Result = (LongBool)0;
				if (!ThemeLibraryChecked) 
				{
					InitThemeLibrary();
					if (ThemeLibraryAvailable) Result = _IsThemeBackgroundPartiallyTransparent(hTheme, iPartId, iStateId);
				}
			}
			return Result;
		}


		/// <summary>
		/// On success pColor holds the colour the native call wrote. On fallback it is zero.
		/// </summary>
		[return: HRESULT]
		internal static int GetThemeColor([THandle] IntPtr hTheme, int iPartId, int iStateId, int iPropId, out uint pColor) 
		{
			int Result = default(int);
			if (ThemeLibraryAvailable) Result = _GetThemeColor(hTheme, iPartId, iStateId, iPropId, out pColor); else 
			{
				Result = -2147467263;
				// Zero is assigned for definite assignment and cannot be told apart from a real
				// zero colour. Rely on the returned code instead.
				pColor = 0;
				if (!ThemeLibraryChecked) 
				{
					InitThemeLibrary();
					if (ThemeLibraryAvailable) Result = _GetThemeColor(hTheme, iPartId, iStateId, iPropId, out pColor);
				}
			}
			return Result;
		}


		/// <summary>
		/// Overload that receives the content rectangle as an out TRect. The fallback zeroes it.
		/// </summary>
		[return: HRESULT]
		internal static int DrawThemeEdge([THandle] IntPtr hTheme, [THandle] IntPtr hdc, int iPartId, int iStateId, [In] TRect pDestRect, uint uEdge, uint uFlags, out TRect pContentRect) 
		{
			int Result = default(int);
			if (ThemeLibraryAvailable) Result = _DrawThemeEdge(hTheme, hdc, iPartId, iStateId, ref pDestRect, uEdge, uFlags, out pContentRect); else 
			{
				Result = -2147467263;
				pContentRect = default(TRect);
				if (!ThemeLibraryChecked) 
				{
					InitThemeLibrary();
					if (ThemeLibraryAvailable) Result = _DrawThemeEdge(hTheme, hdc, iPartId, iStateId, ref pDestRect, uEdge, uFlags, out pContentRect);
				}
			}
			return Result;
		}


		/// <summary>
		/// Overload with a raw pointer for the content rectangle, so IntPtr.Zero can be passed when
		/// the caller does not want it back.
		/// </summary>
		[return: HRESULT]
		internal static int DrawThemeEdge([THandle] IntPtr hTheme, [THandle] IntPtr hdc, int iPartId, int iStateId, [In] TRect pDestRect, uint uEdge, uint uFlags, IntPtr pContentRect) 
		{
			int Result = default(int);
			if (ThemeLibraryAvailable) Result = _DrawThemeEdge(hTheme, hdc, iPartId, iStateId, ref pDestRect, uEdge, uFlags, pContentRect); else 
			{
				Result = -2147467263;
				if (!ThemeLibraryChecked) 
				{
					InitThemeLibrary();
					if (ThemeLibraryAvailable) Result = _DrawThemeEdge(hTheme, hdc, iPartId, iStateId, ref pDestRect, uEdge, uFlags, pContentRect);
				}
			}
			return Result;
		}


		/// <summary>
		/// prc is a raw pointer that may be IntPtr.Zero. The margins come back through pMargins,
		/// which the fallback zeroes.
		/// </summary>
		[return: HRESULT]
		internal static int GetThemeMargins([THandle] IntPtr hTheme, [THandle] IntPtr hdc, int iPartId, int iStateId, int iPropId, IntPtr prc, out _MARGINS pMargins) 
		{
			int Result = default(int);
			if (ThemeLibraryAvailable) Result = _GetThemeMargins(hTheme, hdc, iPartId, iStateId, iPropId, prc, out pMargins); else 
			{
				Result = -2147467263;
				pMargins = default(_MARGINS);
				if (!ThemeLibraryChecked) 
				{
					InitThemeLibrary();
					if (ThemeLibraryAvailable) Result = _GetThemeMargins(hTheme, hdc, iPartId, iStateId, iPropId, prc, out pMargins);
				}
			}
			return Result;
		}


		/// <summary>
		/// Both strings are marshalled under CharSet.Auto, which on NT-based Windows means UTF-16.
		/// </summary>
		[return: HRESULT]
		internal static int SetWindowTheme([THandle] IntPtr hwnd, string pszSubAppName, string pszSubIdList) 
		{
			int Result = default(int);
			if (ThemeLibraryAvailable) Result = _SetWindowTheme(hwnd, pszSubAppName, pszSubIdList); else 
			{
				Result = -2147467263;
				if (!ThemeLibraryChecked) 
				{
					InitThemeLibrary();
					if (ThemeLibraryAvailable) Result = _SetWindowTheme(hwnd, pszSubAppName, pszSubIdList);
				}
			}
			return Result;
		}


		/// <summary>
		/// Falls back to 0, which as a colour value is indistinguishable from a real result of 0,
		/// so callers cannot detect the fallback from the value alone.
		/// </summary>
		internal static uint GetThemeSysColor([THandle] IntPtr hTheme, int iColorId) 
		{
			uint Result = default(uint);
			if (ThemeLibraryAvailable) Result = _GetThemeSysColor(hTheme, iColorId); else 
			{
				Result = 0;
				if (!ThemeLibraryChecked) 
				{
					InitThemeLibrary();
					if (ThemeLibraryAvailable) Result = _GetThemeSysColor(hTheme, iColorId);
				}
			}
			return Result;
		}


		/// <summary>
		/// Fallback is a false LongBool.
		/// </summary>
		internal static LongBool GetThemeSysBool([THandle] IntPtr hTheme, int iBoolId) 
		{
			LongBool Result = default(LongBool);
			if (ThemeLibraryAvailable) Result = _GetThemeSysBool(hTheme, iBoolId); else 
			{
				Result = (LongBool)0;
				if (!ThemeLibraryChecked) 
				{
					InitThemeLibrary();
					if (ThemeLibraryAvailable) Result = _GetThemeSysBool(hTheme, iBoolId);
				}
			}
			return Result;
		}


		/// <summary>
		/// Fallback is false, so with no library the system reports no active theme.
		/// </summary>
		internal static LongBool IsThemeActive() 
		{
			LongBool Result = default(LongBool);
			if (ThemeLibraryAvailable) Result = _IsThemeActive(); else 
			{
				Result = (LongBool)0;
				if (!ThemeLibraryChecked) 
				{
					InitThemeLibrary();
					if (ThemeLibraryAvailable) Result = _IsThemeActive();
				}
			}
			return Result;
		}


		/// <summary>
		/// Fallback is false. UseThemes relies on this wrapper and IsThemeActive together.
		/// </summary>
		internal static LongBool IsAppThemed() 
		{
			LongBool Result = default(LongBool);
			if (ThemeLibraryAvailable) Result = _IsAppThemed(); else 
			{
				Result = (LongBool)0;
				if (!ThemeLibraryChecked) 
				{
					InitThemeLibrary();
					if (ThemeLibraryAvailable) Result = _IsAppThemed();
				}
			}
			return Result;
		}


		/// <summary>
		/// The rectangle is copied in and passed by ref, so changes made on the native side stay
		/// local to this method.
		/// </summary>
		[return: HRESULT]
		internal static int DrawThemeParentBackground([THandle] IntPtr hwnd, [THandle] IntPtr hdc, [In] TRect prc) 
		{
			int Result = default(int);
			if (ThemeLibraryAvailable) Result = _DrawThemeParentBackground(hwnd, hdc, ref prc); else 
			{
				Result = -2147467263;
				if (!ThemeLibraryChecked) 
				{
					InitThemeLibrary();
					if (ThemeLibraryAvailable) Result = _DrawThemeParentBackground(hwnd, hdc, ref prc);
				}
			}
			return Result;
		}


		/// <summary>
		/// Pointer overload, so IntPtr.Zero can stand for a null rectangle pointer.
		/// </summary>
		[return: HRESULT]
		internal static int DrawThemeParentBackground([THandle] IntPtr hwnd, [THandle] IntPtr hdc, IntPtr prc) 
		{
			int Result = default(int);
			if (ThemeLibraryAvailable) Result = _DrawThemeParentBackground(hwnd, hdc, prc); else 
			{
				Result = -2147467263;
				if (!ThemeLibraryChecked) 
				{
					InitThemeLibrary();
					if (ThemeLibraryAvailable) Result = _DrawThemeParentBackground(hwnd, hdc, prc);
				}
			}
			return Result;
		}


		/// <summary>
		/// Unlike DrawThemeText, pRect and pOptions are the caller's own ref variables, so any
		/// change the native call makes to them reaches the caller.
		/// </summary>
		[return: HRESULT]
		internal static int DrawThemeTextEx([THandle] IntPtr hTheme, [THandle] IntPtr hdc, int iPartId, int iStateId, string pszText, int cchText, uint dwTextFlags, ref TRect pRect, ref DTTOPTS pOptions) 
		{
			int Result = default(int);
			if (ThemeLibraryAvailable) Result = _DrawThemeTextEx(hTheme, hdc, iPartId, iStateId, pszText, cchText, dwTextFlags, ref pRect, ref pOptions); else 
			{
				Result = -2147467263;
				if (!ThemeLibraryChecked) 
				{
					InitThemeLibrary();
					if (ThemeLibraryAvailable) Result = _DrawThemeTextEx(hTheme, hdc, iPartId, iStateId, pszText, cchText, dwTextFlags, ref pRect, ref pOptions);
				}
			}
			return Result;
		}


		/// <summary>
		/// phdc is passed by ref and is written only on the native path. On fallback it keeps
		/// whatever value the caller gave it, and the returned handle is the failure number cast to
		/// IntPtr.
		/// </summary>
		[return: THandle]
		internal static IntPtr BeginBufferedPaint([THandle] IntPtr hdcTarget, ref TRect prcTarget, uint dwFormat, IntPtr pPaintParams, [THandle] ref IntPtr phdc) 
		{
			IntPtr Result = default(IntPtr);
			if (ThemeLibraryAvailable) 
			{
				Result = _BeginBufferedPaint(hdcTarget, ref prcTarget, dwFormat, pPaintParams, ref phdc);
			} 
			else 
			{
				Result = (IntPtr)(-2147467263);
				if (!ThemeLibraryChecked) 
				{
					InitThemeLibrary();
					if (ThemeLibraryAvailable) 
					{
						Result = _BeginBufferedPaint(hdcTarget, ref prcTarget, dwFormat, pPaintParams, ref phdc);
					}
				}
			}
			return Result;
		}


		/// <summary>
		/// hBufferedPaint should be the handle from BeginBufferedPaint. fUpdateTarget is forwarded
		/// unchanged as a LongBool.
		/// </summary>
		[return: HRESULT]
		internal static int EndBufferedPaint([THandle] IntPtr hBufferedPaint, LongBool fUpdateTarget) 
		{
			int Result = default(int);
			if (ThemeLibraryAvailable) Result = _EndBufferedPaint(hBufferedPaint, fUpdateTarget); else 
			{
				Result = -2147467263;
				if (!ThemeLibraryChecked) 
				{
					InitThemeLibrary();
					if (ThemeLibraryAvailable) Result = _EndBufferedPaint(hBufferedPaint, fUpdateTarget);
				}
			}
			return Result;
		}


		/// <summary>
		/// The rectangle is copied in and passed by ref. alpha covers the full byte range, 0 to
		/// 255.
		/// </summary>
		[return: HRESULT]
		internal static int BufferedPaintSetAlpha([THandle] IntPtr hBufferedPaint, [In] TRect prc, byte alpha) 
		{
			int Result = default(int);
			if (ThemeLibraryAvailable) Result = _BufferedPaintSetAlpha(hBufferedPaint, ref prc, alpha); else 
			{
				Result = -2147467263;
				if (!ThemeLibraryChecked) 
				{
					InitThemeLibrary();
					if (ThemeLibraryAvailable) Result = _BufferedPaintSetAlpha(hBufferedPaint, ref prc, alpha);
				}
			}
			return Result;
		}

		/// <summary>
		/// Probes once for uxtheme.dll and returns the recorded availability. Later calls skip the
		/// probe and only return the flag.
		/// </summary>
		internal static bool InitThemeLibrary()
		{
			if (!ThemeLibraryChecked)
			{
				// The flag is set before loading, so a failed or throwing load still counts as
				// checked and is never tried again.
				ThemeLibraryChecked = true;

				IntPtr libraryHandle = IntPtr.Zero;
				try
				{
					// The handle is used only to test presence. The extern declarations load the
					// library on their own when first called.
					libraryHandle = Windows.LoadLibrary("uxtheme.dll");
					// A non-zero handle means the library could be loaded. For example, a zero
					// handle leaves every wrapper on its fallback path from now on.
					ThemeLibraryAvailable = libraryHandle != IntPtr.Zero;
				}
				finally
				{
					// free library if loaded
					Windows.FreeLibrary(libraryHandle);
				}
			}
			// Returns the stored flag, so a repeat call reports the first probe's result even if
			// the system has changed since.
			return ThemeLibraryAvailable;
		}

		/// <summary>
		/// Reads ThemeLibraryAvailable without calling InitThemeLibrary, so it returns false until
		/// some wrapper or a direct call has run the probe.
		/// </summary>
		internal static bool UseThemes()
		{
			if (ThemeLibraryAvailable)
			{
				// Both answers must be non-zero. Because && short-circuits, IsThemeActive is not
				// called when IsAppThemed returns 0.
				return (int)IsAppThemed() != 0 && (int)IsThemeActive() != 0;
			}
			else 
			{
				return false;
			}
		}

		/// <summary>
		/// The runtime resolves each DllImport the first time it is called, so these externs stay
		/// unresolved as long as the wrappers keep to their fallbacks.
		/// SuppressUnmanagedCodeSecurity skips the per-call security stack walk, and SetLastError
		/// has the runtime record the Win32 error code after each call for
		/// Marshal.GetLastWin32Error.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport("uxtheme.dll", EntryPoint = "OpenThemeData", SetLastError = true, CharSet = CharSet.Auto)]
		[return: THandle]
		static extern internal IntPtr _OpenThemeData(
						[THandle] IntPtr hwnd,
						string pszClassList);
		[SuppressUnmanagedCodeSecurity]
		[DllImport("uxtheme.dll", EntryPoint = "CloseThemeData", SetLastError = true, CharSet = CharSet.Auto)]
		[return: HRESULT]
		static extern internal Int32 _CloseThemeData(
						[THandle] IntPtr hTheme);
		[SuppressUnmanagedCodeSecurity]
		[DllImport("uxtheme.dll", EntryPoint = "DrawThemeText", SetLastError = true, CharSet = CharSet.Auto)]
		[return: HRESULT]
		static extern internal Int32 _DrawThemeText(
						[THandle] IntPtr hTheme,
						[THandle] IntPtr hdc,
						Int32 iPartId,
						Int32 iStateId,
						string pszText,
						Int32 iCharCount,
						UInt32 dwTextFlags,
						UInt32 dwTextFlags2,
						[In] ref TRect pRect);
		[SuppressUnmanagedCodeSecurity]
		[DllImport("uxtheme.dll", EntryPoint = "GetThemeBackgroundContentRect", SetLastError = true, CharSet = CharSet.Auto)]
		[return: HRESULT]
		static extern internal Int32 _GetThemeBackgroundContentRect(
						[THandle] IntPtr hTheme,
						[THandle] IntPtr hdc,
						Int32 iPartId,
						Int32 iStateId,
						[In] ref TRect pBoundingRect,
						out TRect pContentRect);
		[SuppressUnmanagedCodeSecurity]
		[DllImport("uxtheme.dll", EntryPoint = "DrawThemeBackground", SetLastError = true, CharSet = CharSet.Auto)]
		[return: HRESULT]
		static extern internal Int32 _DrawThemeBackground(
						[THandle] IntPtr hTheme,
						[THandle] IntPtr hdc,
						Int32 iPartId,
						Int32 iStateId,
						[In] ref TRect pRect,
						[In] ref TRect pClipRect);
		/// <summary>
		/// Second signature for the same DrawThemeBackground entry point, with the clip argument as
		/// a raw pointer so it can be null.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport("uxtheme.dll", EntryPoint = "DrawThemeBackground", SetLastError = true, CharSet = CharSet.Auto)]
		[return: HRESULT]
		static extern internal Int32 _DrawThemeBackground(
						[THandle] IntPtr hTheme,
						[THandle] IntPtr hdc,
						Int32 iPartId,
						Int32 iStateId,
						[In] ref TRect pRect,
						IntPtr pClipRect);
		[SuppressUnmanagedCodeSecurity]
		[DllImport("uxtheme.dll", EntryPoint = "GetThemePartSize", SetLastError = true, CharSet = CharSet.Auto)]
		[return: HRESULT]
		static extern internal Int32 _GetThemePartSize(
						[THandle] IntPtr hTheme,
						[THandle] IntPtr hdc,
						Int32 iPartId,
						Int32 iStateId,
						IntPtr prc,
						THEMESIZE eSize,
						out TSize psz);
		[SuppressUnmanagedCodeSecurity]
		[DllImport("uxtheme.dll", EntryPoint = "DrawThemeIcon", SetLastError = true, CharSet = CharSet.Auto)]
		[return: HRESULT]
		static extern internal Int32 _DrawThemeIcon(
						[THandle] IntPtr hTheme,
						[THandle] IntPtr hdc,
						Int32 iPartId,
						Int32 iStateId,
						[In] ref TRect pRect,
						[THandle] IntPtr himl,
						Int32 iImageIndex);
		[SuppressUnmanagedCodeSecurity]
		[DllImport("uxtheme.dll", EntryPoint = "IsThemeBackgroundPartiallyTransparent", SetLastError = true, CharSet = CharSet.Auto)]
		static extern internal LongBool _IsThemeBackgroundPartiallyTransparent(
						[THandle] IntPtr hTheme,
						Int32 iPartId,
						Int32 iStateId);
		[SuppressUnmanagedCodeSecurity]
		[DllImport("uxtheme.dll", EntryPoint = "GetThemeColor", SetLastError = true, CharSet = CharSet.Auto)]
		[return: HRESULT]
		static extern internal Int32 _GetThemeColor(
						[THandle] IntPtr hTheme,
						Int32 iPartId,
						Int32 iStateId,
						Int32 iPropId,
						out UInt32 pColor);
		[SuppressUnmanagedCodeSecurity]
		[DllImport("uxtheme.dll", EntryPoint = "DrawThemeEdge", SetLastError = true, CharSet = CharSet.Auto)]
		[return: HRESULT]
		static extern internal Int32 _DrawThemeEdge(
						[THandle] IntPtr hTheme,
						[THandle] IntPtr hdc,
						Int32 iPartId,
						Int32 iStateId,
						[In] ref TRect pDestRect,
						UInt32 uEdge,
						UInt32 uFlags,
						out TRect pContentRect);
		/// <summary>
		/// Second signature for DrawThemeEdge, with a raw content-rectangle pointer in place of out
		/// TRect.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport("uxtheme.dll", EntryPoint = "DrawThemeEdge", SetLastError = true, CharSet = CharSet.Auto)]
		[return: HRESULT]
		static extern internal Int32 _DrawThemeEdge(
						[THandle] IntPtr hTheme,
						[THandle] IntPtr hdc,
						Int32 iPartId,
						Int32 iStateId,
						[In] ref TRect pDestRect,
						UInt32 uEdge,
						UInt32 uFlags,
						IntPtr pContentRect);
		[SuppressUnmanagedCodeSecurity]
		[DllImport("uxtheme.dll", EntryPoint = "GetThemeMargins", SetLastError = true, CharSet = CharSet.Auto)]
		[return: HRESULT]
		static extern internal Int32 _GetThemeMargins(
						[THandle] IntPtr hTheme,
						[THandle] IntPtr hdc,
						Int32 iPartId,
						Int32 iStateId,
						Int32 iPropId,
						IntPtr prc,
						out _MARGINS pMargins);
		[SuppressUnmanagedCodeSecurity]
		[DllImport("uxtheme.dll", EntryPoint = "SetWindowTheme", SetLastError = true, CharSet = CharSet.Auto)]
		[return: HRESULT]
		static extern internal Int32 _SetWindowTheme(
						[THandle] IntPtr hwnd,
						string pszSubAppName,
						string pszSubIdList);
		[SuppressUnmanagedCodeSecurity]
		[DllImport("uxtheme.dll", EntryPoint = "GetThemeSysColor", SetLastError = true, CharSet = CharSet.Auto)]
		static extern internal UInt32 _GetThemeSysColor(
						[THandle] IntPtr hTheme,
						Int32 iColorId);
		[SuppressUnmanagedCodeSecurity]
		[DllImport("uxtheme.dll", EntryPoint = "GetThemeSysBool", SetLastError = true, CharSet = CharSet.Auto)]
		static extern internal LongBool _GetThemeSysBool(
						[THandle] IntPtr hTheme,
						Int32 iBoolId);
		[SuppressUnmanagedCodeSecurity]
		[DllImport("uxtheme.dll", EntryPoint = "IsThemeActive", SetLastError = true, CharSet = CharSet.Auto)]
		static extern internal LongBool _IsThemeActive();
		[SuppressUnmanagedCodeSecurity]
		[DllImport("uxtheme.dll", EntryPoint = "IsAppThemed", SetLastError = true, CharSet = CharSet.Auto)]
		static extern internal LongBool _IsAppThemed();
		[SuppressUnmanagedCodeSecurity]
		[DllImport("uxtheme.dll", EntryPoint = "DrawThemeParentBackground", SetLastError = true, CharSet = CharSet.Auto)]
		[return: HRESULT]
		static extern internal Int32 _DrawThemeParentBackground(
						[THandle] IntPtr hwnd,
						[THandle] IntPtr hdc,
						[In] ref TRect prc);
		/// <summary>
		/// Second signature for DrawThemeParentBackground, taking the rectangle as a raw pointer.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport("uxtheme.dll", EntryPoint = "DrawThemeParentBackground", SetLastError = true, CharSet = CharSet.Auto)]
		[return: HRESULT]
		static extern internal Int32 _DrawThemeParentBackground(
						[THandle] IntPtr hwnd,
						[THandle] IntPtr hdc,
						IntPtr prc);
		/// <summary>
		/// Uses CharSet.Unicode explicitly, so pszText is always marshalled as UTF-16. cchText
		/// counts its characters as passed to the native call.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport("uxtheme.dll", EntryPoint = "DrawThemeTextEx", SetLastError = true, CharSet = CharSet.Unicode)]
		[return: HRESULT]
		static extern internal Int32 _DrawThemeTextEx(
						[THandle] IntPtr hTheme,
						[THandle] IntPtr hdc,
						Int32 iPartId,
						Int32 iStateId,
						string pszText,
						Int32 cchText,
						UInt32 dwTextFlags,
						ref TRect pRect,
						ref DTTOPTS pOptions);
		/// <summary>
		/// CharSet.Ansi has no effect on marshalling here, since none of the buffered-paint
		/// signatures take a string.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		[DllImport("uxtheme.dll", EntryPoint = "BeginBufferedPaint", SetLastError = true, CharSet = CharSet.Ansi)]
		[return: THandle]
		static extern internal IntPtr _BeginBufferedPaint(
						[THandle] IntPtr hdcTarget,
						ref TRect prcTarget,
						UInt32 dwFormat,
						IntPtr pPaintParams,
						[THandle] ref IntPtr phdc);
		[SuppressUnmanagedCodeSecurity]
		[DllImport("uxtheme.dll", EntryPoint = "EndBufferedPaint", SetLastError = true, CharSet = CharSet.Ansi)]
		[return: HRESULT]
		static extern internal Int32 _EndBufferedPaint(
						[THandle] IntPtr hBufferedPaint,
						LongBool fUpdateTarget);
		[SuppressUnmanagedCodeSecurity]
		[DllImport("uxtheme.dll", EntryPoint = "BufferedPaintSetAlpha", SetLastError = true, CharSet = CharSet.Ansi)]
		[return: HRESULT]
		static extern internal Int32 _BufferedPaintSetAlpha(
						[THandle] IntPtr hBufferedPaint,
						[In] ref TRect prc,
						byte alpha);
	}
}
