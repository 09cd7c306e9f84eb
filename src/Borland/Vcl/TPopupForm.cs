using System;

namespace Borland.Vcl
{
	/// <summary>
	/// One popup form known to the application: its ID (-1 marks a free slot), the form, and
	/// whether it was shown as a popup.
	/// </summary>
	public struct TPopupForm
	{
		public int FormID;
		public TCustomForm Form;
		public bool WasPopup;
	}
}
