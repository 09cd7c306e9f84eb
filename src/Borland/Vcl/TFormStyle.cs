using System;

namespace Borland.Vcl
{
	/// <summary>
	/// How a form sits among the other windows: a plain form, an MDI child or frame, or one kept
	/// above the others.
	/// </summary>
	public enum TFormStyle
	{
		fsNormal,
		fsMDIChild,
		fsMDIForm,
		fsStayOnTop
	}
}
