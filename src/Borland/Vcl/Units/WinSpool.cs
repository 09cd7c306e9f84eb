/*
 * Declares P/Invoke signatures for four spooler functions in winspool.drv that open and close
 * printer handles, enumerate printers and query or change a document's device mode.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
namespace Borland.Vcl.Units {
    internal sealed class WinSpool 
    {
        [DllImportAttribute(@"winspool.drv", EntryPoint=@"ClosePrinter", CharSet=CharSet.Ansi, SetLastError=true), System.Security.SuppressUnmanagedCodeSecurityAttribute]
        internal static extern LongBool ClosePrinter([THandle] IntPtr hPrinter);
        /// <summary>
        /// CharSet.Auto binds to the Unicode or ANSI export according to the platform, which
        /// matches how the string arguments are marshalled.
        /// </summary>
        [DllImportAttribute(@"winspool.drv", EntryPoint=@"DocumentProperties", CharSet=CharSet.Auto, SetLastError=true), System.Security.SuppressUnmanagedCodeSecurityAttribute]
        internal static extern int DocumentProperties([THandle] IntPtr hWnd, [THandle] IntPtr hPrinter, string pDeviceName, IntPtr pDevModeOutput, IntPtr pDevModeInput, uint fMode);
        /// <summary>
        /// Calling with a zero cbBuf reports the needed byte count in pcbNeeded, so callers can
        /// allocate the buffer and then call again.
        /// </summary>
        [DllImportAttribute(@"winspool.drv", EntryPoint=@"EnumPrinters", CharSet=CharSet.Auto, SetLastError=true), System.Security.SuppressUnmanagedCodeSecurityAttribute]
        internal static extern LongBool EnumPrinters(uint Flags, IntPtr Name, uint Level, IntPtr pPrinterEnum, uint cbBuf, out uint pcbNeeded, out uint pcReturned);
        /// <summary>
        /// On success phPrinter receives a handle that must later be released with ClosePrinter.
        /// </summary>
        [DllImportAttribute(@"winspool.drv", EntryPoint=@"OpenPrinter", CharSet=CharSet.Auto, SetLastError=true), System.Security.SuppressUnmanagedCodeSecurityAttribute]
        internal static extern LongBool OpenPrinter(string pPrinterName, [THandle] out IntPtr phPrinter, IntPtr pDefault);
    }
}
