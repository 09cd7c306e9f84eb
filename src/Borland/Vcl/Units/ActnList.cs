/*
 * Runs start-up for the ActnList unit. The static constructor has the runtime run the class
 * constructors of each listed unit, in the order shown. Only then does it call InitializeUnit,
 * whose body is empty.
 */
namespace Borland.Vcl.Units
{
	using System.Runtime.CompilerServices;
	using Borland.Delphi;
	using Borland.Vcl;
	public sealed class ActnList
	{
		static ActnList()
		{
			// RunClassConstructor runs a type's static constructor if it has not run yet, and does
			// nothing if it already has. This way each listed unit's static state is set up before
			// InitializeUnit is reached.
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(ImgList).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Contnrs).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Variants).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Forms).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Menus).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Consts).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Graphics).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Controls).TypeHandle);

			InitializeUnit();
		}
		public static void InitializeUnit()
		{
		}
		/// <summary>
		/// Declares one private field for each listed type and nothing more; TEnumActionProcInfo is
		/// typed as object.
		/// </summary>
		private class TypeHolders
		{
			private TContainedAction TContainedAction;
			private TActionListEnumerator TActionListEnumerator;
			private TActionEvent TActionEvent;
			private TActionListState TActionListState;
			private TCustomActionList TCustomActionList;
			private TShortCutList TShortCutList;
			private THintEvent THintEvent;
			private TCustomAction TCustomAction;
			private TActionLink TActionLink;
			private object TEnumActionProcInfo;
		}
	}
}
