/*
 * Marker attribute whose static constructor runs the system unit's class constructor first. The
 * nested class reference records the attribute's type handle and builds new instances through its
 * virtual Create.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Borland.Delphi
{
	using SystemUnit = Borland.Delphi.Units.System;
	[TUnitName("Borland.Delphi.System")]
	public class TConstantParamAttribute : Attribute
	{
		/// <summary>
		/// Forcing the unit's class constructor here makes the unit's initialization run before
		/// this attribute is used.
		/// </summary>
		static TConstantParamAttribute()
		{
			RuntimeHelpers.RunClassConstructor(typeof(SystemUnit).TypeHandle);
		}

		public TConstantParamAttribute()
		{
		}

		[CLSCompliant(false), ComVisible(false)]
		public class MetaTConstantParamAttribute : ClassReference
		{
			public static MetaTConstantParamAttribute Instance;
			public MetaTConstantParamAttribute()
			{
				this.FInstanceTypeHandle = typeof(TConstantParamAttribute).TypeHandle;
			}
			static MetaTConstantParamAttribute()
			{
				// Instance is assigned before the attribute's class constructor is forced, so the
				// singleton already exists when that constructor runs.
				Instance = new MetaTConstantParamAttribute();
				RuntimeHelpers.RunClassConstructor(typeof(TConstantParamAttribute).TypeHandle);
			}
			public virtual object Create()
			{
				return new TConstantParamAttribute();
			}
		}
	}
}
