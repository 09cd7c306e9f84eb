/*
 * Holds a string paired with an object, and touching the type first runs the Classes unit's static
 * constructor.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
	[StructLayout(LayoutKind.Auto)]
	public struct TStringItem
	{
		static TStringItem() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);

		public string FString;
		public object FObject;
	}
}
