/*
 * Implements a packed decimal number type that stores up to 64 digits, with sign and scale, and
 * provides arithmetic, comparison, parsing, formatting and conversions for it. Addition and
 * subtraction work directly on the packed digits once NormalizeBcdPair has aligned both operands
 * to one precision and scale. Multiplication and division instead render both operands as decimal
 * text, compute on digit strings (InternalMultiply, InternalDivide) and parse the result back.
 * TryParse and ToString convert between text and the packed form using SysUtils.DecimalSeparator,
 * and Format and ToString(TFloatFormat, ...) build pattern formatting on top of that text. The
 * digit array is a reference inside a struct, so copies share it until UnshareFraction clones it,
 * which is why copies are followed by that call before any digits are written.
 */
using System;
using System.Runtime.InteropServices;

using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using RtlSystem = Borland.Delphi.Units.System;

namespace Borland.Vcl
{
    /// <summary>
    /// Sequential layout with Pack = 1 and a 32-byte by-value array give a 34-byte marshalled
    /// image: precision, then sign/scale, then the digit bytes, the same order ToBytes and
    /// FromBytes use.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TBcd : System.IComparable, System.IConvertible
    {
        /// <summary>
        /// Number of digits held in FFraction, counted from the first nibble; ToString accepts only
        /// values from 1 to 64.
        /// </summary>
        internal byte FPrecision;
        /// <summary>
        /// Bit 7 (128) is the sign, set for negative values; the low six bits (mask 63) are the
        /// scale, the count of digits after the decimal point. ReverseNegative and Normalize clear
        /// bit 6 when they rewrite this byte.
        /// </summary>
        internal byte FSignSpecialPlaces;
        /// <summary>
        /// Two digits per byte: digit 2k is in the high nibble of byte k and digit 2k+1 in the low
        /// nibble, so precision 5 uses bytes 0 to 2 with the low nibble of byte 2 unused.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        internal byte[] FFraction;

        /// <summary>
        /// Substring with 1-based Index, clamped like a Pascal Copy: Index below 1 becomes 1, an
        /// Index past the end or a non-positive Count gives empty, and Count is cut to what
        /// remains, so Copy("12345", 4, 10) gives "45".
        /// </summary>
        private static string Copy(string S, int Index, int Count)
        {
            if (S == null)
                return string.Empty;
            if (Index < 1)
                Index = 1;
            if (Index > S.Length || Count <= 0)
                return string.Empty;
            if (Count > S.Length - Index + 1)
                Count = S.Length - Index + 1;
            return S.Substring(Index - 1, Count);
        }

        /// <summary>
        /// Inserts at a 1-based Index clamped to 1..length+1, so any Index past the end appends; a
        /// null or empty Source leaves S unchanged.
        /// </summary>
        private static void InsertText(string Source, ref string S, int Index)
        {
            if (string.IsNullOrEmpty(Source))
                return;
            if (S == null)
                S = string.Empty;
            if (Index < 1)
                Index = 1;
            if (Index > S.Length + 1)
                Index = S.Length + 1;
            S = S.Insert(Index - 1, Source);
        }

        /// <summary>
        /// Unlike Copy and InsertText, Index here is 0-based, so callers holding 1-based positions
        /// pass Index - 1.
        /// </summary>
        private static void SetChar(ref string S, int Index, char C)
        {
            char[] chars = S.ToCharArray();
            chars[Index] = C;
            S = new string(chars);
        }

        /// <summary>
        /// Growing pads with spaces on the right and shrinking truncates; TryParse uses it only to
        /// shorten.
        /// </summary>
        private static void SetLength(ref string S, int NewLength)
        {
            if (S == null)
                S = string.Empty;
            if (NewLength > S.Length)
                S = S.PadRight(NewLength);
            else
                S = S.Substring(0, NewLength);
        }

        /// <summary>
        /// Adds two ASCII digits plus the incoming carry R and returns the single result digit,
        /// leaving the outgoing carry in R: '7' + '8' with R = 1 sums to 16, returning "6" with R =
        /// 1.
        /// </summary>
        private static string AddChars(char V, char M, ref byte R)
        {
            byte sum = (byte)(V - '0' + (M - '0') + R);
            string digit;
            if (sum > 9)
            {
                digit = ((char)((byte)(sum - 10) + '0')).ToString();
                R = 1;
            }
            else
            {
                digit = ((char)(sum + '0')).ToString();
                R = 0;
            }
            return digit;
        }

        /// <summary>
        /// CurrencyPos is 1-based: 1 prefixes the symbol, a position at or past the output length
        /// appends it, and anything between inserts it before the character at that position.
        /// </summary>
        private static void AddCurrency(ref string Output, int CurrencyPos, string MoneySymbol)
        {
            if (CurrencyPos == 1)
                Output = MoneySymbol + Output;
            else if (CurrencyPos >= (Output?.Length ?? 0))
                Output = Output + MoneySymbol;
            else
                Output = Copy(Output, 1, CurrencyPos - 1) + MoneySymbol + Copy(Output, CurrencyPos, Output.Length);
        }

        /// <summary>
        /// Puts back the literal text ExtractLiterals removed. shift is how far the output outgrew
        /// the stripped pattern, so recorded positions move right by that much; for Output
        /// "1234.50" and Format "0.00", shift is 4 and a literal recorded at 2 lands before the
        /// "50". Position 0 always prefixes.
        /// </summary>
        private static void AddLiterals(TList LiteralList, ref string Output, string Format)
        {
            int shift = (Output?.Length ?? 0) + 1 - (Format?.Length ?? 0);
            if (shift < 0)
                shift = 0;
            int count = LiteralList.Count;
            for (int index = 0; index < count; index++)
            {
                FormatLiteral literal = (FormatLiteral)LiteralList[index];
                int position = literal.Position;
                if (position == 0)
                    Output = literal.Value + Output;
                else if (position + shift < (Output?.Length ?? 0))
                {
                    position += shift;
                    Output = Copy(Output, 1, position - 1) + literal.Value + Copy(Output, position, Output.Length - (position - 1));
                }
                else
                    Output = Output + literal.Value;
                // Each FormatLiteral is freed here once inserted, so the list's entries cannot be
                // used again after this call.
                literal.Free();
            }
        }

        private static void AddNormalizedFractions(TBcd BcdIn1, TBcd BcdIn2, ref TBcd BcdOut)
        {
            // Both operands must already have the same precision and scale, as NormalizeBcdPair
            // produces; the sum takes its precision from the first and leaves sign and scale to
            // the caller.
            AddSubtractNormalizedFractions(BcdIn1, BcdIn2, ref BcdOut, false);
        }

        /// <summary>
        /// Adds two unsigned digit strings from the right, treating missing left digits as '0'; an
        /// empty or "0" operand returns the other unchanged. "95" + "7": 5+7 gives "2" carry 1,
        /// 9+0+1 gives "0" carry 1, and the final carry makes "102". Every character is treated as
        /// a digit, so no separator may appear.
        /// </summary>
        private static string AddStrings(string V, string M)
        {
            string result;
            if (string.IsNullOrEmpty(V) || V == "0")
                result = M;
            else if (string.IsNullOrEmpty(M) || M == "0")
                result = V;
            else
            {
                byte carry = 0;
                int lengthV = V.Length;
                int lengthM = M.Length;
                int width = System.Math.Max(lengthV, lengthM);
                result = "";
                for (int i = 0; i < width; i++)
                {
                    char digitV = i < lengthV ? V[lengthV - i - 1] : '0';
                    char digitM = i < lengthM ? M[lengthM - i - 1] : '0';
                    result = AddChars(digitV, digitM, ref carry) + result;
                }
                if (carry > 0)
                    result = "1" + result;
            }
            return result;
        }

        /// <summary>
        /// Walks the packed digits from the last used byte back to byte 0, low nibble before high
        /// nibble, so a carry or borrow moves toward the more significant digits. A carry or borrow
        /// left over after byte 0 is dropped, which is why operator + asks NormalizeBcdPair for one
        /// extra integer digit and always subtracts the smaller magnitude from the larger.
        /// </summary>
        private static void AddSubtractNormalizedFractions(TBcd BcdIn1, TBcd BcdIn2, ref TBcd BcdOut, bool Subtract)
        {
            BcdOut.FPrecision = BcdIn1.FPrecision;
            int index;
            // With even precision P the last digit is the low nibble of byte P/2 - 1; with odd P
            // it is the high nibble of byte P/2, whose low nibble is treated as another digit
            // position.
            if ((BcdIn1.FPrecision & 1) == 0)
                index = (BcdIn1.FPrecision >> 1) - 1;
            else
                index = BcdIn1.FPrecision >> 1;
            byte carry = 0;
            for (; index >= 0; index--)
            {
                byte byte1 = BcdIn1.FFraction[index];
                byte byte2 = BcdIn2.FFraction[index];

                int digit1 = byte1 & 15;
                int digit2 = byte2 & 15;
                sbyte low;
                if (Subtract)
                {
                    // Borrow case: 3 - (7 + 0) gives -4, so 10 is added to make 6 and a borrow of
                    // 1 passes to the next digit.
                    low = checked((sbyte)(digit1 - (digit2 + carry)));
                    if (low < 0)
                    {
                        carry = 1;
                        low = checked((sbyte)(low + 10));
                    }
                    else
                        carry = 0;
                }
                else
                {
                    // Carry case: 8 + 5 + 1 gives 14, leaving 4 in this nibble and carrying 1.
                    low = checked((sbyte)(digit1 + digit2 + carry));
                    carry = checked((byte)(low / 10));
                    low = checked((sbyte)(low % 10));
                }

                digit1 = byte1 >> 4;
                digit2 = byte2 >> 4;
                sbyte high;
                if (Subtract)
                {
                    high = checked((sbyte)(digit1 - (digit2 + carry)));
                    if (high < 0)
                    {
                        carry = 1;
                        high = checked((sbyte)(high + 10));
                    }
                    else
                        carry = 0;
                }
                else
                {
                    high = checked((sbyte)(digit1 + digit2 + carry));
                    carry = checked((byte)(high / 10));
                    high = checked((sbyte)(high % 10));
                }

                // The high digit goes into the upper nibble and the low digit into the lower, the
                // same layout GetBcdDigit reads.
                byte packed = checked((byte)(high << 4));
                packed = (byte)(packed | (low & 15));
                BcdOut.FFraction[index] = packed;
            }
        }

        /// <summary>
        /// Places the decimal separator in a digit string after LeftTrim removes leading zeros. A
        /// non-negative DecPos adds "0", the separator and DecPos zeros in front, so "125" with 1
        /// gives "0.0125". A negative DecPos keeps -DecPos integer digits: "125" with -1 gives
        /// "1.25", and -5 gives "12500".
        /// </summary>
        private static string AdjustDecimalPosition(string Value, short DecPos)
        {
            string separator = SysUtils.DecimalSeparator;
            string result = LeftTrim(Value);
            if (DecPos == 0)
                result = "0" + separator + result;
            else if (DecPos > 0)
                result = "0" + separator + RtlSystem.StringOfChar('0', DecPos) + result;
            else if (-DecPos >= (result?.Length ?? 0))
                result += RtlSystem.StringOfChar('0', -DecPos - (result?.Length ?? 0));
            else
                result = Copy(result, 1, -DecPos) + separator + Copy(result, -DecPos + 1, result.Length);
            return result;
        }

        /// <summary>
        /// Start is plain decimal text from ToString. One scan counts output positions and, for
        /// ffNumber, inserts the thousand separator each time the remaining integer digit count
        /// drops to a multiple of three; then the decimals are padded with zeros up to Digits, a
        /// trailing separator is removed and RoundAt cuts to Digits. With ',' as ThousandSeparator,
        /// "1234567" becomes "1,234,567".
        /// </summary>
        private static string BcdFixedOrNumberFormat(string Start, TFloatFormat Format, int Precision, int Digits)
        {
            string separator = SysUtils.DecimalSeparator;
            string thousandSeparator = SysUtils.ThousandSeparator;
            int outputPos = 0;
            string result = Start;
            int length = Start?.Length ?? 0;
            int i = 1;
            int decimals = -1;
            int decimalPos = RtlSystem.Pos(separator, result);
            int separatorLength = separator?.Length ?? 0;
            int intDigits;
            if (Format == TFloatFormat.ffNumber)
            {
                // Integer digits are the characters before the separator, or the whole string when
                // RtlSystem.Pos finds none and returns 0; for ffFixed the count stays 0, so no
                // grouping is done.
                intDigits = decimalPos;
                if (intDigits > 0)
                    intDigits--;
                else
                    intDigits = result?.Length ?? 0;
            }
            else
                intDigits = 0;
            // A leading '-' is stepped over and not counted as an integer digit, so grouping
            // begins with the first digit.
            if (length > 0 && Start[0] == '-')
            {
                outputPos++;
                i++;
                if (intDigits > 0)
                    intDigits--;
            }
            while (i <= length)
            {
                outputPos++;
                // Inside the separator's characters decimals is set to 0, and each later character
                // adds one, so afterwards decimals counts the digits after the separator; -1 means
                // none was seen.
                if (i >= decimalPos && i < decimalPos + separatorLength)
                    decimals = 0;
                else if (decimals > -1)
                    decimals++;
                i++;
                if (intDigits > 3)
                {
                    intDigits--;
                    if (intDigits % 3 == 0)
                    {
                        InsertText(thousandSeparator, ref result, outputPos + 1);
                        outputPos += thousandSeparator?.Length ?? 0;
                    }
                }
            }
            // Without a separator one is appended only when decimals are wanted, so Digits 0 on
            // "12" keeps "12".
            if (decimals == -1)
            {
                if (Digits > 0)
                    InsertText(separator, ref result, outputPos + 1);
                decimals = 0;
            }
            if (decimals < Digits)
                result += RtlSystem.StringOfChar('0', Digits - decimals);
            // When the text ends with the separator, for example after padding with Digits 0, the
            // separator is removed.
            if (RtlSystem.Pos(separator, result) == outputPos + 1 - separatorLength)
                SetLength(ref result, outputPos - separatorLength);
            result = RoundAt(result, checked((short)Digits));
            return result;
        }

        /// <summary>
        /// Builds the grouped number first; for a negative value the first character (the '-') is
        /// removed and SysUtils places the currency symbol and sign according to NegCurrFormat,
        /// otherwise according to CurrencyFormat.
        /// </summary>
        private static string BcdCurrencyFormat(TBcd Bcd, string Start, int Precision, int Digits)
        {
            string result = BcdFixedOrNumberFormat(Start, TFloatFormat.ffNumber, Precision, Digits);
            if (Bcd.IsNegative())
                result = SysUtils.AddNegCurrencySymbol(Copy(result, 2, result?.Length ?? 0), SysUtils.CurrencyString, SysUtils.NegCurrFormat);
            else
                result = SysUtils.AddCurrencySymbol(result, SysUtils.CurrencyString, SysUtils.CurrencyFormat);
            return result;
        }

        private static void BcdDivZeroError()
        {
            // Raises EBcdDivByZero with the runtime's divide-by-zero resource message.
            throw new EBcdDivByZero(RtlSystem.LoadTypeResString(typeof(RtlSystem), "Borland.Delphi.System:SDivByZero"));
        }

        private static void BcdError(string AMessage)
        {
            throw new EBcdException(AMessage);
        }

        private static void BcdErrorFmt(string AMessage, string BcdAsString)
        {
            // The message resource is a format string whose one argument is the offending value's
            // text.
            throw new EBcdException(SysUtils.Format(AMessage, new object[] { BcdAsString }));
        }

        private static string BcdGeneralFormat(TBcd Bcd, int Precision, int Digits)
        {
            // Precision and Digits do not affect the text; the result is exactly ToString().
            return Bcd.ToString();
        }

        private static string BcdScientificFormat(TBcd Bcd, int Precision, int Digits)
        {
            // Exponent format is rejected by raising EBcdException; since BcdError always throws,
            // the return below is never reached.
            BcdError(RtlSystem.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SInvalidFormatType"));
            return null;
        }

        /// <summary>
        /// True when every character other than the decimal separator is '0', including null and
        /// empty strings: "0.00" is blank, but "-0" is not because '-' is not '0'.
        /// </summary>
        private static bool BlankArgument(string S)
        {
            string separator = SysUtils.DecimalSeparator;
            bool blank = true;
            int length = S?.Length ?? 0;
            int decimalPos = RtlSystem.Pos(separator, S);
            int separatorLength = separator?.Length ?? 0;
            // With no separator the excluded window is moved to before position 1, so no character
            // is skipped.
            if (decimalPos == 0)
                decimalPos -= separatorLength;
            for (int i = 1; i <= length; i++)
            {
                if (S[i - 1] != '0' && (i < decimalPos || i >= decimalPos + separatorLength))
                {
                    blank = false;
                    break;
                }
            }
            return blank;
        }

        /// <summary>
        /// Reads a pattern already stripped of money symbol, literals and commas. RtlSystem.Pos is
        /// 1-based and 0 when absent. For "#0.0#": the dot is at 3 and the first '0' at 2, so
        /// ReqIntDigits is 1; Precision is 4; the last '0' after the dot is at 1, so ReqDecDigits
        /// is 1; Digits is 2.
        /// </summary>
        private static void CalcPrecisionAndDigits(string HoldFormat, out int Precision, out int Digits, out int ReqIntDigits, out int ReqDecDigits)
        {
            int dotPos = RtlSystem.Pos(".", HoldFormat);
            if (dotPos > 0)
            {
                ReqIntDigits = RtlSystem.Pos("0", Copy(HoldFormat, 1, dotPos));
                if (ReqIntDigits > 0)
                    ReqIntDigits = dotPos - ReqIntDigits;
                Precision = (HoldFormat?.Length ?? 0) - 1;
                ReqDecDigits = SysUtils.LastDelimiter("0", Copy(HoldFormat, dotPos + 1, int.MaxValue));
                Digits = (HoldFormat?.Length ?? 0) - dotPos;
            }
            else
            {
                Precision = HoldFormat?.Length ?? 0;
                // Without a dot ReqIntDigits counts from the first '0' to the end: "##00" has its
                // first '0' at 3, giving 4 - 3 + 1 = 2.
                ReqIntDigits = RtlSystem.Pos("0", HoldFormat);
                if (ReqIntDigits > 0)
                    ReqIntDigits = Precision - ReqIntDigits + 1;
                Digits = 0;
                ReqDecDigits = 0;
            }
        }

        /// <summary>
        /// Compares unsigned digit strings by magnitude: S1 loses leading zeros (S2 does not), the
        /// longer string is larger, and equal lengths fall back to string.Compare. "0123" against
        /// "99" compares "123", which is longer, so the result is 1.
        /// </summary>
        private static int CompareDigits(string S1, string S2)
        {
            S1 = LeftTrim(S1);
            if ((S1?.Length ?? 0) > (S2?.Length ?? 0))
                return 1;
            else if ((S2?.Length ?? 0) > (S1?.Length ?? 0))
                return -1;
            else
                return string.Compare(S1, S2, false);
        }

        /// <summary>
        /// Decides whether the product fits the 9-digit path of InternalShortMultiply. It first
        /// counts all characters, then subtracts separators, then leading zeros of each operand;
        /// "12345" and "6789.0" count 11, then 10, and with no leading zeros the answer is false.
        /// </summary>
        private static bool CanUseShort(string A, string B, sbyte MaxDigits)
        {
            int digits = (A?.Length ?? 0) + (B?.Length ?? 0);
            bool result = digits <= MaxDigits;
            if (!result)
            {
                string separator = SysUtils.DecimalSeparator;
                if (RtlSystem.Pos(separator, A) > 0)
                    digits = digits - (separator?.Length ?? 0);
                if (RtlSystem.Pos(separator, B) > 0)
                    digits = digits - (separator?.Length ?? 0);
                result = digits <= MaxDigits;
                if (!result)
                {
                    for (sbyte i = 1; digits > 0 && A[i - 1] == '0' && i <= (A?.Length ?? 0); i = checked((sbyte)(i + 1)))
                        digits = digits - 1;
                    for (sbyte i = 1; digits > 0 && B[i - 1] == '0' && i <= (B?.Length ?? 0); i = checked((sbyte)(i + 1)))
                        digits = digits - 1;
                    result = digits <= MaxDigits;
                }
            }
            return result;
        }

        /// <summary>
        /// Below or at MinSize the value is copied unchanged. Above it, each leading all-zero byte
        /// is dropped while the precision stays above MinSize, two digits per byte, and the
        /// remaining bytes move to the front with the scale kept. Precision 40, MinSize 36 and two
        /// zero leading bytes end at precision 36, copying from byte 2 on.
        /// </summary>
        private static TBcd CompactBcd(TBcd ABcd, int MinSize)
        {
            TBcd result = Empty();
            if (ABcd.FPrecision <= MinSize)
            {
                result = ABcd;
                result.UnshareFraction();
            }
            else
            {
                result.FPrecision = ABcd.FPrecision;
                result.FSignSpecialPlaces = ABcd.FSignSpecialPlaces;
                ZeroBcd(ref result, true);
                int skipped = 0;
                while (result.FPrecision > MinSize && ABcd.FFraction[skipped] == 0)
                {
                    result.FPrecision = checked((byte)(result.FPrecision - 2));
                    skipped++;
                }
                // Bytes to copy cover the new precision plus the scale, rounded up, and are capped
                // at the 32-byte array size.
                int count = (2 + result.FPrecision + result.Scale()) >> 1;
                if (count > 32)
                    count = 32;
                for (int i = 0; i < count; i++)
                    result.FFraction[i] = ABcd.FFraction[skipped + i];
            }
            return result;
        }

        /// <summary>
        /// Compares the common whole bytes first; the first differing byte decides by high nibble
        /// and then low nibble, returning the digit difference rather than just its sign. If those
        /// match, the operand with more digits wins only when one of its extra bytes is non-zero,
        /// otherwise the values are equal.
        /// </summary>
        private static int CompareNormalizedFractions(TBcd BcdIn1, TBcd BcdIn2, short Digits1, short Digits2)
        {
            int result;
            short commonBytes = checked((short)(System.Math.Min((int)Digits1, (int)Digits2) / 2));
            for (int i = 0; i <= commonBytes - 1; i++)
            {
                if (BcdIn1.FFraction[i] != BcdIn2.FFraction[i])
                {
                    result = (BcdIn1.FFraction[i] >> 4) - (BcdIn2.FFraction[i] >> 4);
                    if (result == 0)
                        result = (BcdIn1.FFraction[i] & 15) - (BcdIn2.FFraction[i] & 15);
                    return result;
                }
            }
            result = Digits1 - Digits2;
            if (Digits1 > Digits2)
            {
                for (int i = commonBytes; i <= Digits1 / 2 - 1; i++)
                    if (BcdIn1.FFraction[i] != 0)
                        return result;
            }
            else
            {
                for (int i = commonBytes; i <= Digits2 / 2 - 1; i++)
                    if (BcdIn2.FFraction[i] != 0)
                        return result;
            }
            return 0;
        }

        /// <summary>
        /// Any character other than '#', ',', '.' or '0' starts a literal that runs to the next
        /// pattern character outside quotes, or to a closing quote. The literal is recorded with
        /// the 0-based position of its first character, and all occurrences of each literal are
        /// then removed from the pattern. "#,##0 kg" yields " kg" at 5 and leaves "#,##0".
        /// </summary>
        private static void ExtractLiterals(TList LiteralList, ref string HoldFormat)
        {
            bool inQuote = false;
            int position = 0;
            int i = 1;
            string literal = "";
            while (i <= (HoldFormat?.Length ?? 0))
            {
                char ch = HoldFormat[i - 1];
                if (ch == '"' || ch == '\'')
                    inQuote = !inQuote;
                else if (ch != '#' && ch != ',' && ch != '.' && ch != '0')
                {
                    position = i - 1;
                    int start = i;
                    while (true)
                    {
                        i++;
                        if (i <= (HoldFormat?.Length ?? 0))
                        {
                            char next = HoldFormat[i - 1];
                            if (next != '"' && next != '\'')
                            {
                                if (!inQuote && (next == '#' || next == ',' || next == '.' || next == '0'))
                                    break;
                                continue;
                            }
                        }
                        inQuote = false;
                        i++;
                        break;
                    }
                    // Copy clamps the count, so a literal that runs to the end of the pattern is
                    // cut at the last character.
                    literal = Copy(HoldFormat, start, i - start);
                }
                if (!inQuote && !string.IsNullOrEmpty(literal))
                {
                    LiteralList.Add(new FormatLiteral(literal, position));
                    literal = "";
                }
                i++;
            }
            int count = LiteralList.Count;
            for (int index = 0; index < count; index++)
                HoldFormat = SysUtils.StringReplace(HoldFormat, ((FormatLiteral)LiteralList[index]).Value, "", default(TReplaceFlags));
        }

        /// <summary>
        /// CurrencyPos starts at the '$'; adjacent spaces on both sides join the symbol, and
        /// CurrencyPos moves back to the first leading space. "$ #,##0" removes "$ " from the
        /// pattern and returns CurrencyString followed by a space.
        /// </summary>
        private static string ExtractMoneySymbol(ref int CurrencyPos, ref string HoldFormat)
        {
            int endPos = CurrencyPos;
            string symbol = "$";
            while (CurrencyPos > 1 && HoldFormat[CurrencyPos - 2] == ' ')
            {
                CurrencyPos--;
                symbol = " " + symbol;
            }
            while (endPos < (HoldFormat?.Length ?? 0) && HoldFormat[endPos] == ' ')
            {
                endPos++;
                symbol += " ";
            }
            HoldFormat = SysUtils.StringReplace(HoldFormat, symbol, "", default(TReplaceFlags));
            symbol = SysUtils.StringReplace(symbol, "$", SysUtils.CurrencyString, default(TReplaceFlags));
            return symbol;
        }

        /// <summary>
        /// Formats one value against one pattern section in this order: extract money symbol,
        /// literals and commas; derive precision and digit counts; render plain text; adjust
        /// leading zero and decimal count; pad, group and round; then add the currency symbol and
        /// the literals back. A "-" that GetFormat placed in the pattern comes back as a literal at
        /// position 0, which is why the value's own minus is removed.
        /// </summary>
        private static string FormatOneBcd(string SFormat, TBcd Bcd)
        {
            // The value arrives as a struct copy that still shares its digit array, so it is
            // cloned before use.
            Bcd.UnshareFraction();
            TList literals = new TList();
            string result;
            string moneySymbol = null;
            try
            {
                string format = SFormat;
                int currencyPos = RtlSystem.Pos("$", SFormat);
                if (currencyPos > 0)
                    moneySymbol = ExtractMoneySymbol(ref currencyPos, ref format);
                ExtractLiterals(literals, ref format);
                bool thousands = RtlSystem.Pos(",", format) > 0;
                if (thousands)
                    format = SysUtils.StringReplace(format, ",", "", default(TReplaceFlags));
                int precision, digits, reqIntDigits, reqDecDigits;
                CalcPrecisionAndDigits(format, out precision, out digits, out reqIntDigits, out reqDecDigits);
                result = BcdGeneralFormat(Bcd, precision, digits);
                if (FMTBcd.IsBcdNegative(Bcd))
                {
                    result = SysUtils.StringReplace(result, "-", "", default(TReplaceFlags));
                    currencyPos--;
                }
                int decimalPos = RtlSystem.Pos(SysUtils.DecimalSeparator, result);
                if (reqIntDigits == 0)
                {
                    // With no required integer digit, "0.5" becomes ".5" and a bare "0" becomes
                    // empty.
                    if (decimalPos > 0 && Copy(result, 1, decimalPos - 1) == "0")
                    {
                        result = result.Remove(0, decimalPos - 1);
                        decimalPos = 1;
                    }
                    else if (decimalPos == 0 && result == "0")
                        result = "";
                }
                // decimalPos now holds the number of characters after the separator: "12.345" has
                // it at 3, giving 6 - 3 = 3.
                if (decimalPos > 0)
                    decimalPos = (result?.Length ?? 0) - decimalPos;
                // The decimal count is clamped between the required and the allowed decimals. With
                // "0.0##" (ReqDecDigits 1, Digits 3), "2" shows as "2.0", "2.5" stays "2.5" and
                // "2.34567" is rounded to "2.346".
                if (decimalPos < reqDecDigits)
                    digits = reqDecDigits;
                else if (decimalPos < digits)
                    digits = decimalPos;
                int zeroPos = RtlSystem.Pos("0", format);
                bool padInteger = zeroPos > 0 && zeroPos < reqIntDigits;
                TFloatFormat floatFormat;
                // Commas in the pattern choose grouping; otherwise any wanted decimals choose
                // fixed format, and with none the plain text is kept without rounding.
                if (thousands)
                    floatFormat = TFloatFormat.ffNumber;
                else if (digits > 0)
                    floatFormat = TFloatFormat.ffFixed;
                else
                    floatFormat = TFloatFormat.ffGeneral;
                if (padInteger)
                    PadInputString(ref result, ref precision, reqIntDigits);
                if (floatFormat != TFloatFormat.ffGeneral)
                    result = BcdFixedOrNumberFormat(result, floatFormat, precision, digits);
                if (!string.IsNullOrEmpty(moneySymbol))
                    AddCurrency(ref result, currencyPos, moneySymbol);
                AddLiterals(literals, ref result, format);
            }
            finally
            {
                // The literal list is freed even when formatting raises; the literals themselves
                // are freed by AddLiterals.
                literals.Free();
            }
            return result;
        }

        private static byte GetBcdDigit(TBcd Bcd, int Digit)
        {
            // Digit is 0-based; even digits are in the high nibble of byte Digit/2 and odd ones in
            // the low nibble.
            if (Digit % 2 == 0)
                return (byte)(Bcd.FFraction[Digit / 2] >> 4);
            else
                return (byte)(Bcd.FFraction[Digit / 2] & 15);
        }

        /// <summary>
        /// Extracts one digit by counting how many times the place value FMTBcd.DValue[Digit + 10]
        /// can be subtracted from V, and leaves the remainder in V, so calls from the most to the
        /// least significant place take the digits off in order. Digit outside -10..20, or a zero
        /// table entry, returns 0 and leaves V unchanged.
        /// </summary>
        private static byte GetCurrencyDigit(ref Currency V, int Digit)
        {
            byte result = 0;
            if (Digit >= -10 && Digit <= 20)
            {
                Currency placeValue = FMTBcd.DValue[Digit + 10];
                if (!(placeValue == (Currency)0))
                {
                    byte digit = 0;
                    for (; V >= placeValue; digit = checked((byte)(digit + 1)))
                        V = V - placeValue;
                    result = digit;
                }
            }
            return result;
        }

        /// <summary>
        /// Splits the pattern on FormatSymbols.Separator outside quotes and returns the section
        /// whose index equals the numeric value of Section; a missing section falls back to the
        /// first one. A pattern with no separator serves every case, and only then does a negative
        /// value get "-" prepended.
        /// </summary>
        private static string GetFormat(string Format, TFormatSection Section)
        {
            string result;
            string firstSection = null;
            if (RtlSystem.Pos(FormatSymbols.Separator.ToString(), Format) == 0)
            {
                result = Format;
                if (Section == TFormatSection.sectionNegative)
                    result = "-" + result;
            }
            else
            {
                int start = 1;
                int sectionIndex = 0;
                int i = start;
                bool inQuote = false;
                int length = Format?.Length ?? 0;
                while (i <= length)
                {
                    char ch = Format[i - 1];
                    if (ch == '"' || ch == '\'')
                        inQuote = !inQuote;
                    else if (Format[i - 1] == FormatSymbols.Separator && !inQuote)
                    {
                        // Reaching the separator that ends the wanted section stops the scan, so
                        // the Copy below takes exactly that section.
                        if ((int)Section == sectionIndex)
                            break;
                        if (sectionIndex == 0)
                            firstSection = Copy(Format, start, i - start);
                        start = i + 1;
                        sectionIndex++;
                    }
                    i++;
                }
                if (sectionIndex == (int)Section)
                    result = Copy(Format, start, i - start);
                else
                    result = firstSection;
            }
            return result;
        }

        /// <summary>
        /// Chooses which operand is multiplied (V) and which supplies the digits (M), removes their
        /// separators and sets DecPos to the number of decimals in the product, or -255 when
        /// neither has a separator. For "1.25" and "0.5" with M = "1.25": V becomes "05" with 1
        /// decimal, M becomes "125" with 2, so DecPos is 3, as in 0.625.
        /// </summary>
        private static void GetValueAndMultiplyOrder(string A, string B, ref string V, ref string M, int LA, int LB, ref int Wid, ref int Len, ref int DecPos)
        {
            string separator = SysUtils.DecimalSeparator;
            int separatorLength = separator?.Length ?? 0;
            DecPos = 0;
            if (CompareDigits(A, B) > 1)
            {
                V = A;
                M = B;
                Wid = LA;
                Len = LB;
            }
            else
            {
                M = A;
                V = B;
                Wid = LB;
                Len = LA;
            }
            int decimalPosV = RtlSystem.Pos(separator, V);
            int decimalPosM = RtlSystem.Pos(separator, M);
            if (decimalPosV == 0 && decimalPosM == 0)
                DecPos = -255;
            else
            {
                if (decimalPosV > 0)
                {
                    V = SysUtils.StringReplace(V, separator, "", default(TReplaceFlags));
                    DecPos = Wid - decimalPosV;
                    Wid -= separatorLength;
                }
                if (decimalPosM > 0)
                {
                    M = SysUtils.StringReplace(M, separator, "", default(TReplaceFlags));
                    DecPos += Len - decimalPosM - separatorLength + 1;
                    Len -= separatorLength;
                }
            }
        }

        /// <summary>
        /// Both arguments all zeros gives "0" when A is empty or exactly "0", and otherwise raises
        /// division by zero. A divisor of "1" or "-1" and identical strings are answered directly;
        /// anything else goes to long division.
        /// </summary>
        private static string InternalDivide(string A, string B)
        {
            string result = null;
            if (BlankArgument(A) && BlankArgument(B))
            {
                if (string.IsNullOrEmpty(A) || A == "0")
                    result = "0";
                else
                    BcdDivZeroError();
            }
            else if (B == "1")
                result = A;
            else if (B == "-1")
                result = "-" + A;
            else if (string.Compare(A, B, false) == 0)
                result = "1";
            else
                result = InternalLongDivide(A, B);
            return result;
        }

        /// <summary>
        /// Computes A/B as A times the reciprocal from ValueOverOne. The result is negative when
        /// exactly one operand starts with '-', and leading zeros are removed before the
        /// reciprocal. The quotient keeps at most scale + 20 characters after the separator, where
        /// scale is the larger count of characters after either operand's separator (the full
        /// length when an operand has none).
        /// </summary>
        private static string InternalLongDivide(string A, string B)
        {
            string separator = SysUtils.DecimalSeparator;
            // extraLength lets a separator longer than one character count as a single position in
            // the scale arithmetic.
            int extraLength = (separator?.Length ?? 0) - 1;
            string result = "0";
            bool negative = !(A[0] == B[0] || A[0] != '-' && B[0] != '-');
            if (A[0] == '-')
                A = Copy(A, 2, A.Length - 1);
            if (B[0] == '-')
                B = Copy(B, 2, B.Length - 1);
            if (A != "0")
            {
                while (A[0] == '0')
                    A = Copy(A, 2, A.Length - 1);
                while (B[0] == '0')
                    B = Copy(B, 2, B.Length - 1);
                result = ValueOverOne(B);
                result = InternalMultiply(A, result);
                int scale = A.Length - RtlSystem.Pos(separator, A) - extraLength;
                if (B.Length - RtlSystem.Pos(separator, B) - extraLength > scale)
                    scale = B.Length - RtlSystem.Pos(separator, B) - extraLength;
                int decimalPos = RtlSystem.Pos(separator, result);
                if ((result?.Length ?? 0) - decimalPos - extraLength > scale + 20)
                    SetLength(ref result, decimalPos + scale + 20 + extraLength);
                if (negative)
                    result = "-" + result;
            }
            return result;
        }

        /// <summary>
        /// Long multiplication: for each multiplier digit from the right, the partial product is
        /// shifted by appending one more "0" per place and summed with AddStrings; DecPos then
        /// places the separator. A value under 9 characters is multiplied natively, longer ones by
        /// StringMultiplyByByte.
        /// </summary>
        private static string InternalLongMultiply(string A, string B)
        {
            string separator = SysUtils.DecimalSeparator;
            string value = null, multiplier = null;
            int decPos = 0, width = 0, length = 0;
            GetValueAndMultiplyOrder(A, B, ref value, ref multiplier, A?.Length ?? 0, B?.Length ?? 0, ref width, ref length, ref decPos);
            int valueLength = value?.Length ?? 0;
            int multiplierLength = multiplier?.Length ?? 0;
            string zeros = "";
            string total = "";
            for (int i = length; i >= 1; i--)
            {
                string partial;
                if (width < 9)
                {
                    long product = (uint)checked((multiplier[i - 1] - '0') * SysUtils.StrToInt64(value));
                    partial = System.Convert.ToString(product) + zeros;
                }
                else
                    partial = StringMultiplyByByte(value, checked((byte)(multiplier[i - 1] - '0'))) + zeros;
                total = AddStrings(partial, total);
                zeros += "0";
            }
            string result = LeftTrim(total);
            if (decPos != -255)
            {
                // intLength is the count of integer digits in the product: "625" with DecPos 3
                // gives 0, so "0.625"; "12" with DecPos 3 gives -1, so the separator is followed
                // by one zero and then "12".
                int intLength = (result?.Length ?? 0) - decPos;
                if (intLength == 0)
                    result = "0" + separator + result;
                else if (intLength > 0)
                    result = Copy(result, 1, intLength) + separator + Copy(result, intLength + 1, decPos);
                else
                    result = separator + RtlSystem.StringOfChar('0', -intLength) + result;
                if (valueLength + multiplierLength > 1024)
                    result = "";
            }
            return result;
        }

        private static string InternalMultiply(string A, string B)
        {
            // Any all-zero operand short-circuits to "0"; products that CanUseShort says fit in 9
            // digits take the integer path.
            if (BlankArgument(A) || BlankArgument(B))
                return "0";
            else if (CanUseShort(A, B, 9))
                return InternalShortMultiply(A, B);
            else
                return InternalLongMultiply(A, B);
        }

        /// <summary>
        /// Same digit-by-digit scheme as the long path but summed in checked uint arithmetic, so a
        /// product that does not fit raises OverflowException instead of wrapping.
        /// </summary>
        private static string InternalShortMultiply(string A, string B)
        {
            string separator = SysUtils.DecimalSeparator;
            string value = null, multiplier = null;
            int decPos = 0, width = 0, length = 0;
            GetValueAndMultiplyOrder(A, B, ref value, ref multiplier, A?.Length ?? 0, B?.Length ?? 0, ref width, ref length, ref decPos);
            uint placeValue = 1;
            uint total = 0;
            for (int i = length; i >= 1; i--)
            {
                uint digit = (uint)checked(multiplier[i - 1] - '0');
                uint number = (uint)SysUtils.StrToInt64(value);
                uint partial = checked(digit * number * placeValue);
                total = checked(total + partial);
                placeValue = checked(placeValue * 10);
            }
            string result = System.Convert.ToString((long)total);
            if (decPos != -255)
            {
                int intLength = (result?.Length ?? 0) - decPos;
                if (intLength == 0)
                    result = "0" + separator + result;
                else if (intLength > 0)
                    result = Copy(result, 1, intLength) + separator + Copy(result, intLength + 1, decPos);
                else
                    result = separator + RtlSystem.StringOfChar('0', -intLength) + result;
            }
            return result;
        }

        /// <summary>
        /// Rejects any character that is neither a digit nor '-' outside the separator's span; '-'
        /// is accepted at any position here, and empty or null text passes.
        /// </summary>
        private static bool InvalidBcdString(string Value)
        {
            bool invalid = false;
            string separator = SysUtils.DecimalSeparator;
            int decimalPos = RtlSystem.Pos(separator, Value);
            int decimalEnd;
            if (decimalPos == 0)
                decimalEnd = decimalPos;
            else
                decimalEnd = decimalPos + (separator?.Length ?? 0);
            int length = Value?.Length ?? 0;
            for (int i = 1; i <= length; i++)
            {
                char ch = Value[i - 1];
                if (ch != '-' && (ch < '0' || ch > '9') && (i < decimalPos || i >= decimalEnd))
                {
                    invalid = true;
                    break;
                }
            }
            return invalid;
        }

        /// <summary>
        /// Index is the 1-based position of the separator's last character; a single-character
        /// separator is compared directly, a longer one is matched by stepping back to its first
        /// character.
        /// </summary>
        private static bool IsDecimalSeparator(string S, string Dot, short Index)
        {
            if ((Dot?.Length ?? 0) == 1)
                return S[Index - 1] == Dot[0];
            int dotLength = Dot?.Length ?? 0;
            Index = checked((short)(Index - unchecked((short)(dotLength - 1))));
            return Copy(S, Index, dotLength) == (Dot ?? "");
        }

        /// <summary>
        /// Checks the full bytes up to Precision/2, then the high nibble of the next byte when
        /// Precision is odd; the sign bit is ignored, and bytes past the precision are not read.
        /// </summary>
        private bool IsZero()
        {
            bool zero = true;
            int i = 0;
            for (; zero && i < Precision >> 1; i++)
                if (FFraction[i] != 0)
                    zero = false;
            if (zero && (Precision & 1) != 0)
                if ((FFraction[i] >> 4) != 0)
                    zero = false;
            return zero;
        }

        /// <summary>
        /// Removes leading '0' characters but keeps at least one character, so "000" becomes "0"
        /// and "0.5" becomes ".5".
        /// </summary>
        private static string LeftTrim(string Value)
        {
            string result = Value;
            while ((result?.Length ?? 0) > 1 && result[0] == '0')
                result = Copy(result, 2, result.Length - 1);
            return result;
        }

        /// <summary>
        /// Shifts the digits two places to the right: byte i receives byte i-1 of BcdIn and byte 0
        /// becomes zero. Normalize calls this for even shifts and counts each call as two steps.
        /// </summary>
        private static void MoveBytesToRight(ref TBcd BcdVal, TBcd BcdIn)
        {
            BcdIn.UnshareFraction();
            byte carried = 0;
            int size = BcdVal.Precision >> 1;
            for (int i = 0; i < size; i++)
            {
                BcdVal.FFraction[i] = carried;
                carried = BcdIn[i];
            }
            if (BcdVal.Precision < 64)
            {
                BcdVal.FFraction[size] = carried;
                if (size % 2 == 1)
                    BcdVal.FFraction[size + 1] = (byte)(carried & 15);
            }
        }

        private static void MoveBytesToLeft(ref TBcd BcdVal, TBcd BcdIn)
        {
            BcdIn.UnshareFraction();
            // A non-zero first byte would be lost by shifting left, so it raises SBcdOverflow
            // instead.
            if (BcdIn[0] != 0)
                BcdError(RtlSystem.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SBcdOverflow"));
            int size = BcdVal.Precision >> 1;
            byte carried = 0;
            for (int i = 0; i < size; i++)
            {
                if (i > 0)
                    BcdVal.FFraction[i - 1] = carried;
                carried = BcdIn.FFraction[i];
            }
        }

        /// <summary>
        /// Shifts the digits one nibble to the right: each output byte takes the previous input
        /// byte's low digit and the current byte's high digit, with a zero entering at the front.
        /// Bytes 0x12, 0x34 become 0x01, 0x23 and then the 4 moves into the next byte.
        /// </summary>
        private static void MoveNibblesToRight(ref TBcd BcdVal, TBcd BcdIn)
        {
            BcdIn.UnshareFraction();
            byte[] nibbles = new byte[65];
            int precision = BcdIn.Precision;
            nibbles[0] = 0;
            int position = 1;
            for (int i = 0; i <= precision / 2 && i < 32; i++)
            {
                byte current = BcdIn[i];
                byte packed = checked((byte)(nibbles[position - 1] << 4));
                nibbles[position] = (byte)(current >> 4);
                packed = (byte)(packed | (nibbles[position] & 15));
                position++;
                nibbles[position] = (byte)(current & 15);
                position++;
                BcdVal.FFraction[i] = packed;
            }
            if (position < 32)
                BcdVal.FFraction[position] = 0;
        }

        /// <summary>
        /// Raises SBcdOverflow when the leading digit is non-zero. Otherwise it drops the first
        /// skip digits of BcdIn, skip being the precision difference adjusted by the scale
        /// difference, and repacks the remaining digits two per byte from byte 0.
        /// </summary>
        private static void MoveNibblesToLeft(ref TBcd BcdVal, TBcd BcdIn)
        {
            BcdIn.UnshareFraction();
            byte[] nibbles = new byte[64];
            if (BcdIn[0] >> 4 != 0)
                BcdError(RtlSystem.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SBcdOverflow"));
            int precision = FMTBcd.BcdPrecision(BcdIn);
            int count = 0;
            int skip = BcdIn.Precision - BcdVal.Precision + (FMTBcd.BcdScale(BcdVal) - FMTBcd.BcdScale(BcdIn));
            for (int i = 0; i <= precision / 2; i++)
            {
                byte current = BcdIn[i];
                if (i * 2 >= skip)
                {
                    nibbles[count] = (byte)(current >> 4);
                    count++;
                }
                if (1 + i * 2 >= skip)
                {
                    nibbles[count] = (byte)(current & 15);
                    count++;
                }
            }
            nibbles[count] = 0;
            int position = 0;
            for (int i = 0; i <= precision / 2; i++)
            {
                byte packed = checked((byte)(nibbles[position] << 4));
                position++;
                packed = (byte)(packed | (nibbles[position] & 15));
                BcdVal.FFraction[i] = packed;
                position++;
            }
        }

        /// <summary>
        /// Shifts Size digits one nibble to the right with a zero entering at the front; precision
        /// 3 digits 1,2,3 (0x12, 0x30) become 0x01, 0x23, the same value with one more leading
        /// digit.
        /// </summary>
        private static void MoveNibblesRight(ref TBcd BcdOut, TBcd BcdIn, byte Size)
        {
            byte previous = 0;
            int index = 0;
            for (int digit = 0; digit < Size; digit += 2)
            {
                byte current = BcdIn.FFraction[index];
                BcdOut.FFraction[index] = (byte)((previous & 15) << 4 | (current >> 4));
                previous = current;
                index++;
            }
        }

        /// <summary>
        /// One long-division step: D is subtracted from V until the remainder drops below D, and
        /// the count is the quotient digit. V "23" and D "7" go 23, 16, 9, 2, returning "3" with R
        /// = "2".
        /// </summary>
        private static string NextDigit(string V, string D, ref string R)
        {
            R = V;
            string digit = "0";
            while (CompareDigits(R, D) >= 0)
            {
                long next = checked(SysUtils.StrToInt64(digit) + 1L);
                digit = System.Convert.ToString(next);
                R = LeftTrim(SubtractStrings(R, D));
            }
            return digit;
        }

        /// <summary>
        /// Aligns two values for digit-wise arithmetic: both go to even precision, values wider
        /// than 32 digits lose leading zero bytes, and the common scale is the larger scale.
        /// Precision then grows by two until each operand's integer digits plus ExtraDigits fit, to
        /// at most 64. 12.5 (precision 4, scale 1) and 7.25 (precision 4, scale 2) with ExtraDigits
        /// 1 end as 0012.50 and 0007.25 at precision 6.
        /// </summary>
        private static void NormalizeBcdPair(TBcd BcdIn1, TBcd BcdIn2, ref TBcd bcdOut1, ref TBcd bcdOut2, ushort ExtraDigits = 0)
        {
            ushort precision, scale;
            TBcd bcd1 = ToEvenPrecision(BcdIn1);
            bcd1.UnshareFraction();
            TBcd bcd2 = ToEvenPrecision(BcdIn2);
            bcd2.UnshareFraction();
            if (bcd1.FPrecision > 32 || bcd2.FPrecision > 32)
            {
                int digits1 = NumberOfDigits(BcdIn1);
                int digits2 = NumberOfDigits(BcdIn2);
                precision = checked((ushort)System.Math.Max(digits1, digits2));
                if (precision < bcd1.FPrecision)
                    precision = bcd1.FPrecision;
                if (precision < bcd2.FPrecision)
                    precision = bcd2.FPrecision;
                bcd1 = CompactBcd(bcd1, precision);
                bcd1.UnshareFraction();
                bcd2 = CompactBcd(bcd2, precision);
                bcd2.UnshareFraction();
            }
            int precision1 = bcd1.FPrecision;
            int precision2 = bcd2.FPrecision;
            precision = checked((ushort)System.Math.Max(precision1, precision2));
            int scale1 = bcd1.Scale();
            int scale2 = bcd2.Scale();
            scale = checked((ushort)System.Math.Max(scale1, scale2));
            while (precision < 64 && (precision - scale < bcd1.FPrecision + ExtraDigits - bcd1.Scale() || precision - scale < bcd2.FPrecision + ExtraDigits - bcd2.Scale()))
                precision = checked((ushort)(precision + 2));
            bcdOut1 = bcd1.Normalize(precision, scale);
            bcdOut1.UnshareFraction();
            bcdOut2 = bcd2.Normalize(precision, scale);
            bcdOut2.UnshareFraction();
        }

        /// <summary>
        /// Subtracts two for each leading all-zero byte, so precision 10 with two zero leading
        /// bytes gives 6; the count never goes below 1 through this loop.
        /// </summary>
        private static int NumberOfDigits(TBcd ABcd)
        {
            int digits = ABcd.FPrecision;
            int index = 0;
            while (digits > 1 && ABcd.FFraction[index] == 0)
            {
                digits -= 2;
                index++;
            }
            return digits;
        }

        private static void OverflowError(string AMessage)
        {
            throw new EBcdOverflowException(AMessage);
        }

        /// <summary>
        /// Prepends zeros until the integer part, the text before the separator or all of it, has
        /// ReqIntDigits characters: "5.25" with 3 becomes "005.25". Precision is not changed.
        /// </summary>
        private static bool PadInputString(ref string InputString, ref int Precision, int ReqIntDigits)
        {
            bool padded = true;
            string separator = SysUtils.DecimalSeparator;
            int intDigits = RtlSystem.Pos(separator, InputString);
            if (intDigits == 0)
                intDigits = InputString?.Length ?? 0;
            else
                intDigits--;
            int padding = ReqIntDigits - intDigits;
            if (padding > 0)
                InputString = RtlSystem.StringOfChar('0', padding) + InputString;
            else
                padded = false;
            return padded;
        }

        private static Currency PutCurrencyDigit(byte Value, int Digit)
        {
            // A digit contributes its value times the table entry for its place, the inverse of
            // GetCurrencyDigit.
            return FMTBcd.DValue[Digit + 10] * (Currency)(int)Value;
        }

        /// <summary>
        /// Digit / 2 selects the byte, so an even Digit puts Nibble1 in the high and Nibble2 in the
        /// low nibble of one byte; a Nibble1 of 16 or more makes the checked shift raise
        /// OverflowException.
        /// </summary>
        private static void PutTwoBcdDigits(byte Nibble1, byte Nibble2, ref TBcd Bcd, int Digit)
        {
            byte packed = checked((byte)(Nibble1 << 4));
            packed = (byte)(packed | (Nibble2 & 15));
            Bcd.FFraction[Digit / 2] = packed;
        }

        /// <summary>
        /// Toggles the sign bit while keeping the six scale bits and clearing bit 6.
        /// </summary>
        private static byte ReverseNegative(byte ASignSpecialPlaces)
        {
            if ((ASignSpecialPlaces & 128) != 0)
                return (byte)(ASignSpecialPlaces & 63);
            else
                return (byte)(ASignSpecialPlaces & 63 | 128);
        }

        /// <summary>
        /// Starts from the integer digit count and subtracts leading zero digits: two for each zero
        /// byte and one more when the first non-zero byte has a zero high digit. Integer digits
        /// "000512" (bytes 0x00, 0x05, ...) give 6 - 2 - 1 = 3; an all-zero value gives 0.
        /// </summary>
        private static ushort SignificantIntDigits(TBcd BcdIn, ushort Digits)
        {
            ushort digits = Digits;
            int index = 0;
            while (digits > 0)
            {
                byte current = BcdIn.FFraction[index];
                if (current == 0)
                {
                    for (int i = 0; i < 2; i++)
                        if (digits > 0)
                            digits = checked((ushort)(digits - 1));
                    index++;
                }
                else
                {
                    if ((current >> 4) == 0)
                        digits = checked((ushort)(digits - 1));
                    break;
                }
            }
            return digits;
        }

        /// <summary>
        /// Multiplies a digit string by one digit from the right with carry: "47" times 8 gives 56
        /// (write 6, carry 5), then 32 + 5 = 37 (write 7, carry 3), and the carry is prefixed for
        /// "376".
        /// </summary>
        private static string StringMultiplyByByte(string Value, byte B)
        {
            byte carry = 0;
            string result = "";
            short length = checked((short)(Value?.Length ?? 0));
            for (int i = length; i >= 1; i--)
            {
                byte product = checked((byte)((unchecked((byte)Value[i - 1]) - '0') * B + carry));
                carry = (byte)(product / 10);
                if (carry > 0)
                    product = (byte)(product % 10);
                result = ((char)(product + '0')).ToString() + result;
            }
            if (carry > 0)
                result = ((char)(carry + '0')).ToString() + result;
            return result;
        }

        private static string SubtractChars(char V, char M, ref byte R)
        {
            // Byte arithmetic wraps, so a negative difference shows up as a value above 9: '3' -
            // '7' gives 252, and (byte)(10 + 252) wraps to 6 with a borrow of 1.
            byte difference = (byte)(V - '0' - (M - '0' + R));
            string digit;
            if (difference > 9)
            {
                digit = ((char)((byte)(10 + difference) + '0')).ToString();
                R = 1;
            }
            else
            {
                digit = ((char)(difference + '0')).ToString();
                R = 0;
            }
            return digit;
        }

        /// <summary>
        /// Subtracts digit strings from the right with borrow, taking the operand CompareDigits
        /// rates larger as the minuend; "23" - "7" gives "16". Leading zeros in the result are
        /// kept, which is why NextDigit trims with LeftTrim.
        /// </summary>
        private static string SubtractStrings(string Value, string Minus)
        {
            string result, larger, smaller;
            if (CompareDigits(Value, Minus) >= 0)
            {
                larger = Value;
                smaller = Minus;
                result = "";
            }
            else
            {
                smaller = Value;
                larger = Minus;
                result = "-";
            }
            if (string.IsNullOrEmpty(larger) || string.IsNullOrEmpty(smaller))
            {
                if (string.IsNullOrEmpty(larger))
                    result = "-" + smaller;
                else
                    result = larger;
            }
            if (larger == "0" || smaller == "0")
            {
                if (smaller == "0")
                    result = larger;
                else
                    result = "0";
            }
            else
            {
                byte borrow = 0;
                int lengthLarger = larger?.Length ?? 0;
                int lengthSmaller = smaller?.Length ?? 0;
                int width = System.Math.Max(lengthLarger, lengthSmaller);
                result = "";
                for (int i = 0; i < width; i++)
                {
                    char digitLarger = i < lengthLarger ? larger[lengthLarger - i - 1] : '0';
                    char digitSmaller = i < lengthSmaller ? smaller[lengthSmaller - i - 1] : '0';
                    result = SubtractChars(digitLarger, digitSmaller, ref borrow) + result;
                }
                if (string.IsNullOrEmpty(result))
                    result = "0";
            }
            return result;
        }

        private static void SubtractNormalizedFractions(TBcd BcdIn1, TBcd BcdIn2, ref TBcd BcdOut)
        {
            // Same operand rules as addition; BcdIn1 must hold the larger magnitude because the
            // last borrow is dropped.
            AddSubtractNormalizedFractions(BcdIn1, BcdIn2, ref BcdOut, true);
        }

        /// <summary>
        /// Computes the reciprocal of a digit string by long division of 1 using NextDigit, up to
        /// 64 digits or until the remainder is "0", then places the separator with
        /// AdjustDecimalPosition. "4": "10" gives 2 remainder 2, "20" gives 5 remainder 0, so "25"
        /// becomes "0.25". A divisor of 1 followed by zeros is only shifted: "100" gives "0.01".
        /// </summary>
        private static string ValueOverOne(string D)
        {
            string separator = SysUtils.DecimalSeparator;
            string result;
            short exponent = checked((short)RtlSystem.Pos(separator, D));
            if (exponent > 0)
            {
                result = "10";
                exponent = checked((short)(exponent - 2));
                // A divisor starting with the separator, such as ".5", drops it and its leading
                // zeros; ".5" then divides as "5" and is adjusted by -1, giving "2".
                if (exponent == -1)
                {
                    D = Copy(D, 2, D.Length - 1);
                    for (; D[0] == '0'; D = Copy(D, 2, D.Length - 1), exponent = checked((short)(exponent - 1)))
                        result += "0";
                }
                else
                    D = SysUtils.StringReplace(D, separator, "", default(TReplaceFlags));
            }
            else
            {
                exponent = checked((short)((D?.Length ?? 0) - 1));
                result = "1";
            }
            if (D == "1" || D == "1" + RtlSystem.StringOfChar('0', (D?.Length ?? 0) - 1))
                result = AdjustDecimalPosition(result, checked((short)(exponent - 1)));
            else
            {
                string dividend = "1";
                string remainder = dividend;
                short shift = checked((short)(dividend.Length - 1));
                dividend += RtlSystem.StringOfChar('0', shift);
                // The dividend gets one more zero when it is still below the divisor, so the first
                // quotient digit is non-zero.
                if (CompareDigits(dividend, D) < 0)
                    dividend += "0";
                result = "";
                for (; remainder != "0" && result.Length < 64 + shift; dividend = remainder + "0")
                    result += NextDigit(dividend, D, ref remainder);
                result = AdjustDecimalPosition(result, exponent);
            }
            return result;
        }

        /// <summary>
        /// Clears all 32 digit bytes; unless FractionOnly is set it also sets precision 10 and
        /// scale 2, which is the zero that TryParse produces.
        /// </summary>
        private static void ZeroBcd(ref TBcd Bcd, bool FractionOnly = false)
        {
            if (!FractionOnly)
            {
                Bcd.FPrecision = 10;
                Bcd.FSignSpecialPlaces = 2;
            }
            for (int i = 0; i < 32; i++)
                Bcd.FFraction[i] = 0;
        }

        /// <summary>
        /// Parses the text, normalizes it to the requested precision and scale, and copies the
        /// digits into this instance's own new array, so it shares storage with no other value.
        /// </summary>
        public TBcd(string AValue, ushort APrecision, ushort AScale)
        {
            FFraction = new byte[32];
            TBcd parsed = Parse(AValue);
            parsed.UnshareFraction();
            TBcd normalized = parsed.Normalize(APrecision, AScale);
            normalized.UnshareFraction();
            FPrecision = normalized.FPrecision;
            FSignSpecialPlaces = normalized.FSignSpecialPlaces;
            System.Array.Copy(normalized.FFraction, FFraction, 32);
        }

        /// <summary>
        /// Fills digit pairs from the most significant down by taking digits off the absolute value
        /// with GetCurrencyDigit. Digit index d maps to place APrecision - (ADecimals + d), so with
        /// 32 and 4 the places run from 28 down to -3. Zero leaves every digit zero, and the sign
        /// bit is set only after all digits are written.
        /// </summary>
        public TBcd(Currency AValue, int APrecision = 32, int ADecimals = 4)
        {
            FFraction = new byte[32];
            FPrecision = checked((byte)APrecision);
            FSignSpecialPlaces = checked((byte)ADecimals);
            if (!(AValue == (Currency)0))
            {
                Currency remaining;
                if (AValue < (Currency)0)
                    remaining = -AValue;
                else
                    remaining = AValue;
                for (int digit = 0; digit < Precision; digit += 2)
                {
                    byte high = GetCurrencyDigit(ref remaining, APrecision - (ADecimals + digit));
                    byte low = GetCurrencyDigit(ref remaining, APrecision - (ADecimals + digit + 1));
                    PutTwoBcdDigits(high, low, ref this, digit);
                }
                if (AValue < (Currency)0)
                    FSignSpecialPlaces = (byte)(FSignSpecialPlaces & 63 | 128);
            }
        }

        /// <summary>
        /// Needs at least 34 bytes in the ToBytes layout, otherwise it raises EConvertError; bytes
        /// after the 34th are ignored.
        /// </summary>
        public static TBcd FromBytes(byte[] AValue)
        {
            TBcd result = Empty();
            if ((AValue != null ? AValue.Length : 0) < 34)
                throw new EConvertError(RtlSystem.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SBufferNotBCD"));
            result.FPrecision = AValue[0];
            result.FSignSpecialPlaces = AValue[1];
            System.Array.Copy(AValue, 2, result.FFraction, 0, 32);
            return result;
        }

        public static byte[] ToBytes(TBcd Value)
        {
            byte[] bytes = new byte[34];
            bytes[0] = Value.FPrecision;
            bytes[1] = Value.FSignSpecialPlaces;
            for (int i = 0; i < 32; i++)
                bytes[i + 2] = Value.FFraction[i];
            return bytes;
        }

        /// <summary>
        /// null gives Empty(); a DateTime goes through its OLE Automation date as a double; any
        /// other object is parsed from its string, and if that raises, the object is converted to
        /// double instead, so a value with no numeric form still raises from that fallback.
        /// </summary>
        public static TBcd FromObject(object AObject)
        {
            TBcd result;
            if (AObject == null)
                result = Empty();
            else if (AObject is TBcd)
            {
                result = (TBcd)AObject;
                result.UnshareFraction();
            }
            else if (AObject is System.DateTime)
            {
                System.DateTime date = (System.DateTime)AObject;
                result = date.ToOADate();
                result.UnshareFraction();
            }
            else
            {
                try
                {
                    result = Parse(System.Convert.ToString(AObject));
                    result.UnshareFraction();
                }
                catch (System.Exception)
                {
                    result = System.Convert.ToDouble(AObject);
                    result.UnshareFraction();
                }
            }
            return result;
        }

        /// <summary>
        /// The section is chosen by sign first, then zero, so a negative value never uses the zero
        /// section.
        /// </summary>
        public string Format(string Format)
        {
            if (IsNegative())
                return FormatOneBcd(GetFormat(Format, TFormatSection.sectionNegative), this);
            else if (IsZero())
                return FormatOneBcd(GetFormat(Format, TFormatSection.sectionZero), this);
            else
                return FormatOneBcd(GetFormat(Format, TFormatSection.sectionPositive), this);
        }

        public bool IsEmpty()
        {
            // Goes through == and so through Compare, a numeric comparison, not a field-by-field
            // one.
            return this == Empty();
        }

        /// <summary>
        /// A default struct has a null digit array; __Initialize__ gives it a zeroed 32-byte one,
        /// leaving precision and sign/scale at 0.
        /// </summary>
        public static TBcd Empty()
        {
            TBcd result = default(TBcd);
            result.__Initialize__();
            return result;
        }

        public bool IsNegative()
        {
            return (FSignSpecialPlaces & 128) != 0;
        }

        /// <summary>
        /// Re-encodes the value at a new precision and scale by comparing integer digit counts:
        /// more integer digits than the target moves digits left, fewer moves them right. An even
        /// right shift moves whole bytes, two digits per call; an odd shift moves one nibble per
        /// call. 12.5 stored as 0125 with scale 1, normalized to (6, 2), shifts one nibble right
        /// and reads 0012.50.
        /// </summary>
        public TBcd Normalize(ushort APrecision, ushort AScale)
        {
            TBcd result = Empty();
            if (FPrecision == APrecision && (ushort)(FSignSpecialPlaces & 63) == AScale)
            {
                result = this;
                result.UnshareFraction();
            }
            else
            {
                result.FPrecision = checked((byte)APrecision);
                result.FSignSpecialPlaces = checked((byte)AScale);
                int scale = Scale();
                int intDigits = FPrecision - scale;
                int newIntDigits = APrecision - AScale;
                int shift;
                bool toLeft;
                if (intDigits > newIntDigits)
                {
                    shift = intDigits - newIntDigits;
                    toLeft = true;
                }
                else
                {
                    shift = newIntDigits - intDigits;
                    toLeft = false;
                }
                bool negative = FMTBcd.IsBcdNegative(this);
                // With equal integer digit counts the bytes are copied unchanged and only
                // precision and scale differ.
                if (shift == 0)
                    System.Array.Copy(FFraction, result.FFraction, 32);
                else
                {
                    TBcd source = this;
                    source.UnshareFraction();
                    // Digits within the new precision are cleared first so the shifts start from
                    // zero bytes.
                    for (int i = 0; i < APrecision >> 1; i++)
                        result.FFraction[i] = 0;
                    if ((APrecision & 1) == 1)
                        result.FFraction[APrecision >> 1] = 0;
                    int step = 0;
                    while (step < shift)
                    {
                        if (toLeft)
                            MoveNibblesToLeft(ref result, this);
                        else if (shift % 2 == 0)
                        {
                            MoveBytesToRight(ref result, source);
                            source = result;
                            source.UnshareFraction();
                            step++;
                        }
                        else
                        {
                            MoveNibblesToRight(ref result, source);
                            source = result;
                            source.UnshareFraction();
                        }
                        step++;
                    }
                }
                // The sign is put back on the new sign/scale byte, keeping the new scale.
                if (negative)
                    result.FSignSpecialPlaces = (byte)(result.SignSpecialPlaces & 63 | 128);
            }
            return result;
        }

        /// <summary>
        /// Rounds decimal text to Position decimals, rounding half up on the first dropped digit
        /// and carrying leftward over the separator. "2.344" at 2 truncates to "2.34"; "2.345" at 2
        /// increments the 4 to give "2.35". Text without a separator, or with no more than Position
        /// decimals, is returned unchanged with its sign.
        /// </summary>
        public static string RoundAt(string Value, short Position)
        {
            string separator = SysUtils.DecimalSeparator;
            short separatorLength = checked((short)(separator?.Length ?? 0));
            string result;
            string sign;
            if (Value[0] == '-')
            {
                result = Copy(Value, 2, int.MaxValue);
                sign = "-";
            }
            else
            {
                result = Value;
                sign = "";
            }
            short decimalPos = checked((short)RtlSystem.Pos(separator, result));
            short decimals;
            if (decimalPos > 0)
                decimals = checked((short)((result?.Length ?? 0) - (decimalPos + separatorLength - 1)));
            else
                decimals = 0;
            if (decimalPos == 0 || decimals <= Position)
                result = Value;
            else if (result[decimalPos + Position] < '5')
            {
                if (Position == 0)
                    result = sign + Copy(result, separatorLength, decimalPos + Position - 1);
                else
                    result = sign + Copy(result, separatorLength, decimalPos + Position);
            }
            else
            {
                bool carry = false;
                short previous = 1;
                short last = checked((short)(decimalPos + decimals));
                short first = checked((short)(decimalPos + separatorLength + Position));
                for (int i = last; i >= first; i--)
                {
                    char ch = result[i - 1];
                    previous = checked((short)(i - 1));
                    if (IsDecimalSeparator(result, separator, previous))
                    {
                        previous = checked((short)(previous - separatorLength));
                        Position = checked((short)(Position - separatorLength));
                    }
                    if ((byte)ch >= '5' || carry)
                        IncrementDigit(ref result, previous, ref carry);
                }
                // A carry out of the dropped digits keeps moving left through the integer digits,
                // skipping the separator; if it passes the first digit a "1" is prefixed, so
                // "9.99" at 1 becomes "10".
                while (carry)
                {
                    if (previous >= decimalPos)
                        Position = checked((short)(Position - 1));
                    previous = checked((short)(previous - 1));
                    if (previous == 0)
                        break;
                    if (!IsDecimalSeparator(result, separator, previous))
                        IncrementDigit(ref result, previous, ref carry);
                }
                if (carry)
                    result = sign + "1" + Copy(result, 1, decimalPos + Position);
                else
                    result = sign + Copy(result, 1, decimalPos + Position);
            }
            return result;
        }

        public ushort Scale()
        {
            return (ushort)(FSignSpecialPlaces & 63);
        }

        public ushort SignificantDigits()
        {
            // Integer digit count; the checked subtraction raises OverflowException when the scale
            // exceeds the precision.
            return checked((ushort)(FPrecision - Scale()));
        }

        /// <summary>
        /// Signs are removed and counted, the magnitudes are divided as text and rounded to 10
        /// decimals (the scale of Empty(), which is 0, plus 10), and the result is negated when
        /// exactly one sign was present; "1" / "3" gives 0.3333333333.
        /// </summary>
        public static TBcd StringDivide(string Left, string Right)
        {
            TBcd result = Empty();
            if (Right == "0" || string.IsNullOrEmpty(Right))
                BcdDivZeroError();
            int negatives = 0;
            byte scale = checked((byte)((result.FSignSpecialPlaces & 63) + 10));
            string dividend, divisor;
            if (Left[0] == '-')
            {
                negatives++;
                dividend = Copy(Left, 2, Left.Length - 1);
            }
            else
                dividend = Left;
            if (Right[0] == '-')
            {
                negatives++;
                divisor = Copy(Right, 2, Right.Length - 1);
            }
            else
                divisor = Right;
            result = Parse(RoundAt(InternalDivide(dividend, divisor), scale));
            result.UnshareFraction();
            if (negatives % 2 != 0)
                result.FSignSpecialPlaces = (byte)(result.FSignSpecialPlaces & 63 | 128);
            return result;
        }

        /// <summary>
        /// Signs are removed and counted, magnitudes multiplied as text, and the product is negated
        /// when exactly one operand was negative.
        /// </summary>
        public static TBcd StringMultiply(string Left, string Right)
        {
            int negatives = 0;
            string leftDigits;
            if (Left[0] == '-')
            {
                negatives++;
                leftDigits = Copy(Left, 2, Left.Length - 1);
            }
            else
                leftDigits = Left;
            string rightDigits;
            if (Right[0] == '-')
            {
                negatives++;
                rightDigits = Copy(Right, 2, Right.Length - 1);
            }
            else
                rightDigits = Right;
            TBcd result = Parse(InternalMultiply(leftDigits, rightDigits));
            result.UnshareFraction();
            if (negatives % 2 != 0)
                result.FSignSpecialPlaces = (byte)(result.FSignSpecialPlaces & 63 | 128);
            return result;
        }

        /// <summary>
        /// With Truncate and a non-zero scale, normalizing to scale 0 shifts the fraction digits
        /// out: 12.75 (precision 4, scale 2) becomes 0012, so 12. Without truncation the text,
        /// separator included, goes to StrToInt64 as it is.
        /// </summary>
        public static long ToInt64(TBcd AValue, bool Truncate = false)
        {
            TBcd value;
            if (Truncate && AValue.Scale() > 0)
            {
                value = AValue.Normalize(AValue.FPrecision, 0);
                value.UnshareFraction();
            }
            else
            {
                value = AValue;
                value.UnshareFraction();
            }
            return SysUtils.StrToInt64(value.ToString());
        }

        /// <summary>
        /// Read-only access to the raw packed bytes, named Fraction for other languages; each byte
        /// holds two digits.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Fraction")]
        public byte this[int Index]
        {
            get { return FFraction[Index]; }
        }

        public byte Precision
        {
            get { return FPrecision; }
        }

        public byte SignSpecialPlaces
        {
            get { return FSignSpecialPlaces; }
            // Writes the raw sign/scale byte without checking it against the precision.
            set { FSignSpecialPlaces = value; }
        }

        public static TBcd Parse(string AText)
        {
            // The provider is not used; parsing always follows SysUtils.DecimalSeparator.
            TBcd result = Parse(AText, (System.IFormatProvider)null);
            result.UnshareFraction();
            return result;
        }

        public static TBcd Parse(string AText, System.IFormatProvider AProvider)
        {
            TBcd result = Empty();
            // Invalid characters become an EBcdException quoting the text; TryParse can still
            // raise its own overflow error for too many digits.
            if (!TryParse(AText, ref result))
                BcdErrorFmt(RtlSystem.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SInvalidBcdValue"), AText);
            return result;
        }

        /// <summary>
        /// Zeroes Bcd, rejects invalid characters, treats "" and "0" as zero, skips leading blanks,
        /// signs and zeros (any '-' makes the value negative), trims trailing blanks, removes the
        /// separator, pads to an even digit count and packs the pairs. "-012.50" gives digits 1250
        /// with precision 4 and scale 2, negative; "5.25" is padded to 0525, precision 4, scale 2.
        /// </summary>
        public static bool TryParse(string AValue, ref TBcd Bcd)
        {
            bool result;
            string separator = SysUtils.DecimalSeparator;
            ZeroBcd(ref Bcd, false);
            if (InvalidBcdString(AValue))
                result = false;
            else if (AValue == "0" || string.IsNullOrEmpty(AValue))
                result = true;
            else
            {
                result = true;
                bool negative = false;
                short decimalPos = checked((short)RtlSystem.Pos(separator, AValue));
                if (decimalPos == 0)
                    decimalPos = -1;
                ushort length = checked((ushort)(AValue?.Length ?? 0));
                ushort i = 1;
                while (i <= length)
                {
                    char ch = AValue[i - 1];
                    bool skip = ch == '\u0006' || ch == '\n' || ch == '\r' || ch == '\u000e' || ch == ' '
                        || ch == '+' || ch == '-' || ch == '0';
                    if (!skip)
                        break;
                    if (AValue[i - 1] == '-')
                        negative = true;
                    i = checked((ushort)(i + 1));
                    // Each skipped leading character moves the separator position one to the left,
                    // so it stays relative to the remaining digits.
                    if (decimalPos > 0)
                        decimalPos = checked((short)(decimalPos - 1));
                }
                length = checked((ushort)(length + 1 - i));
                string digits = Copy(AValue, i, length);
                if (!(length == 0 || AValue == "0" || string.IsNullOrEmpty(AValue)))
                {
                    i = length;
                    while (true)
                    {
                        char ch = digits[i - 1];
                        if (ch == '\u0006' || ch == '\n' || ch == '\r' || ch == '\u000e' || ch == ' ')
                            i = checked((ushort)(i - 1));
                        else
                            break;
                    }
                    if (i != length)
                    {
                        SetLength(ref digits, i);
                        length = i;
                    }
                    // More than 64 digits are cut to 64 when the separator is within them, which
                    // drops trailing decimals; otherwise the integer part cannot fit and
                    // SBcdOverflow is raised.
                    if (length > 64)
                    {
                        if (decimalPos >= 0 && decimalPos <= 64)
                            length = 64;
                        else
                            BcdError(RtlSystem.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SBcdOverflow"));
                    }
                    if (length > 0)
                    {
                        // After the separator is removed, decimalPos becomes the count of integer
                        // digits: "12.50" has it at 3, so 2 integer digits remain.
                        if (decimalPos > 0)
                        {
                            digits = SysUtils.StringReplace(digits, separator, "", default(TReplaceFlags));
                            length = checked((ushort)(length - 1));
                            decimalPos = checked((short)(decimalPos - 1));
                        }
                        // An odd digit count gets a leading zero and one more integer digit, so
                        // each pair fills a whole byte.
                        if ((digits?.Length ?? 0) % 2 == 1)
                        {
                            digits = "0" + digits;
                            length = checked((ushort)(length + 1));
                            if (decimalPos >= 0)
                                decimalPos = checked((short)(decimalPos + 1));
                        }
                        for (int digit = 1; digit <= length; digit += 2)
                        {
                            byte high = (byte)(digits[digit - 1] - '0');
                            byte low = checked((byte)(digits[digit] - '0'));
                            low = (byte)(low & 15);
                            PutTwoBcdDigits(high, low, ref Bcd, digit - 1);
                        }
                        Bcd.FPrecision = checked((byte)length);
                        if (decimalPos >= 0)
                            Bcd.FSignSpecialPlaces = checked((byte)(length - decimalPos));
                        else
                            Bcd.FSignSpecialPlaces = 0;
                    }
                    else
                    {
                        // Nothing but skipped characters was left, so the zero form with precision
                        // 10 and scale 2 is used.
                        Bcd.FPrecision = 10;
                        Bcd.FSignSpecialPlaces = 2;
                    }
                    if (negative)
                        Bcd.FSignSpecialPlaces = (byte)(Bcd.FSignSpecialPlaces & 63 | 128);
                }
            }
            return result;
        }

        public override string ToString()
        {
            return ToString((System.IFormatProvider)null);
        }

        /// <summary>
        /// Starts from plain text; fixed and number formats group and round it, currency adds the
        /// symbol, exponent format raises, and any other format returns the plain text.
        /// </summary>
        public string ToString(TFloatFormat Format, int APrecision, int ADigits)
        {
            string result = BcdGeneralFormat(this, APrecision, ADigits);
            switch (Format)
            {
                case TFloatFormat.ffExponent:
                    result = BcdScientificFormat(this, APrecision, ADigits);
                    break;
                case TFloatFormat.ffFixed:
                case TFloatFormat.ffNumber:
                    result = BcdFixedOrNumberFormat(result, Format, APrecision, ADigits);
                    break;
                case TFloatFormat.ffCurrency:
                    result = BcdCurrencyFormat(this, result, APrecision, ADigits);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Different signs decide at once. Otherwise the count of significant integer digits
        /// decides, and only equal counts need NormalizeBcdPair and a digit comparison. For two
        /// negatives the result is negated, since the larger magnitude is the smaller value.
        /// </summary>
        public static int Compare(TBcd Left, TBcd Right)
        {
            int result;
            if ((Left.FSignSpecialPlaces & 128) != (Right.FSignSpecialPlaces & 128))
            {
                if ((Left.FSignSpecialPlaces & 128) != 0)
                    result = -1;
                else
                    result = 1;
            }
            else
            {
                bool negative = (Left.FSignSpecialPlaces & 128) != 0;
                sbyte leftDigits = checked((sbyte)SignificantIntDigits(Left, checked((ushort)(Left.FPrecision - (Left.FSignSpecialPlaces & 63)))));
                sbyte rightDigits = checked((sbyte)SignificantIntDigits(Right, checked((ushort)(Right.FPrecision - (Right.FSignSpecialPlaces & 63)))));
                if (leftDigits != rightDigits)
                {
                    if (leftDigits > rightDigits)
                        result = 1;
                    else
                        result = -1;
                }
                else
                {
                    TBcd normalized1 = default(TBcd);
                    TBcd normalized2 = default(TBcd);
                    NormalizeBcdPair(Left, Right, ref normalized1, ref normalized2, 0);
                    result = FMTBcd.CompareSignificantFractions(normalized1, normalized2, checked((ushort)leftDigits));
                }
                if (negative)
                    result = -result;
            }
            return result;
        }

        public static bool Equals(TBcd Left, TBcd Right)
        {
            return Left == Right;
        }

        /// <summary>
        /// Only a boxed TBcd can be equal; other types are not converted.
        /// </summary>
        public override bool Equals(object AValue)
        {
            return AValue is TBcd && this == (TBcd)AValue;
        }

        /// <summary>
        /// Aligns both operands with one spare integer digit for a carry. Equal signs add
        /// magnitudes and keep the left sign. Different signs subtract the smaller magnitude from
        /// the larger and flip the sign when the right magnitude is larger: 5 + (-8) subtracts 5
        /// from 8 and flips the left's positive sign, giving -3.
        /// </summary>
        public static TBcd operator +(TBcd Left, TBcd Right)
        {
            TBcd result = Empty();
            TBcd normalized1 = default(TBcd);
            TBcd normalized2 = default(TBcd);
            NormalizeBcdPair(Left, Right, ref normalized1, ref normalized2, 1);
            ushort precision = normalized1.FPrecision;
            ushort signSpecialPlaces = normalized1.FSignSpecialPlaces;
            bool leftNegative = (Left.FSignSpecialPlaces & 128) != 0;
            bool rightNegative = (Right.FSignSpecialPlaces & 128) != 0;
            result.FPrecision = checked((byte)precision);
            if (leftNegative == rightNegative || (normalized1.FSignSpecialPlaces & 63) >= (normalized2.FSignSpecialPlaces & 63))
                result.FSignSpecialPlaces = checked((byte)signSpecialPlaces);
            else
                result.FSignSpecialPlaces = ReverseNegative(checked((byte)signSpecialPlaces));
            // Only the digits are cleared; the precision and sign/scale just set are kept.
            ZeroBcd(ref result, true);
            if (leftNegative == rightNegative)
                AddNormalizedFractions(normalized1, normalized2, ref result);
            else
            {
                // Significant integer digits decide the larger magnitude first; only equal counts
                // need the byte comparison below.
                int intDigits1 = SignificantIntDigits(normalized1, precision);
                int intDigits2 = SignificantIntDigits(normalized2, precision);
                if (intDigits1 > intDigits2)
                    SubtractNormalizedFractions(normalized1, normalized2, ref result);
                else if (intDigits2 > intDigits1)
                {
                    SubtractNormalizedFractions(normalized2, normalized1, ref result);
                    result.FSignSpecialPlaces = ReverseNegative(result.FSignSpecialPlaces);
                }
                else if (CompareNormalizedFractions(normalized1, normalized2, checked((short)precision), checked((short)precision)) >= 0)
                    SubtractNormalizedFractions(normalized1, normalized2, ref result);
                else
                {
                    SubtractNormalizedFractions(normalized2, normalized1, ref result);
                    result.FSignSpecialPlaces = ReverseNegative(result.FSignSpecialPlaces);
                }
            }
            return result;
        }

        public static TBcd operator -(TBcd Left, TBcd Right)
        {
            // The right operand's sign is flipped on a private copy, so the caller's value is
            // untouched.
            TBcd negated = Right;
            negated.UnshareFraction();
            negated.FSignSpecialPlaces = ReverseNegative(negated.FSignSpecialPlaces);
            TBcd result = Left + negated;
            result.UnshareFraction();
            return result;
        }

        public static TBcd operator *(TBcd Left, TBcd Right)
        {
            // Multiplication goes through the decimal text of both operands rather than the packed
            // digits.
            TBcd result = StringMultiply(Left.ToString(), Right.ToString());
            result.UnshareFraction();
            return result;
        }

        public static TBcd operator *(TBcd Left, double Right)
        {
            // The double is rendered in general format with 15 significant digits before the text
            // multiplication.
            TBcd result = StringMultiply(Left.ToString(), SysUtils.FloatToStrF(Right, TFloatFormat.ffGeneral, 15, 0));
            result.UnshareFraction();
            return result;
        }

        public static TBcd operator *(TBcd Left, string Right)
        {
            TBcd result = StringMultiply(Left.ToString(), Right);
            result.UnshareFraction();
            return result;
        }

        public static TBcd operator /(TBcd Left, TBcd Right)
        {
            // Division goes through text and keeps 10 decimals, as StringDivide rounds.
            TBcd result = StringDivide(Left.ToString(), Right.ToString());
            result.UnshareFraction();
            return result;
        }

        public static TBcd operator /(TBcd Left, double Right)
        {
            TBcd result = StringDivide(Left.ToString(), SysUtils.FloatToStrF(Right, TFloatFormat.ffGeneral, 15, 0));
            result.UnshareFraction();
            return result;
        }

        public static TBcd operator /(TBcd Left, string Right)
        {
            TBcd result = StringDivide(Left.ToString(), Right);
            result.UnshareFraction();
            return result;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static int op_IntDivide(TBcd Left, TBcd Right)
        {
            // The quotient is truncated toward zero and must fit in an int, otherwise the checked
            // cast raises OverflowException.
            return checked((int)ToInt64(Left / Right, true));
        }

        public static TBcd operator -(TBcd Value)
        {
            TBcd result = Value;
            result.UnshareFraction();
            // Flips the sign even for zero, so -0 is stored with the sign bit set.
            result.FSignSpecialPlaces = ReverseNegative(result.FSignSpecialPlaces);
            return result;
        }

        public static bool operator ==(TBcd Left, TBcd Right)
        {
            return Compare(Left, Right) == 0;
        }

        public static bool operator !=(TBcd Left, TBcd Right)
        {
            return Compare(Left, Right) != 0;
        }

        public static bool operator <(TBcd Left, TBcd Right)
        {
            return Compare(Left, Right) < 0;
        }

        public static bool operator <=(TBcd Left, TBcd Right)
        {
            return Compare(Left, Right) <= 0;
        }

        public static bool operator >(TBcd Left, TBcd Right)
        {
            return Compare(Left, Right) > 0;
        }

        public static bool operator >=(TBcd Left, TBcd Right)
        {
            return Compare(Left, Right) >= 0;
        }

        public static implicit operator TBcd(Currency AValue)
        {
            // Currency values are laid out with 32 digits, 4 of them after the point.
            TBcd result = new TBcd(AValue, 32, 4);
            result.UnshareFraction();
            return result;
        }

        /// <summary>
        /// This rewrites text in exponent notation, such as "1.5E-05", as plain digits.
        /// </summary>
        private static string ExpandExponent(string S)
        {
            // Text without 'E' is returned unchanged; the default double text uses an upper-case
            // 'E'.
            int ePos = S.IndexOf('E');
            if (ePos < 0)
                return S;
            // The invariant culture accepts the "+" or "-" that follows 'E', as in "E+20" or
            // "E-05".
            int exponent = int.Parse(S.Substring(ePos + 1), System.Globalization.CultureInfo.InvariantCulture);
            string mantissa = S.Substring(0, ePos);
            string sign = "";
            if (mantissa.StartsWith("-"))
            {
                sign = "-";
                mantissa = mantissa.Substring(1);
            }
            // double.ToString formats with the current culture, so its separator is the one
            // searched for here.
            string separator = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            int sepPos = mantissa.IndexOf(separator);
            int intLength = sepPos < 0 ? mantissa.Length : sepPos;
            string digitsOnly = sepPos < 0 ? mantissa : mantissa.Remove(sepPos, separator.Length);
            // point is where the separator falls after applying the exponent: "1.5E-05" has one
            // integer digit and digits "15", so point is -4 and the text is "0.000015"; "2.5E+20"
            // has point 21 and becomes "25" followed by 19 zeros.
            int point = intLength + exponent;
            if (point <= 0)
                return sign + "0" + separator + new string('0', -point) + digitsOnly;
            if (point >= digitsOnly.Length)
                return sign + digitsOnly + new string('0', point - digitsOnly.Length);
            return sign + digitsOnly.Substring(0, point) + separator + digitsOnly.Substring(point);
        }

        public static implicit operator TBcd(double AValue)
        {
            // Values whose text uses exponent notation are first expanded into plain digits,
            // because TryParse accepts only digits, '-' and the separator.
            TBcd result = Parse(ExpandExponent(AValue.ToString()));
            result.UnshareFraction();
            return result;
        }

        public static implicit operator TBcd(int AValue)
        {
            // Integer conversions go through their decimal text and Parse, so the packed precision
            // equals the number of significant digits.
            TBcd result = Parse(AValue.ToString());
            result.UnshareFraction();
            return result;
        }

        public static implicit operator TBcd(long AValue)
        {
            TBcd result = Parse(AValue.ToString());
            result.UnshareFraction();
            return result;
        }

        public static implicit operator TBcd(ushort AValue)
        {
            TBcd result = Parse(AValue.ToString());
            result.UnshareFraction();
            return result;
        }

        public static implicit operator TBcd(uint AValue)
        {
            TBcd result = Parse(AValue.ToString());
            result.UnshareFraction();
            return result;
        }

        public static implicit operator TBcd(ulong AValue)
        {
            TBcd result = Parse(AValue.ToString());
            result.UnshareFraction();
            return result;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static TBcd op_Implicit([Variant] object AValue)
        {
            TBcd result = Empty();
            object value = AValue;
            // A boxed TBcd is copied and unshared; anything else is parsed from Convert.ToString,
            // and text that does not parse raises InvalidCastException.
            if (value is TBcd)
            {
                result = (TBcd)value;
                result.UnshareFraction();
            }
            else if (!TryParse(System.Convert.ToString(AValue), ref result))
                throw new System.InvalidCastException();
            return result;
        }

        public static implicit operator double(TBcd AValue)
        {
            // Goes through decimal text and StrToFloat, so the value is rounded to the nearest
            // double.
            return SysUtils.StrToFloat(AValue.ToString());
        }

        /// <summary>
        /// Adds each non-zero digit at its place value, then rounds beyond four decimals on the
        /// fifth decimal digit: above 5 adds 0.0001, exactly 5 adds it only when a later digit is
        /// non-zero, so an exact half is not rounded up. The sign is applied last, so rounding
        /// treats both signs alike.
        /// </summary>
        public static implicit operator Currency(TBcd AValue)
        {
            Currency result = (Currency)0;
            bool negative = (AValue.FSignSpecialPlaces & 128) != 0;
            int scale = AValue.FSignSpecialPlaces & 63;
            for (int i = 0; i < AValue.FPrecision; i++)
            {
                byte digit = GetBcdDigit(AValue, i);
                if (digit != 0)
                    result += PutCurrencyDigit(digit, AValue.FPrecision - (scale + i));
            }
            if (scale > 4)
            {
                // P - scale is the integer digit count, so index 4 past it is the fifth decimal:
                // for 1.23456 (precision 6, scale 5) it is the 6, which adds 0.0001.
                byte digit = GetBcdDigit(AValue, 4 + (AValue.FPrecision - scale));
                if (digit >= 5)
                {
                    if (digit > 5)
                        result += (Currency)0.0001;
                    else
                    {
                        for (int i = 5 + (AValue.FPrecision - scale); i < AValue.FPrecision; i++)
                        {
                            if (GetBcdDigit(AValue, i) != 0)
                            {
                                result += (Currency)0.0001;
                                break;
                            }
                        }
                    }
                }
            }
            if (negative)
                result = -result;
            return result;
        }

        public int CompareTo(object Right)
        {
            TBcd other;
            if (Right is TBcd)
            {
                other = (TBcd)Right;
                other.UnshareFraction();
            }
            else
            {
                // Non-TBcd arguments go through FromObject, so null compares as Empty() and
                // unparsable text falls back to double conversion.
                other = FromObject(Right);
                other.UnshareFraction();
            }
            return Compare(this, other);
        }

        public System.TypeCode GetTypeCode()
        {
            return System.TypeCode.Object;
        }

        public bool ToBoolean(System.IFormatProvider AProvider)
        {
            // Any non-zero digit makes it true, regardless of sign.
            return !IsZero();
        }

        public byte ToByte(System.IFormatProvider AProvider)
        {
            // Truncates toward zero, then the checked cast raises OverflowException outside
            // 0..255.
            return checked((byte)ToInt64(AProvider));
        }

        public char ToChar(System.IFormatProvider AProvider)
        {
            // Only the first character of the text: 42 gives '4' and a negative value gives '-'.
            return ToString(AProvider)[0];
        }

        public System.DateTime ToDateTime(System.IFormatProvider AProvider)
        {
            // The number is read as an OLE Automation date, the same form FromObject uses for
            // DateTime.
            return System.DateTime.FromOADate((double)this);
        }

        public decimal ToDecimal(System.IFormatProvider AProvider)
        {
            return decimal.Parse(ToString(AProvider));
        }

        public double ToDouble(System.IFormatProvider AProvider)
        {
            return (double)this;
        }

        public short ToInt16(System.IFormatProvider AProvider)
        {
            return checked((short)ToInt64(AProvider));
        }

        public int ToInt32(System.IFormatProvider AProvider)
        {
            return checked((int)ToInt64(AProvider));
        }

        public long ToInt64(System.IFormatProvider AProvider)
        {
            // The IConvertible integer conversions all truncate the fraction rather than round.
            return ToInt64(this, true);
        }

        public sbyte ToSByte(System.IFormatProvider AProvider)
        {
            return checked((sbyte)ToInt64(AProvider));
        }

        public float ToSingle(System.IFormatProvider AProvider)
        {
            float result = (float)(double)this;
            // A value beyond float's range becomes infinity on the cast, so it is reported as
            // OverflowException.
            if (float.IsInfinity(result) || float.IsNaN(result))
                throw new System.OverflowException();
            return result;
        }

        /// <summary>
        /// Builds text digit by digit: integer zeros before the first non-zero digit are skipped,
        /// the separator goes in at the integer count (with a "0" before it when nothing was
        /// written yet), and trailing decimal zeros and a bare trailing separator are removed.
        /// Digits 001250 with scale 2 give "12.5". Precision 0 or above 64, or a scale above the
        /// precision, raises EBcdOverflowException.
        /// </summary>
        public string ToString(System.IFormatProvider AProvider)
        {
            string result = null;
            if (IsEmpty())
                result = "0";
            else if (FPrecision == 0 || FPrecision > 64 || FMTBcd.BcdScale(this) > FPrecision)
                OverflowError(RtlSystem.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SBcdOverflow"));
            else
            {
                string separator = SysUtils.DecimalSeparator;
                bool negative = (FSignSpecialPlaces & 128) != 0;
                // Precision at most 64 minus a scale that fits in six bits stays within sbyte
                // range.
                short intDigits = unchecked((sbyte)(FPrecision - (FSignSpecialPlaces & 63)));
                result = "";
                for (int i = 0; i < FPrecision; i++)
                {
                    if (i == intDigits)
                    {
                        if (i == 0 || string.IsNullOrEmpty(result))
                            result = "0" + separator;
                        else
                            result += separator;
                    }
                    char digit = (char)(GetBcdDigit(this, i) + '0');
                    if (!string.IsNullOrEmpty(result) || digit != '0' || i >= intDigits)
                        result += digit.ToString();
                }
                if (intDigits < FPrecision)
                {
                    while (result[result.Length - 1] == '0')
                        result = Copy(result, 1, result.Length - 1);
                    if (IsDecimalSeparator(result, separator, checked((short)result.Length)))
                        result = Copy(result, 1, result.Length - (separator?.Length ?? 0));
                }
                if (string.IsNullOrEmpty(result))
                    result = "0";
                else if (negative && result != "0")
                    result = "-" + result;
            }
            return result;
        }

        public object ToType(System.Type AType, System.IFormatProvider AProvider)
        {
            object result = this;
            // Dispatches on the target's type code; Empty gives null, Object succeeds only when
            // the target type accepts a TBcd, and any other code raises InvalidCastException.
            switch (System.Type.GetTypeCode(AType))
            {
                case System.TypeCode.Boolean:
                    result = ToBoolean(AProvider);
                    break;
                case System.TypeCode.Byte:
                    result = ToByte(AProvider);
                    break;
                case System.TypeCode.Char:
                    result = ToChar(AProvider);
                    break;
                case System.TypeCode.DateTime:
                    result = ToDateTime(AProvider);
                    break;
                case System.TypeCode.Decimal:
                    result = ToDecimal(AProvider);
                    break;
                case System.TypeCode.Double:
                    result = ToDouble(AProvider);
                    break;
                case System.TypeCode.Empty:
                    result = null;
                    break;
                case System.TypeCode.Int16:
                    result = ToInt16(AProvider);
                    break;
                case System.TypeCode.Int32:
                    result = ToInt32(AProvider);
                    break;
                case System.TypeCode.Int64:
                    result = ToInt64(AProvider);
                    break;
                case System.TypeCode.SByte:
                    result = ToSByte(AProvider);
                    break;
                case System.TypeCode.Single:
                    result = ToSingle(AProvider);
                    break;
                case System.TypeCode.String:
                    result = ToString(AProvider);
                    break;
                case System.TypeCode.UInt16:
                    result = ToUInt16(AProvider);
                    break;
                case System.TypeCode.UInt32:
                    result = ToUInt32(AProvider);
                    break;
                case System.TypeCode.UInt64:
                    result = ToUInt64(AProvider);
                    break;
                case System.TypeCode.Object:
                    if (!AType.IsInstanceOfType(this))
                        throw new System.InvalidCastException();
                    break;
                default:
                    throw new System.InvalidCastException();
            }
            return result;
        }

        public ushort ToUInt16(System.IFormatProvider AProvider)
        {
            // Truncates to an int first, then the checked cast raises OverflowException for
            // negatives and values above 65535.
            return checked((ushort)ToInt32(AProvider));
        }

        public uint ToUInt32(System.IFormatProvider AProvider)
        {
            return checked((uint)ToInt64(AProvider));
        }

        /// <summary>
        /// Uses its own path through StrToUInt64 so values above long's range still convert; a
        /// non-zero scale is removed by Normalize first, truncating the fraction.
        /// </summary>
        public ulong ToUInt64(System.IFormatProvider AProvider)
        {
            TBcd value;
            if (Scale() > 0)
            {
                value = Normalize(FPrecision, 0);
                value.UnshareFraction();
            }
            else
            {
                value = this;
                value.UnshareFraction();
            }
            return SysUtils.StrToUInt64(value.ToString(AProvider));
        }

        public void __Initialize__()
        {
            // Gives the struct its own zeroed digit array; a default(TBcd) has a null array until
            // this runs.
            FFraction = new byte[32];
        }

        public void UnshareFraction()
        {
            // Clones the digit array so later writes do not reach other copies of the struct;
            // FFraction must already be non-null, as the constructors and Empty() ensure.
            FFraction = (byte[])FFraction.Clone();
        }

        /// <summary>
        /// PrevChar is 1-based. A non-digit character, such as the separator, is left as it is with
        /// the carry unchanged; '9' becomes '0' with a carry, any other digit goes up by one and
        /// clears it.
        /// </summary>
        private static void IncrementDigit(ref string Result, short PrevChar, ref bool Carry)
        {
            char digit = Result[PrevChar - 1];
            if (digit < '0' || digit > '9')
                return;
            if (digit == '9')
            {
                SetChar(ref Result, PrevChar - 1, '0');
                Carry = true;
            }
            else
            {
                SetChar(ref Result, PrevChar - 1, (char)((byte)digit + 1));
                Carry = false;
            }
        }

        /// <summary>
        /// An odd precision gets a leading zero digit through a one-nibble right shift, keeping
        /// value and scale; then every byte past the precision is cleared so stray digits cannot
        /// enter byte-wise arithmetic. The parameter is unshared first, so the caller's array is
        /// never written.
        /// </summary>
        private static TBcd ToEvenPrecision(TBcd ABcd)
        {
            ABcd.UnshareFraction();
            TBcd result = ABcd;
            result.UnshareFraction();
            if ((ABcd.FPrecision & 1) != 0)
            {
                result.FFraction[0] = 0;
                result.FPrecision = checked((byte)(ABcd.FPrecision + 1));
                MoveNibblesRight(ref result, ABcd, ABcd.FPrecision);
            }
            for (int i = result.FPrecision >> 1; i <= 31; i++)
                result.FFraction[i] = 0;
            return result;
        }
    }
}
