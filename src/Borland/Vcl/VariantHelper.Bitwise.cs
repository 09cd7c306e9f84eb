/*
 * Implements Variant bitwise NOT, AND, OR and XOR, left and right shifts, and the equal,
 * not-equal, less-than and less-than-or-equal comparisons as chains of private helpers. Each
 * helper converts its operands to one numeric type, applies the C# operator, and either wraps the
 * result with op_Implicit or returns a bool. When a conversion or the wrap throws, the helper
 * stores the caught exception in the static Borland.Delphi.Units.System.CurrentException, calls
 * the next helper in its chain, and clears that field in a finally block. For example, AND tries
 * UInt32, then UInt64, Int32 and Int64, and finally a Boolean AND, while the comparisons end at a
 * string comparison. The NOT helpers choose a width from a type code the caller passes and end at
 * BitwiseNot; the logical, Int64 shift and string helpers report failures through
 * UnhandledOperationException.
 */
namespace Borland.Vcl
{
    using Borland.Delphi;
    using System.Runtime.InteropServices;

	public partial class VariantHelper : TClassHelperBase
    {
        #region Methods

        /// <summary>
        /// Complements AValue at the width named by AValueVarType: code 2 as Int16, 3 as Int32 and
        /// 16 as SByte. Any other code, and any exception raised on the way, is handed to
        /// BitwiseNot. The code comes from the caller and is not read from AValue here, so a code
        /// that does not match the value's real type still picks the conversion.
        /// </summary>
        [return: Variant]
        private static object BitwiseNotSmallInts(
			[In, Variant] object AValue, int AValueVarType)
        {
            object Result;

            try
            {
                switch (AValueVarType)
                {
                    case 2:
                        // In C#, ~ on a short yields an int, so ~(short)5 is the int -6. Casting
                        // back to short means op_Implicit receives a 16-bit value rather than an
                        // int, which keeps the variant at the width the code asked for.
                        Result = op_Implicit((short)~ToInt16(AValue));
                        return Result;

                    case 3:
                        // An int needs no cast because ~ on an int is already an int: ~5 is -6 and
                        // ~int.MinValue is int.MaxValue.
                        Result = op_Implicit(~ToInt32(AValue));
                        return Result;

                    default:
                        if (AValueVarType == 16)
                        {
                            // The cast is needed for the same reason: ~(sbyte)5 stays an 8-bit -6
                            // after the cast, while the uncast int would widen the type.
                            Result = op_Implicit((sbyte)~ToSByte(AValue));
                            return Result;
                        }
                        
                        // Codes other than 2, 3 and 16 reach BitwiseNot directly, so
                        // CurrentException is not set on this path.
                        return BitwiseNot(AValue);
                }
            }
            catch (System.Exception Caught)
            {
                // A throw of an object that does not derive from System.Exception arrives wrapped
                // in RuntimeWrappedException. Unwrapping stores the thrown object itself, which is
                // why E is typed object rather than Exception.
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                // CurrentException holds the caught exception only while the fallback runs. The finally below
                // clears it whether the fallback returns or throws. A nested fallback sets and
                // clears it again, so it is already null when the inner call returns.
                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    // The retry gets the original AValue, because the conversion that failed
                    // produced no usable value.
                    Result = BitwiseNot(AValue);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Complements all 64 bits of AValue as UInt64, so ~0UL is ulong.MaxValue and ~5UL is
        /// 18446744073709551610. If the conversion or the wrap throws, it falls back to BitwiseNot.
        /// </summary>
        [return: Variant]
        private static object BitwiseNotUInt64(
            [In, Variant] object AValue)
        {
            object Result;

            try
            {
                Result = op_Implicit(~ToUInt64(AValue));
                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                // Because the field is static, BitwiseNot and anything it calls can read the
                // exception that caused the retry until the finally block clears it.
                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = BitwiseNot(AValue);
                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Unsigned counterpart of BitwiseNotSmallInts: codes 17, 18 and 19 select Byte, UInt16 and
        /// UInt32. Every other code, and any exception, goes to BitwiseNotUInt64, which in turn
        /// ends at BitwiseNot.
        /// </summary>
        [return: Variant]
        private static object BitwiseNotUnsignedInts(
			[In, Variant] object AValue, int AValueVarType)
        {
            object Result;

            try
            {
                switch (AValueVarType)
                {
                    case 17:
                        // ~(byte)5 is 250 after the cast, while the uncast int would be -6.
                        Result = op_Implicit((byte)~ToByte(AValue));
                        return Result;

                    case 18:
                        // As with byte, ~ on a ushort yields an int, so ~(ushort)5 is -6 before
                        // the cast and 65530 after it.
                        Result = op_Implicit((ushort)~ToUInt16(AValue));
                        return Result;

                    case 19:
                        // A uint needs no cast because ~ keeps the uint type: ~5u is 4294967290.
                        Result = op_Implicit(~ToUInt32(AValue));
                        return Result;

                    default:
                        // Any other code is complemented as 64-bit unsigned, and no exception is
                        // recorded on this path.
                        return BitwiseNotUInt64(AValue);
                }
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    // This is the same target as the default branch, so a value whose narrow
                    // conversion throws is complemented on all 64 bits instead.
                    Result = BitwiseNotUInt64(AValue);
                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Boolean AND that ends the AND chain: both operands go through ToBoolean, and the bool
        /// result is wrapped as a variant. Because &amp;&amp; short-circuits, ARight is not
        /// converted when ALeft is false, so a right operand that ToBoolean cannot convert causes
        /// no exception in that case.
        /// </summary>
        [return: Variant]
        private static object LogicalAndVariants(
            [In, Variant] object ALeft, [In, Variant] object ARight)
        {
            object Result;

            try
            {
                // Flag holds the outcome as 0 or 1 and is turned back into a bool before
                // op_Implicit, so the variant holds a Boolean and not the integer.
                int Flag;

                if (ToBoolean(ALeft) && ToBoolean(ARight))
                    Flag = 1;
                else
                    Flag = 0;

                Result = op_Implicit(Flag != 0);

                return Result;
            }
            catch (System.Exception E)
            {
                // Unlike the numeric helpers, this catch does not unwrap RuntimeWrappedException,
                // so E is stored as caught.
                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    // Reports the failure under the name LogicalAnd with both original operands.
                    // The Unassigned() result is reached only if this call returns instead of
                    // throwing.
                    UnhandledOperationException(E, "LogicalAnd", ALeft, ARight);

                    Result = Unassigned();

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Last numeric step of the AND chain: ANDs both operands as Int64. For example, 12 &amp;
        /// 10 is 8 (1100 &amp; 1010 = 1000), and -1 &amp; 255 is 255. If a conversion throws, the
        /// operands are retried as Booleans by LogicalAndVariants.
        /// </summary>
        [return: Variant]
        private static object BitwiseAndInt64(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            object Result;

            try
            {
                // & cannot overflow, so an exception here can only come from ToInt64 or
                // op_Implicit.
                Result = op_Implicit(ToInt64(ALeft) & ToInt64(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = LogicalAndVariants(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// ANDs as Int32 and moves on to the Int64 helper on failure. In the chain it is reached
        /// from BitwiseAndUInt64, so signed 32-bit is tried only after both unsigned widths have
        /// thrown.
        /// </summary>
        [return: Variant]
        private static object BitwiseAndInt32(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            object Result;

            try
            {
                Result = op_Implicit(ToInt32(ALeft) & ToInt32(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    // Int64 covers values whose Int32 conversion throws, and the result variant
                    // becomes 64-bit.
                    Result = BitwiseAndInt64(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// ANDs as UInt64, giving 0xFF00 &amp; 0x0FF0 = 0x0F00 as a UInt64 variant. On failure it
        /// drops to BitwiseAndInt32 rather than to a wider type, so operands that fail both
        /// unsigned conversions are next tried as signed values.
        /// </summary>
        [return: Variant]
        private static object BitwiseAndUInt64(
            [In, Variant] object ALeft, [In, Variant] object ARight)
        {
            object Result;

            try
            {
                Result = op_Implicit(ToUInt64(ALeft) & ToUInt64(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = BitwiseAndInt32(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Start of the AND chain: UInt32, then UInt64, Int32, Int64 and Boolean AND, each step
        /// taken only after the previous one throws. A result from this step is a UInt32 variant,
        /// for example 0xF0u &amp; 0x3Cu = 0x30.
        /// </summary>
        [return: Variant]
        private static object BitwiseAndUInt32(
            [In, Variant] object ALeft, [In, Variant] object ARight)
        {
            object Result;

            try
            {
                Result = op_Implicit(ToUInt32(ALeft) & ToUInt32(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = BitwiseAndUInt64(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Boolean OR that ends the OR chain. || short-circuits, so ARight is converted only when
        /// ToBoolean(ALeft) is false. A failure from either conversion reaches the catch.
        /// </summary>
        [return: Variant]
        private static object LogicalOrVariants(
            [In, Variant] object ALeft, [In, Variant] object ARight)
        {
            object Result;

            try
            {
                int Flag;
                
                if (ToBoolean(ALeft) || ToBoolean(ARight))
                    Flag = 1;
                else
                    Flag = 0;

                Result = op_Implicit(Flag != 0);

                return Result;
            }
            catch (System.Exception E)
            {
                // As in the other logical helpers, E is stored without unwrapping
                // RuntimeWrappedException.
                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    // Reports the failure as LogicalOr; Unassigned() is returned only if that call
                    // returns.
                    UnhandledOperationException(E, "LogicalOr", ALeft, ARight);
                    Result = Unassigned();

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Last numeric step of the OR chain: ORs as Int64. For example, 12 | 10 is 14 and -256 |
        /// 255 is -1. When a conversion throws, it falls back to Boolean OR.
        /// </summary>
        [return: Variant]
        private static object BitwiseOrInt64(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            object Result;

            try
            {
                Result = op_Implicit(ToInt64(ALeft) | ToInt64(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = LogicalOrVariants(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// ORs as Int32. Its fallback, BitwiseOrInt64, retries any value whose Int32 conversion
        /// throws.
        /// </summary>
        [return: Variant]
        private static object BitwiseOrInt32(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            object Result;

            try
            {
                Result = op_Implicit(ToInt32(ALeft) | ToInt32(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = BitwiseOrInt64(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// ORs as UInt64, so 0x8000000000000000 | 1 is 9223372036854775809. On failure it continues
        /// with the signed helpers through BitwiseOrInt32.
        /// </summary>
        [return: Variant]
        private static object BitwiseOrUInt64(
            [In, Variant] object ALeft, [In, Variant] object ARight)
        {
            object Result;

            try
            {
                Result = op_Implicit(ToUInt64(ALeft) | ToUInt64(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = BitwiseOrInt32(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }

            }
        }

        /// <summary>
        /// Start of the OR chain: UInt32, then UInt64, Int32, Int64 and Boolean OR, each tried only
        /// after the one before it throws.
        /// </summary>
        [return: Variant]
        private static object BitwiseOrUInt32(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            object Result;

            try
            {
                Result = op_Implicit(ToUInt32(ALeft) | ToUInt32(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = BitwiseOrUInt64(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Boolean XOR that ends the XOR chain. ^ on two bools does not short-circuit, so ARight is
        /// converted whenever ToBoolean(ALeft) succeeds. true ^ false is true and true ^ true is
        /// false.
        /// </summary>
        [return: Variant]
        private static object LogicalXorVariants(
            [In, Variant] object ALeft, [In, Variant] object ARight)
        {
            object Result;

            try
            {
                Result = op_Implicit(ToBoolean(ALeft) ^ ToBoolean(ARight));

                return Result;
            }
            catch (System.Exception E)
            {
                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    // Reports the failure as LogicalXor; Unassigned() is the result only if that
                    // call returns.
                    UnhandledOperationException(E, "LogicalXor", ALeft, ARight);
                    Result = Unassigned();

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Last numeric step of the XOR chain: XORs as Int64. For example, 12 ^ 10 is 6 and -1 ^ 5
        /// is -6. LogicalXorVariants is the fallback.
        /// </summary>
        [return: Variant]
        private static object BitwiseXorInt64(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            object Result;

            try
            {
                Result = op_Implicit(ToInt64(ALeft) ^ ToInt64(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = LogicalXorVariants(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// XORs as Int32 and widens to the Int64 helper when a conversion throws.
        /// </summary>
        [return: Variant]
        private static object BitwiseXorInt32(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            object Result;

            try
            {
                Result = op_Implicit(ToInt32(ALeft) ^ ToInt32(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = BitwiseXorInt64(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// XORs as UInt64, so 0xFF ^ 0x0F is 0xF0. On failure it continues with the signed helpers
        /// via BitwiseXorInt32.
        /// </summary>
        [return: Variant]
        private static object BitwiseXorUInt64(
            [In, Variant] object ALeft, [In, Variant] object ARight)
        {
            object Result;

            try
            {
                Result = op_Implicit(ToUInt64(ALeft) ^ ToUInt64(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = BitwiseXorInt32(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Start of the XOR chain: UInt32, then UInt64, Int32, Int64 and Boolean XOR, each used
        /// only after the previous step throws.
        /// </summary>
        [return: Variant]
        private static object BitwiseXorUInt32(
            [In, Variant] object ALeft, [In, Variant] object ARight)
        {
            object Result;

            try
            {
                Result = op_Implicit(ToUInt32(ALeft) ^ ToUInt32(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = BitwiseXorUInt64(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// End of the left-shift chain: shifts ALeft as Int64 by ToInt32(ARight). C# uses only the
        /// low six bits of the count for a 64-bit shift, so a count of 64 shifts by 0 and 65 shifts
        /// by 1. Bits shifted past the top are lost, so 1L &lt;&lt; 63 is long.MinValue. There is
        /// no logical fallback here.
        /// </summary>
        [return: Variant]
        private static object LeftShiftInt64(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            object Result;

            try
            {
                Result = op_Implicit(ToInt64(ALeft) << ToInt32(ARight));

                return Result;
            }
            catch (System.Exception E)
            {
                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    // Reports the failed shift as LeftShift; Unassigned() is the result only if
                    // this call returns.
                    UnhandledOperationException(E, "LeftShift", ALeft, ARight);
                    
                    Result = Unassigned();

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Shifts as Int32, and the count is masked to its low five bits, so 1 &lt;&lt; 32 is 1 and
        /// 1 &lt;&lt; 31 is int.MinValue. Lost high bits do not throw, so only a throwing
        /// conversion or wrap moves on to LeftShiftInt64.
        /// </summary>
        [return: Variant]
        private static object LeftShiftInt32(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            object Result;

            try
            {
                Result = op_Implicit(ToInt32(ALeft) << ToInt32(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = LeftShiftInt64(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Converts ALeft to UInt64 but shifts it as a long, so the result variant is Int64 rather
        /// than UInt64; 3 &lt;&lt; 2 gives the Int64 12. On failure the chain continues with the
        /// signed 32-bit helper.
        /// </summary>
        [return: Variant]
        private static object LeftShiftUInt64(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            object Result;

            try
            {
                // The (long) cast applies to ToUInt64(ALeft) before the shift, because a cast
                // binds tighter than <<.
                Result = op_Implicit((long)ToUInt64(ALeft) << ToInt32(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = LeftShiftInt32(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Start of the left-shift chain: UInt32, then UInt64, Int32 and Int64. ARight is always
        /// converted with ToInt32, whatever the type of ALeft. A UInt32 result keeps only 32 bits,
        /// so 0x80000000u &lt;&lt; 1 is 0.
        /// </summary>
        [return: Variant]
        private static object LeftShiftUInt32(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            object Result;

            try
            {
                Result = op_Implicit(ToUInt32(ALeft) << ToInt32(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = LeftShiftUInt64(ALeft, ARight);
                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// End of the right-shift chain. Casting to ulong before &gt;&gt; makes the shift logical:
        /// zeros, not copies of the sign bit, fill in from the top. For -8 this gives
        /// 0xFFFFFFFFFFFFFFF8 &gt;&gt; 1 = 0x7FFFFFFFFFFFFFFC, which is 9223372036854775804, where
        /// an arithmetic shift would give -4. The casts reinterpret the bits in an unchecked
        /// context.
        /// </summary>
        [return: Variant]
        private static object RightShiftInt64(
            [In, Variant] object ALeft, [In, Variant] object ARight)
        {
            object Result;
            
            try
            {
                Result = op_Implicit((long)((ulong)ToInt64(ALeft) >> ToInt32(ARight)));

                return Result;
            }
            catch (System.Exception E)
            {
                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    // Reports the failed shift as RightShift; if that call returns, the result is
                    // Unassigned().
                    UnhandledOperationException(E, "RightShift", ALeft, ARight);
                    Result = Unassigned();

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Logical 32-bit shift through uint: -8 becomes 0xFFFFFFF8 &gt;&gt; 1 = 0x7FFFFFFC, which
        /// is 2147483644. The count uses only its low five bits, so a shift by 32 leaves the value
        /// unchanged. If a conversion throws, RightShiftInt64 retries.
        /// </summary>
        [return: Variant]
        private static object RightShiftInt32(
            [In, Variant] object ALeft, [In, Variant] object ARight)
        {
            object Result;

            try
            {
                Result = op_Implicit((int)((uint)ToInt32(ALeft) >> ToInt32(ARight)));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = RightShiftInt64(ALeft, ARight);
                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Shifts as UInt64, filling with zeros from the top, and returns the result as Int64. For
        /// example, 0xFFFFFFFFFFFFFFFF &gt;&gt; 1 is 0x7FFFFFFFFFFFFFFF, which is long.MaxValue. On
        /// failure it moves on to RightShiftInt32.
        /// </summary>
        [return: Variant]
        private static object RightShiftUInt64(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            object Result;

            try
            {
                // The (long) cast wraps the whole parenthesised shift, so the shift itself stays
                // unsigned.
                Result = op_Implicit((long)(ToUInt64(ALeft) >> ToInt32(ARight)));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = RightShiftInt32(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }
        
        /// <summary>
        /// Start of the right-shift chain: UInt32, then UInt64, Int32 and Int64. Here the result
        /// stays a UInt32, so 0x80000000u &gt;&gt; 31 is 1.
        /// </summary>
        [return: Variant]
        private static object RightShiftUInt32(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            object Result;

            try
            {
                Result = op_Implicit(ToUInt32(ALeft) >> ToInt32(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = RightShiftUInt64(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// End of the equality chains: compares the ToString forms of both operands with
        /// CompareStrings and treats a result of zero as equal. Ordering and case rules are those
        /// of CompareStrings. If a conversion or the comparison throws, the failure is reported as
        /// Equal and, if that call returns, the operands count as not equal.
        /// </summary>
        private static bool IsEqualStrings(
            [In, Variant] object ALeft, [In, Variant] object ARight)
        {
            bool Result;

            try
            {
                Result = (Borland.Delphi.Units.System.CompareStrings(ToString(ALeft),
                                              ToString(ARight)) == 0);

                return Result;
            }
            catch (System.Exception E)
            {
                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    UnhandledOperationException(E, "Equal", ALeft, ARight);
                    
                    Result = false;

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Compares as double and falls back to the string comparison. Under IEEE rules, a NaN on
        /// either side makes == false, and 0.0 and -0.0 compare equal.
        /// </summary>
        private static bool IsEqualDouble(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            bool Result;

            try
            {
                Result = (ToDouble(ALeft) == ToDouble(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = IsEqualStrings(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Compares as decimal. Decimal equality ignores trailing zeros, so 1.0m and 1.00m are
        /// equal. Both 64-bit helpers fall back to this one, and it falls back to IsEqualDouble.
        /// </summary>
        private static bool IsEqualDecimal(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            bool Result;

            try
            {
                Result = (ToDecimal(ALeft) == ToDecimal(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = IsEqualDouble(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Compares as Int64 and goes to IsEqualDecimal on failure. The UInt64 helper shares that
        /// next step, so the signed and unsigned chains meet at decimal.
        /// </summary>
        private static bool IsEqualInt64(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            bool Result;

            try
            {
                Result = (ToInt64(ALeft) == ToInt64(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = IsEqualDecimal(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Compares as UInt64. On failure it does not try Int64 but goes straight to
        /// IsEqualDecimal.
        /// </summary>
        private static bool IsEqualUInt64(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            bool Result;

            try
            {
                Result = (ToUInt64(ALeft) == ToUInt64(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = IsEqualDecimal(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Start of the signed equality chain: Int32, then Int64, Decimal, Double and strings, each
        /// tried only after the previous step throws.
        /// </summary>
        private static bool IsEqualInt32(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            bool Result;

            try
            {
                Result = (ToInt32(ALeft) == ToInt32(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = IsEqualInt64(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Start of the unsigned equality chain: UInt32, then UInt64, Decimal, Double and strings.
        /// It differs from the signed chain only in its first two steps.
        /// </summary>
        private static bool IsEqualUInt32(
            [In, Variant] object ALeft, [In, Variant] object ARight)
        {
            bool Result;

            try
            {
                Result = (ToUInt32(ALeft) == ToUInt32(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = IsEqualUInt64(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// End of the not-equal chains: any non-zero CompareStrings result means not equal. As in
        /// IsEqualStrings, the failure path returns false.
        /// </summary>
        private static bool IsNotEqualStrings(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            bool Result;

            try
            {
                Result = (Borland.Delphi.Units.System.CompareStrings(ToString(ALeft),
                                              ToString(ARight)) != 0);

                return Result;
            }
            catch (System.Exception E)
            {
                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    // Reports the failure under NotEqual; false is returned only if the call
                    // returns.
                    UnhandledOperationException(E, "NotEqual", ALeft, ARight);

                    Result = false;

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Not-equal as double, the mirror of IsEqualDouble: a NaN on either side makes != true. It
        /// falls back to IsNotEqualStrings.
        /// </summary>
        private static bool IsNotEqualDouble(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            bool Result;

            try
            {
                Result = (ToDouble(ALeft) != ToDouble(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = IsNotEqualStrings(ALeft, ARight);
                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Not-equal as decimal, so 2.50m and 2.5m are not unequal. IsNotEqualDouble is the
        /// fallback.
        /// </summary>
        private static bool IsNotEqualDecimal(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            bool Result;

            try
            {
                Result = (ToDecimal(ALeft) != ToDecimal(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = IsNotEqualDouble(ALeft, ARight);
                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Not-equal as Int64, with the decimal helper as the next step.
        /// </summary>
        private static bool IsNotEqualInt64(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            bool Result;

            try
            {
                Result = (ToInt64(ALeft) != ToInt64(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = IsNotEqualDecimal(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Not-equal as UInt64. Like the equality chain, it skips Int64 and goes straight to
        /// decimal on failure.
        /// </summary>
        private static bool IsNotEqualUInt64(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            bool Result;

            try
            {
                Result = (ToUInt64(ALeft) != ToUInt64(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = IsNotEqualDecimal(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Start of the signed not-equal chain: Int32, then Int64, Decimal, Double and strings.
        /// </summary>
        private static bool IsNotEqualInt32(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            bool Result;

            try
            {
                Result = (ToInt32(ALeft) != ToInt32(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = IsNotEqualInt64(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }
        
        /// <summary>
        /// Start of the unsigned not-equal chain: UInt32, then UInt64, Decimal, Double and strings.
        /// </summary>
        private static bool IsNotEqualUInt32(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            bool Result;

            try
            {
                Result = (ToUInt32(ALeft) != ToUInt32(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = IsNotEqualUInt64(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// End of the less-than chains: a CompareStrings result below zero means ALeft sorts before
        /// ARight. On failure, LessThan is reported and false is returned if that call returns.
        /// </summary>
        private static bool IsLessThanStrings(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            bool Result;

            try
            {
                Result = (Borland.Delphi.Units.System.CompareStrings(ToString(ALeft),
                                              ToString(ARight)) < 0);

                return Result;
            }
            catch (System.Exception E)
            {
                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    UnhandledOperationException(E, "LessThan", ALeft, ARight);
                    
                    Result = false;

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Less-than as double. Any comparison with NaN is false, so NaN is never less than a
        /// value, and a value is never less than NaN. Falls back to the string comparison.
        /// </summary>
        private static bool IsLessThanDouble(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            bool Result;

            try
            {
                Result = (ToDouble(ALeft) < ToDouble(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = IsLessThanStrings(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Less-than as decimal, with IsLessThanDouble as the fallback; -1.5m &lt; -1.4m is true.
        /// </summary>
        private static bool IsLessThanDecimal(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            bool Result;

            try
            {
                Result = (ToDecimal(ALeft) < ToDecimal(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = IsLessThanDouble(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Less-than as Int64, so -1 &lt; 0 is true here. If a conversion throws, decimal is tried
        /// next.
        /// </summary>
        private static bool IsLessThanInt64(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            bool Result;

            try
            {
                Result = (ToInt64(ALeft) < ToInt64(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = IsLessThanDecimal(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Less-than as UInt64, going straight to decimal on failure, as the unsigned equality
        /// chain does.
        /// </summary>
        private static bool IsLessThanUInt64(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            bool Result;

            try
            {
                Result = (ToUInt64(ALeft) < ToUInt64(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = IsLessThanDecimal(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Start of the signed less-than chain: Int32, then Int64, Decimal, Double and strings.
        /// </summary>
        private static bool IsLessThanInt32(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            bool Result;

            try
            {
                Result = (ToInt32(ALeft) < ToInt32(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = IsLessThanInt64(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Start of the unsigned less-than chain: UInt32, then UInt64, Decimal, Double and strings,
        /// each tried only after the previous one throws.
        /// </summary>
        private static bool IsLessThanUInt32(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            bool Result;
            
            try
            {
                Result = (ToUInt32(ALeft) < ToUInt32(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = IsLessThanUInt64(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// A result of zero or below counts here, so equal strings satisfy the test. On failure,
        /// LessThanOrEqual is reported and false is returned if the call returns.
        /// </summary>
        private static bool IsLessThanOrEqualStrings(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            bool Result;

            try
            {
                Result = (Borland.Delphi.Units.System.CompareStrings(ToString(ALeft),
                                              ToString(ARight)) <= 0);

                return Result;
            }
            catch (System.Exception E)
            {
                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    UnhandledOperationException(E, "LessThanOrEqual", ALeft, ARight);
                    
                    Result = false;

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Less-than-or-equal as double. With NaN on either side, &lt;= is false, so it is not the
        /// same as !(ARight &lt; ALeft) in that case. Falls back to the string comparison.
        /// </summary>
        private static bool IsLessThanOrEqualDouble(
			[In, Variant] object ALeft, [In, Variant] object ARight)
        {
            bool Result;

            try
            {
                Result = (ToDouble(ALeft) <= ToDouble(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = IsLessThanOrEqualStrings(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }

        /// <summary>
        /// Less-than-or-equal as decimal, so 2.0m &lt;= 2m is true. On failure it moves on to
        /// double and then to strings.
        /// </summary>
        private static bool IsLessThanOrEqualDecimal(
            [In, Variant] object ALeft, [In, Variant] object ARight)
        {
            bool Result;

            try
            {
                Result = (ToDecimal(ALeft) <= ToDecimal(ARight));

                return Result;
            }
            catch (System.Exception Caught)
            {
                object E = (Caught is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)Caught).WrappedException : Caught;

                Borland.Delphi.Units.System.CurrentException = E;

                try
                {
                    Result = IsLessThanOrEqualDouble(ALeft, ARight);

                    return Result;
                }
                finally
                {
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }
        #endregion
    }
}
