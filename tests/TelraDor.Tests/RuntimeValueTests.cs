/*
 * These tests check the rules of the runtime value types: that Currency values order correctly,
 * that TSQLTimeStamp addition and subtraction carry and borrow across fields, that a saved mask
 * inserts the locale date separator, and that a component's design position is streamed only for
 * the nonzero half.
 */
using System;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using Xunit;

namespace TelraDor.Tests
{
    /// <summary>The runtime's value types and their rules: currency order, timestamp carry and
    /// borrow, mask literals and the streamed design position.</summary>
    public class RuntimeValueTests
    {
        /// <summary>
        /// Fields that are not given stay at zero. A stamp with Year 0 is used as an amount to add
        /// or subtract, not as a point in time.
        /// </summary>
        private static TSQLTimeStamp Stamp(short Year, ushort Month, ushort Day, ushort Hour = 0, ushort Minute = 0, ushort Second = 0)
        {
            TSQLTimeStamp Result = new TSQLTimeStamp();
            Result.Year = Year;
            Result.Month = Month;
            Result.Day = Day;
            Result.Hour = Hour;
            Result.Minute = Minute;
            Result.Second = Second;
            return Result;
        }

        [Fact]
        public void CurrencySortsAscending()
        {
            Currency[] Values = { 5, 1, 3 };
            Array.Sort(Values);
            Assert.Equal(new Currency[] { 1, 3, 5 }, Values);
            // CompareTo returns exactly 1 for a greater value, not just some positive number.
            Assert.Equal(1, ((Currency)5).CompareTo((Currency)3));
        }

        [Fact]
        public void TimeStampAddCarriesAndSubtractBorrows()
        {
            // Jan 31 plus one day carries into Feb 1. One second after 23:59:59 on Dec 31 carries
            // through every field into the new year. Mar 1 2024 minus one second borrows back to
            // Feb 29 because 2024 is a leap year. Jan 15 10:05 minus 2 months and 10 minutes gives
            // Nov 15 2023 9:55.
            Assert.Equal(Stamp(2024, 2, 1), Stamp(2024, 1, 31) + Stamp(0, 0, 1));
            Assert.Equal(Stamp(2024, 1, 1), Stamp(2023, 12, 31, 23, 59, 59) + Stamp(0, 0, 0, 0, 0, 1));
            Assert.Equal(Stamp(2024, 2, 29, 23, 59, 59), Stamp(2024, 3, 1) - Stamp(0, 0, 0, 0, 0, 1));
            Assert.Equal(Stamp(2023, 11, 15, 9, 55), Stamp(2024, 1, 15, 10, 5) - Stamp(0, 2, 0, 0, 10));
        }

        [Fact]
        public void MaskSavingLiteralsInsertsTheLocaleDateSeparator()
        {
            // DateSeparator is shared global state, so it is saved here and restored in finally to
            // keep other tests unaffected.
            string Saved = SysUtils.DateSeparator;
            SysUtils.DateSeparator = ".";
            try
            {
                // With the separator set to ".", each '/' in the mask becomes "."; the shorter
                // input leaves the year positions as two spaces.
                Assert.Equal("12.31.99", MaskUtils.FormatMaskText("99/99/99;1;_", "12.31.99"));
                Assert.Equal("12.31.  ", MaskUtils.FormatMaskText("99/99/99;1;_", "12.31"));
            }
            finally
            {
                SysUtils.DateSeparator = Saved;
            }
        }

        /// <summary>
        /// The filer records the name of each property defined with HasData, each followed by ';',
        /// and ignores binary properties.
        /// </summary>
        private class RecordingFiler : TFiler
        {
            public string Written = "";
            public RecordingFiler() : base(new TMemoryStream(), 0) { }
            public override void DefineProperty(string Name, TReaderProc ReadData, TWriterProc WriteData, bool HasData)
            {
                if (HasData) Written += Name + ";";
            }
            public override void DefineBinaryProperty(string Name, TStreamProc ReadData, TStreamProc WriteData, bool HasData) { }
            public override void FlushBuffer() { }
        }

        [Fact]
        public void DesignPositionIsWrittenForTheHalfThatDiffers()
        {
            TDataModule Module = new TDataModule(null);
            // 10 << 16 is 655360, which puts 10 in the upper 16 bits and 0 in the lower 16. Only
            // Left is expected in the output, so the zero half is not written.
            TComponentHelper.SetDesignInfo(Module, 10 << 16);
            RecordingFiler Filer = new RecordingFiler();
            TComponentHelper.DefineProperties(Module, Filer);
            Assert.Equal("Left;", Filer.Written);
        }
    }
}
