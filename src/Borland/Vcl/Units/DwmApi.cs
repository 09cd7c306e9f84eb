/*
 * Wraps two Desktop Window Manager functions from DWMAPI.DLL so callers get an HRESULT back
 * instead of a load failure when the library or an export is missing. Each wrapper calls its
 * P/Invoke directly once its presence flag is true. Otherwise it loads the library through
 * InitDwmApi, probes the export with GetProcAddress, caches the result in the flag, and returns
 * E_NOTIMPL (0x80004001) if the export is absent. The module handle and both flags are static and
 * shared by every call. DwmCompositionEnabled combines an OS major version check with the
 * composition query.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
namespace Borland.Vcl.Units {
    internal sealed class DwmApi 
    {
        /// <summary>
        /// Zero until InitDwmApi loads the library; a zero result from LoadLibrary leaves it zero,
        /// so the next call tries again.
        /// </summary>
        internal static IntPtr hDWMAPI;
        internal static TSafeModuleHandle DwmApiHandle;
        /// <summary>
        /// False until a probe finds the export; a failed probe leaves it false, so every later
        /// call probes again.
        /// </summary>
        internal static bool DwmExtendFrameIntoClientAreaPresent;
        internal static bool DwmIsCompositionEnabledPresent;
        [DllImportAttribute(@"DWMAPI.DLL", EntryPoint=@"DwmExtendFrameIntoClientArea", CharSet=CharSet.Ansi, SetLastError=true), System.Security.SuppressUnmanagedCodeSecurityAttribute]
        [return: HRESULT]
        internal static extern int _DwmExtendFrameIntoClientArea([THandle] IntPtr hWnd, [In] ref _MARGINS pMarInset);
        [DllImportAttribute(@"DWMAPI.DLL", EntryPoint=@"DwmIsCompositionEnabled", CharSet=CharSet.Ansi, SetLastError=true), System.Security.SuppressUnmanagedCodeSecurityAttribute]
        [return: HRESULT]
        internal static extern int _DwmIsCompositionEnabled(
            out LongBool pfEnabled);
        [return: HRESULT]
        internal static int DwmExtendFrameIntoClientArea([THandle] IntPtr hWnd, [In] _MARGINS pMarInset)
        {
            int Result;
            if(DwmExtendFrameIntoClientAreaPresent) 
                Result = _DwmExtendFrameIntoClientArea(hWnd, ref pMarInset);
            else {
                InitDwmApi();
                Result = unchecked((int)0x80004001);
                // A zero handle means the load failed, so the probe is skipped and E_NOTIMPL is
                // returned.
                if(hDWMAPI.ToInt64() > 0) {
                    DwmExtendFrameIntoClientAreaPresent = (Windows.GetProcAddress(hDWMAPI, @"DwmExtendFrameIntoClientArea") != IntPtr.Zero);
                    if(DwmExtendFrameIntoClientAreaPresent) 
                        Result = _DwmExtendFrameIntoClientArea(hWnd, ref pMarInset);
                }
            }
            return Result;
        }
        [return: HRESULT]
        internal static int DwmIsCompositionEnabled(
            out LongBool pfEnabled)
        {
            int Result;
            // Assigning the out value first keeps it defined on the E_NOTIMPL path, where the
            // native function is never called.
            pfEnabled = default(LongBool);
            if(DwmIsCompositionEnabledPresent) 
                Result = _DwmIsCompositionEnabled(out pfEnabled);
            else {
                InitDwmApi();
                Result = unchecked((int)0x80004001);
                if(hDWMAPI.ToInt64() > 0) {
                    DwmIsCompositionEnabledPresent = (Windows.GetProcAddress(hDWMAPI, @"DwmIsCompositionEnabled") != IntPtr.Zero);
                    if(DwmIsCompositionEnabledPresent) 
                        Result = _DwmIsCompositionEnabled(out pfEnabled);
                }
            }
            return Result;
        }
        internal static void InitDwmApi()
        {
            if(hDWMAPI == IntPtr.Zero) {
                hDWMAPI = Windows.LoadLibrary(@"DWMAPI.DLL");
                DwmApiHandle = new TSafeModuleHandle(hDWMAPI);
            }
        }
        internal static bool DwmCompositionEnabled()
        {
            bool Result;
            LongBool Enabled;
            // The && short-circuits, so the DWM library is never loaded below major version 6; the
            // result is true only for S_OK (0) with a nonzero flag.
            if(SysUtils.Win32MajorVersion >= 6 && DwmIsCompositionEnabled(out Enabled) == 0 && (int)Enabled != 0)
                Result = true;
            else 
                Result = false;
            return Result;
        }
    }
}
