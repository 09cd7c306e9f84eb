using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// A growable array of bits; reading past the end gives false, writing past it grows it.
	/// </summary>
	[TUnitName("Borland.Vcl.Classes")]
	public class TBits
	{
		internal System.Collections.BitArray FBits = new System.Collections.BitArray(0);

		public int Size
		{
			get { return FBits.Length; }
			set { FBits.Length = value; }
		}

		public bool this[int Index]
		{
			get { return Index < FBits.Length && FBits[Index]; }
			set
			{
				if (Index >= FBits.Length)
					FBits.Length = Index + 1;
				FBits[Index] = value;
			}
		}

		/// <summary>
		/// The index of the lowest clear bit, or Size when every bit is set.
		/// </summary>
		public int OpenBit()
		{
			int I;
			for (I = 0; I < FBits.Length; I++)
			{
				if (!FBits[I])
					return I;
			}
			return FBits.Length;
		}
	}
}
