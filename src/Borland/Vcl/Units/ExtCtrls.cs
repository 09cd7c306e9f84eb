namespace Borland.Vcl.Units
{
	/// <summary>
	/// The Borland.Vcl.ExtCtrls unit. Other units name it only to run its class constructor
	/// before their own setup; it holds no shared state that they use.
	/// </summary>
	public sealed class ExtCtrls
	{
	}
}
