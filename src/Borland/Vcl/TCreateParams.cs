using System;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
	/// <summary>
	/// What TWinControl.CreateParams fills in before CreateWnd makes the window: caption, styles,
	/// position and size, parent window, the window class to register and its name.
	/// </summary>
	public struct TCreateParams
	{
		public string Caption;
		public uint Style;
		public uint ExStyle;
		public int X;
		public int Y;
		public int Width;
		public int Height;
		public IntPtr WndParent;
		public IntPtr Param;
		public TWndClassInfo WindowClass;
		public string WinClassName;
		public TFNWndProc WndProc;
	}
}
