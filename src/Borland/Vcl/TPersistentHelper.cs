using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl {
	/// <summary>
	/// Static helper that gives any MarshalByRefObject the assignment, owner, name-path and
	/// streaming hooks of a persistent object. An object that implements IPersistentNamed itself
	/// gets its own overrides called; any other object gets these defaults. The instance members
	/// forward to the static ones with FInstance as Self.
	/// </summary>
	[TUnitName("Borland.Vcl.Classes")]
	[ComVisible(false)]
	[CLSCompliant(false)]
	[TClassHelper(typeof(MarshalByRefObject), typeof(IPersistentNamed))]
	public class TPersistentHelper : TObjectHelper, IPersistentNamed {
		/// <summary>
		/// The helper interface of Instance: the object itself when it implements IPersistentNamed,
		/// otherwise a TPersistentHelper bound to it.
		/// </summary>
		private static IPersistentNamed PersistentOf(MarshalByRefObject Instance) {
			return Borland.Delphi.Units.System.GetClassHelper(Instance, typeof(TPersistentHelper)) as IPersistentNamed;
		}

		[TMethod(32u)]
		public static void AssignError(MarshalByRefObject Self, MarshalByRefObject Source) {
			string LSourceName;

			// The message names the source class (or nil) and the destination class.
			if (Source != null) LSourceName = TObjectHelper.ClassName(TObjectHelper.ClassType(Source));
			else LSourceName = "nil";
			throw ExceptionHelper.CreateResFmt(EConvertError.MetaEConvertError.Instance, Borland.Delphi.Units.System.LoadTypeResString(typeof(RTLConsts), "Borland.Vcl.RTLConsts:SAssignError"), new object[] { LSourceName, TObjectHelper.ClassName(TObjectHelper.ClassType(Self)) });
		}

		[TMethod(33u)]
		public static void AssignTo(MarshalByRefObject Self, MarshalByRefObject Dest) {
			// The default cannot copy itself anywhere, so it reports Dest as unable to take Self.
			AssignError(Dest, Self);
		}

		[TMethod(33u)]
		public static void DefineProperties(MarshalByRefObject Self, TFiler Filer) {
		}

		[TMethod(33u)]
		public static MarshalByRefObject GetOwner(MarshalByRefObject Self) {
			return null;
		}

		[TMethod(41u)]
		public static void Create(MarshalByRefObject Self) {
		}

		[TMethod(33u)]
		public static void Assign(MarshalByRefObject Self, MarshalByRefObject Source) {
			// The source gets the chance to copy itself into Self; nil cannot be assigned.
			if (Source != null) PersistentOf(Source).AssignTo(Self);
			else AssignError(Self, null);
		}

		[TMethod(33u)]
		public static IDesignerNotify GetRootDesigner(MarshalByRefObject Self) {
			MarshalByRefObject LOwner;

			// The designer of the topmost owner is used; an object without owner has none.
			LOwner = PersistentOf(Self).GetOwner();
			if (LOwner != null) return PersistentOf(LOwner).GetRootDesigner();
			else return null;
		}

		[TMethod(33u)]
		public static string GetNamePath(MarshalByRefObject Self) {
			string Result;
			string S;
			MarshalByRefObject LOwner;

			// The class name, prefixed with the owner's name path and a dot when the owner has
			// one, e.g. "Form1.TFont".
			Result = TObjectHelper.ClassName(TObjectHelper.ClassType(Self));
			LOwner = PersistentOf(Self).GetOwner();
			if (LOwner != null) {
				S = PersistentOf(LOwner).GetNamePath();
				if (Borland.Delphi.Units.System.CompareStrings(S, "") != 0) Result = S + "." + Result;
			}
			return Result;
		}

		[TMethod(130u)]
		void IPersistentNamed.AssignTo(MarshalByRefObject Dest) {
			AssignTo(FInstance as MarshalByRefObject, Dest);
		}

		[TMethod(130u)]
		void IPersistentNamed.DefineProperties(TFiler Filer) {
			DefineProperties(FInstance as MarshalByRefObject, Filer);
		}

		[TMethod(130u)]
		void IPersistentNamed.Assign(MarshalByRefObject Source) {
			Assign(FInstance as MarshalByRefObject, Source);
		}

		[TMethod(130u)]
		IDesignerNotify IPersistentNamed.GetRootDesigner() {
			return GetRootDesigner(FInstance as MarshalByRefObject);
		}

		[TMethod(130u)]
		string IPersistentNamed.GetNamePath() {
			return GetNamePath(FInstance as MarshalByRefObject);
		}

		[TMethod(130u)]
		MarshalByRefObject IPersistentNamed.GetOwner() {
			return GetOwner(FInstance as MarshalByRefObject);
		}

		static TPersistentHelper() {
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
		}
	}
}
