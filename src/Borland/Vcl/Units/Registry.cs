namespace Borland.Vcl.Units
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Registry unit's routines that TRegistry uses: key-path tests and the mapping between
    /// TRegDataType and the registry's value types (REG_SZ 1, REG_EXPAND_SZ 2, REG_BINARY 3,
    /// REG_DWORD 4, REG_NONE 0).
    /// </summary>
    public sealed class Registry
    {
        /// <summary>
        /// A key path is absolute when it starts with a backslash, and relative to the current
        /// key otherwise; the empty path is relative.
        /// </summary>
        public static bool IsRelative([In] string Value)
        {
            return !(!string.IsNullOrEmpty(Value) && Value[0] == '\\');
        }

        public static void ReadError([In] string Name)
        {
            throw ERegistryException.CreateFmt(ERegistryException.ERegistryExceptionMetaclass.Instance, Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SInvalidRegType"), new object[] { Name });
        }

        public static int RegDataToDataType(TRegDataType Value)
        {
            switch (Value)
            {
                case TRegDataType.rdString: return 1;
                case TRegDataType.rdExpandString: return 2;
                case TRegDataType.rdInteger: return 4;
                case TRegDataType.rdBinary: return 3;
                default: return 0;
            }
        }

        public static TRegDataType DataTypeToRegData(int Value)
        {
            switch (Value)
            {
                case 1: return TRegDataType.rdString;
                case 2: return TRegDataType.rdExpandString;
                case 4: return TRegDataType.rdInteger;
                case 3: return TRegDataType.rdBinary;
                default: return TRegDataType.rdUnknown;
            }
        }
    }
}
