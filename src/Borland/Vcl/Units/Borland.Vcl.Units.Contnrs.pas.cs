/*
 * Ensures the System, SysUtils, Classes, Math, RTLConsts and Variants class constructors have run,
 * in that order, before its own empty UnitInitialization; besides that it holds only private
 * fields typed TObjectList, TOrderedList and TStack.
 */
using System;
using System.Runtime.CompilerServices;
using Borland.Delphi;

namespace Borland.Vcl.Units
{
	public sealed class Contnrs
	{
		static Contnrs()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Math).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(RTLConsts).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Variants).TypeHandle);
			Contnrs.UnitInitialization();
		}

		public static void UnitInitialization()
		{
		}

		private static class TypeReferences
		{
			private static TObjectList TObjectList;

			private static TOrderedList TOrderedList;

			private static TStack TStack;
		}
	}
}
