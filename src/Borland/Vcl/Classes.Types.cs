using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Set of ComponentLifecycle elements. Each member is 1 shl its element's ordinal, so members
	/// combine with | and are tested with &amp;; csNone is the empty set.
	/// </summary>
	[Serializable]
	[Flags]
	[TSetElementType(typeof(ComponentLifecycle))]
	public enum TComponentState : ushort
	{
		csNone = 0x0,
		csLoading = 0x1,
		csReading = 0x2,
		csWriting = 0x4,
		csDestroying = 0x8,
		csDesigning = 0x10,
		csAncestor = 0x20,
		csUpdating = 0x40,
		csFixups = 0x80,
		csFreeNotification = 0x100,
		csInline = 0x200,
		csDesignInstance = 0x400,
		csNotificationSent = 0x800
	}

	/// <summary>
	/// Set of ComponentStateFlags elements, one bit per element ordinal; 0 is the empty set.
	/// </summary>
	[Serializable]
	[Flags]
	[TSetElementType(typeof(ComponentStateFlags))]
	public enum TComponentStyle : byte
	{
		csNone = 0x0,
		csInheritable = 0x1,
		csCheckPropAvail = 0x2,
		csSubComponent = 0x4,
		csTransient = 0x8
	}

	/// <summary>
	/// What happened to the component passed to Notification.
	/// </summary>
	public enum TOperation : byte
	{
		opInsert,
		opRemove
	}

	/// <summary>
	/// What a collection tells Notify about an item: added, being taken out of the list, or about
	/// to be freed.
	/// </summary>
	public enum TCollectionNotification : byte
	{
		cnAdded,
		cnExtracting,
		cnDeleting
	}

	public delegate void TGetChildProc(Component Child);

	public delegate void TGetClass([TAliasType(typeof(ClassReference))] ClassReference AClass);

	/// <summary>
	/// Maps an identifier to its integer value; false when the identifier is unknown.
	/// </summary>
	public delegate bool TIdentToInt([In] string Ident, ref int Int);

	/// <summary>
	/// Maps an integer value to its identifier; false when the value has no identifier.
	/// </summary>
	public delegate bool TIntToIdent(int Int, ref string Ident);

	public delegate Component TFindGlobalComponent([In] string Name);

	/// <summary>
	/// Hands out the ancestor, root, lookup root and root ancestor that a property comparison uses.
	/// </summary>
	public delegate void TGetLookupInfoEvent(ref MarshalByRefObject Ancestor, ref Component Root, ref Component LookupRoot, ref Component RootAncestor);

	/// <summary>
	/// Raised when a class name is not registered with RegisterClass.
	/// </summary>
	[TUnitName("Borland.Vcl.Classes")]
	public class EClassNotFound : EFilerError
	{
		public EClassNotFound() { }

		public EClassNotFound(string message) : base(message) { }

		public EClassNotFound(string message, Exception innerException) : base(message, innerException) { }

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaEClassNotFound : EFilerError.MetaEFilerError
		{
			public static new MetaEClassNotFound Instance;

			public MetaEClassNotFound()
			{
				FInstanceTypeHandle = typeof(EClassNotFound).TypeHandle;
				FClassParent = EFilerError.MetaEFilerError.Instance;
			}

			public new virtual object Create() => new EClassNotFound();

			public new virtual object Create(string message) => new EClassNotFound(message);

			public new virtual object Create(string message, Exception innerException) => new EClassNotFound(message, innerException);

			static MetaEClassNotFound()
			{
				Instance = new MetaEClassNotFound();
				RuntimeHelpers.RunClassConstructor(typeof(EClassNotFound).TypeHandle);
			}
		}

		static EClassNotFound() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
	}

	/// <summary>
	/// One registered class. Aliases share the entry of their class, so clearing it with
	/// SetClassRef(null) unregisters every name at once.
	/// </summary>
	internal class ClassEntry
	{
		private ClassReference FClassRef;

		public ClassEntry([TAliasType(typeof(ClassReference))] ClassReference AClass)
		{
			FClassRef = AClass;
		}

		[return: TAliasType(typeof(ClassReference))]
		public ClassReference GetClassRef() => FClassRef;

		public void SetClassRef([TAliasType(typeof(ClassReference))] ClassReference AClass) => FClassRef = AClass;

		public bool ClassRefValid() => FClassRef != null;
	}
}

namespace Borland.Vcl.Units
{
	/// <summary>
	/// Window procedure: window handle, message, and the two message parameters; returns the
	/// message result.
	/// </summary>
	public delegate IntPtr TFNWndProc(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

	/// <summary>
	/// Resource-string unit of the runtime library. Callers only name the type when loading a key.
	/// </summary>
	public sealed class RTLConsts
	{
	}
}
