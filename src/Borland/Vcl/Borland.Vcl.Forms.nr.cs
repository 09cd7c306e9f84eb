using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl;

public partial class TCustomForm
{
	[CLSCompliant(false)]
	[ComVisible(false)]
	public class nr : TScrollingWinControl.ns
	{
		public static nr avu;

		/// <summary>
		/// Class reference factory that creates forms with the default constructor arguments.
		/// </summary>
		public override object anv(Component AOwner)
		{
			return new TCustomForm(AOwner);
		}

		/// <summary>
		/// Factory for the CreateNew-style constructor, passing its arguments through.
		/// </summary>
		public virtual object avt(Component AOwner, [Optional] [DefaultParameterValue(0)] int Dummy, [In] [DefaultParameterValue(vk.NONE)] vk f)
		{
			return new TCustomForm(AOwner, Dummy, f);
		}

		public nr()
		{
			FInstanceTypeHandle = typeof(TCustomForm).TypeHandle;
			FClassParent = TScrollingWinControl.ns.avv;
		}

		/// <summary>
		/// Single instance, built when the class is first used.
		/// </summary>
		static nr()
		{
			avu = new nr();
			RuntimeHelpers.RunClassConstructor(typeof(TCustomForm).TypeHandle);
		}
	}
}
