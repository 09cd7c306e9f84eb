using System;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
	/// <summary>
	/// TWMNoParams = class(TMessageCracker): a message whose WParam and LParam carry nothing; the
	/// base of the message records that read their fields out of a TMessage.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMNoParams : TMessageCracker
	{
		/// <summary>
		/// type TClass = class of TWMNoParams;
		/// </summary>
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class MetaTWMNoParams : TMessageCracker.TMessageCrackerClass
		{
			public static MetaTWMNoParams Instance;

			public MetaTWMNoParams() : base()
			{
				FInstanceTypeHandle = typeof(TWMNoParams).TypeHandle;
				FClassParent = TMessageCracker.TMessageCrackerClass.Instance;
			}

			static MetaTWMNoParams()
			{
				Instance = new MetaTWMNoParams();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWMNoParams).TypeHandle);
			}

			public override Object Create()
			{
				return new TWMNoParams();
			}

			public override Object Create(TMessage Message)
			{
				return new TWMNoParams(Message);
			}
		}

		static TWMNoParams()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
		}

		public TWMNoParams()
		{
		}

		public TWMNoParams(TMessage Message) : base(Message)
		{
		}
	}
}
