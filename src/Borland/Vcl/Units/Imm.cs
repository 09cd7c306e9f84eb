using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;

namespace Borland.Vcl.Units
{
	/// <summary>
	/// The IMM32 (input method manager) unit. Controls binds its functions at run time
	/// (InitIMM32) to the delegate types below; when imm32.dll is not there nothing is bound and
	/// the Imm32 wrappers in Controls answer "nothing happened".
	/// </summary>
	[TUnitName("Borland.Vcl.Imm")]
	public sealed class Imm
	{
	}

	/// <summary>
	/// COMPOSITIONFORM: where the IME shows its composition window (dwStyle CFS_* flags).
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct tagCOMPOSITIONFORM
	{
		public uint dwStyle;
		public TPoint ptCurrentPos;
		public TRect rcArea;
	}

	public delegate bool TFNWINNLSEnableIME(IntPtr hWnd, LongBool bEnable);
	public delegate IntPtr TFNImmGetContext(IntPtr hWnd);
	public delegate bool TFNImmReleaseContext(IntPtr hWnd, IntPtr hImc);
	public delegate bool TFNImmGetConversionStatus(IntPtr hImc, ref uint Conversion, ref uint Sentence);
	public delegate bool TFNImmSetConversionStatus(IntPtr hImc, uint Conversion, uint Sentence);
	public delegate bool TFNImmSetOpenStatus(IntPtr hImc, bool fOpen);
	public delegate bool TFNImmSetCompositionWindow(IntPtr hImc, ref tagCOMPOSITIONFORM lpCompForm);
	public delegate bool TFNImmSetCompositionFont(IntPtr hImc, ref tagLOGFONT lpLogfont);
	public delegate int TFNImmGetCompositionString(IntPtr hImc, uint dWord1, IntPtr lpBuf, uint dwBufLen);
	public delegate bool TFNImmIsIME(IntPtr hKl);
	public delegate bool TFNImmNotifyIME(IntPtr hImc, uint dwAction, uint dwIndex, uint dwValue);
}
