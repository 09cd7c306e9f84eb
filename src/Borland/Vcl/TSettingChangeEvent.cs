using System;

namespace Borland.Vcl
{
	/// <summary>
	/// Application.OnSettingChange: a system setting changed (WM_SETTINGCHANGE flag and section).
	/// </summary>
	public delegate void TSettingChangeEvent(object Sender, int Flag, string Section, ref int Result);
}
