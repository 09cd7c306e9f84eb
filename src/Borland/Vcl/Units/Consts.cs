namespace Borland.Vcl.Units
{
	/// <summary>
	/// Resource-string unit of the VCL (graphics, controls, menus, dialogs). Callers only name the
	/// type when loading a key.
	/// </summary>
	public sealed class Consts
	{
	}
}
