/*
 * Makes sure the System and SysUtils class constructors have run before an empty
 * UnitInitialization; besides that it only holds a private field typed TDBByteBuffer.
 */
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace DBByteBuffer.Units
{
	public sealed class DBByteBuffer
	{
		static DBByteBuffer()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			DBByteBuffer.UnitInitialization();
		}

		public static void UnitInitialization()
		{
		}

		private static class TypeReferences
		{
			private static TDBByteBuffer TDBByteBuffer;
		}
	}
}
