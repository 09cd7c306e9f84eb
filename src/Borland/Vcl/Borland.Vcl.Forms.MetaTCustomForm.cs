/*
 * Metaclass object for TCustomForm. Its single static Instance builds forms through Create or
 * CreateNew, and it records TCustomForm's type handle with the scrolling-control metaclass as its
 * parent.
 */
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
	public class MetaTCustomForm : TScrollingWinControl.MetaTScrollingWinControl
	{
		public static MetaTCustomForm Instance;

		public override object Create(Component AOwner)
		{
			return new TCustomForm(AOwner);
		}

		public virtual object CreateNew(Component AOwner, [Optional] [DefaultParameterValue(0)] int Dummy, [In] [DefaultParameterValue(TCreateNewMarker.NONE)] TCreateNewMarker f)
		{
			return new TCustomForm(AOwner, Dummy, f);
		}

		public MetaTCustomForm()
		{
			FInstanceTypeHandle = typeof(TCustomForm).TypeHandle;
			FClassParent = TScrollingWinControl.MetaTScrollingWinControl.Instance;
		}

		static MetaTCustomForm()
		{
			Instance = new MetaTCustomForm();
			// Runs TCustomForm's static constructor before this metaclass is used to create any
			// form.
			RuntimeHelpers.RunClassConstructor(typeof(TCustomForm).TypeHandle);
		}
	}
}
