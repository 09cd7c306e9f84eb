/*
 * Interop declarations for windowing code. tagWNDCLASS is a sequential, 8-byte-packed layout of a
 * window-class record whose strings marshal as platform text and whose window procedure marshals
 * as a function pointer. THandle marks IntPtr as an alias type.
 */
namespace Borland.Vcl
{
    using System;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Borland.Delphi;

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto, Pack=8)]
    public struct tagWNDCLASS
    {
        public uint style;
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public Borland.Vcl.Units.TFNWndProc lpfnWndProc;
        public int cbClsExtra;
        public int cbWndExtra;
        public IntPtr hInstance;
        public IntPtr hIcon;
        public IntPtr hCursor;
        public IntPtr hbrBackground;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string lpszMenuName;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string lpszClassName;
        static tagWNDCLASS()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
        }
    }

    /// <summary>
    /// GetImplType reports IntPtr as the implementation type behind this alias.
    /// </summary>
    [TAlias(typeof(IntPtr))]
    public class THandle : TUniqueTypeModifier
    {
        public static Type GetImplType()
        {
            return typeof(IntPtr);
        }

        public THandle()
        {
        }
    }
}
