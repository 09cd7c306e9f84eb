/*
 * Declares plain data structs: a locale summary, a set of number, currency and date formatting
 * settings, and a file search record. TFormatSettings keeps its month and day names in arrays.
 * These arrays are null until allocated, and copies of the struct share them until CloneNameArrays
 * runs.
 */
namespace Borland.Vcl
{
    using System;
    using System.Runtime.InteropServices;    
    
    using Borland.Vcl.Units;

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct TSysLocale
    {
        public Int32 DefaultLCID;
        public Int32 PriLangID; 
        public Int32 SubLangID;
        public bool FarEast; 
        public bool MiddleEast;
    }

    [StructLayout(LayoutKind.Auto)]
    public struct TFormatSettings
    {
        public Byte CurrencyFormat; 
        public Byte NegCurrFormat; 
        public String ThousandSeparator; 
        public String DecimalSeparator; 
        public Byte CurrencyDecimals; 
        public String DateSeparator;
        public String TimeSeparator; 
        public String ListSeparator; 
        public String CurrencyString;
        public String ShortDateFormat; 
        public String LongDateFormat;
        public String TimeAMString; 
        public String TimePMString;
        public String ShortTimeFormat;
        public String LongTimeFormat; 
        public String[] ShortMonthNames; 
        public String[] LongMonthNames;
        public String[] ShortDayNames; 
        public String[] LongDayNames; 
        public UInt16 TwoDigitYearCenturyWindow;

        /// <summary>
        /// Allocates twelve month slots and seven day slots. Until this or an assignment runs, the
        /// arrays are null, and CloneNameArrays would throw NullReferenceException.
        /// </summary>
        public void __Initialize__()
        {
            ShortMonthNames = new String[12]; LongMonthNames = new String[12]; ShortDayNames = new String[7]; LongDayNames = new String[7];
        }
        /// <summary>
        /// Copying the struct copies only the array references, so two copies share the same names.
        /// Cloning gives this copy its own arrays before it edits any entry; the strings themselves
        /// are immutable and can stay shared.
        /// </summary>
        public void CloneNameArrays()
        {
            ShortMonthNames = (String[])ShortMonthNames.Clone();
            LongMonthNames = (String[])LongMonthNames.Clone();
            ShortDayNames = (String[])ShortDayNames.Clone();
            LongDayNames = (String[])LongDayNames.Clone();
        }
    }

    /// <summary>
    /// One entry found by FindFirst/FindNext. Time is the last-write time as a DOS date (high
    /// word) and time (low word); FindHandle and FindData belong to the search and are passed back
    /// to FindNext and FindClose.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    public struct TSearchRec
    {
        public Int32 Time;
        public Int64 Size;
        public Int32 Attr;
        public String Name;
        public Int32 ExcludeAttr;
        public IntPtr FindHandle;
        public _WIN32_FIND_DATA FindData;
    }
}
