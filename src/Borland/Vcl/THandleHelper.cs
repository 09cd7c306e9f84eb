/*
 * Gives IntPtr handles integer behaviour: conversions to and from integer types and booleans, plus
 * comparison, arithmetic, shift and bitwise operators that pair a handle with an Int64 or another
 * handle. Each mixed operator widens the handle with ToInt64 and works on 64-bit values.
 * SpecialName with op_ names marks these as operator methods, and they can also be called
 * directly, as TFont does when it tests a handle against 0L.
 */
using Borland.Delphi;
using Borland.Vcl.Units;
using System;

namespace Borland.Vcl
{
	#region THandle
	/// <summary>
	/// No state is kept; each method depends only on its arguments.
	/// </summary>
	[TClassHelper(typeof(THandle)), TUnitName("Borland.Vcl.Windows"), System.Runtime.InteropServices.ComVisible(false), System.CLSCompliant(false)]
	public class THandleHelper
	{
		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		[return: THandle]
		public static System.IntPtr op_Implicit(System.Int64 AValue)
		{
			// IntPtr(long) throws OverflowException in a 32-bit process when the value does not
			// fit in 32 bits.
			return new System.IntPtr( AValue );
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Int64 op_Implicit([THandle] System.IntPtr AValue)
		{
			// ToInt64 sign-extends in a 32-bit process, so a handle with its top bit set becomes a
			// negative number.
			return AValue.ToInt64();
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		[return: THandle]
		public static System.IntPtr op_Implicit(System.Int32 AValue)
		{
			return new System.IntPtr( AValue );
		}

		[TMethodAttribute(32u)]
		public static System.IntPtr ToHandle([THandle] System.IntPtr AValue)
		{
			// Rebuilds the IntPtr from its own 64-bit value, giving a handle equal to the input.
			return new System.IntPtr( AValue.ToInt64() );
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		[return: THandle]
		public static System.IntPtr op_Implicit(System.UInt32 AValue)
		{
			// The uint is first reinterpreted as an int, so 0xFFFFFFFF becomes handle -1 rather
			// than 4294967295.
			return new System.IntPtr( (int)AValue );
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		[return: THandle]
		public static System.IntPtr op_Implicit(System.UInt16 AValue)
		{
			// Any 16-bit unsigned value fits in an int, so this conversion cannot overflow.
			return new System.IntPtr( (int)AValue );
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		[return: THandle]
		public static System.IntPtr op_Implicit(System.Byte AValue)
		{
			return new System.IntPtr( (int)AValue );
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		[return: THandle]
		public static System.IntPtr op_Explicit(LongBool AValue)
		{
			// Converts the LongBool to int first and then uses the Int32 overload.
			System.IntPtr TempFuncValue = op_Implicit((int)AValue);
			return TempFuncValue;
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static LongBool op_Explicit([THandle] System.IntPtr AValue)
		{
			// Nonzero handles become -1, meaning all bits set, and zero becomes 0; a handle of 5
			// gives -1.
			return (LongBool) ( - ( ( ( AValue.ToInt64() != 0 ) ? 1 : 0 ) ) );
		}

		[TMethodAttribute(32u)]
		public static System.Boolean ToBoolean([THandle] System.IntPtr AValue)
		{
			// Plain bool counterpart of the LongBool conversion: true for any nonzero handle.
			return AValue.ToInt64() != 0;
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Boolean op_Equality(System.Int64 ALeft, [THandle] System.IntPtr ARight)
		{
			return ALeft == ARight.ToInt64();
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Boolean op_Equality([THandle] System.IntPtr ALeft, System.Int64 ARight)
		{
			// The handle is widened before comparing, so TFont's test of a handle against 0L
			// becomes ToInt64() == 0.
			return ALeft.ToInt64() == ARight;
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Boolean op_GreaterThan(System.Int64 ALeft, [THandle] System.IntPtr ARight)
		{
			// Ordering is signed 64-bit, so a handle whose value is negative sorts below 0.
			return ALeft > ARight.ToInt64();
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Boolean op_GreaterThan([THandle] System.IntPtr ALeft, System.Int64 ARight)
		{
			return ALeft.ToInt64() > ARight;
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Boolean op_GreaterThanOrEqual(System.Int64 ALeft, [THandle] System.IntPtr ARight)
		{
			return ALeft >= ARight.ToInt64();
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Boolean op_GreaterThanOrEqual([THandle] System.IntPtr ALeft, System.Int64 ARight)
		{
			return ALeft.ToInt64() >= ARight;
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Boolean op_LessThan(System.Int64 ALeft, [THandle] System.IntPtr ARight)
		{
			return ALeft < ARight.ToInt64();
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Boolean op_LessThan([THandle] System.IntPtr ALeft, System.Int64 ARight)
		{
			return ALeft.ToInt64() < ARight;
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Boolean op_LessThanOrEqual(System.Int64 ALeft, [THandle] System.IntPtr ARight)
		{
			return ALeft <= ARight.ToInt64();
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Boolean op_LessThanOrEqual([THandle] System.IntPtr ALeft, System.Int64 ARight)
		{
			return ALeft.ToInt64() <= ARight;
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Boolean op_Inequality(System.Int64 ALeft, [THandle] System.IntPtr ARight)
		{
			// Written as the negation of the equality test, so the two always agree.
			return !(ALeft == ARight.ToInt64());
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Boolean op_Inequality([THandle] System.IntPtr ALeft, System.Int64 ARight)
		{
			return !(ALeft.ToInt64() == ARight);
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Int64 op_Addition(System.Int64 Left, [THandle] System.IntPtr Right)
		{
			// Arithmetic returns an Int64, not a handle; overflow wraps unless the code runs in a
			// checked context.
			return Left + Right.ToInt64();
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Int64 op_Addition([THandle] System.IntPtr Left, System.Int64 Right)
		{
			return Left.ToInt64() + Right;
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Int64 op_Addition([THandle] System.IntPtr Left, [THandle] System.IntPtr Right)
		{
			return Left.ToInt64() + Right.ToInt64();
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Int64 op_Subtraction(System.Int64 Left, [THandle] System.IntPtr Right)
		{
			return Left - Right.ToInt64();
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Int64 op_Subtraction([THandle] System.IntPtr Left, System.Int64 Right)
		{
			return Left.ToInt64() - Right;
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Int64 op_Subtraction([THandle] System.IntPtr Left, [THandle] System.IntPtr Right)
		{
			// Two handles subtract as plain numbers: 0x2000 minus 0x1000 gives 0x1000 as an Int64.
			return Left.ToInt64() - Right.ToInt64();
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Int64 op_Multiply(System.Int64 Left, [THandle] System.IntPtr Right)
		{
			return Left * Right.ToInt64();
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Int64 op_Multiply([THandle] System.IntPtr Left, System.Int64 Right)
		{
			return Left.ToInt64() * Right;
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Int64 op_Multiply([THandle] System.IntPtr Left, [THandle] System.IntPtr Right)
		{
			return Left.ToInt64() * Right.ToInt64();
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Int64 op_IntDivide(System.Int64 Left, [THandle] System.IntPtr Right)
		{
			// Integer division truncates toward zero, so 7 / 2 gives 3 and -7 / 2 gives -3; a zero
			// divisor throws DivideByZeroException.
			return Left / Right.ToInt64();
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Int64 op_IntDivide([THandle] System.IntPtr Left, System.Int64 Right)
		{
			return Left.ToInt64() / Right;
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Int64 op_IntDivide([THandle] System.IntPtr Left, [THandle] System.IntPtr Right)
		{
			return Left.ToInt64() / Right.ToInt64();
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Int64 op_Modulus(System.Int64 Left, [THandle] System.IntPtr Right)
		{
			// The remainder takes the sign of the left operand: -7 % 2 gives -1.
			return Left % Right.ToInt64();
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Int64 op_Modulus([THandle] System.IntPtr Left, System.Int64 Right)
		{
			return Left.ToInt64() % Right;
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Int64 op_Modulus([THandle] System.IntPtr Left, [THandle] System.IntPtr Right)
		{
			return Left.ToInt64() % Right.ToInt64();
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Int64 op_LeftShift([THandle] System.IntPtr Left, System.Int64 Right)
		{
			// The count is cast to int, and C# uses only its low six bits for a long shift, so a
			// shift by 65 moves the value by 1.
			return Left.ToInt64() << (int)Right;
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Int64 op_RightShift([THandle] System.IntPtr Left, System.Int64 Right)
		{
			// Logical shift: the value is treated as unsigned so zeros enter from the left; -1
			// shifted right by 60 gives 15, where an arithmetic shift would give -1.
			return (System.Int64)((System.UInt64)Left.ToInt64() >> (int)Right);
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Int64 op_BitwiseAnd([THandle] System.IntPtr Left, System.Int64 Right)
		{
			// The shift and bitwise operators exist only with the handle on the left and an Int64
			// on the right.
			return Left.ToInt64() & Right;
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Int64 op_BitwiseOr([THandle] System.IntPtr Left, System.Int64 Right)
		{
			return Left.ToInt64() | Right;
		}

		[System.Runtime.CompilerServices.SpecialName, TMethodAttribute(32u)]
		public static System.Int64 op_BitwiseXOR([THandle] System.IntPtr Left, System.Int64 Right)
		{
			// XOR toggles the masked bits: handle 0x0F with 0x05 gives 0x0A.
			return Left.ToInt64() ^ Right;
		}
	}
	#endregion
}
