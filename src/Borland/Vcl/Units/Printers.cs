/*
 * Keeps one lazily created TPrinter shared through Printer(), an abort callback that reads its
 * Aborted state, and a helper that splits comma-separated text.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
namespace Borland.Vcl.Units {
    public sealed class Printers 
    {
        internal static TPrinter FPrinter;
        internal static TFNAbortProc AbortProcDelegate;
        /// <summary>
        /// Takes a 1-based CurPos, skips spaces, copies up to the next comma and returns the
        /// position after it, or 0 if out of range; for "a, b", 1 gives "a" and 3, then 3 gives "b"
        /// and 6, then 6 gives 0.
        /// </summary>
        internal static int FetchStr(string Str, int CurPos, out string OutStr)
        {
            int Result;
            int StrLen = Str?.Length ?? 0;
            Result = 0;
            OutStr = string.Empty;
            if(CurPos > 0 && CurPos <= StrLen) {
                while(CurPos <= StrLen && Str[CurPos - 1] == ' ')
                    ++CurPos;
                Result = CurPos;
                while(Result <= StrLen && Str[Result - 1] != ',')
                    ++Result;
                OutStr = Borland.Delphi.Units.System.CopyString(Str, CurPos, Result - CurPos);
                ++Result;
            }
            return Result;
        }
        internal static void RaiseError([In] string Msg)
        {
            throw new EPrinter(Msg);
        }
        /// <summary>
        /// Pumps messages so the user can cancel, then returns 0 to stop the job once FPrinter is
        /// aborted and -1 to continue.
        /// </summary>
        internal static LongBool AbortProc([THandle] IntPtr Prn, int Error)
        {
            Forms.Application.ProcessMessages();
            return (LongBool)(FPrinter.Aborted ? 0 : -1);
        }
        public static TPrinter Printer()
        {
            if(FPrinter == null) 
                FPrinter = new TPrinter();
            return FPrinter;
        }
        static Printers()
        {
            FPrinter = null;
            // A static field keeps the delegate reachable while unmanaged code may call it.
            AbortProcDelegate = new TFNAbortProc(AbortProc);
        }
    }
}
