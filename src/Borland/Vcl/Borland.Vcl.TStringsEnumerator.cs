/*
 * Walks a TStrings list forward by index. The constructor starts before the first item, MoveNext
 * advances while another item exists, and Current reads the list at the present index. The nested
 * metaclass offers Create for building an enumerator, and the static class methods pass that class
 * reference on to TObjectHelper.
 */
using Borland.Delphi;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
	[Borland.Delphi.TUnitName("Borland.Vcl.Classes")]
	public class TStringsEnumerator
	{
		internal int FIndex;
		internal TStrings FStrings;
		static TStringsEnumerator() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTStringsEnumerator : Borland.Delphi.ClassReference
		{
			/// <summary>
			/// A shared single instance, created in the static constructor below before the outer
			/// type's class constructor is run.
			/// </summary>
			public static MetaTStringsEnumerator Instance;
			static MetaTStringsEnumerator()
			{
				Instance = new MetaTStringsEnumerator();
				// Makes first use of the metaclass also run the enumerator's static constructor,
				// and through it the Classes unit's.
				RuntimeHelpers.RunClassConstructor(typeof(TStringsEnumerator).TypeHandle);
			}
			public MetaTStringsEnumerator() : base() => FInstanceTypeHandle = typeof(TStringsEnumerator).TypeHandle;

			public virtual object Create(TStrings AStrings) => new TStringsEnumerator(AStrings);
		}

		public TStringsEnumerator(TStrings AStrings)
		{
			// At -1, Current is meaningful only after MoveNext first returns true.
			FIndex = -1;
			FStrings = AStrings;
		}

		public string GetCurrent() => FStrings[FIndex];

		public bool MoveNext()
		{
		 bool MoveNext_result = default(bool);
		 bool f;
		 // Count is read again on each call, so for an empty list Count - 1 is -1, -1 < -1 is
		 // false, and the first MoveNext returns false.
		 f = FIndex < FStrings.Count - 1;
		 // At the end the index stays where it is, so later calls keep returning false.
		 if (f) ++FIndex;
		 MoveNext_result = f;
		 return MoveNext_result;
		}

		[Browsable(false)]
		public string Current
		{
			get => GetCurrent();
		}
		public void Free()
		{
		 Borland.Delphi.TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(Borland.Delphi.ClassReference))]
		public Borland.Delphi.ClassReference ClassType() => Borland.Delphi.TObjectHelper.ClassType(this);

		[TMethod(4)]
		public static string ClassName(MetaTStringsEnumerator Self) => Borland.Delphi.TObjectHelper.ClassName(Self);

		[TMethod(4)]
		public static bool ClassNameIs(MetaTStringsEnumerator Self, [In] string Name) => Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);

		[TMethod(4)]
		[return: TAliasType(typeof(Borland.Delphi.ClassReference))]
		public static Borland.Delphi.ClassReference ClassParent(MetaTStringsEnumerator Self) => Borland.Delphi.TObjectHelper.ClassParent(Self);

		[TMethod(4)]
		public static Type ClassInfo(MetaTStringsEnumerator Self) => Borland.Delphi.TObjectHelper.ClassInfo(Self);

		[TMethod(4)]
		public static bool InheritsFrom(MetaTStringsEnumerator Self, Borland.Delphi.ClassReference AClass) => Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);

		[TMethod(4)]
		public static MemberInfo MethodAddress(MetaTStringsEnumerator Self, [In] string AName) => Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);

		[TMethod(4)]
		public static string MethodName(MetaTStringsEnumerator Self, MemberInfo ACode) => Borland.Delphi.TObjectHelper.MethodName(Self, ACode);

		public object FieldAddress([In] string AName) => Borland.Delphi.TObjectHelper.FieldAddress(this, AName);

		public void Dispatch(ref object Message) => Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
	}
}
