/*
 * Forces only the System class constructor to run, then calls an empty UnitInitialization; it
 * declares nothing else.
 */
using System.Runtime.CompilerServices;
using Borland.Delphi;

namespace Borland.Vcl.Units
{
	public sealed class DBCommonTypes
	{
		static DBCommonTypes()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			DBCommonTypes.UnitInitialization();
		}

		public static void UnitInitialization()
		{
		}
	}
}
