using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl.Units;
namespace Borland.Vcl
{
	/// <summary>
	/// TWMSize = packed record
	///  Msg: Cardinal;
	///  SizeType: Integer;  // SIZE_RESTORED, SIZE_MINIMIZED, SIZE_MAXIMIZED, etc.
	///  Width: Word;
	///  Height: Word;
	///  Unused: Integer;
	///  end;
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMSize : TWMNoParams
	{
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class MetaTWMSize : TWMNoParams.MetaTWMNoParams
		{
			public static MetaTWMSize Instance;

			public MetaTWMSize() : base()
			{
				FInstanceTypeHandle = typeof(TWMSize).TypeHandle;
				// Links this class information to the parent's, matching TWMSize deriving from
				// TWMNoParams.
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}

			static MetaTWMSize()
			{
				Instance = new MetaTWMSize();
				// Runs TWMSize's own static constructor after Instance is set, so the unit
				// initialization has run once the class information exists.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMSize).TypeHandle);
			}

			public override Object Create()
			{
				return new TWMSize();
			}

			public override Object Create(TMessage Message)
			{
				return new TWMSize(Message);
			}

		}  //class MetaTWMSize

		[System.ComponentModel.Browsable(false)]
		[THandle()]
		public nint SizeType
		{
			[return: THandle()]
			get
			{
				// The resize kind is carried whole in WParam.
				return GetWParam();
			}
			[param: In]
			[param: THandle()]
			set
			{
				SetWParam( value );
			}
		}

		[System.ComponentModel.Browsable(false)]
		public UInt16 Width
		{
			get
			{
				// Width is the low 16 bits of LParam and Height the high 16 bits, so each is
				// limited to 0..65535.
				return GetLParamLo();
			}
			[param: In]
			set
			{
				SetLParamLo( value );
			}
		}

		[System.ComponentModel.Browsable(false)]
		public UInt16 Height
		{
			get
			{
				return GetLParamHi();
			}
			[param: In]
			set
			{
				SetLParamHi( value );
			}
		}

		static TWMSize()
		{
			// Forces the Messages unit's static constructor to run before any TWMSize is used, so
			// that unit's state exists first.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
		}

		public TWMSize()
		{
		}

		public TWMSize(Borland.Vcl.TMessage Message) : base(Message)
		{
		}
	}
}
