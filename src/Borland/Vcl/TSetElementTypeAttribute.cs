/*
 * Marks a flags enum or struct that stands for a set with the type of the set's elements, as
 * TShiftState carries ShiftState. The nested class reference creates such attributes through its
 * virtual Create, and the static constructors run the System unit's class constructor first.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

using Borland.Delphi;

namespace Borland.Delphi {
	[TUnitName("Borland.Delphi.System")]
	[AttributeUsage(AttributeTargets.Enum | AttributeTargets.Struct)]
	public class TSetElementTypeAttribute : Attribute {
		private Type FElementType;

		public TSetElementTypeAttribute(Type AElementType) => FElementType = AElementType;

		[System.ComponentModel.Browsable(false)]
		public Type ElementType { get { return FElementType; } }

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTSetElementTypeAttribute : ClassReference {
			public static MetaTSetElementTypeAttribute Instance;

			public MetaTSetElementTypeAttribute() => FInstanceTypeHandle = typeof(TSetElementTypeAttribute).TypeHandle;

			public virtual object Create(Type AElementType) => new TSetElementTypeAttribute(AElementType);

			static MetaTSetElementTypeAttribute() {
				Instance = new MetaTSetElementTypeAttribute();
				// Running the attribute's class constructor also runs the System unit's, before
				// Create is ever called through Instance.
				RuntimeHelpers.RunClassConstructor(typeof(TSetElementTypeAttribute).TypeHandle);
			}
		}

		static TSetElementTypeAttribute() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
	}

}
