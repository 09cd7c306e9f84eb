using System;

namespace Borland.Vcl
{
	/// <summary>
	/// The settings of one hint, filled by the application before CM_HINTSHOW and OnShowHint,
	/// which may change any field: the control, the hint window class, where and how long the
	/// hint shows, its text, colour and the rectangle the mouse must stay in.
	/// </summary>
	public struct THintInfo
	{
		public TControl HintControl;
		public THintWindow.THintWindowClass HintWindowClass;
		public TPoint HintPos;
		public int HintMaxWidth;
		public TColor HintColor;
		public TRect CursorRect;
		public TPoint CursorPos;
		public int ReshowTimeout;
		public int HideTimeout;
		public string HintStr;
		public object HintData;
	}
}
