using Borland.Delphi;
using Borland.Vcl;
using NativeInt = System.IntPtr;

namespace Borland.Vcl
{
    /// <summary>
    ///  TMessage = class(TMessageBase)
    /// </summary>
    [TUnitName("Borland.Vcl.Messages")]
    public class TMessage : TMessageBase, System.IConvertible
    {
        /// <summary>
        ///  Msg : Integer; // 4 Bytes - Nachrichtentyp
        /// </summary>
        public System.Int32 Msg = default;
        /// <summary>
        ///  WParam : NativeInt
        /// </summary>
        public NativeInt WParam = default;
        /// <summary>
        ///  LParam : NativeInt
        /// </summary>
        public NativeInt LParam = default;
        /// <summary>
        ///  Result : NativeInt
        /// </summary>
        public NativeInt Result = default;

        /// <summary>
        ///  function GetLParamHi: Word;
        /// </summary>
        /// <returns>
        /// Word
        /// </returns>
        internal System.UInt16 GetLParamHi()
        {
            // The shift keeps every bit above bit 15, so on a 64-bit process bits 32 and up would
            // also be shifted in; the cast to a 16-bit word then drops all but bits 16 to 31.
            // Example: LParam 0x12345678 gives 0x1234.
            return (System.UInt16)THandleHelper.op_RightShift(LParam, 16L);
        }
        
        /// <summary>
        ///  function GetLParamLo: Word;
        /// </summary>
        /// <returns>
        /// Word
        /// </returns>
        internal System.UInt16 GetLParamLo()
        {
            // Masking with 0xFFFF keeps bits 0 to 15 only, so LParam 0x12345678 gives 0x5678
            // regardless of process width.
            return (System.UInt16)THandleHelper.op_BitwiseAnd(LParam, 0xFFFFL);
        }
        
        /// <summary>
        ///  function GetWParamHi: Word;
        /// </summary>
        /// <returns>
        /// Word
        /// </returns>
        internal System.UInt16 GetWParamHi()
        {
            // Same rule as the LParam high half: the cast to a word keeps only bits 16 to 31 of
            // the shifted value, so WParam 0x00020001 gives 0x0002.
            return (System.UInt16)THandleHelper.op_RightShift(WParam, 16L);
        }
        
        /// <summary>
        ///  function GetWParamLo: Word;
        /// </summary>
        /// <returns>
        /// Word
        /// </returns>
        internal System.UInt16 GetWParamLo()
        {
            // Only bits 0 to 15 survive the mask, so WParam 0x00020001 gives 0x0001.
            return (System.UInt16)THandleHelper.op_BitwiseAnd(WParam, 0xFFFFL);
        }
        
        /// <summary>
        ///  procedure SetLParamHi(Value: Word);
        /// </summary>
        internal void SetLParamHi(
            [System.Runtime.InteropServices.In]
            System.UInt16 Value)
        {
            // The low word is kept and the new value goes into bits 16 to 31; widening through
            // UInt32 before Int64 stops a high bit in Value from sign-extending. Example: LParam
            // 0x00005678 with Value 0x1234 becomes 0x12345678. Any bits above 31 are cleared by
            // the mask.
            LParam = THandleHelper.op_Implicit(THandleHelper.op_BitwiseAnd(LParam, 0xFFFFL) | (System.Int64)(System.UInt32)(Value << 16));
        }
        
        /// <summary>
        ///  procedure SetLParamLo(Value: Word);
        /// </summary>
        internal void SetLParamLo(
            [System.Runtime.InteropServices.In]
            System.UInt16 Value)
        {
            // On a 32-bit process the result must fit an Int32 handle, so the masked value is
            // narrowed before the new low word is merged in; on 64-bit the wide form is used
            // instead.
            if (System.IntPtr.Size == 4)
            {
                // Masking with 0xFFFF0000 keeps the high word; narrowing to Int32 reinterprets a
                // set bit 31 as negative, which keeps the bit pattern intact for a 32-bit pointer.
                // Example: LParam 0x12340000 with Value 0x5678 becomes 0x12345678.
                LParam = THandleHelper.op_Implicit((System.Int32)THandleHelper.op_BitwiseAnd(LParam, 0xFFFF0000L) | Value);
            }
            else
            {
                // On 64-bit the high word in bits 16 to 31 is kept, the low word is replaced, and
                // any bits above 31 are cleared by the mask.
                LParam = THandleHelper.op_Implicit(THandleHelper.op_BitwiseAnd(LParam, 0xFFFF0000L) | (System.Int64)(System.UInt32)Value);
            }
        }
        
        /// <summary>
        ///  procedure SetWParamHi(Value: Word);
        /// </summary>
        internal void SetWParamHi(
            [System.Runtime.InteropServices.In]
            System.UInt16 Value)
        {
            // Mirrors the LParam high-half setter: the low word is kept, Value lands in bits 16 to
            // 31 and bits above 31 are cleared. Example: WParam 0x0001 with Value 0x0002 becomes
            // 0x00020001.
            WParam = THandleHelper.op_Implicit(THandleHelper.op_BitwiseAnd(WParam, 0xFFFFL) | (System.Int64)(System.UInt32)(Value << 16));
        }
        
        /// <summary>
        ///  procedure SetWParamLo(Value: Word);
        /// </summary>
        internal void SetWParamLo(
            [System.Runtime.InteropServices.In]
            System.UInt16 Value)
        {
            // The same width split as for LParam keeps the result representable as a 32-bit handle
            // when IntPtr is four bytes.
            if (System.IntPtr.Size == 4)
            {
                // Keeps the high word and narrows to Int32 so that a set bit 31 survives as a
                // negative 32-bit value rather than overflowing.
                WParam = THandleHelper.op_Implicit((System.Int32)THandleHelper.op_BitwiseAnd(WParam, 0xFFFF0000L) | Value);
            }
            else
            {
                // The 64-bit path keeps bits 16 to 31, replaces the low word and clears anything
                // above bit 31.
                WParam = THandleHelper.op_Implicit(THandleHelper.op_BitwiseAnd(WParam, 0xFFFF0000L) | (System.Int64)(System.UInt32)Value);
            }
        }
        
        /// <summary>
        ///  function ToType(ToType: ClassReference; const Provider: IFormatProvider): TObject;
        /// </summary>
        /// <returns>
        /// Object
        /// </returns>
        protected internal System.Object ToType(
            System.Type ToType, 
            System.IFormatProvider Provider)
        {
            System.Type[] Types = default;
            System.Object[] Args = default;
            System.Reflection.ConstructorInfo CallInfo = default;
            // Only cracker types can be produced; any other target type, including TMessageCracker
            // itself, falls through to Invalid and throws, since IsSubclassOf is false for the
            // type itself.
            if (ToType.IsSubclassOf(typeof(TMessageCracker)))
            {
                // The constructor is looked up by this instance's runtime type, so a subclass of
                // TMessage needs a cracker constructor that takes exactly that subclass, not just
                // TMessage.
                Types = new System.Type[1];
                Types[0] = GetType();
                CallInfo = ToType.GetConstructor(Types);
                // When no constructor matches, the conversion is treated as invalid instead of
                // returning null.
                if (CallInfo != null)
                {
                    Args = new System.Object[1];
                    // The cracker is built around this same instance, so changes made through it
                    // are seen by this message.
                    Args[0] = this;
                    return CallInfo.Invoke(Args);
                }
            }
            // Invalid always throws, so the default return below is never reached.
            Invalid();
            return default;
        }
        
        /// <summary>
        ///  function ToType(ToType: ClassReference; const Provider: IFormatProvider): TObject;
        /// </summary>
        /// <returns>
        /// TObject
        /// </returns>
        System.Object System.IConvertible.ToType(System.Type ToType, System.IFormatProvider Provider)
        {
            return this.ToType(ToType, Provider);
        }
        
        /// <summary>
        ///  constructor Create;
        /// </summary>
        public TMessage()
        {
        }
        
        /// <summary>
        ///  constructor Create(Msg: Cardinal; WParam, LParam: NativeInt);
        /// </summary>
        public TMessage(System.UInt32 Msg, [THandle] NativeInt WParam, [THandle] NativeInt LParam)
        {
            // The unsigned message id is stored in a signed field; ids at or above 0x80000000
            // become negative here and are restored by the cracker's unsigned getter.
            this.Msg = (System.Int32)Msg;
            this.WParam = WParam;
            this.LParam = LParam;
        }
        
        /// <summary>
        ///  constructor Create(Message: TMessageCracker);
        /// </summary>
        public TMessage(TMessageCracker Message)
        {
            // Copies the four fields out of the cracker's message, so the new message no longer
            // shares state with it. A null cracker throws here.
            Msg = Message.OriginalMessage.Msg;
            WParam = Message.OriginalMessage.WParam;
            LParam = Message.OriginalMessage.LParam;
            Result = Message.OriginalMessage.Result;
        }
        
        /// <summary>
        ///  constructor Create(const Message: TMessage);
        /// </summary>
        public TMessage(TMessage Message)
        {
            // A field-by-field copy: later changes to either message do not affect the other. A
            // null argument throws.
            Msg = Message.Msg;
            WParam = Message.WParam;
            LParam = Message.LParam;
            Result = Message.Result;
        }
        
        /// <summary>
        ///  property WParamLo: Word read GetWParamLo write SetWParamLo;
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public System.UInt16 WParamLo { get => GetWParamLo(); [param: System.Runtime.InteropServices.In] set => SetWParamLo(value); }
        
        /// <summary>
        ///   property WParamHi: Word read GetWParamHi write SetWParamHi;
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public System.UInt16 WParamHi { get => GetWParamHi(); [param: System.Runtime.InteropServices.In] set => SetWParamHi(value); }
        
        /// <summary>
        ///   property LParamLo: Word read GetLParamLo write SetLParamLo;
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public System.UInt16 LParamLo { get => GetLParamLo(); [param: System.Runtime.InteropServices.In] set => SetLParamLo(value); }
        
        /// <summary>
        ///   property LParamHi: Word read GetLParamHi write SetLParamHi;
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public System.UInt16 LParamHi { get => GetLParamHi(); [param: System.Runtime.InteropServices.In] set => SetLParamHi(value); }
        
        /// <summary>
        ///   TMessage = class(TMessageBase)
        /// </summary>
        static TMessage()
        {
            // Forces the Messages unit's static setup to run before this type is used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
        }
        
        /// <summary>
        ///  function GetTypeCode: TypeCode;
        /// </summary>
        /// <returns>
        /// TypeCode
        /// </returns>
        protected internal new System.TypeCode GetTypeCode() => base.GetTypeCode();
        
        /// <summary>
        ///  function GetTypeCode: TypeCode;
        /// </summary>
        /// <returns>
        /// TypeCode
        /// </returns>
        System.TypeCode System.IConvertible.GetTypeCode() => this.GetTypeCode();
        
        /// <summary>
        ///  function ToBoolean(const Provider: IFormatProvider): Boolean;
        /// </summary>
        /// <returns>
        /// Boolean
        /// </returns>
        protected internal new System.Boolean ToBoolean(System.IFormatProvider Provider) => base.ToBoolean(Provider);
        
        /// <summary>
        ///  function  ToBoolean(const Provider: IFormatProvider): Boolean;
        /// </summary>
        /// <returns>
        /// Boolean
        /// </returns>
        System.Boolean System.IConvertible.ToBoolean(System.IFormatProvider Provider) => this.ToBoolean(Provider);
        
        /// <summary>
        ///  function ToChar(const Provider: IFormatProvider): Char;
        /// </summary>
        /// <returns>
        /// Char
        /// </returns>
        protected internal new System.Char ToChar(System.IFormatProvider Provider) => base.ToChar(Provider);
        
        /// <summary>
        ///  function ToChar(const Provider: IFormatProvider): Char;
        /// </summary>
        System.Char System.IConvertible.ToChar(System.IFormatProvider Provider) => this.ToChar(Provider);
        
        /// <summary>
        ///  function ToSByte(const Provider: IFormatProvider): ShortInt;
        /// </summary>
        /// <returns>
        /// ShortInt
        /// </returns>
        protected internal new System.SByte ToSByte(System.IFormatProvider Provider) => base.ToSByte(Provider);
        
        /// <summary>
        ///  function ToSByte(const Provider: IFormatProvider): ShortInt;
        /// </summary>
        /// <returns>
        /// ShortInt
        /// </returns>
        System.SByte System.IConvertible.ToSByte(System.IFormatProvider Provider) => this.ToSByte(Provider);
        
        /// <summary>
        ///  function ToByte(const Provider: IFormatProvider): Byte;
        /// </summary>
        /// <returns>
        /// Byte
        /// </returns>
        protected internal new System.Byte ToByte(System.IFormatProvider Provider) => base.ToByte(Provider);
        
        /// <summary>
        ///  function ToByte(const Provider: IFormatProvider): Byte;
        /// </summary>
        /// <returns>
        /// Byte
        /// </returns>
        System.Byte System.IConvertible.ToByte(System.IFormatProvider Provider) => this.ToByte(Provider);
        
        /// <summary>
        ///  function ToInt16(const Provider: IFormatProvider): SmallInt;
        /// </summary>
        /// <returns>
        /// SmallInt
        /// </returns>
        protected internal new System.Int16 ToInt16(System.IFormatProvider Provider) => base.ToInt16(Provider);
        
        /// <summary>
        ///  function ToInt16(const Provider: IFormatProvider): SmallInt;
        /// </summary>
        /// <returns>
        /// SmallInt
        /// </returns>
        System.Int16 System.IConvertible.ToInt16(System.IFormatProvider Provider) => this.ToInt16(Provider);
        
        /// <summary>
        ///  function ToUInt16(const Provider: IFormatProvider): Word;
        /// </summary>
        /// <returns>
        /// Word
        /// </returns>
        protected internal new System.UInt16 ToUInt16(System.IFormatProvider Provider) => base.ToUInt16(Provider);
        
        /// <summary>
        ///  function ToUInt16(const Provider: IFormatProvider): Word;
        /// </summary>
        /// <returns>
        /// Word
        /// </returns>
        System.UInt16 System.IConvertible.ToUInt16(System.IFormatProvider Provider) => this.ToUInt16(Provider);
        
        /// <summary>
        ///  function ToInt32(const Provider: IFormatProvider): Integer;
        /// </summary>
        /// <returns>
        /// Integer
        /// </returns>
        protected internal new System.Int32 ToInt32(System.IFormatProvider Provider) => base.ToInt32(Provider);
        
        /// <summary>
        ///  function ToInt32(const Provider: IFormatProvider): Integer;
        /// </summary>
        /// <returns>
        /// Integer
        /// </returns>
        System.Int32 System.IConvertible.ToInt32(System.IFormatProvider Provider) => this.ToInt32(Provider);
        
        /// <summary>
        ///  function ToUInt32(const Provider: IFormatProvider): Cardinal;
        /// </summary>
        /// <returns>
        /// Cardinal
        /// </returns>
        protected internal new System.UInt32 ToUInt32(System.IFormatProvider Provider) => base.ToUInt32(Provider);
        
        /// <summary>
        ///  function ToUInt32(const Provider: IFormatProvider): Cardinal;
        /// </summary>
        /// <returns>
        /// Cardinal
        /// </returns>
        System.UInt32 System.IConvertible.ToUInt32(System.IFormatProvider Provider) => this.ToUInt32(Provider);
        
        /// <summary>
        ///  function ToInt64(const Provider: IFormatProvider): Int64;
        /// </summary>
        /// <returns>
        /// Int64
        /// </returns>
        protected internal new System.Int64 ToInt64(System.IFormatProvider Provider) => base.ToInt64(Provider);
        
        /// <summary>
        ///  function ToInt64(const Provider: IFormatProvider): Int64;
        /// </summary>
        /// <returns>
        /// Int64
        /// </returns>
        System.Int64 System.IConvertible.ToInt64(System.IFormatProvider Provider) => this.ToInt64(Provider);
        
        /// <summary>
        ///  function ToUInt64(const Provider: IFormatProvider): UInt64;
        /// </summary>
        /// <returns>
        /// UInt64
        /// </returns>
        protected internal new System.UInt64 ToUInt64(System.IFormatProvider Provider) => base.ToUInt64(Provider);
        
        /// <summary>
        ///  function ToUInt64(const Provider: IFormatProvider): UInt64;
        /// </summary>
        /// <returns>
        /// UInt64
        /// </returns>
        System.UInt64 System.IConvertible.ToUInt64(System.IFormatProvider Provider) => this.ToUInt64(Provider);
        
        /// <summary>
        ///  function ToSingle(const Provider: IFormatProvider): Single;
        /// </summary>
        /// <returns>
        /// Single
        /// </returns>
        protected internal new System.Single ToSingle(System.IFormatProvider Provider) => base.ToSingle(Provider);
        
        /// <summary>
        ///  function ToSingle(const Provider: IFormatProvider): Single;
        /// </summary>
        /// <returns>
        /// Single
        /// </returns>
        System.Single System.IConvertible.ToSingle(System.IFormatProvider Provider) => this.ToSingle(Provider);
        
        /// <summary>
        ///  function ToDouble(const Provider: IFormatProvider): Double;
        /// </summary>
        /// <returns>
        /// Double
        /// </returns>
        protected internal new System.Double ToDouble(System.IFormatProvider Provider) => base.ToDouble(Provider);
        
        /// <summary>
        ///  function ToDouble(const Provider: IFormatProvider): Double;
        /// </summary>
        /// <returns>
        /// Double
        /// </returns>
        System.Double System.IConvertible.ToDouble(System.IFormatProvider Provider) => this.ToDouble(Provider);
        
        /// <summary>
        ///  function ToDecimal(const Provider: IFormatProvider): Decimal;
        /// </summary>
        /// <returns>
        /// Decimal
        /// </returns>
        protected internal new System.Decimal ToDecimal(System.IFormatProvider Provider) => base.ToDecimal(Provider);
        
        /// <summary>
        ///  function ToDecimal(const Provider: IFormatProvider): Decimal;
        /// </summary>
        /// <returns>
        /// Decimal
        /// </returns>
        System.Decimal System.IConvertible.ToDecimal(System.IFormatProvider Provider) => this.ToDecimal(Provider);
        
        /// <summary>
        ///  function ToDateTime(const Provider: IFormatProvider): TDateTime;
        /// </summary>
        /// <returns>
        /// TDateTime
        /// </returns>
        protected internal new System.DateTime ToDateTime(System.IFormatProvider Provider) => base.ToDateTime(Provider);
        
        /// <summary>
        ///  function ToDateTime(const Provider: IFormatProvider): TDateTime;
        /// </summary>
        /// <returns>
        /// TDateTime
        /// </returns>
        System.DateTime System.IConvertible.ToDateTime(System.IFormatProvider Provider) => this.ToDateTime(Provider);
        
        /// <summary>
        ///  function ToString(const Provider: IFormatProvider): string;
        /// </summary>
        /// <returns>
        /// String
        /// </returns>
        protected internal new System.String ToString(System.IFormatProvider Provider) => base.ToString(Provider);
        
        /// <summary>
        ///  function ToString(const Provider: IFormatProvider): string;
        /// </summary>
        /// <returns>
        /// String
        /// </returns>
        System.String System.IConvertible.ToString(System.IFormatProvider Provider) => this.ToString(Provider);
        
        /// <summary>
        /// type TClass = class of TMessage;
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        [System.CLSCompliant(false)]
        public class TMessageClass : TMessageBase.TMessageBaseClass
        {
            public static TMessageClass Instance;
            
            /// <summary>
            ///  TMessage = class(TMessageBase)
            /// </summary>
            public TMessageClass()
            {
                // The class reference records which instance type it creates and links to the base
                // class reference, forming the parent chain.
                FInstanceTypeHandle = typeof(TMessage).TypeHandle;
                FClassParent = TMessageBase.TMessageBaseClass.Instance;
            }
            
            /// <summary>
            ///  TMessage = class(TMessageBase)
            /// </summary>
            static TMessageClass()
            {
                // The singleton is created before the instance type's static setup runs, so that
                // setup can already see it.
                Instance = new TMessage.TMessageClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TMessage).TypeHandle);
            }
            
            /// <summary>
            ///  constructor Create;
            /// </summary>
            /// <returns>
            /// TMessage
            /// </returns>
            public virtual System.Object Create()
            {
                return new TMessage();
            }
            
            /// <summary>
            ///  constructor Create(Msg: Cardinal; WParam, LParam: NativeInt);
            ///  overload;
            /// </summary>
            /// <returns>
            /// TMessage
            /// </returns>
            public virtual System.Object Create(System.UInt32 Msg, [THandle] NativeInt WParam, [THandle] NativeInt LParam)
            {
                // Each factory returns a fresh TMessage built by the matching constructor, typed
                // as object.
                return new TMessage(Msg, WParam, LParam);
            }
            
            /// <summary>
            ///  constructor Create(Message: TMessageCracker); overload;
            /// </summary>
            /// <returns>
            /// TMessage
            /// </returns>
            public virtual System.Object Create(TMessageCracker Message)
            {
                return new TMessage(Message);
            }
            
            /// <summary>
            ///  constructor Create(const Message: TMessage); overload;
            /// </summary>
            /// <returns>
            /// TMessage
            /// </returns>
            public virtual System.Object Create(TMessage Message)
            {
                return new TMessage(Message);
            }
        }
    }
}
