using Borland;
using Borland.Delphi;

namespace Borland.Vcl.Units
{
    using System.Runtime.InteropServices;
    
    public sealed class MaskUtils
    {

        public static char DefaultBlank = '_';

        public static char MaskFieldSeparator = ';';

        public static char MaskNoSave = '0';

        static MaskUtils()
        {
            Initialization();
        }

        /// <summary>
        /// Classifies the 1-based position MaskOffset in EditMask; any offset past the end of the
        /// mask yields mcNone.
        /// </summary>
        public static TMaskCharType MaskGetCharType([In] string EditMask, int MaskOffset)
        {
            TMaskCharType result = TMaskCharType.mcLiteral;
            char CurChar = '\0';
            if(MaskOffset <= (EditMask?.Length ?? 0))
                CurChar = EditMask[MaskOffset - 1];
            if(MaskOffset > (EditMask?.Length ?? 0))
                result = TMaskCharType.mcNone;
            else
            {
                // A character preceded by a single backslash is escaped and counts as a literal,
                // but a double backslash means the backslash itself was escaped, so the current
                // character is classified normally.
                if(MaskOffset > 1 && EditMask[MaskOffset - 1 - 1] == '\\')
                    if(MaskOffset <= 2 || EditMask[MaskOffset - 2 - 1] != '\\')
                    {
                        result = TMaskCharType.mcLiteral;
                        return result;
                    }
                // A separator only counts as a field separator inside the last four characters of
                // a mask at least four long, e.g. "!99;1;_" has its trailer in the tail.
                if(CurChar == MaskFieldSeparator)
                    if((EditMask?.Length ?? 0) >= 4)
                        if(MaskOffset > (EditMask?.Length ?? 0) - 4)
                        {
                            result = TMaskCharType.mcFieldSeparator;
                            return result;
                        }
                // The character right after an unescaped separator in that tail is a field value
                // such as the save flag or the blank character.
                if((EditMask?.Length ?? 0) >= 4)
                    if(MaskOffset > (EditMask?.Length ?? 0) - 4)
                        if(MaskOffset > 1 && EditMask[MaskOffset - 1 - 1] == MaskFieldSeparator)
                            if(MaskOffset <= 2 || EditMask[MaskOffset - 2 - 1] != '\\')
                            {
                                result = TMaskCharType.mcField;
                                return result;
                            }
                // Slash and colon are replaced by the locale date and time separators when
                // formatting.
                if(CurChar == '/' || CurChar == ':')
                    result = TMaskCharType.mcIntlLiteral;
                else
                {
                    switch (CurChar)
                    {
                        case '!':
                        case '<':
                        case '>':
                        case '\\':
                            result = TMaskCharType.mcDirective;
                            break;
                        default: 
                            switch (CurChar)
                            {
                                case '#':
                                case '9':
                                case 'a':
                                case 'c':
                                case 'l':
                                    result = TMaskCharType.mcMaskOpt;
                                    break;
                                default: 
                                    switch (CurChar)
                                    {
                                        case '0':
                                        case 'A':
                                        case 'C':
                                        case 'L':
                                            result = TMaskCharType.mcMask;
                                            break;
                                    }
                                    break;
                            }
                            break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Case directives only count when they appear before MaskOffset, while '!' anywhere in the
        /// mask turns on reverse direction.
        /// </summary>
        public static TMaskDirectives MaskGetCurrentDirectives([In] string EditMask, int MaskOffset)
        {
            int I;
            char CurChar;
            TMaskDirectives result = 0;
            for (I = 1; I <= (EditMask?.Length ?? 0); I++)
            {
                CurChar = EditMask[I - 1];
                if(CurChar == '!')
                    result |= TMaskDirectives.mdReverseDir;
                else if(CurChar == '>' && I < MaskOffset)
                {
                    result &= ~TMaskDirectives.mdLowerCase;
                    // The pair "<>" clears both case directives, so upper case is set only when
                    // '>' is not preceded by '<'.
                    if(I <= 1 || EditMask[I - 1 - 1] != '<')
                        result |= TMaskDirectives.mdUpperCase;
                }
                else if(CurChar == '<' && I < MaskOffset)
                {
                    result &= ~TMaskDirectives.mdUpperCase;
                    result |= TMaskDirectives.mdLowerCase;
                }
            }

            // mdLiteralChar is added when the position at MaskOffset is itself a literal.
            if(MaskGetCharType(EditMask, MaskOffset) == TMaskCharType.mcLiteral)
                result |= TMaskDirectives.mdLiteralChar;
            return result;
        }

        public static char MaskIntlLiteralToChar(char IChar)
        {
            char result = IChar;
            if(IChar == '/')
                result = SysUtils.DateSeparator[0];
            else if(IChar == ':')
                result = SysUtils.TimeSeparator[0];
            return result;
        }

        /// <summary>
        /// Merges literal characters of the mask into Value and pads missing mask slots with Blank;
        /// Value holds only the entered characters.
        /// </summary>
        public static string MaskDoFormatText([In] string EditMask, [In] string Value, char Blank)
        {
            int I;
            TMaskCharType cc;
            int IC;
            string result = Value;
            int J;
            TMaskDirectives Directives = MaskGetCurrentDirectives(EditMask, 1);
            if((Directives & TMaskDirectives.mdReverseDir) == 0)
            {
                // IC is the 1-based insertion point in result, advanced once per literal or mask
                // slot so that it stays in step with the mask.
                IC = 1;
                for (I = 1; I <= (EditMask?.Length ?? 0); I++)
                {
                    cc = MaskGetCharType(EditMask, I);
                    if(cc == TMaskCharType.mcLiteral || cc == TMaskCharType.mcIntlLiteral)
                    {
                        // Inserts the literal before position IC, e.g. mask "99/99" with value
                        // "1231" gives "12/31" when the date separator is '/'.
                        result = Borland.Delphi.Units.System.CopyString(result, 1, IC - 1) + Borland.Delphi.Units.System.CharToString(MaskIntlLiteralToChar(EditMask[I - 1])) + Borland.Delphi.Units.System.CopyString(result, IC, (result?.Length ?? 0) - IC + 1);
                        IC++;
                    }
                    else if(cc == TMaskCharType.mcMask || cc == TMaskCharType.mcMaskOpt)
                    {
                        // Blanks are only appended once the value runs out, so a short value still
                        // fills every slot.
                        if(IC > (result?.Length ?? 0))
                            result += Borland.Delphi.Units.System.CharToString(Blank);
                        IC++;
                    }
                }
            }
            else
            {
                // In reverse direction the mask is walked from the end and IC counts down from the
                // last character, so blanks are prepended on the left.
                IC = result?.Length ?? 0;
                for (J = 0; J <= (EditMask?.Length ?? 0) - 1; J++)
                {
                    I = (EditMask?.Length ?? 0) - J;
                    cc = MaskGetCharType(EditMask, I);
                    if(cc == TMaskCharType.mcLiteral || cc == TMaskCharType.mcIntlLiteral)
                    {
                        result = Borland.Delphi.Units.System.CopyString(result, 1, IC) + Borland.Delphi.Units.System.CharToString(MaskIntlLiteralToChar(EditMask[I - 1])) + Borland.Delphi.Units.System.CopyString(result, IC + 1, (result?.Length ?? 0) - IC);
                    }
                    else if(cc == TMaskCharType.mcMask || cc == TMaskCharType.mcMaskOpt)
                    {
                        // Once IC drops below 1 the value is used up and each remaining slot is
                        // filled by prepending a blank.
                        if(IC < 1)
                            result = Borland.Delphi.Units.System.CharToString(Blank) + result;
                        else
                            IC--;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The save flag is the character after the last field separator; only MaskNoSave ('0')
        /// turns saving off, and short or trailer-less masks default to true.
        /// </summary>
        public static bool MaskGetMaskSave([In] string EditMask)
        {
            int I, FirstSep, SecondSep;
            bool result = true;
            if((EditMask?.Length ?? 0) >= 4)
            {
                FirstSep = -1;
                SecondSep = -1;
                I = EditMask?.Length ?? 0;
                do
                {
                    if(MaskGetCharType(EditMask, I) == TMaskCharType.mcFieldSeparator)
                        if(FirstSep < 0)
                            FirstSep = I;
                        else
                            SecondSep = I;
                    I--;
                } while(I > 0 && I >= (EditMask?.Length ?? 0) - 4 && SecondSep < 0);
                if(SecondSep < 0)
                    SecondSep = FirstSep;
                // When two separators exist, SecondSep is the earlier one, so the flag read is the
                // field between them; a separator at the very end leaves the default.
                if(SecondSep > 0)
                    if(SecondSep != (EditMask?.Length ?? 0))
                        result = !(EditMask[SecondSep + 1 - 1] == MaskNoSave);
            }
            return result;
        }

        /// <summary>
        /// Builds the mask text up to MaskOffset with directives and the trailing field section
        /// left out, so its length counts the visible positions.
        /// </summary>
        internal static string MaskOffsetToString([In] string EditMask, int MaskOffset)
        {
            int I;
            TMaskCharType cc;
            string result = "";
            for (I = 1; I <= MaskOffset; I++)
            {
                cc = MaskGetCharType(EditMask, I);
                if(cc != TMaskCharType.mcDirective)
                    if(cc != TMaskCharType.mcFieldSeparator && cc != TMaskCharType.mcField)
                        result += Borland.Delphi.Units.System.CharToString(EditMask[I - 1]);
            }

            return result;
        }

        public static int MaskOffsetToOffset([In] string EditMask, int MaskOffset)
        {
            string S;
            S = MaskOffsetToString(EditMask, MaskOffset);
            return S?.Length ?? 0;
        }

        /// <summary>
        /// Maps a 0-based position in the formatted text back to a 1-based mask position by
        /// skipping directives; returns -1 if Offset is past the visible length.
        /// </summary>
        public static int OffsetToMaskOffset([In] string EditMask, int Offset)
        {
            int I, C, result;
            int MaskOffset;
            MaskOffset = MaskOffsetToOffset(EditMask, EditMask?.Length ?? 0);
            if(Offset > MaskOffset)
                result = -1;
            else
            {
                result = 0;
                C = Offset;
                for (I = 1; I <= (EditMask?.Length ?? 0); I++)
                {
                    result++;
                    if(TMaskCharType.mcDirective != MaskGetCharType(EditMask, I))
                    {
                        C--;
                        if(C < 0)
                        {
                            break;
                        }
                    }
                }
            }
            return result;
        }

        public static bool IsLiteralChar([In] string EditMask, int Offset)
        {
            int I;
            bool result = false;
            I = OffsetToMaskOffset(EditMask, Offset);
            if(I >= 0)
            {
                TMaskCharType cc = MaskGetCharType(EditMask, I);
                if(cc == TMaskCharType.mcLiteral || cc == TMaskCharType.mcIntlLiteral)
                    result = true;
            }
            return result;
        }

        /// <summary>
        /// Pads or trims the field between StartFld and StopFld in Value to exactly Len characters,
        /// using Blank for padding; reverse direction inserts or removes at the field start instead
        /// of the end.
        /// </summary>
        internal static string PadSubField([In] string EditMask, [In] string Value, int StartFld, int StopFld, int Len, char Blank)
        {
            int I, J, D;
            TMaskDirectives Directives;
            string result;
            if(StopFld - StartFld < Len)
            {
                Directives = MaskGetCurrentDirectives(EditMask, 1);
                J = StopFld - 1;
                if((Directives & TMaskDirectives.mdReverseDir) != 0)
                    J = StartFld - 1;
                result = Borland.Delphi.Units.System.CopyString(Value, 1, J);
                // D is the number of blanks needed, e.g. Len 4 with a two-character field (StopFld
                // - StartFld = 2) adds two blanks.
                D = Len - (StopFld - StartFld);
                for (I = 1; I <= D; I++)
                    result += Borland.Delphi.Units.System.CharToString(Blank);
                result += Borland.Delphi.Units.System.CopyString(Value, J + 1, (Value?.Length ?? 0));
            }
            else if(StopFld - StartFld > Len)
            {
                Directives = MaskGetCurrentDirectives(EditMask, 1);
                if((Directives & TMaskDirectives.mdReverseDir) != 0)
                    result = Borland.Delphi.Units.System.CopyString(Value, 1, StartFld - 1) + Borland.Delphi.Units.System.CopyString(Value, StopFld - Len, (Value?.Length ?? 0));
                else
                    result = Borland.Delphi.Units.System.CopyString(Value, 1, StartFld + Len - 1) + Borland.Delphi.Units.System.CopyString(Value, StopFld, (Value?.Length ?? 0));
            }
            else
                result = Value;
            return result;
        }

        /// <summary>
        /// Aligns free-form input against the mask's literals by finding each literal in the value
        /// and padding the field before it to the mask's width.
        /// </summary>
        public static string PadInputLiterals([In] string EditMask, [In] string Value, char Blank)
        {
            int Field, NextField, I, J, StopFld;
            string result;
            int StartFld = 0;
            result = Value;
            for (I = 1; I <= (EditMask?.Length ?? 0); I++)
            {
                TMaskCharType cc = MaskGetCharType(EditMask, I);
                if(cc == TMaskCharType.mcLiteral || cc == TMaskCharType.mcIntlLiteral)
                {
                    NextField = MaskOffsetToOffset(EditMask, I);
                    Field = (result?.Length ?? 0) + 1;
                    // Searches only after the previous field, so a repeated literal such as the
                    // second '/' in a date matches the next occurrence.
                    for (J = StartFld + 1; J <= (result?.Length ?? 0); J++)
                        if(result[J - 1] == MaskIntlLiteralToChar(EditMask[I - 1]))
                        {
                            Field = J;
                            break;
                        }

                    // When the literal is absent from the input it is appended, so the rest of the
                    // value becomes the current field.
                    if(Field > (result?.Length ?? 0))
                        result += Borland.Delphi.Units.System.CharToString(MaskIntlLiteralToChar(EditMask[I - 1]));
                    result = PadSubField(EditMask, result, StartFld + 1, Field, NextField - (StartFld + 1), Blank);
                    StartFld = NextField;
                }
            }

            // The trailing field after the last literal is padded to the total visible length of
            // the mask.
            StopFld = MaskOffsetToOffset(EditMask, EditMask?.Length ?? 0);
            if((result?.Length ?? 0) != StopFld)
                result = PadSubField(EditMask, result, StartFld + 1, (result?.Length ?? 0) + 1, StopFld - StartFld, Blank);
            // Spaces at non-literal positions become Blank, while literal spaces from the mask are
            // kept.
            for (I = 1; I <= (result?.Length ?? 0); I++)
                if(result[I - 1] == ' ' && !IsLiteralChar(EditMask, I - 1))
                    Borland.Delphi.Units.System.SetChar(ref result, I - 1, Blank);

            return result;
        }

        /// <summary>
        /// Masks that save literals are padded in place, otherwise literals are inserted; both use
        /// a space as the blank character.
        /// </summary>
        public static string FormatMaskText([In] string EditMask, [In] string Value)
        {
            if(MaskGetMaskSave(EditMask))
                return PadInputLiterals(EditMask, Value, ' ');
            return MaskDoFormatText(EditMask, Value, ' ');
        }

        public static void Initialization()
        {
        }
        private sealed class TypeAliases
        {
            private TMaskCharType TMaskCharType;
            private TMaskDirectives TMaskDirectives;
        }

    }
}
