using System;

namespace Borland.Vcl
{
	/// <summary>
	/// Set of the states a form goes through (Delphi set of TFormStateElement as a bit mask).
	/// </summary>
	[Flags]
	public enum TFormState
	{
		None = 0,
		fsCreating = 1 << 0,
		fsVisible = 1 << 1,
		fsShowing = 1 << 2,
		fsModal = 1 << 3,
		fsCreatedMDIChild = 1 << 4,
		fsActivated = 1 << 5
	}
}
