using System;

namespace Borland.Vcl
{
	/// <summary>
	/// State of one TScreen.AlignForms run: the form being aligned (taken part even when not yet
	/// in the form list) and the list reused for the forms of each alignment.
	/// </summary>
	internal struct TAlignFormsInfo
	{
		public TCustomForm AForm;
		public TList AlignList;
	}
}
