/*
 * Holds a SQL timestamp as separate calendar and clock fields and converts it to and from
 * DateTime, TDateTime, byte arrays, text and the IConvertible targets. Addition and subtraction
 * work on each field on its own and then hand the raw result to AdjustDate. The Adjust helpers
 * carry or borrow between fields, and each one calls the next larger unit's helper so a carry can
 * ripple up to Year. The step sizes for those carries come from tables on SqlTimSt, which the
 * static constructor initializes first. Comparison, equality and the ordering operators work field
 * by field, while each numeric IConvertible result goes through ToDateTime and its OLE Automation
 * date.
 */
using Borland.Delphi;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi.Units;
using Borland.Vcl.Units;

namespace Borland.Vcl {
  /// <summary>
  /// Sequential layout with Pack=1 leaves no padding, so the struct is 16 bytes: one short and five
  /// ushorts take 12, and Fractions takes the last 4. These are the offsets that ToBytes and
  /// FromBytes use.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack=1)]
  public struct TSQLTimeStamp : IComparable, IConvertible
  {
    /// <summary>
    /// Year is the only signed field, so a subtraction can leave it negative; NDaysInMonth and
    /// IsTimeStampValid raise ERangeError when they meet a negative Year.
    /// </summary>
    public short Year;
    public ushort Month;
    public ushort Day;
    public ushort Hour;
    public ushort Minute;
    public ushort Second;
    /// <summary>
    /// The DateTime and TDateTime conversions read and write this field as milliseconds, which is
    /// why MaxValue stores 999 here.
    /// </summary>
    public uint Fractions;
    static TSQLTimeStamp()
    {
      // Forces the SqlTimSt type initializer to run, so the adjustment tables read by the Adjust
      // helpers are filled before any arithmetic uses them.
      RuntimeHelpers.RunClassConstructor(typeof(SqlTimSt).TypeHandle);
    }

    private static void AdjustMonths(ref TSQLTimeStamp AValue, bool Reverse)
    {
      // Loops until Month is within 1..12, adding the table step for the chosen direction to Month
      // and moving Year by one increment on each pass.
      while ((AValue.Month == 0) || (AValue.Month > 12))
      {
        AValue.Month = (ushort) (AValue.Month + ((ushort) SqlTimSt.AdjustMonthAmt[Reverse ? 1 : 0]));
        AValue.Year = (short) (AValue.Year + ((short) SqlTimSt.IncrementAmount[Reverse ? 1 : 0]));
      }
    }

    private static void AdjustDays(ref TSQLTimeStamp AValue, bool Reverse)
    {
      // The month length is recomputed after every pass because each pass moves to another month,
      // and Day must be checked against that month's own length.
      for (int num = NDaysInMonth(AValue); (AValue.Day == 0) || (AValue.Day > num); num = NDaysInMonth(AValue))
      {
        AValue.Month = (ushort) (AValue.Month + ((ushort) SqlTimSt.IncrementAmount[Reverse ? 1 : 0]));
        if (Reverse)
        {
          // Borrowing adds the length of the month stepped back to, not of the one left.
          AdjustMonths(ref AValue, Reverse);
          AValue.Day = (ushort) (AValue.Day + ((ushort) NDaysInMonth(AValue)));
        }
        else
        {
          // Going forward, the surplus is found by removing the length of the month being left,
          // and Month has already stepped on.
          AValue.Day = (ushort) (AValue.Day - ((ushort) num));
        }
        // A month step can push Month out of 1..12, so it is settled again before the next month
        // length is looked up.
        AdjustMonths(ref AValue, Reverse);
      }
    }

    private static void AdjustHours(ref TSQLTimeStamp AValue, bool Reverse)
    {
      // Each pass steps Hour back into range, carries one increment into Day, and then normalizes
      // Day at once, so a carry into a month end is settled before the loop checks again.
      while ((AValue.Hour > 23) || (AValue.Hour < 0))
      {
        AValue.Hour = (ushort) (AValue.Hour + ((ushort) SqlTimSt.AdjustHoursAmt[Reverse ? 1 : 0]));
        AValue.Day = (ushort) (AValue.Day + ((ushort) SqlTimSt.IncrementAmount[Reverse ? 1 : 0]));
        AdjustDays(ref AValue, Reverse);
      }
    }

    private static void AdjustMinutes(ref TSQLTimeStamp AValue, bool Reverse)
    {
      // The same cascade one level down: a Minute carry goes into Hour, and AdjustHours then
      // settles Hour and everything above it.
      while ((AValue.Minute > 59) || (AValue.Minute < 0))
      {
        AValue.Minute = (ushort) (AValue.Minute + ((ushort) SqlTimSt.AdjustMinutesAmt[Reverse ? 1 : 0]));
        AValue.Hour = (ushort) (AValue.Hour + ((ushort) SqlTimSt.IncrementAmount[Reverse ? 1 : 0]));
        AdjustHours(ref AValue, Reverse);
      }
    }

    private static void AdjustSeconds(ref TSQLTimeStamp AValue, bool Reverse)
    {
      // This is the lowest level of the cascade. A Second carry reaches Minute, then Hour, Day,
      // Month and Year through the chained calls.
      while ((AValue.Second > 59) || (AValue.Second < 0))
      {
        AValue.Second = (ushort) (AValue.Second + ((ushort) SqlTimSt.AdjustSecondsAmt[Reverse ? 1 : 0]));
        AValue.Minute = (ushort) (AValue.Minute + ((ushort) SqlTimSt.IncrementAmount[Reverse ? 1 : 0]));
        AdjustMinutes(ref AValue, Reverse);
      }
    }

    /// <summary>
    /// In reverse, Month is settled first so that day counts use the correct month, then
    /// normalizing starts at Seconds and cascades upward, each unit in turn, as a borrow can wrap
    /// any field. Going forward, the larger units are settled first so that day counts use the
    /// correct month.
    /// </summary>
    private static void AdjustDate(ref TSQLTimeStamp AValue, bool Reverse)
    {
      if (Reverse)
      {
        AdjustMonths(ref AValue, Reverse);
        AdjustSeconds(ref AValue, Reverse);
        AdjustMinutes(ref AValue, Reverse);
        AdjustHours(ref AValue, Reverse);
        AdjustDays(ref AValue, Reverse);
      }
      else
      {
        AdjustMonths(ref AValue, Reverse);
        AdjustDays(ref AValue, Reverse);
        AdjustHours(ref AValue, Reverse);
        AdjustMinutes(ref AValue, Reverse);
        AdjustSeconds(ref AValue, Reverse);
      }
    }

    private static bool IsTimeStampValid([In] TSQLTimeStamp AValue)
    {
      // Months above 12 return false, but a negative Year raises ERangeError instead of returning
      // false.
      if (AValue.Month <= 12)
      {
        if (AValue.Year < 0)
        {
          throw new ERangeError();
        }
        // 0x17 and 0x3b are 23 and 59, the largest valid hour and minute (and second, below). Day
        // is checked against the length of that year's month.
        if ((AValue.Day <= DateUtils.DaysInAMonth((ushort) AValue.Year, AValue.Month))
              && ((AValue.Hour <= 0x17) && (AValue.Minute <= 0x3b)))
        {
          return (AValue.Second <= 0x3b);
        }
      }
      return false;
    }

    private static int NDaysInMonth([In] TSQLTimeStamp AValue)
    {
      if (AValue.Year < 0)
      {
        throw new ERangeError();
      }
      return DateUtils.DaysInAMonth((ushort) AValue.Year, AValue.Month);
    }

    public TSQLTimeStamp([In] short AValue) : this()
    {
      if (AValue < 0)
      {
        throw new ERangeError();
      }
      // Only Day is set and every other field stays zero, so new TSQLTimeStamp((short)5) holds Day
      // 5 with Year and Month both 0.
      this.Day = (ushort) AValue;
    }

    public TSQLTimeStamp([In] int AValue) : this()
    {
      // The int overload takes 0..65535, the full ushort range of Day; the short overload only has
      // to reject negatives.
      if ((AValue < 0) || (AValue > 0xffff))
      {
        throw new ERangeError();
      }
      this.Day = (ushort) AValue;
    }

    public TSQLTimeStamp([In] TDateTime AValue)
    {
      // Assigning to this goes through the implicit TDateTime conversion further down, which
      // decodes every field.
      this = AValue;
    }

    public static TSQLTimeStamp FromBytes([In] byte[] AValue)
    {
      // Reads the same 16-byte layout that ToBytes writes, using BitConverter's machine byte
      // order. The array must hold at least 16 bytes from offset 0.
      return new TSQLTimeStamp { Year = BitConverter.ToInt16(AValue, 0), Month = BitConverter.ToUInt16(AValue, 2), Day = BitConverter.ToUInt16(AValue, 4), Hour = BitConverter.ToUInt16(AValue, 6), Minute = BitConverter.ToUInt16(AValue, 8), Second = BitConverter.ToUInt16(AValue, 10), Fractions = BitConverter.ToUInt32(AValue, 12) };
    }

    public static unsafe byte[] ToBytes([In] TSQLTimeStamp AValue)
    {
      // sizeof gives 16 because of the Pack=1 layout. The offsets 0, 2, 4, 6, 8, 10 and 12 follow
      // the field order.
      byte[] buffer = new byte[sizeof(TSQLTimeStamp)];
      BitConverter.GetBytes(AValue.Year).CopyTo(buffer, 0);
      BitConverter.GetBytes(AValue.Month).CopyTo(buffer, 2);
      BitConverter.GetBytes(AValue.Day).CopyTo(buffer, 4);
      BitConverter.GetBytes(AValue.Hour).CopyTo(buffer, 6);
      BitConverter.GetBytes(AValue.Minute).CopyTo(buffer, 8);
      BitConverter.GetBytes(AValue.Second).CopyTo(buffer, 10);
      BitConverter.GetBytes(AValue.Fractions).CopyTo(buffer, 12);
      return buffer;
    }

    public static TSQLTimeStamp FromObject(object AObject)
    {
      if (AObject == null)
      {
        // A null object becomes the all-zero stamp, the same value Empty and IsEmpty use.
        return Empty();
      }
      if (AObject is TSQLTimeStamp)
      {
        return (TSQLTimeStamp) AObject;
      }
      if (AObject is DateTime)
      {
        // A boxed DateTime is unboxed and then converted through the implicit DateTime operator,
        // which keeps milliseconds in Fractions.
        return ((DateTime)AObject);
      }
      // Any other object goes through a cast to TDateTime and then the TDateTime conversion.
      return (TDateTime)AObject;
    }

    public int DayOfWeek()
    {
      return ((TDateTime)this).DayOfWeek();
    }

    public void Validate()
    {
      // An all-zero stamp is accepted. Date and time parts are checked only when their own sum is
      // nonzero, so a time-only stamp such as Hour 10 with a zero date passes. Year 2020, Month 0,
      // Day 5 throws, because Month is 0 while the date sum is nonzero.
      if ((Year + Month + Day + Hour + Minute + Second) > 0)
      {
        if (((Year + Month + Day) > 0) && ((Year == 0) || ((Month == 0) || ((Day == 0) || ((Month > 12) || (Day > DateUtils.DaysInAMonth((ushort) Year, Month))))))) throw new EConvertError(Borland.Delphi.Units.System.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SInvalidSqlTimeStamp"));
        if (((Hour + Minute + Second) > 0) && ((Hour > 0x17) || ((Second > 0x3b) || (Minute > 0x3b))))
          throw new EConvertError(Borland.Delphi.Units.System.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SInvalidSqlTimeStamp"));
      }
    }

    public static TSQLTimeStamp MinValue()
    {
      // The lower bound is 0100-01-01 00:00:00.000.
      return new TSQLTimeStamp { Year = 100, Month = 1, Day = 1, Hour = 0, Minute = 0, Second = 0, Fractions = 0 };
    }

    public static TSQLTimeStamp MaxValue()
    {
      // The upper bound is 9999-12-31 23:59:59.999; 0x270f, 0x1f, 0x17, 0x3b and 0x3e7 are 9999,
      // 31, 23, 59 and 999.
      return new TSQLTimeStamp { Year = 0x270f, Month = 12, Day = 0x1f, Hour = 0x17, Minute = 0x3b, Second = 0x3b, Fractions = 0x3e7 };
    }

    public static TSQLTimeStamp Parse([In] string AText)
    {
      return Parse(AText, null);
    }

    public static TSQLTimeStamp Parse([In] string AText, [In] IFormatProvider AProvider)
    {
      // AProvider is not used. Parsing always goes through TryParse and SysUtils.TryStrToDateTime.
      TSQLTimeStamp stamp = new TSQLTimeStamp();
      if (!TryParse(AText, ref stamp))
      {
        throw new EConvertError(Borland.Delphi.Units.System.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SCouldNotParseTimeStamp"));
      }
      return stamp;
    }

    public static bool TryParse([In] string AValue, ref TSQLTimeStamp SQLTimeStamp)
    {
      TDateTime time;
      bool flag = SysUtils.TryStrToDateTime(AValue, out time);
      if (flag)
      {
        SQLTimeStamp = time;
        // Text that parses as a date is still rejected unless the decoded fields pass
        // IsTimeStampValid.
        flag = IsTimeStampValid(SQLTimeStamp);
      }
      if (!flag)
      {
        // On failure the ref argument is reset to Empty, so a caller never keeps a half-filled
        // stamp.
        SQLTimeStamp = Empty();
      }
      return flag;
    }

    public override string ToString()
    {
      return ToString((IFormatProvider) null);
    }

    public string ToString([In] string Format)
    {
      string s = null;
      // An empty Format falls back to the provider-free ToString. Any other pattern goes to
      // SysUtils.DateTimeToString after this stamp is converted to TDateTime.
      if (System.String.Compare(Format, (string) "") == 0)
      {
        return ToString((IFormatProvider) null);
      }
      SysUtils.DateTimeToString(ref s, Format, this);
      return s;
    }

    public static int Compare([In] TSQLTimeStamp Left, [In] TSQLTimeStamp Right)
    {
      // Fields are compared in order from Year down to Fractions. The result is the difference of
      // the first field that differs, not just -1, 0 or 1: Month 3 against Month 5 with equal
      // years gives -2.
      int num = Left.Year - Right.Year;
      if (num == 0)
      {
        num = Left.Month - Right.Month;
        if (num == 0)
        {
          num = Left.Day - Right.Day;
          if (num == 0)
          {
            num = Left.Hour - Right.Hour;
            if (num == 0)
            {
              num = Left.Minute - Right.Minute;
              if (num == 0)
              {
                num = Left.Second - Right.Second;
                if (num == 0)
                {
                  uint num2 = Left.Fractions - Right.Fractions;
                  if (num2 < 0)
                  {
                    throw new ERangeError();
                  }
                  num = (int) num2;
                }
              }
            }
          }
        }
      }
      return num;
    }

    public static bool Equals([In] TSQLTimeStamp Left, [In] TSQLTimeStamp Right)
    {
      return (Left == Right);
    }

    public override bool Equals(object AValue)
    {
      if (AValue is TSQLTimeStamp)
      {
        return (this == ((TSQLTimeStamp) AValue));
      }
      return false;
    }

    public bool IsEmpty()
    {
      // A stamp counts as empty only when every field, Fractions included, is zero.
      return (this == Empty());
    }

    public static TSQLTimeStamp Empty()
    {
      return new TSQLTimeStamp();
    }

    [SpecialName]
    public static long op_Trunc([In] TSQLTimeStamp Value)
    {
      // Converts through TDateTime, so an empty stamp truncates to 0 and any other stamp truncates
      // to its whole-day count.
      return TDateTime.op_Trunc(Value);
    }

    /// <summary>
    /// Subtracts field by field first and only then normalizes with reverse carry. A negative
    /// difference wraps in its unsigned field and is borrowed from the higher units: Minute 5 - 10
    /// gives Minute 55 and one hour less.
    /// </summary>
    public static TSQLTimeStamp operator -([In] TSQLTimeStamp Left, [In] TSQLTimeStamp Right)
    {
      TSQLTimeStamp stamp;
      int year = Left.Year - Right.Year;
      // Each field difference is checked before it is stored, and the stored values are then left
      // for AdjustDate to borrow across.
      if (year != System.Convert.ToInt16(year)) throw new ERangeError();
      stamp.Year = ((short) year);
      int month = Left.Month - Right.Month;
      if (month != (short) month) throw new ERangeError();
      stamp.Month = (ushort) month;
      int day = Left.Day - Right.Day;
      if (day != (short) day) throw new ERangeError();
      stamp.Day = (ushort) day;
      int num4 = Left.Hour - Right.Hour;
      if (num4 != (short) num4) throw new ERangeError();
      stamp.Hour = (ushort) num4;
      int num5 = Left.Minute - Right.Minute;
      if (num5 != (short) num5) throw new ERangeError();
      stamp.Minute = (ushort) num5;
      int num6 = Left.Second - Right.Second;
      if (num6 != (short) num6) throw new ERangeError();
      stamp.Second = (ushort) num6;
      stamp.Fractions = Left.Fractions - Right.Fractions;
      AdjustDate(ref stamp, true);
      return stamp;
    }

    public static bool operator ==([In] TSQLTimeStamp Left, [In] TSQLTimeStamp Right)
    {
      bool flag = false;
      // Equality is exact on all seven fields; no normalization is done, so two stamps that name
      // the same moment in different raw forms are not equal.
      if (((Left.Year == Right.Year) && (Left.Month == Right.Month)) && (((Left.Day == Right.Day) && (Left.Hour == Right.Hour)) && ((Left.Minute == Right.Minute) && (Left.Second == Right.Second))) && (Left.Fractions == Right.Fractions))
      {
        flag = true;
      }
      return flag;
    }

    public static bool operator !=([In] TSQLTimeStamp Left, [In] TSQLTimeStamp Right)
    {
      return !(Left == Right);
    }

    public static bool operator <([In] TSQLTimeStamp Left, [In] TSQLTimeStamp Right)
    {
      return (Compare(Left, Right) < 0);
    }

    public static bool operator <=([In] TSQLTimeStamp Left, [In] TSQLTimeStamp Right)
    {
      return (Compare(Left, Right) <= 0);
    }

    public static bool operator >([In] TSQLTimeStamp Left, [In] TSQLTimeStamp Right)
    {
      return (Compare(Left, Right) > 0);
    }

    public static bool operator >=([In] TSQLTimeStamp Left, [In] TSQLTimeStamp Right)
    {
      return (Compare(Left, Right) >= 0);
    }

    public static TSQLTimeStamp operator +([In] TSQLTimeStamp Left, [In] TSQLTimeStamp Right)
    {
      TSQLTimeStamp stamp;
      // Each field sum must fit its field type or the operator stops with an exception. Sums that
      // are only out of calendar range, such as Minute 70, are carried upward by AdjustDate going
      // forward.
      int year = Left.Year + Right.Year;
      if (year != System.Convert.ToInt16(year)) throw new ERangeError();
      stamp.Year = ((short) year);
      int num2 = Left.Month + Right.Month;
      if (num2 != System.Convert.ToUInt16(num2)) throw new ERangeError();
      stamp.Month = (ushort) num2;
      int num3 = Left.Day + Right.Day;
      if (num3 != System.Convert.ToUInt16(num3)) throw new ERangeError();
      stamp.Day = (ushort) num3;
      int num4 = Left.Hour + Right.Hour;
      if (num4 != System.Convert.ToUInt16(num4)) throw new ERangeError();
      stamp.Hour = (ushort) num4;
      int num5 = Left.Minute + Right.Minute;
      if (num5 != System.Convert.ToUInt16(num5)) throw new ERangeError();
      stamp.Minute = (ushort) num5;
      int num6 = Left.Second + Right.Second;
      if (num6 != System.Convert.ToUInt16(num6)) throw new ERangeError();
      stamp.Second = (ushort) num6;
      stamp.Fractions = Left.Fractions + Right.Fractions;
      AdjustDate(ref stamp, false);
      return stamp;
    }

    public static implicit operator TSQLTimeStamp([In] int AValue)
    {
      // Both integer conversions go through TDateTime, treating the number as a day count with a
      // midnight time.
      return (TDateTime) AValue;
    }

    public static implicit operator TSQLTimeStamp([In] long AValue)
    {
      return (TDateTime) AValue;
    }

    public static implicit operator TSQLTimeStamp([In] DateTime AValue)
    {
      TSQLTimeStamp stamp;
      int year = AValue.Year;
      // Each DateTime part is range-checked against its field type before it is stored.
      // Millisecond becomes Fractions, so sub-millisecond ticks are dropped.
      if (year != System.Convert.ToInt16(year)) throw new ERangeError();
      stamp.Year = ((short) year);
      int month = AValue.Month;
      if (month != System.Convert.ToUInt16(month)) throw new ERangeError();
      stamp.Month = (ushort) month;
      int day = AValue.Day;
      if (day != System.Convert.ToUInt16(day)) throw new ERangeError();
      stamp.Day = (ushort) day;
      int hour = AValue.Hour;
      if (hour != System.Convert.ToUInt16(hour)) throw new ERangeError();
      stamp.Hour = (ushort) hour;
      int minute = AValue.Minute;
      if (minute != System.Convert.ToUInt16(minute)) throw new ERangeError();
      stamp.Minute = (ushort) minute;
      int second = AValue.Second;
      if (second != System.Convert.ToUInt16(second)) throw new ERangeError();
      stamp.Second = (ushort) second;
      int millisecond = AValue.Millisecond;
      if (millisecond < 0) throw new ERangeError();
      stamp.Fractions = (uint) millisecond;
      return stamp;
    }

    public static implicit operator TSQLTimeStamp([In] TDateTime AValue)
    {
      TSQLTimeStamp stamp = new TSQLTimeStamp();
      ushort year;
      ushort fraction;
      // DecodeDateTime writes Month through Second straight into the struct. Only Year needs a
      // temporary, because it has to be checked against the signed short field.
      TDateTime.DecodeDateTime(AValue, out year, out stamp.Month, out stamp.Day, out stamp.Hour, out stamp.Minute, out stamp.Second, out fraction);
      if (year != System.Convert.ToInt16(year)) throw new ERangeError();
      stamp.Year = ((short) year);
      stamp.Fractions = fraction;
      return stamp;
    }

    /// <summary>
    /// A TSQLTimeStamp is passed through unchanged. Any other value is converted to a variant
    /// string and parsed, and a parse failure throws InvalidCastException. C# allows no
    /// conversion operator from object, so this is the op_Implicit method that variant casts
    /// (VariantHelper.ConvertToType) find by name.
    /// </summary>
    [SpecialName]
    public static TSQLTimeStamp op_Implicit([In, Variant] object AValue)
    {
      object obj2 = AValue;
      TSQLTimeStamp stamp = new TSQLTimeStamp();
      if (obj2 is TSQLTimeStamp)
      {
        stamp = (TSQLTimeStamp) obj2;
      }
      else if (!TryParse(VariantHelper.ToString(AValue), ref stamp))
      {
        throw new InvalidCastException();
      }
      return stamp;
    }

    public static implicit operator DateTime([In] TSQLTimeStamp AValue)
    {
      short year = AValue.Year;
      ushort month = AValue.Month;
      ushort day = AValue.Day;
      ushort hour = AValue.Hour;
      ushort minute = AValue.Minute;
      ushort second = AValue.Second;
      uint fractions = AValue.Fractions;
      if (fractions < 0)
      {
        throw new ERangeError();
      }
      // Fractions is passed as the millisecond argument. An empty stamp has Year and Month 0,
      // which the DateTime constructor rejects, unlike the TDateTime conversion below.
      return new DateTime(year, month, day, hour, minute, second, (int) fractions);
    }

    public static implicit operator TDateTime([In] TSQLTimeStamp AValue)
    {
      if (!AValue.IsEmpty())
      {
        short year = AValue.Year;
        ushort month = AValue.Month;
        ushort day = AValue.Day;
        ushort hour = AValue.Hour;
        ushort minute = AValue.Minute;
        ushort second = AValue.Second;
        uint fractions = AValue.Fractions;
        if (fractions < 0)
        {
          throw new ERangeError();
        }
        return new TDateTime(year, month, day, hour, minute, second, (int) fractions);
      }
      // The empty stamp maps to TDateTime 0 instead of going through field-by-field construction.
      return (TDateTime) 0;
    }

    public static explicit operator int([In] TSQLTimeStamp AValue)
    {
      // Truncation drops the time of day, and the day count must fit in int or ERangeError is
      // raised.
      long num = op_Trunc(AValue);
      if ((num <= 0x7fffffff) && (num >= -2147483648))
      {
        return (int) num;
      }
      throw new ERangeError();
    }

    public static explicit operator long([In] TSQLTimeStamp AValue)
    {
      return op_Trunc(AValue);
    }

    public int CompareTo(object Right)
    {
      TSQLTimeStamp right;
      if (Right is TSQLTimeStamp)
      {
        right = (TSQLTimeStamp) Right;
      }
      else
      {
        // Objects other than TSQLTimeStamp go through FromObject, so null compares as the empty
        // stamp.
        right = FromObject(Right);
      }
      return Compare(this, right);
    }

    public TypeCode GetTypeCode()
    {
      // Returning Object keeps System.Convert from treating the struct as a primitive, so
      // conversions come through the To methods below.
      return TypeCode.Object;
    }

    public bool ToBoolean(IFormatProvider AProvider)
    {
      // ToBoolean is false only when the OLE date is 0, which is 1899-12-30 00:00. An empty stamp
      // maps to MinValue and so gives true.
      return this.ToDouble(AProvider) != 0d;
    }

    public byte ToByte(IFormatProvider AProvider)
    {
      int num = System.Convert.ToInt32(this.ToDouble(AProvider));
      if ((num < 0) || (num > 0xff))
      {
        throw new ERangeError();
      }
      return (byte) num;
    }

    public char ToChar(IFormatProvider AProvider)
    {
      // Returns the first character of the provider-formatted text.
      return this.ToString(AProvider)[1 - 1];
    }

    public DateTime ToDateTime(IFormatProvider AProvider)
    {
      if (IsEmpty())
      {
        // The empty stamp is reported as MinValue, 0100-01-01, because the all-zero fields cannot
        // build a DateTime.
        return DateTime.FromOADate(MinValue().ToDouble(AProvider));
      }
      short year = Year;
      ushort month = Month;
      ushort day = Day;
      ushort hour = Hour;
      ushort minute = Minute;
      ushort second = Second;
      uint fractions = Fractions;
      if (fractions < 0)
      {
        throw new ERangeError();
      }
      return new DateTime(year, month, day, hour, minute, second, (int) fractions);
    }

    public decimal ToDecimal(IFormatProvider AProvider)
    {
      return new decimal(ToDateTime(AProvider).ToOADate());
    }

    public double ToDouble(IFormatProvider AProvider)
    {
      // Every numeric conversion builds on this OLE Automation date, where the whole part counts
      // days from 1899-12-30 and the fraction is the time of day.
      return System.Convert.ToDouble((double) this.ToDateTime(AProvider).ToOADate());
    }

    public short ToInt16(IFormatProvider AProvider)
    {
      // Convert.ToInt32 rounds the OLE date to the nearest integer, halves to even, so 1899-12-31
      // 12:00, which is 1.5, gives 2. The explicit int operator truncates instead and gives 1.
      int num = System.Convert.ToInt32(this.ToDouble(AProvider));
      if ((num > 0x7fff) || (num < -32768))
      {
        throw new ERangeError();
      }
      return (short) num;
    }

    public int ToInt32(IFormatProvider AProvider)
    {
      long num = System.Convert.ToInt32(this.ToDouble(AProvider));
      if ((num <= 0x7fffffff) && (num >= -2147483648))
      {
        return (int) num;
      }
      throw new ERangeError();
    }

    public long ToInt64(IFormatProvider AProvider)
    {
      return System.Convert.ToInt64(this.ToDouble(AProvider));
    }

    public sbyte ToSByte(IFormatProvider AProvider)
    {
      int num = System.Convert.ToInt32(this.ToDouble(AProvider));
      if ((num <= 0x7f) && (num >= -128))
      {
        return (sbyte) num;
      }
      throw new ERangeError();
    }

    public float ToSingle(IFormatProvider AProvider)
    {
      float single = (float) this.ToDouble(AProvider);
      if (!float.IsInfinity(single))
      {
        return single;
      }
      throw new OverflowException();
    }

    public string ToString(IFormatProvider AProvider)
    {
      // A stamp with any time part is formatted through SysUtils. A date-only stamp uses
      // DateTime.ToString, so an empty stamp prints as 0100-01-01.
      if (((Hour + Minute) + Second) + Fractions > 0)
      {
        return SysUtils.DateTimeToStr(this, AProvider);
      }
      return ToDateTime(AProvider).ToString(AProvider);
    }

    public object ToType(Type AType, IFormatProvider AProvider)
    {
      object obj2 = this;
      // The target type is chosen by its TypeCode. DBNull and any other code not listed fall
      // through to InvalidCastException.
      switch (Type.GetTypeCode(AType))
      {
        case TypeCode.Empty:
          return null;

        case TypeCode.Boolean:
          return ToBoolean(AProvider);

        case TypeCode.Char:
          return ToChar(AProvider);

        case TypeCode.SByte:
          return ToSByte(AProvider);

        case TypeCode.Byte:
          return ToByte(AProvider);

        case TypeCode.Int16:
          return ToInt16(AProvider);

        case TypeCode.UInt16:
          return ToUInt16(AProvider);

        case TypeCode.Int32:
          return ToInt32(AProvider);

        case TypeCode.UInt32:
          return ToUInt32(AProvider);

        case TypeCode.Int64:
          return ToInt64(AProvider);

        case TypeCode.UInt64:
          return ToUInt64(AProvider);

        case TypeCode.Single:
          return ToSingle(AProvider);

        case TypeCode.Double:
          return ToDouble(AProvider);

        case TypeCode.Decimal:
          return ToDecimal(AProvider);

        case TypeCode.DateTime:
          return ToDateTime(AProvider);

        case TypeCode.String:
          return ToString(AProvider);

        case TypeCode.Object:
          // Object targets succeed only when AType accepts this struct, such as object or
          // IComparable, and then the boxed stamp itself is returned.
          if (!AType.IsInstanceOfType(this))
          {
            throw new InvalidCastException();
          }
          return obj2;
      }
      throw new InvalidCastException();
    }

    public ushort ToUInt16(IFormatProvider AProvider)
    {
      long num = System.Convert.ToInt32(this.ToDouble(AProvider));
      // The rounded OLE date must fit 0..65535. Dates before 1899-12-30 give negative values and
      // raise ERangeError.
      if ((num < 0) || (num > 0xffff))
      {
        throw new ERangeError();
      }
      return (ushort) num;
    }

    public uint ToUInt32(IFormatProvider AProvider)
    {
      long num = System.Convert.ToInt32(this.ToDouble(AProvider));
      if ((num < 0) || (num > 0xffffffff))
      {
        throw new ERangeError();
      }
      return (uint) num;
    }

    public ulong ToUInt64(IFormatProvider AProvider)
    {
      return System.Convert.ToUInt64(this.ToDateTime(AProvider));
    }
  }
}
