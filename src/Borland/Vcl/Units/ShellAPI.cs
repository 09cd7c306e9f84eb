using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using Borland;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;

namespace Borland.Vcl.Units
{
    internal sealed class ShellAPI
    {

        [SuppressUnmanagedCodeSecurity]
        [DllImport("shell32.dll", EntryPoint = "SHFileOperation", SetLastError = true, CharSet = CharSet.Auto)]
        internal static extern int _SHFileOperation([In] ref _SHFILEOPSTRUCT lpFileOp);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("shell32.dll", EntryPoint = "SHFileOperation", SetLastError = true, CharSet = CharSet.Auto)]
        internal static extern int SHFileOperation([In] ref _SHFILEOPSTRUCT64 lpFileOp);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("shell32.dll", EntryPoint = "Shell_NotifyIcon", SetLastError = true, CharSet = CharSet.Auto)]
        internal static extern LongBool Shell_NotifyIcon(uint dwMessage, [In] ref _NOTIFYICONDATA lpData);

        static ShellAPI()
        {
            Initialization();
        }

        /// <summary>
        /// Calls the 32-bit structure directly when pointers are 4 bytes and otherwise copies every
        /// field into the 64-bit layout, because the native structure's layout differs with pointer
        /// size.
        /// </summary>
        internal static int SHFileOperation([In] _SHFILEOPSTRUCT lpFileOp)
        {
            if(IntPtr.Size == 4)
                return _SHFileOperation(ref lpFileOp);
            else
            {
                // Every field must be copied; one left out would reach the shell uninitialized.
                _SHFILEOPSTRUCT64 TSHFileOpStruct;
                TSHFileOpStruct.Wnd = lpFileOp.Wnd;
                TSHFileOpStruct.wFunc = lpFileOp.wFunc;
                TSHFileOpStruct.pFrom = lpFileOp.pFrom;
                TSHFileOpStruct.pTo = lpFileOp.pTo;
                TSHFileOpStruct.fFlags = lpFileOp.fFlags;
                TSHFileOpStruct.fAnyOperationsAborted = lpFileOp.fAnyOperationsAborted;
                TSHFileOpStruct.hNameMappings = lpFileOp.hNameMappings;
                TSHFileOpStruct.lpszProgressTitle = lpFileOp.lpszProgressTitle;
                return SHFileOperation(ref TSHFileOpStruct);
            }
        }

        internal static void Initialization()
        {
        }
        private sealed class TypeAliases
        {
            private _SHFILEOPSTRUCT _SHFILEOPSTRUCT;
            private _SHFILEOPSTRUCT TSHFileOpStruct;
            private _SHFILEOPSTRUCT SHFILEOPSTRUCT;
            private _SHFILEOPSTRUCT64 _SHFILEOPSTRUCT64;
            private _SHFILEOPSTRUCT64 TSHFileOpStruct64;
            private _SHFILEOPSTRUCT64 SHFILEOPSTRUCT64;
            private _NOTIFYICONDATA _NOTIFYICONDATA;
            private _NOTIFYICONDATA TNotifyIconData;
            private _NOTIFYICONDATA NOTIFYICONDATA;
        }
    }
}
