namespace Borland.Vcl.Units
{
	/// <summary>
	/// The SysConst resource unit. Its strings are looked up by key through
	/// LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:Name"); the class itself only
	/// names the unit and its assembly.
	/// </summary>
	public sealed class SysConst
	{
	}
}
