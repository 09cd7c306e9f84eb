using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// What TWinControl lets others call through an interface: its window parameters, moving the
	/// focus to the next control in tab order, and being told that the focus moved.
	/// </summary>
	public interface IWinControl
	{
		void CreateParams(ref TCreateParams Params);
		void SelectNext(TWinControl CurControl, bool GoForward, bool CheckTabStop);
		void FocusChanged(TWinControl NewFocusControl);
	}
}
