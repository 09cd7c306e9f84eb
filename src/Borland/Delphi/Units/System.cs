/*
 * Runtime support for Delphi-language code on .NET, gathered as static members of one class. It
 * covers localized resource-string lookup cached per assembly, Val-style integer parsing that
 * reports a 1-based error position, and conversion between doubles and 10-byte extended floats. It
 * also covers byte-array sets, length-prefixed short strings, 1-based string helpers and the
 * lookup of metaclass objects for types. The static constructor runs InitializeSystem before any
 * member is used, so AnsiEncoding, the main thread and LocaleHandler are already set. The
 * resource-manager and metaclass caches are Hashtables replaced copy-on-write, while runtime I/O
 * errors are recorded per thread in InOutRes and become typed exceptions only when CheckInOutRes
 * is called.
 */
using System;
using System.Text;
using System.Threading;
using System.Resources;
using System.Reflection;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Collections;
using System.Diagnostics;

namespace Borland.Delphi.Units
{
    /// <summary>Provides core functionality of the Borland Delphi environment.</summary>
    public sealed class System
    {
        /// <summary>
        /// Maps each Assembly to the ResourceManager for its "_ResourceStrings" table. It stays
        /// null until the first lookup. Writers clone the table, add to the clone and swap the
        /// reference, so a table that has been published is never modified afterwards.
        /// </summary>
        internal static Hashtable ResourceManagers;
        public static object LocaleHandler;

        /// <summary>
        /// Runs once, after the static field initializers and before the first use of any static
        /// member, so the string helpers can rely on AnsiEncoding without explicit setup.
        /// </summary>
        static System()
        {
            InitializeSystem();
        }

        /// <summary>Retrieves a resource string provided by the specified ID.</summary>
        /// <remarks>LoadResString returns the resource string associated with the resource stringID.</remarks>
        /// <param name="ID">The resource ID.</param>
        /// <returns>The string.</returns>
        public static string LoadResString(string ID)
        {
            // First lookup in the process: the locale hook runs only while the cache is still
            // null, so it acts before any ResourceManager is built.
            if (ResourceManagers == null)
            {
                if (VCLInitLocaleOverride != null) VCLInitLocaleOverride();
				ResourceManagers = new Hashtable();
            }
			ResourceManager rm;
			// The table is looked up in the assembly of the method calling LoadResString, so each
			// assembly resolves IDs against its own resources.
			Assembly a = Assembly.GetCallingAssembly();
			rm = ResourceManagers[a] as ResourceManager;
			if (rm == null)
			{
				// Cache miss: build a manager, then publish it by swapping in a cloned table; the
				// Contains check keeps a manager already stored for the same assembly instead of
				// overwriting it.
				rm = new ResourceManager("_ResourceStrings", a);
				Hashtable t = ResourceManagers.Clone() as Hashtable;
				if (!t.Contains(a))
					t.Add(a, rm);
				ResourceManagers = t;
			}
			try
			{
				// ResourceManager.GetString returns null for an ID absent from an existing table;
				// only a missing table falls back to returning the ID.
				return rm.GetString(ID);
			}
			catch (MissingManifestResourceException)
			{
				// The assembly carries no "_ResourceStrings" table: the ID stands for its text.
				return ID;
			}
        }

        /// <summary>
        /// Same lookup as LoadResString, but the table comes from the assembly that defines AType
        /// rather than from the caller, which is how the runtime's own messages reach this
        /// assembly's table by passing typeof(System). Unlike LoadResString, a SecurityException
        /// thrown by the locale hook is caught, and the cache is still created.
        /// </summary>
        public static string LoadTypeResString(Type AType, string ID)
		{
            if (ResourceManagers == null)
            {
                if (VCLInitLocaleOverride != null)
                {
                    try
                    {
                        VCLInitLocaleOverride();
                    }
                    catch (global::System.Security.SecurityException ex)
                    {
                        CurrentException = ex;
                        CurrentException = null;
                    }
                }
                ResourceManagers = new Hashtable();
            }
			ResourceManager rm;
			Assembly a = AType.Assembly;
			rm = ResourceManagers[a] as ResourceManager;
			if (rm == null)
			{
				rm = new ResourceManager("_ResourceStrings", a);
				Hashtable t = ResourceManagers.Clone() as Hashtable;
				if (!t.Contains(a))
					t.Add(a, rm);
				ResourceManagers = t;
			}
			try
			{
				return rm.GetString(ID);
			}
			catch (MissingManifestResourceException)
			{
				// The assembly carries no "_ResourceStrings" table: the ID stands for its text.
				return ID;
			}
		}



        /// <summary>
        /// Each of these three helpers always throws, so a call to one ends the caller's path; the
        /// void return only lets them be used as statements.
        /// </summary>
        public static void ConvertError([In] string ACaption)
        {
            throw new EConvertError(ACaption);
        }

        public static void InvalidCastError([In] string ACaption)
        {
            throw new global::System.InvalidCastException(ACaption);
        }

        public static void OverflowError([In] string ACaption)
        {
            throw new global::System.OverflowException(ACaption);
        }

        /// <summary>
        /// Returns the thread-static CurrentException, so each thread sees only the exception
        /// stored on that thread.
        /// </summary>
        public static object ExceptObject()
        {
            return CurrentException;
        }

        /// <summary>
        /// Days per month: row 0 for ordinary years, row 1 for leap years, column month - 1; e.g.
        /// MonthDays[1][1] is 29, February in a leap year.
        /// </summary>
        public static readonly ushort[][] MonthDays = new ushort[2][] { new ushort[12] { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 }, new ushort[12] { 31, 29, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 } };

        /// <summary>
        /// The SAssertionFailed resource text receives Message, Filename and LineNumber as format
        /// arguments 0, 1 and 2, and the parts are also stored on the exception so handlers need
        /// not parse the message. Without a resource table the key string itself is the format and,
        /// having no placeholders, becomes the message unchanged.
        /// </summary>
        public static void RaiseAssertionFailed([In] string Message, [In] string Filename, int LineNumber)
        {
            EAssertionFailed e = new EAssertionFailed(string.Format(System.LoadTypeResString(typeof(Borland.Delphi.Units.System), SAssertionFailed), Message, Filename, LineNumber));
            e.ShortMessage = Message;
            e.Filename = Filename;
            e.LineNumber = LineNumber;
            throw e;
        }

		/// <summary>
		/// Set by InitializeSystem to the thread that first touched this class, which is therefore
		/// the thread MainThread reports.
		/// </summary>
		internal static Thread LMainThread;
		public static Thread MainThread()
		{
			return LMainThread;
		}

        /// <summary>
        /// Seed for Random: 0 selects a clock-seeded engine, and any other value gives a repeatable
        /// sequence. A newly assigned value takes effect on the next Random call.
        /// </summary>
        public static int RandSeed = 0;

		/// <summary>
		/// Seed the current RandomEngine was built from; -1 forces a rebuild on the next call.
		/// </summary>
		internal static int LastRandSeed = -1;

	    internal static Random RandomEngine;
		/// <summary>
		/// Rebuilds the engine only when RandSeed differs from the seed last used, so repeated
		/// Random calls continue one sequence. Example: RandSeed = 42 gives new Random(42), and
		/// while RandSeed stays 42 later calls reuse that engine.
		/// </summary>
		internal static void InitRandom()
		{
			if (LastRandSeed != RandSeed)
			{
				if (RandSeed == 0)
					RandomEngine = new Random();
				else
					RandomEngine = new Random(RandSeed);
				LastRandSeed = RandSeed;
			}
		}

		/// <summary>
		/// Marks the engine stale and selects a clock-seeded one, so the next Random call starts a
		/// fresh unpredictable sequence.
		/// </summary>
		public static void Randomize()
		{
			LastRandSeed = -1;
			RandSeed = 0;
		}

		/// <summary>
		/// The result lies in 0..ARange-1, or is 0 when ARange is 0; Random.Next throws
		/// ArgumentOutOfRangeException for a negative range.
		/// </summary>
		public static int Random([In] int ARange)
		{
			InitRandom();
			return RandomEngine.Next(ARange);
		}


        /// <summary>
        /// Per-thread I/O result code, 0 meaning no error; SetInOutRes stores it and CheckInOutRes
        /// consumes it. The initializer runs on one thread only, but 0 is also the default every
        /// other thread starts with.
        /// </summary>
        [ThreadStatic] internal static int InOutRes = 0;






        /// <summary>
        /// Truncates toward zero through Int; Convert.ToInt64 throws OverflowException when the
        /// result does not fit in a long.
        /// </summary>
        public static long Trunc([In] double AValue)
        {
            return global::System.Convert.ToInt64(System.Int(AValue));
        }

        /// <summary>
        /// Rounds toward zero: Floor for positive values and Ceiling otherwise, so 2.7 gives 2 and
        /// -2.7 gives -2.
        /// </summary>
        public static double Int([In] double AValue)
        {
            if (AValue > 0)
                return global::System.Math.Floor(AValue);
            else
                return global::System.Math.Ceiling(AValue);
        }

        public static char UpCase(char Ch)
        {
            return global::System.Char.ToUpper(Ch);
        }


        /// <summary>
        /// Parses s the way Delphi's Val does: Code becomes 0 on success, otherwise the 1-based
        /// position where parsing stopped. Leading spaces are skipped, then an optional sign is
        /// read, then decimal digits or hex digits after $, x, X or 0x. MaxHexLen caps the count of
        /// hex digits (8 for 32 bits, 16 for 64), so hex input can fill the full bit width, with
        /// values above MaxValue wrapped into the negative range.
        /// </summary>
        internal static long ValInt64Cvt([In]string s, ref int Code, [In] long MinValue, [In] long MaxValue, int MaxHexLen)
        {
            const int i = 1;
            long Result = 0;
            int Start;
            int j;
            int Digit = 0;
            int HexStart;
            char Ch;

            Result = 0;

            // Start holds the length; positions in j are 1-based, so each character is read as
            // s[j-1].
            Start = s != null ? s.Length : 0;

            // Empty or null input reports position 1.
            if (Start <= 0)
                Code = i;
            else
            {
                for (j = i; j <= Start; j++)
                    if (s[j-1] != ' ') break;
                // Input of spaces only: Code points one past the end, e.g. "  " gives 3.
                if (j > Start)
                    Code = j;
                else
                {
                    bool NegSub = false;
                    // A sign is consumed here; a sign with nothing after it, such as "-", reports
                    // Code 2 below.
                    switch (s[j-1])
                    {
                        case '-':
                            {
                                NegSub = true;
                                j++;
                                break;
                            }
                        case '+':
                            {
                                j++;
                                break;
                            }
                    }
                    bool Init = true;
                    bool Hex = false;
                    if (j > Start)
                        Code = j;
                    else
                    {
                        switch (s[j-1])
                        {
                            case '$':
                            case 'X':
                            case 'x':
                                {
                                    Hex = true;
                                    j++;
                                    break;
                                }
                            // A leading 0 starts hex only when x or X follows it; otherwise j
                            // stays put and "012" is read as decimal 12 starting at the 0.
                            case '0':
                                {
                                    if (j < Start && (s[(j + 1)-1] == 'X' || s[(j + 1)-1] == 'x'))
                                        Hex = true;
                                    else
                                        Hex = false;
                                    if (Hex)
                                        j = j + 2;
                                    break;
                                }
                        }
                        // A prefix with no digits after it, e.g. "0x", reports the position just
                        // past it (3).
                        if (j > Start)
                            Code = j;
                        else
                        {
                            if (Hex)
                            {
                                // HexStart remembers where the digits begin, for the MaxHexLen
                                // count.
                                HexStart = j;
                                if (j <= Start)
                                    do
                                    {
                                        Ch = s[j-1];
                                        if (Ch >= '0' && Ch <= '9')
                                            Digit = Ch - '0';
                                        else if (Ch >= 'A' && Ch <= 'F')
                                            Digit = Ch - 'A' + 10;
                                        else if (Ch >= 'a' && Ch <= 'f')
                                            Digit = Ch - 'a' + 10;
                                        else
                                            break;
                                        Result = (Result << 4) + Digit;
                                        // Wraps a hex value past MaxValue into the negative range.
                                        // Example for 32 bits: "$FFFFFFFF" reaches 4294967295, and
                                        // MinValue - (MaxValue - 4294967295) - 1 = -2147483648 +
                                        // 2147483648 - 1 = -1.
                                        if (Result > MaxValue)
                                            Result = MinValue - (MaxValue - Result) - 1;
                                        if (Result < MinValue)
                                            Result = MaxValue - (MinValue - Result) + 1;
                                        ++j;
                                        // Stops after MaxHexLen digits; j already points past the
                                        // last one, so an extra digit makes Code report its
                                        // position.
                                        if (j - HexStart >= MaxHexLen)
                                            break;
                                        // Init stays true until a digit has been accepted, which
                                        // marks input without digits as an error below.
                                        Init = false;
                                    } while (j <= Start);
                            }
                            else
                            {
                                if (j <= Start)
                                    do
                                    {
                                        Ch = s[j-1];
                                        if (Ch >= '0' && Ch <= '9')
                                            Digit = Ch - '0';
                                        else
                                            break;
                                        // Negative input is accumulated as a negative number, so
                                        // MinValue itself is reachable, e.g.
                                        // "-9223372036854775808" for 64 bits. A step that
                                        // overflows a long moves the value the wrong way, which
                                        // stops the loop with the previous value kept.
                                        if (NegSub)
                                        {
                                            long lTmp = Result * 10 - Digit;
                                            if (lTmp > Result)
                                                break;
                                            Result = lTmp;
                                        }
                                        else
                                        {
                                            long lTmp = Result * 10 + Digit;
                                            if (lTmp < Result)
                                                break;
                                            Result = lTmp;
                                        }
                                        // Leaving the target range wraps the value as in the hex
                                        // path and stops without advancing j, so Code reports the
                                        // digit that broke the range.
                                        if (Result > MaxValue)
                                        {
                                            Result = MinValue - (MaxValue - Result) - 1;
                                            break;
                                        }
                                        if (Result < MinValue)
                                        {
                                            Result = MaxValue - (MinValue - Result) + 1;
                                            break;
                                        }
                                        j++;
                                        Init = false;
                                    } while (j <= Start);
                                // When the stored value's sign disagrees with the parsed sign, j
                                // steps back one. Trace for 32-bit "2147483648": the tenth digit
                                // gives 2147483648, which wraps to -2147483648 and stops with j =
                                // 10; the sign mismatch moves j to 9, so Code is 9.
                                if (Result != 0 && NegSub != Result < 0)
                                    j--;
                            }
                            // Code is 0 only when every character was consumed and at least one
                            // digit was read; e.g. "12a" gives Code 3 with result 12.
                            if (j <= Start || Init)
                                Code = j;
                            else
                                Code = 0;
                        }
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Unsigned counterpart of ValInt64Cvt with the same positions and Code rules. Only + is
        /// accepted as a sign, so "-1" stops at the '-' with Code 1 and result 0. There is no hex
        /// digit cap; a digit is refused instead when it would push bits off the top of the 64-bit
        /// value.
        /// </summary>
        internal static ulong ValUInt64Cvt([In]string s, ref int Code, [In] ulong MaxValue)
        {

            const int i = 1;
            ulong Result = 0;
            int Start;
            int j;
            int Digit = 0;
            ulong udt;
            char Ch;

            Result = 0;

            Start = s != null ? s.Length : 0;

            if (Start <= 0)
                Code = i;
            else
            {
                for (j = i; j <= Start; j++)
                    if (s[j-1] != ' ') break;
                if (j > Start)
                    Code = j;
                else
                {
                    if (s[j-1] == '+')
                        j++;
                    bool Init = true;
                    bool Hex = false;
                    if (j > Start)
                        Code = j;
                    else
                    {
                        switch (s[j-1])
                        {
                            case '$':
                            case 'X':
                            case 'x':
                                {
                                    Hex = true;
                                    j++;
                                    break;
                                }
                            case '0':
                                {
                                    if (j < Start && (s[(j + 1)-1] == 'X' || s[(j + 1)-1] == 'x'))
                                        Hex = true;
                                    else
                                        Hex = false;
                                    if (Hex)
                                        j = j + 2;
                                    break;
                                }
                        }
                        if (j > Start)
                            Code = j;
                        else
                        {
                            if (Hex)
                            {
                                if (j <= Start)
                                    do
                                    {
                                        Ch = s[j-1];
                                        if (Ch >= '0' && Ch <= '9')
                                            Digit = Ch - '0';
                                        else if (Ch >= 'A' && Ch <= 'F')
                                            Digit = Ch - 'A' + 10;
                                        else if (Ch >= 'a' && Ch <= 'f')
                                            Digit = Ch - 'a' + 10;
                                        else
                                            break;
                                        udt = (Result << 4) + (uint)Digit;
                                        // In hex a non-zero top nibble before the shift means
                                        // bits would be lost off the top.
                                        if ((Result >> 60) != 0)
                                            break;
                                        Result = udt;
                                        // Past MaxValue the digit is kept in Result but j is not
                                        // advanced, so Code reports that digit's position.
                                        if (Result > MaxValue)
                                            break;
                                        ++j;
                                        Init = false;
                                    } while (j <= Start);
                            }
                            else if (j <= Start)
                                do
                                {
                                    Ch = s[j-1];
                                    if (Ch >= '0' && Ch <= '9')
                                        Digit = Ch - '0';
                                    else
                                        break;
                                    // A decimal step that wraps the 64-bit value comes out smaller
                                    // than before, which stops parsing with the prior value kept.
                                    udt = (Result * 10) + (uint)Digit;
                                    if (udt < Result)
                                        break;
                                    Result = udt;
                                    if (Result > MaxValue)
                                        break;
                                    j++;
                                    Init = false;
                                } while (j <= Start);
                            // Same success rule as the signed parser: all characters used and at
                            // least one digit read.
                            if (j <= Start || Init)
                                Code = j;
                            else
                                Code = 0;
                        }
                    }
                }
            }
            return Result;
        }

#pragma warning disable 3021

        /// <summary>
        /// Code receives 0 on success or the 1-based stop position; the 64-bit result of the
        /// 32-bit-bounded parse is cast to int.
        /// </summary>
        public static int ValInt32([In] string s, ref int code)
        {
            return (int)System.ValInt64Cvt(s, ref code, -2147483648, 2147483647, 8);
        }

        /// <summary>
        /// Code follows the ValUInt64Cvt rules; the result is cast to uint.
        /// </summary>
        public static uint ValUInt32([In] string s, ref int code)
        {
            return (uint)System.ValUInt64Cvt(s, ref code, 4294967295);
        }

        public static long ValInt64([In] string s, ref int code)
        {
            // MaxHexLen 16 lets sixteen hex digits fill all 64 bits, so "$FFFFFFFFFFFFFFFF" yields
            // -1 through ordinary long wraparound.
            return System.ValInt64Cvt(s, ref code, global::System.Int64.MinValue, global::System.Int64.MaxValue, 16);
        }

        public static ulong ValUInt64([In] string s, ref int code)
        {
            return System.ValUInt64Cvt(s, ref code, global::System.UInt64.MaxValue);
        }

#pragma warning restore 3021

        /// <summary>
        /// Encodes with AnsiEncoding, which InitializeSystem sets to Encoding.Default; null gives
        /// an empty array rather than null.
        /// </summary>
        public static byte[] BytesOf([In] string Val)
        {
            if (Val != null)
                return AnsiEncoding.GetBytes(Val);
            return new byte[0];
        }

        /// <summary>
        /// Decodes the whole array with AnsiEncoding, and null gives ""; params also lets callers
        /// pass single bytes.
        /// </summary>
        public static string StringOf([In] params byte[] Bytes)
        {
            if (Bytes != null)
                return AnsiEncoding.GetString(Bytes, 0, Bytes.Length);
            return "";
        }

        /// <summary>
        /// Chooses the single-byte AnsiEncoding when Marshal.SystemDefaultCharSize is 1 and UTF-16
        /// little-endian otherwise; null gives an empty array.
        /// </summary>
        public static byte[] PlatformBytesOf([In] string Value)
        {
            if (Value != null)
            {
                if (Marshal.SystemDefaultCharSize == 1)
                    return AnsiEncoding.GetBytes(Value);
                return Encoding.Unicode.GetBytes(Value);
            }
            return new byte[0];
        }

        /// <summary>
        /// Inverse of PlatformBytesOf, chosen by the same char-size test; null gives "".
        /// </summary>
        public static string PlatformStringOf([In] byte[] Value)
        {
            if (Value != null)
            {
                if (Marshal.SystemDefaultCharSize == 1)
                    return AnsiEncoding.GetString(Value, 0, Value.Length);
                return Encoding.Unicode.GetString(Value, 0, Value.Length);
            }
            return "";
        }

        /// <summary>
        /// Always UTF-16 little-endian, two bytes per char, whatever the platform char size.
        /// </summary>
        public static string WideStringOf([In] byte[] Value)
        {
            if (Value != null)
                return Encoding.Unicode.GetString(Value, 0, Value.Length);
            return "";
        }

        public static byte[] WideBytesOf([In] string Value)
        {
            if (Value != null)
                return Encoding.Unicode.GetBytes(Value);
            return new byte[0];
        }

        /// <summary>
        /// Widens a double to the 10-byte extended layout: a 64-bit mantissa with an explicit
        /// integer bit in bytes 0-7, then a 15-bit exponent and the sign in bytes 8-9. Example 1.0:
        /// exponent 1023 and fraction 0 give byte 7 = 0x80, byte 8 = 0xFF and byte 9 = 0x3F, i.e.
        /// exponent 16383.
        /// </summary>
        public static byte[] DoubleToExtendedAsBytes([In] double Value)
        {
            byte[] Source = BitConverter.GetBytes(Value);
            int Sign = Source[7] & 0x80;
            // The 11-bit exponent comes from the top two bytes, and Mantissa collects the 52
            // fraction bits.
            int Exponent = ((Source[7] & 0x7F) << 4) | ((Source[6] & 0xF0) >> 4);
            int IntegerBit = 0x80;
            long Mantissa = ((long)(Source[6] & 0x0F) << 48) | ((long)Source[5] << 40) | ((long)Source[4] << 32)
                | ((long)Source[3] << 24) | ((long)Source[2] << 16) | ((long)Source[1] << 8) | (long)Source[0];
            // Shifting by 11 puts the fraction just below bit 63, leaving bit 63 for the explicit
            // integer bit.
            Mantissa <<= 11;
            // An all-ones exponent (infinity or NaN) maps to the extended all-ones exponent; the
            // fraction is kept, so NaN stays NaN.
            if (Exponent == 2047)
                Exponent = 32767;
            else if (Exponent == 0 && Mantissa == 0)
                IntegerBit = 0;
            else
            {
                // Subnormal double: the fraction is shifted left until its leading 1 reaches bit
                // 63, lowering the exponent once per extra shift. That bit is then cleared,
                // because the integer bit is ORed back in from IntegerBit.
                if (Exponent == 0)
                {
                    Mantissa <<= 1;
                    while (Mantissa > 0)
                    {
                        Exponent--;
                        Mantissa <<= 1;
                    }
                    Mantissa &= long.MaxValue;
                }
                // 15360 is the extended bias 16383 minus the double bias 1023.
                Exponent += 15360;
            }
            byte[] Result = new byte[10];
            BitConverter.GetBytes(Mantissa).CopyTo(Result, 0);
            // The top byte combines the sign bit with the exponent's high seven bits.
            Result[9] = (byte)((Sign | (Exponent >> 8)) & 0xFF);
            Result[8] = (byte)(Exponent & 0xFF);
            // Byte 7 holds the top of the mantissa, and bit 63 is still clear here, so the OR sets
            // just the explicit integer bit.
            Result[7] = (byte)(IntegerBit | Result[7]);
            return Result;
        }

        /// <summary>
        /// Narrows a 10-byte extended value, laid out as by DoubleToExtendedAsBytes, back to a
        /// double. Throws ArgumentException for fewer than 10 bytes and NotSupportedException for a
        /// nonzero exponent with the integer bit clear. Throws OverflowException when the value is
        /// beyond the double range.
        /// </summary>
        public static double ExtendedAsBytesToDouble([In] byte[] Bytes)
        {
            if ((Bytes != null ? Bytes.Length : 0) < 10)
                throw new ArgumentException();
            int Sign = Bytes[9] & 0x80;
            int Exponent = ((Bytes[9] & 0x7F) << 8) | Bytes[8];
            int IntegerBit = (Bytes[7] & 0x80) >> 7;
            long Mantissa = ((long)(Bytes[7] & 0x7F) << 56) | ((long)Bytes[6] << 48) | ((long)Bytes[5] << 40)
                | ((long)Bytes[4] << 32) | ((long)Bytes[3] << 24) | ((long)Bytes[2] << 16) | ((long)Bytes[1] << 8) | (long)Bytes[0];
            // Any value with exponent 0 returns 0, whatever its sign and mantissa bits.
            if (Exponent == 0)
                return 0;
            if (IntegerBit == 0)
                throw new NotSupportedException();
            // Maximum exponent: a nonzero mantissa, integer bit excluded, means NaN; otherwise the
            // result is infinity with the stored sign.
            if (Exponent == 32767)
            {
                if (Mantissa != 0)
                    return double.NaN;
                if (Sign == 0)
                    return double.PositiveInfinity;
                return double.NegativeInfinity;
            }
            // Drops the 11 low bits that a 52-bit double fraction cannot hold; they are truncated,
            // not rounded.
            Mantissa = (long)((ulong)Mantissa >> 11);
            Exponent -= 15360;
            if (Exponent >= 2047)
                throw new OverflowException();
            // Below -51 even the leading bit would be shifted out entirely, so the result is 0.
            if (Exponent < -51)
                return 0;
            // For an exponent from -51 to -1, the leading 1 is restored at bit 52 and shifted
            // right by 1 - Exponent to form a subnormal; e.g. -51 shifts by 52, leaving just bit
            // 0.
            if (Exponent < 0)
            {
                Mantissa = (long)((ulong)(Mantissa | 0x10000000000000L) >> (1 - Exponent));
                Exponent = 0;
            }
            // Sign holds 0x80, so shifting it by 56 places it on bit 63.
            return BitConverter.Int64BitsToDouble(((long)Sign << 56) | ((long)Exponent << 52) | Mantissa);
        }

        /// <summary>
        /// Environment.GetCommandLineArgs puts the program name at index 0, so subtracting 1 counts
        /// only the arguments.
        /// </summary>
        public static int ParamCount()
        {
            string[] Args = Environment.GetCommandLineArgs();
            return (Args != null ? Args.Length : 0) - 1;
        }

        /// <summary>
        /// Index 0 returns the entry assembly's path, or the main module's file when there is no
        /// managed entry assembly; indexes past the last argument return "".
        /// </summary>
        public static string ParamStr(int Index)
        {
            if (Index == 0)
            {
                Assembly EntryAssembly = Assembly.GetEntryAssembly();
                if (EntryAssembly != null)
                    return EntryAssembly.Location;
                return Process.GetCurrentProcess().MainModule.FileName;
            }
            string[] Args = Environment.GetCommandLineArgs();
            if (Index > (Args != null ? Args.Length : 0) - 1)
                return "";
            return Args[Index];
        }

        private sealed class TypeReferences
        {
			private AnsiChar AnsiChar;
            private ShortString ShortString;
            private ByteBool ByteBool;
            private WordBool WordBool;
            private LongBool LongBool;
            private AnsiString AnsiString;
            private object TObject;
            private Attribute TCustomAttribute;
            private Exception Exception;
            private TClassHelperBase TClassHelperBase;
            private MessageMethodAttribute MessageMethodAttribute;
            private TUnitNameAttribute TUnitNameAttribute;
            private TMethodAttribute TMethodAttribute;
            private TClassHelperAttribute TClassHelperAttribute;
            private IFreeNotify IFreeNotify;
            private MemberInfo TMethodCode;
            private TObjectHelper TObjectHelper;
            private TResourceKeyStringAttribute TResourceKeyStringAttribute;
            private EMethodError EMethodError;
            private EMethodMultiError EMethodMultiError;
            private EMethodInvokeError EMethodInvokeError;
            private TMethod TMethod;
            private object TInterfacedObject;
            private TUniqueTypeModifier TUniqueTypeModifier;
            private TSetElementTypeAttribute TSetElementTypeAttribute;
            private TSubrangeAttribute TSubrangeAttribute;
            private TInt32SubrangeAttribute TInt32SubrangeAttribute;
            private TUInt32SubrangeAttribute TUInt32SubrangeAttribute;
            private TAliasTypeBase TAliasTypeBase;
            private TAliasTypeAttribute TAliasTypeAttribute;
            private TAliasAttribute TAliasAttribute;
            private TIdentifierAttribute TIdentifierAttribute;
            private TShortStringAttribute TShortStringAttribute;
            private TConstantParamAttribute TConstantParamAttribute;
            private byte[] TBytes;
            private Currency Currency;
            private TDateTime TDateTime;
            private ushort[] TDayTable;
            private EConvertError EConvertError;
            private ArithmeticException EIntError;
            private ERangeError ERangeError;
            private ArithmeticException EMathError;
            private EAssertionFailed EAssertionFailed;
            private TTextLineBreakStyle TTextLineBreakStyle;
            private Text Text;
            private ITextDeviceFactory ITextDeviceFactory;
            private Text TextFile;
            private Text TTextRec;
            private TextOutput TextOutput;
            private ERuntimeError ERuntimeError;
            private EFileNotOpenForInput EFileNotOpenForInput;
            private EFileNotOpenForOutput EFileNotOpenForOutput;
            private EFileNotFound EFileNotFound;
            private EInvalidFilename EInvalidFilename;
            private ETooManyOpenFiles ETooManyOpenFiles;
            private EAccessDenied EAccessDenied;
            private EEndOfFile EEndOfFile;
            private EDiskFull EDiskFull;
            private EInvalidInput EInvalidInput;
            private AnsiString UTF8String;
            private TVCLFreeNotify TVCLFreeNotify;
            private TVCLGetClassName TVCLGetClassName;
            private TVCLInitLocaleOverride TVCLInitLocaleOverride;
            private IProxySystemSupport IProxySystemSupport;
        }

        /// <summary>
        /// Each key is passed to LoadTypeResString with typeof(System), so its text comes from this
        /// assembly's "_ResourceStrings" table; without that table the key string itself becomes
        /// the message.
        /// </summary>
        [TResourceKeyString]
        public const string SMethodMultiError = "Borland.Delphi.System:SMethodMultiError";
        [TResourceKeyString]
        public const string SMethodInvokeError = "Borland.Delphi.System:SMethodInvokeError";
        /// <summary>
        /// Encoding for ANSI byte strings, set to Encoding.Default in InitializeSystem; the byte,
        /// char and short-string conversions below go through it.
        /// </summary>
        public static Encoding AnsiEncoding;

        [TResourceKeyString]
        public const string SCurrencyOutOfRangeError = "Borland.Delphi.System:SCurrencyOutOfRangeError";
        [TResourceKeyString]
        public const string SObjectToDateError = "Borland.Delphi.System:SObjectToDateError";
        [TResourceKeyString]
        public const string SDateEncodeError = "Borland.Delphi.System:SDateEncodeError";
        [TResourceKeyString]
        public const string STimeEncodeError = "Borland.Delphi.System:STimeEncodeError";
        [TResourceKeyString]
        public const string SDateTimeEncodeError = "Borland.Delphi.System:SDateTimeEncodeError";
        [TResourceKeyString]
        public const string SDivByZero = "Borland.Delphi.System:SDivByZero";
        [TResourceKeyString]
        public const string SRangeError = "Borland.Delphi.System:SRangeError";

        [TResourceKeyString]
        public const string SInvalidFormatString = "Borland.Delphi.System:SInvalidFormatString";
        [TResourceKeyString]
        public const string SInvalidCastString = "Borland.Delphi.System:SInvalidCastString";
        [TResourceKeyString]
        public const string SInvalidCast = "Borland.Delphi.System:SInvalidCast";

        [TResourceKeyString]
        public const string sFileNotOpenForInput = "Borland.Delphi.System:sFileNotOpenForInput";

        [TResourceKeyString]
        public const string sFileNotOpenForOutput = "Borland.Delphi.System:sFileNotOpenForOutput";


        [TResourceKeyString]
        public const string sRuntimeErrorCode = "Borland.Delphi.System:sRuntimeErrorCode";
        [TResourceKeyString]
        public const string SFileNotFound = "Borland.Delphi.System:SFileNotFound";

        [TResourceKeyString]
        public const string SInvalidFilename = "Borland.Delphi.System:SInvalidFilename";

        [TResourceKeyString]
        public const string STooManyOpenFiles = "Borland.Delphi.System:STooManyOpenFiles";

        [TResourceKeyString]
        public const string SAccessDenied = "Borland.Delphi.System:SAccessDenied";
        [TResourceKeyString]
        public const string SEndOfFile = "Borland.Delphi.System:SEndOfFile";
        [TResourceKeyString]
        public const string SDiskFull = "Borland.Delphi.System:SDiskFull";
        [TResourceKeyString]
        public const string SInvalidInput = "Borland.Delphi.System:SInvalidInput";

        [TResourceKeyString]
        public const string SAssertionFailed = "Borland.Delphi.System:SAssertionFailed";

        /// <summary>
        /// Turns the per-thread I/O code into a typed exception. The code is cleared before
        /// throwing, so each error is reported once and the next check passes. Example:
        /// SetInOutRes(2) then CheckInOutRes throws EFileNotFound, while an unlisted code such as 7
        /// yields ERuntimeError with 7 formatted into the sRuntimeErrorCode text.
        /// </summary>
        public static void CheckInOutRes()
        {
            int Code = InOutRes;
            if (Code != 0)
            {
                InOutRes = 0;
                switch (Code)
                {
                    case 2:
                        throw new EFileNotFound(System.LoadTypeResString(typeof(Borland.Delphi.Units.System), SFileNotFound));
                    case 3:
                        throw new EInvalidFilename(System.LoadTypeResString(typeof(Borland.Delphi.Units.System), SInvalidFilename));
                    case 4:
                        throw new ETooManyOpenFiles(System.LoadTypeResString(typeof(Borland.Delphi.Units.System), STooManyOpenFiles));
                    case 5:
                        throw new EAccessDenied(System.LoadTypeResString(typeof(Borland.Delphi.Units.System), SAccessDenied));
                    case 100:
                        throw new EEndOfFile(System.LoadTypeResString(typeof(Borland.Delphi.Units.System), SEndOfFile));
                    case 101:
                        throw new EDiskFull(System.LoadTypeResString(typeof(Borland.Delphi.Units.System), SDiskFull));
                    case 104:
                        throw new EFileNotOpenForInput(System.LoadTypeResString(typeof(Borland.Delphi.Units.System), sFileNotOpenForInput));
                    case 105:
                        throw new EFileNotOpenForOutput(System.LoadTypeResString(typeof(Borland.Delphi.Units.System), sFileNotOpenForOutput));
                    case 106:
                        throw new EInvalidInput(System.LoadTypeResString(typeof(Borland.Delphi.Units.System), SInvalidInput));
                    default:
                        throw new ERuntimeError(string.Format(System.LoadTypeResString(typeof(Borland.Delphi.Units.System), sRuntimeErrorCode), Code));
                }
            }
        }

        public static void SetInOutRes(int NewValue)
        {
            InOutRes = NewValue;
        }

        /// <summary>
        /// Copies Count elements from a 0-based Index into a new array of the element type named by
        /// the handle, clipped to Src. Returns null, not an empty array, when nothing is copied.
        /// Example: Src of length 5 with Index -2 and Count 4 becomes Count 2 from Index 0, copying
        /// elements 0 and 1.
        /// </summary>
        public static Array DynArrayCopy(Array Src, RuntimeTypeHandle ElemTypeHandle, int Index, int Count)
        {
            const int Low = 0;
            int High;
            Array Result = null;
            if (Src != null && Count > 0)
            {
                if (Index < 0)
                {
                    Count += Index;
                    Index = 0;
                }
                High = Src.Length;
                // Clipping: an Index past the end leaves Count at 0, and Count is cut to the
                // elements remaining.
                if (Index > High)
                    Index = High;
                if (Count > High - Index)
                    Count = High - Index;
                if (Count > 0)
                {
                    Result = global::System.Array.CreateInstance(global::System.Type.GetTypeFromHandle(ElemTypeHandle), Count);
                    global::System.Array.Copy(Src, Index, Result, Low, Count);
                }
            }
            return Result;
        }

        /// <summary>
        /// Gives the 1-based position of substr in str, or 0 when it is absent or when either
        /// string is null or empty; IndexOf's -1 becomes 0 through the + 1. Example: Pos("lo",
        /// "hello") is 4.
        /// </summary>
        public static int Pos([In] string substr, [In] string str)
        {
            if ((str != null ? str.Length : 0) == 0 || (substr != null ? substr.Length : 0) == 0) return 0;
            return str.IndexOf(substr) + 1;
        }

        /// <summary>
        /// A negative Count makes the string constructor throw ArgumentOutOfRangeException.
        /// </summary>
        public static string StringOfChar(char ch, int Count)
        {
            return new string(ch, Count);
        }

        /// <summary>
        /// Marshal.GetLastWin32Error reports the code left by the last platform invoke declared
        /// with SetLastError.
        /// </summary>
        public static int GetLastError()
        {
            return global::System.Runtime.InteropServices.Marshal.GetLastWin32Error();
        }

        /// <summary>
        /// The helper type's first interface is taken as the type being extended; an instance
        /// already of that type is returned unchanged, and any other instance is wrapped in a new
        /// helper.
        /// </summary>
        public static object GetClassHelper(object Instance, Type HelperType)
        {
            Type InstanceType = HelperType.GetInterfaces()[0];
            if (InstanceType.IsInstanceOfType(Instance))
                return Instance;
            return System.CreateClassHelper(Instance, HelperType);
        }

        /// <summary>
        /// HelperType needs a public parameterless constructor and must derive from
        /// TClassHelperBase, whose FInstance receives the wrapped object.
        /// </summary>
        public static object CreateClassHelper(object Instance, Type HelperType)
        {
            object Result;
            Result = global::System.Activator.CreateInstance(HelperType, new object[0]);
            (Result as TClassHelperBase).FInstance = Instance;
            return Result;
        }

        /// <summary>
        /// Cache from RuntimeTypeHandle to ClassReference, created lazily by InitMetaTypeMap, which
        /// must run before AddtoMetaTypeMap clones it.
        /// </summary>
        internal static Hashtable MetaTypeMap = null;

        internal static Hashtable MethodMaps;

        internal static void InitMetaTypeMap()
        {
            if (MetaTypeMap == null)
                MetaTypeMap = new global::System.Collections.Hashtable();
        }

        /// <summary>
        /// Copy-on-write like ResourceManagers, so GetMetaClass can read the map without locking; a
        /// handle already present keeps its first ClassReference.
        /// </summary>
        internal static void AddtoMetaTypeMap(global::System.RuntimeTypeHandle ATypeHandle, object AClass)
        {
            Hashtable t = MetaTypeMap.Clone() as Hashtable;
            if (!t.Contains(ATypeHandle))
                t.Add(ATypeHandle, AClass);
            MetaTypeMap = t;
        }

        /// <summary>
        /// Returns the metaclass object for a type, cached per handle. A ClassReference subclass is
        /// read as its own metaclass; otherwise a nested ClassReference subclass is searched for
        /// and its static instance is used. A type with neither gets a new instance of its base
        /// type's metaclass class retargeted by SetInstanceType, or a plain ClassReference, so a
        /// derived class without its own metaclass behaves like its base's.
        /// </summary>
        public static ClassReference GetMetaClass(RuntimeTypeHandle ATypeHandle)
        {

            InitMetaTypeMap();
            ClassReference Result = MetaTypeMap[ATypeHandle] as ClassReference;
            if (Result == null)
            {
                Type Type = global::System.Type.GetTypeFromHandle(ATypeHandle);
                Type MetaType = Type;
                if (!MetaType.IsSubclassOf(typeof(ClassReference)))
                {
                    // Generic names carry an arity suffix, e.g. "List`1", which is cut to "List"
                    // to match the nested metaclass name.
                    string Name = MetaType.Name;
                    if (MetaType.IsGenericType)
                    {
                        int i = Name.IndexOf('`');
                        if (i >= 0)
                            Name = Name.Substring(0, i);
                    }
                    // The metaclass is the nested ClassReference subclass (named @Meta<Name> by the
                    // Delphi compiler, other names in this source) whose static instance stands for
                    // this type.
                    MetaType = Array.Find(MetaType.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic), t => t.IsSubclassOf(typeof(ClassReference)) && (t.Name == "@Meta" + Name || MetaInstanceField(t) != null));
                    // An open generic metaclass is closed over the same type arguments as the type
                    // being resolved.
                    if (MetaType != null && MetaType.IsGenericType)
                    {
                        Type[] Args = Type.GetGenericArguments();
                        MetaType = MetaType.MakeGenericType(Args);
                    }
                }
                if (MetaType != null)
                    Result = MetaInstanceField(MetaType)?.GetValue(null) as ClassReference;
                else
                {
                    // The recursion walks up the base chain, caching each level, and ends at a
                    // type whose BaseType is null.
                    Type BaseType = Type.BaseType;
                    if (BaseType != null)
                    {
                        ClassReference MetaBase = System.GetMetaClass(BaseType.TypeHandle);
                        Type = MetaBase.GetType();
                        if (Type.IsSubclassOf(typeof(ClassReference)))
                        {
                            ConstructorInfo CI = Type.GetConstructor(global::System.Type.EmptyTypes);
                            if (CI != null)
                            {
                                Result = CI.Invoke(null) as ClassReference;
                                // Points the new metaclass object at this type instead of its
                                // base.
                                Result.SetInstanceType(ATypeHandle);
                            }
                        }
                    }
                    if (Result == null)
                        Result = new ClassReference(ATypeHandle);

                }
                // Later calls for this handle read the cached object; if the handle is already
                // present, the first stored value is kept.
                System.AddtoMetaTypeMap(ATypeHandle, Result);
            }
            return Result;
        }

        /// <summary>The metaclass's static field that holds its one instance (@Instance).</summary>
        internal static FieldInfo MetaInstanceField(Type MetaType)
        {
            // Array.Find returns null when the metaclass declares no static field of its own type.
            return Array.Find(MetaType.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly), f => f.FieldType == MetaType);
        }

        /// <summary>
        /// A ClassReference passed in is already a metaclass and is returned as is; null gives
        /// null.
        /// </summary>
        public static ClassReference GetMetaClassOf(object Obj)
        {
            if (Obj == null)
                return null;
            else if (Obj is ClassReference)
                return Obj as ClassReference;
            return System.GetMetaClass(global::System.Type.GetTypeHandle(Obj));
        }

        /// <summary>
        /// Reads the first public field of the object's runtime type and unboxes it; that field
        /// must hold an int, or the unboxing throws InvalidCastException.
        /// </summary>
        internal static int GetMessageID(object Obj)
        {
            FieldInfo fi = Obj.GetType().GetFields()[0];
            return (int) fi.GetValue(Obj);
        }

        /// <summary>
        /// Returns the exception for the caller to throw, as CreateRangeError does.
        /// </summary>
        public static object CreateInvalidCastError(object Obj, Type CastType)
        {
            return new global::System.InvalidCastException(System.LoadTypeResString(typeof(Borland.Delphi.Units.System), SInvalidCast));
        }

        public static object CreateRangeError()
        {
			return new ERangeError(System.LoadTypeResString(typeof(Borland.Delphi.Units.System), SRangeError));
        }

        /// <summary>
        /// Environment.Exit ends the process with Code as its exit status.
        /// </summary>
        public static void Halt(int Code)
        {
            global::System.Environment.Exit(Code);
        }

        public static void Halt()
        {
            System.Halt(0);
        }

        /// <summary>
        /// Sets are byte arrays with eight elements per byte; Size is the byte count, and a
        /// negative size gives an empty array.
        /// </summary>
        public static byte[] NewSet(int Size)
        {
            int Length = Size;
            if (Size < 0)
            {
                Length = 0;
            }
            return new byte[Length];
        }

        /// <summary>
        /// Moves a set of up to 8 bytes packed in a ulong between ranges given as byte offsets:
        /// source bytes past the span are masked off, the value is shifted by the offset
        /// difference, then masked to the destination span. The masks apply only to spans under 8
        /// bytes, because C# takes a ulong shift count modulo 64 and a full-width mask would clear
        /// everything. Example: sLo 1, sHi 2, dLo 0, dHi 3 with Src 0xABCD keeps 0xCD and shifts it
        /// to 0xCD00.
        /// </summary>
        public static ulong ConvertSmallSet(ulong Src, int dHi, int dLo, int sHi, int sLo)
        {
            ulong Result = Src;
            if ((sHi - sLo) < 8)
                Result = Result & ~(global::System.UInt64.MaxValue << ((sHi - sLo) << 3));
            if (sLo >= dLo)
                Result = Result << ((sLo - dLo) << 3);
            else
                Result = Result >> ((dLo - sLo) << 3);
            if ((dHi - dLo) < 8)
                Result = Result & ~(global::System.UInt64.MaxValue << ((dHi - dLo) << 3));
            return Result;
        }

        /// <summary>
        /// Copies the first Size bytes into a fresh array, so the result never shares Src; Src must
        /// hold at least Size bytes, and a null Src stays null.
        /// </summary>
        public static byte[] CopySet([In] byte[] Src, int Size)
        {
            const int Low = 0;
            int High;
            int Index;
            byte[] Result;
            if (Src == null)
                Result = Src;
            else
            {
                Result = System.NewSet(Size);
                Index = Low;
                High = Size - 1;
                if (High >= Index)
                {
                    High++;
                    do
                    {
                        Result[Index] = Src[Index];
                        Index++;
                    } while (Index != High);
                }
            }
            return Result;
        }

        /// <summary>
        /// Compares the first Size bytes. Two nulls are equal, but one null against an array is
        /// unequal even when the array is all zeros; with Size 0, any two arrays are equal.
        /// </summary>
        public static bool SetEquals([In] byte[] L, [In] byte[] R, int Size)
        {
            const int Low = 0;
            int High;
            int Index;
            bool Result = false;
            if (L != null && R != null)
            {
                Index = Low;
                High = Size - 1;
                if (High >= Index)
                {
                    High++;
                    do
                    {
                        if (L[Index] != R[Index])
                            return Result;
                        Index++;
                    } while (Index != High);
                }
                Result = true;
            }
            else
            {
                bool BothNull;
                if (L != null || R != null)
                    BothNull = false;
                else
                    BothNull = true;
                Result = BothNull;
            }
            return Result;
        }

        /// <summary>
        /// Element Elem lives in byte Elem &gt;&gt; 3 at bit Elem % 8; e.g. 10 tests mask 4 in byte
        /// 1. Elements outside 0..Size*8-1 and a null set test as absent.
        /// </summary>
        public static bool InSet([In] byte[] Src, int Elem, int Size)
        {
            bool Result = false;
            if (Src != null && Elem >= 0 && Elem < (Size << 3))
                Result = (Src[Elem >> 3] & (1 << (Elem % 8))) != 0;
            return Result;
        }

        /// <summary>
        /// Dest receives a copy, so later changes to Src do not reach it.
        /// </summary>
        public static void AssignSet(ref byte[] Dest, [In] byte[] Src, int Size)
        {
            Dest = System.CopySet(Src, Size);
        }

        /// <summary>
        /// ORs Src into Dest in place and allocates Dest when it is null; unlike AssignSet, other
        /// references to Dest's array see the change. A null Src leaves Dest untouched.
        /// </summary>
        public static void SetUnion(ref byte[] Dest, [In] byte[] Src, int Size)
        {
            const int Low = 0;
            int High;
            if (Src != null)
            {
                if (Dest == null)
                    Dest = System.NewSet(Size);
                int Start = Low;
                int Index;
                High = Size - 1;
                Index = Start;
                if (High >= Index)
                {
                    High++;
                    do
                    {
                        ref byte Item = ref Dest[Index];
                        Item = (byte)(Item | Src[Index]);
                        Index++;
                    } while (Index != High);
                }
            }
        }

        /// <summary>
        /// Short strings are byte arrays with the length in byte 0 and characters from index 1, so
        /// Size must count that length byte.
        /// </summary>
        internal static byte[] NewShortString(int Size)
        {
            int Length = Size;
            if (Size < 0)
            {
                Length = 0;
            }
            return new byte[Length];
        }

        /// <summary>
        /// Reads the length byte; null counts as length 0.
        /// </summary>
        public static int ShortStringLength([In] byte[] Dest)
        {
            int Result = 0;
            if (Dest != null)
                Result = global::System.Convert.ToInt32(Dest[0]);
            return Result;
        }

        /// <summary>
        /// Null counts as length 0, matching how ClearBytes empties a value.
        /// </summary>
        public static int BytesLength([In] byte[] Dest)
        {
            int Result = 0;
            if (Dest != null)
                Result = Dest != null ? Dest.Length : 0;
            return Result;
        }

        public static int StringLength([In] string Dest)
        {
            int Result = 0;
            if (Dest != null)
                Result = Dest != null ? Dest.Length : 0;
            return Result;
        }

        /// <summary>
        /// The cast keeps only the low 8 bits, so 300 becomes 44, which is why callers clamp Len
        /// first; a null Dest stays null.
        /// </summary>
        public static void SetShortStringLength(ref byte[] Dest, int Len)
        {
            if (Dest != null)
                Dest[0] = (byte)Len;
        }

        /// <summary>
        /// Replaces Dest with a new zero-filled array of Len bytes, so the old contents are not
        /// carried over; a negative Len gives an empty array.
        /// </summary>
        public static void SetBytesLength(ref byte[] Dest, int Len)
        {
            ref byte[] Target = ref Dest;
            int Length = Len;
            if (Len < 0)
            {
                Length = 0;
            }
            Target = new byte[Length];
        }

        /// <summary>
        /// The length helpers treat null as empty, so clearing to null empties the value.
        /// </summary>
        public static void ClearBytes(ref byte[] Dest)
        {
            Dest = null;
        }

        internal static void ClearString(ref string Dest)
        {
            Dest = null;
        }

        /// <summary>
        /// Ordinal byte-by-byte comparison in which the first differing byte decides, otherwise the
        /// shorter array is smaller; null compares as empty. The result is always -1, 0 or 1.
        /// </summary>
        public static int CompareBytes([In] byte[] L, [In] byte[] R)
        {
            const int Low = 1;
            int Result;
            int Len1 = System.BytesLength(L);
            int Len2 = System.BytesLength(R);
            int Index;
            byte LeftByte;
            byte RightByte;
            for (Index = Low; Index <= Len1; Index++)
            {
                if (Index > Len2)
                    break;
                LeftByte = L[Index - 1];
                RightByte = R[Index - 1];
                if (LeftByte != RightByte)
                {
                    if (LeftByte < RightByte)
                        Result = -1;
                    else
                        Result = 1;
                    return Result;
                }
            }
            if (Index <= Len1)
                Result = 1;
            else if (Index <= Len2)
                Result = -1;
            else
                Result = 0;
            return Result;
        }

        /// <summary>
        /// Same ordering for strings by char code. Example: "ab" against "abc" exhausts L with
        /// Index 3, still within R's length, so the result is -1.
        /// </summary>
        public static int CompareStrings([In] string L, [In] string R)
        {
            const int Low = 1;
            int Result;
            int Len1 = System.StringLength(L);
            int Len2 = System.StringLength(R);
            int Index;
            char LeftChar;
            char RightChar;
            for (Index = Low; Index <= Len1; Index++)
            {
                if (Index > Len2)
                    break;
                LeftChar = L[Index - 1];
                RightChar = R[Index - 1];
                if (LeftChar != RightChar)
                {
                    if (LeftChar < RightChar)
                        Result = -1;
                    else
                        Result = 1;
                    return Result;
                }
            }
            if (Index <= Len1)
                Result = 1;
            else if (Index <= Len2)
                Result = -1;
            else
                Result = 0;
            return Result;
        }

        /// <summary>
        /// Copies Src's text into Dest, truncated to Size characters, and sets the length byte. A
        /// new Dest gets Size + 1 bytes to make room for that byte, and when nothing is copied a
        /// null Dest stays null.
        /// </summary>
        public static void AssignShortString(ref byte[] Dest, byte[] Src, int Size)
        {
            const int Low = 1;
            int HS = System.ShortStringLength(Src);
            if (HS > Size)
                HS = Size;
            if (HS > 0)
            {
                if (Dest == null)
                    Dest = System.NewShortString(Size + 1);
                global::System.Array.Copy(Src, Low, Dest, Low, HS);
            }
            System.SetShortStringLength(ref Dest, HS);
        }

        /// <summary>
        /// 255 is the largest length one length byte can record.
        /// </summary>
        public static void AssignShortString(ref byte[] Dest, byte[] Src)
        {
            System.AssignShortString(ref Dest, Src, 255);
        }

        /// <summary>
        /// Returns null rather than an empty array when both inputs are empty or null. Example:
        /// [1,2] and [3] give [1,2,3].
        /// </summary>
        public static byte[] ConcatBytes([In] byte[] L, [In] byte[] R)
        {
            int L1;
            int L2;
            byte[] Result = null;
            System.ClearBytes(ref Result);
            L1 = System.BytesLength(L);
            L2 = System.BytesLength(R);
            if (L1 + L2 > 0)
            {
                System.SetBytesLength(ref Result, L1 + L2);
                if (L1 > 0)
                    global::System.Array.Copy(L, 0, Result, 0, L1);
                if (L2 > 0)
                    global::System.Array.Copy(R, 0, Result, L1, L2);
            }
            return Result;
        }

        /// <summary>
        /// Delphi Copy on a short string: Index1 is 1-based, an index at or below 1 starts at the
        /// first character, and Count is cut to what remains. Example: Src "hello", Index1 2, Count
        /// 10 gives Count 4 and copies "ello". A new Dest gets Size bytes, so at most Size - 1
        /// characters fit after the length byte.
        /// </summary>
        public static void CopyShortString(ref byte[] Dest, int Size, [In] byte[] Src, int Index1, int Count)
        {
            const int i = 1;
            int S2Length = System.ShortStringLength(Src);
            if (S2Length <= 0)
                Count = 0;
            if (Index1 <= i)
                Index1 = i;
            else if (Index1 > S2Length)
                Count = 0;
            if (Count <= 0)
                Count = 0;
            else if (Count > S2Length - (Index1 - i))
                Count = S2Length - (Index1 - i);
            if (Count > (Size - 1))
                Count = Size - 1;
            if (Count > 0)
            {
                if (Dest == null)
                    Dest = System.NewShortString(Size);
                global::System.Array.Copy(Src, Index1, Dest, i, Count);
            }
            System.SetShortStringLength(ref Dest, Count);
        }

        /// <summary>
        /// Delphi Copy on a byte array with a 1-based Index1: an index at or below 0 starts at the
        /// first byte, and Count is cut to what remains. Returns null when nothing is copied.
        /// </summary>
        public static byte[] CopyBytes([In] byte[] S, int Index1, int Count)
        {
            int Len;
            int Start;
            byte[] Result = null;
            if (Count > 0)
            {
                Len = System.BytesLength(S);
                if (Len > 0 && Index1 <= Len)
                {
                    if (Index1 <= 0)
                        Start = 0;
                    else
                        Start = Index1 - 1;
                    if (Count > Len - Start)
                        Count = Len - Start;
                    if (Count > 0)
                    {
                        Array SaveResult = Result;
                        int NewLength = Count;
                        if (Count < 0)
                        {
                            NewLength = 0;
                        }
                        byte[] NewBytes = new byte[NewLength];
                        Result = NewBytes;
                        if (Count > 0 && SaveResult != null)
                        {
                            int L = SaveResult.Length;
                            if (L > Count)
                                L = Count;
                            if (L > 0)
                                global::System.Array.Copy(SaveResult, Result, L);
                        }
                        global::System.Array.Copy(S, Start, Result, 0, Count);
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Delphi Copy with a 1-based Index1. Example: "abcdef", 3, 10 gives Start 2 and Count 4,
        /// so the result is "cdef". An Index1 past the end or a non-positive Count gives "".
        /// </summary>
        public static string CopyString([In] string S, int Index1, int Count)
        {
            int Len;
            int Start;
            string Result = "";
            if (Count > 0)
            {
                Len = System.StringLength(S);
                if (Len > 0 && Index1 <= Len)
                {
                    if (Index1 <= 0)
                        Start = 0;
                    else
                        Start = Index1 - 1;
                    if (Count > Len - Start)
                        Count = Len - Start;
                    if (Count > 0)
                        Result = S.Substring(Start, Count);
                }
            }
            return Result;
        }

        /// <summary>
        /// Delphi Delete with the same 1-based clipping as CopyString; e.g. deleting 2 chars from
        /// index 2 of "abcd" leaves "ad". Requests outside the string leave Dest unchanged.
        /// </summary>
        public static void DeleteString(ref string Dest, int Index1, int Count)
        {
            if (Count > 0)
            {
                int DLen = System.StringLength(Dest);
                if (DLen > 0 && Index1 <= DLen)
                {
                    int Start;
                    if (Index1 <= 0)
                        Start = 0;
                    else
                        Start = Index1 - 1;
                    if (Count > (DLen - Start))
                        Count = DLen - Start;
                    if (Count > 0)
                       Dest = Dest.Remove(Start, Count);
                }
            }
        }

        /// <summary>
        /// Index is 0-based here; the array is cloned before the write, so other references to the
        /// old array keep the old byte.
        /// </summary>
        public static void SetAnsiChar(ref byte[] Dest, int Index, AnsiChar Val)
        {
            if (Dest != null)
            {
                Dest = Dest.Clone() as byte[];
                Dest[Index] = (byte)Val;
            }
        }

        /// <summary>
        /// Builds a new string with the char at 0-based Index replaced; Index must lie inside Dest.
        /// </summary>
        public static void SetChar(ref string Dest, int Index, char Val)
        {
            Dest = Dest.Substring(0, Index) + new string(Val, 1) + Dest.Substring(Index + 1);
        }

        /// <summary>
        /// Delphi Insert: Index1 is 1-based and clipped, so 1 or less prepends and a position past
        /// the end appends. Example: Src "X" into "abc" at 2 gives "a" + "X" + "bc" = "aXbc". An
        /// empty Src leaves Dest unchanged.
        /// </summary>
        public static void InsertString(string Src, ref string Dest, int Index1)
        {
            int HD;
            int HS = System.StringLength(Src);
            int HD0;
            string S1File = null;
            string S2File = null;
            if (HS > 0)
            {
                HD0 = System.StringLength(Dest);
                if (Index1 <= 1)
                    HD = 0;
                else
                {
                    HD = Index1 - 1;
                    if (HD > HD0)
                        HD = HD0;
                    if (HD > 0)
                        S1File = Dest.Substring(0, HD);
                }
                if (HD < HD0)
                    S2File = Dest.Substring(HD);
                // A null part adds nothing to the concatenation.
                Dest = S1File + Src + S2File;
            }
        }

        /// <summary>
        /// Always a one-byte array holding the AnsiChar's byte value.
        /// </summary>
        public static byte[] AnsiCharToBytes(AnsiChar Val)
        {
            byte[] Result = null;
			SetBytesLength(ref Result, 1);
            Result[0] = (byte)Val;

            return Result;
        }

        /// <summary>
        /// Maps the byte straight to the char with the same code 0-255, without AnsiEncoding,
        /// unlike CharToBytes.
        /// </summary>
        public static string AnsiCharToString(AnsiChar Val)
        {
            return new string((char)(byte)Val,1);
        }

        /// <summary>
        /// Goes through AnsiEncoding, so the number of bytes produced depends on that encoding.
        /// </summary>
        public static byte[] CharToBytes(char Val)
        {
            return AnsiEncoding.GetBytes(new string(Val, 1));
        }

        public static string CharToString(char Val)
        {
            return new string(Val, 1);
        }

        /// <summary>
        /// Decodes bytes 1..length with AnsiEncoding; an empty or null short string gives null
        /// rather than "".
        /// </summary>
        public static string ShortStringToString([In] byte[] Val)
        {
            string Result = null;
            int Length;
            System.ClearString(ref Result);
            Length = System.ShortStringLength(Val);
            if (Length > 0)
                Result = AnsiEncoding.GetString(Val, 1, Length);
            return Result;
        }

        /// <summary>
        /// Null gives null here, whereas BytesOf returns an empty array.
        /// </summary>
        public static byte[] StringToBytes([In] string Val)
        {
            byte[] Result = null;
            System.ClearBytes(ref Result);
            if (Val != null)
                Result = AnsiEncoding.GetBytes(Val);
            return Result;
        }

        /// <summary>
        /// The count expression equals Bytes.Length, so the whole array is decoded; null input
        /// gives null.
        /// </summary>
        public static string BytesToString([In] byte[] Val)
        {
            string Result = null;
            System.ClearString(ref Result);
            if (Val != null)
            {
                byte[] Bytes = Val;
                Result = AnsiEncoding.GetString(Bytes, 0, (Bytes != null ? Bytes.Length : 0) - 1 - 0 + 1);
            }
            return Result;
        }

        /// <summary>
        /// Same decoding as BytesToString: the whole array through AnsiEncoding, with null for
        /// null.
        /// </summary>
        public static string AnsiBytesToString(byte[] Val)
        {
			string Result = null;
			System.ClearString(ref Result);
			if (Val != null)
				Result = AnsiEncoding.GetString(Val, 0, (Val != null ? Val.Length : 0) - 1 - 0 + 1);
            return Result;
        }

		/// <summary>
		/// Copies a plain byte array into short-string form starting at index 1, truncated to
		/// MaxLen bytes; a new Dest gets MaxLen + 1 bytes.
		/// </summary>
		internal static void BytesToShortString(ref byte[] Dest, int MaxLen, [In] byte[] Src)
		{
			const int Index1 = 1;
			int S2Length = Src != null ? Src.Length : 0;
			if (S2Length > MaxLen)
				S2Length = MaxLen;
			if (S2Length > 0)
			{
				if (Dest == null)
					Dest = System.NewShortString(MaxLen + 1);
				global::System.Array.Copy(Src, 0, Dest, Index1, S2Length);
			}
			System.SetShortStringLength(ref Dest, S2Length);
		}

        public static void AssignBytesToShortString(ref byte[] Dest, int MaxLen, byte[] Src)
        {
            BytesToShortString(ref Dest, MaxLen, Src);
        }

        /// <summary>
        /// The string is encoded first, so MaxLen limits the encoded bytes rather than the chars.
        /// </summary>
        public static void AssignStringToShortString(ref byte[] Dest, int MaxLen, string Src)
        {
            byte[] Src2 = null;
            if (Src != null)
                Src2 = System.AnsiEncoding.GetBytes(Src);
            BytesToShortString(ref Dest, MaxLen, Src2);
        }

        /// <summary>
        /// The short string's text is passed as argument 0 to AFormat; e.g. "[{0,5}]" with "ab"
        /// gives "[   ab]". A null format returns the text unchanged.
        /// </summary>
        public static string FormatShortString(byte[] S, string AFormat, IFormatProvider AProvider)
        {
            string Result = ShortStringToString(S);
            if (AFormat != null)
            {
				IFormatProvider Provider = AProvider;
                string Format = AFormat;
                Result = string.Format(Provider, Format, Result);
            }
            return Result;
        }

        internal static _FinalizeHandler OnProcessExit;
        /// <summary>
        /// The new handler is combined in front of the existing list, so invoking OnProcessExit
        /// runs handlers in reverse order of registration.
        /// </summary>
        public static void AddFinalizeHandler(_FinalizeHandler f)
        {
            OnProcessExit = Delegate.Combine(f, OnProcessExit) as _FinalizeHandler;
        }

        public static TVCLFreeNotify VCLFreeNotify;

        public static TVCLGetClassName VCLGetClassName;

        /// <summary>
        /// Invoked by LoadResString and LoadTypeResString before the resource cache is first
        /// created.
        /// </summary>
        public static TVCLInitLocaleOverride VCLInitLocaleOverride;

        /// <summary>
        /// True when there is no managed entry assembly, as happens when the code is hosted from
        /// unmanaged code.
        /// </summary>
        public static bool IsLibrary()
        {
            return Assembly.GetEntryAssembly() == null;
        }

        public static bool TraditionalClassNames = false;

        public static IProxySystemSupport ProxySystemSupport = null;

        /// <summary>
        /// Thread-static, so each thread sees only the exception stored on it; ExceptObject reads
        /// it.
        /// </summary>
        [ThreadStatic] public static object CurrentException;
        public static bool IsConsole;

        /// <summary>
        /// Called by the static constructor; being public, it can also be called again, which
        /// resets AnsiEncoding and makes the calling thread the one MainThread reports.
        /// </summary>
        public static void InitializeSystem()
        {
            LocaleHandler = new VisualCLXLocaleHandler();
            AnsiEncoding = global::System.Text.Encoding.Default;
            LMainThread = global::System.Threading.Thread.CurrentThread;
        }


        /// <summary>
        /// The exception an overflow-checked conversion raises; callers throw what this returns,
        /// as with CreateRangeError.
        /// </summary>
        public static object @__RaiseOverflowException()
        {
            return new global::System.OverflowException();
        }

    }


}
