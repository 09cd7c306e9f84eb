using Borland.Delphi;
using Borland.Vcl;

namespace Borland.Vcl
{
    /// <summary>
    ///  TMessageBase = class(TObject)
    /// </summary>
    [TUnitName("Borland.Vcl.Messages")]
    public class TMessageBase
    {
        
        /// <summary>
        ///  protected procedure Invalid;
        /// </summary>
        protected internal void Invalid() => throw new System.Exception(Borland.Delphi.Units.System.LoadTypeResString(
            typeof(Borland.Vcl.Units.SysConst),
            "Borland.Vcl.SysConst:SInvalidTypeConversion"
            ));
        
        /// <summary>
        ///  function GetTypeCode: TypeCode; virtual;
        /// </summary>
        /// <returns>
        /// TypeCode
        /// </returns>
        protected internal System.TypeCode GetTypeCode() => System.TypeCode.Object;
        
        /// <summary>
        ///  function ToBoolean(const Provider: IFormatProvider): Boolean;
        ///  virtual;
        /// </summary>
        /// <returns>
        /// Boolean
        /// </returns>
        protected internal System.Boolean ToBoolean(System.IFormatProvider Provider)
        {
            // Every conversion here throws through Invalid; a subclass must hide these members to
            // support a conversion.
            Invalid();
            return default;
        }
        
        /// <summary>
        ///  function ToByte(const Provider: IFormatProvider): Byte;
        ///  virtual;
        /// </summary>
        /// <returns>
        /// Byte
        /// </returns>
        protected internal System.Byte ToByte(System.IFormatProvider Provider)
        {
            Invalid();
            return default;
        }
        
        /// <summary>
        ///  function ToChar(const Provider: IFormatProvider): Char;
        ///  virtual;
        /// </summary>
        /// <returns>
        /// Char
        /// </returns>
        protected internal System.Char ToChar(System.IFormatProvider Provider)
        {
            Invalid();
            return default;
        }
        
        /// <summary>
        ///  function ToDateTime(const Provider: IFormatProvider): TDateTime;
        ///  virtual;
        /// </summary>
        /// <returns>
        /// TDateTime
        /// </returns>
        protected internal System.DateTime ToDateTime(System.IFormatProvider Provider)
        {
            Invalid();
            return default;
        }
        
        /// <summary>
        ///  function ToDecimal(const Provider: IFormatProvider): Decimal;
        ///  virtual;
        /// </summary>
        /// <returns>
        /// Decimal
        /// </returns>
        protected internal System.Decimal ToDecimal(System.IFormatProvider Provider)
        {
            Invalid();
            return default;
        }
        
        /// <summary>
        ///  function ToDouble(const Provider: IFormatProvider): Double;
        ///  virtual;
        /// </summary>
        /// <returns>
        /// Double
        /// </returns>
        protected internal System.Double ToDouble(System.IFormatProvider Provider)
        {
            Invalid();
            return default;
        }
        
        /// <summary>
        ///  function ToInt16(const Provider: IFormatProvider): SmallInt;
        ///  virtual;
        /// </summary>
        /// <returns>
        /// SmallInt
        /// </returns>
        protected internal System.Int16 ToInt16(System.IFormatProvider Provider)
        {
            Invalid();
            return default;
        }
        
        /// <summary>
        ///  function ToInt32(const Provider: IFormatProvider): Integer;
        ///  virtual;
        /// </summary>
        /// <returns>
        /// Integer
        /// </returns>
        protected internal System.Int32 ToInt32(System.IFormatProvider Provider)
        {
            Invalid();
            return default;
        }
        
        /// <summary>
        ///  function ToInt64(const Provider: IFormatProvider): Int64;
        ///  virtual;
        /// </summary>
        /// <returns>
        /// Int64
        /// </returns>
        protected internal System.Int64 ToInt64(System.IFormatProvider Provider)
        {
            Invalid();
            return default;
        }
        
        /// <summary>
        ///  function ToSByte(const Provider: IFormatProvider): ShortInt;
        ///  virtual;
        /// </summary>
        /// <returns>
        /// ShortInt
        /// </returns>
        protected internal System.SByte ToSByte(System.IFormatProvider Provider)
        {
            Invalid();
            return default;
        }
        
        /// <summary>
        ///  function ToSingle(const Provider: IFormatProvider): Single;
        ///  virtual;
        /// </summary>
        /// <returns>
        /// Single
        /// </returns>
        protected internal System.Single ToSingle(System.IFormatProvider Provider)
        {
            Invalid();
            return default;
        }
        
        /// <summary>
        ///  function  ToString(const Provider: IFormatProvider): string;
        ///  virtual;
        /// </summary>
        /// <returns>
        /// String
        /// </returns>
        protected internal System.String ToString(System.IFormatProvider Provider)
        {
            // Invalid throws, so this empty string is never returned.
            Invalid();
            return "";
        }
        
        /// <summary>
        ///  function ToType(ToType: ClassReference; const Provider: IFormatProvider):
        ///    TObject; virtual;
        /// </summary>
        /// <returns>
        /// TObject
        /// </returns>
        protected internal System.Object ToType(System.Type ToType, System.IFormatProvider Provider)
        {
            // Throws always; TMessage hides this to allow conversion to a cracker type.
            Invalid();
            return null;
        }
        
        /// <summary>
        ///  function ToUInt16(const Provider: IFormatProvider): Word; virtual;
        /// </summary>
        /// <returns>
        /// Word
        /// </returns>
        protected internal System.UInt16 ToUInt16(System.IFormatProvider Provider)
        {
            Invalid();
            return default;
        }
        
        /// <summary>
        ///  function ToUInt32(const Provider: IFormatProvider): Cardinal;
        ///  virtual;
        /// </summary>
        /// <returns>
        /// Cardinal
        /// </returns>
        protected internal System.UInt32 ToUInt32(System.IFormatProvider Provider)
        {
            Invalid();
            return default;
        }
        
        /// <summary>
        ///  function ToUInt64(const Provider: IFormatProvider): UInt64;
        ///  virtual;
        /// </summary>
        /// <returns>
        /// UInt64
        /// </returns>
        protected internal System.UInt64 ToUInt64(System.IFormatProvider Provider)
        {
            Invalid();
            return default;
        }
        
        /// <summary>
        ///  procedure Free;
        /// </summary>
        public void Free() => TObjectHelper.Free(this);
        
        /// <summary>
        ///  function ClassType: ClassReference;
        /// </summary>
        /// <returns>
        /// TClass
        /// </returns>
        [return: Borland.Delphi.TAliasType(typeof(ClassReference))]
        public ClassReference ClassType() => TObjectHelper.ClassType(this);
        
        /// <summary>
        ///  class function ClassName(Self: TMessageBase.TMessageBaseClass): ShortString;
        ///  static;
        /// </summary>
        /// <returns>
        /// ShortString
        /// </returns>
        [TMethod(4u)]
        public static System.String ClassName(TMessageBaseClass Self) => TObjectHelper.ClassName(Self);
        
        /// <summary>
        ///  class function ClassNameIs(Self: TMessageBase.TMessageBaseClass; const Name:
        ///    ShortString): Boolean; static;
        /// </summary>
        /// <returns>
        /// Boolean
        /// </returns>
        [TMethod(4u)]
        public static System.Boolean ClassNameIs(TMessageBaseClass Self, [System.Runtime.InteropServices.In] System.String Name)
                => TObjectHelper.ClassNameIs(Self, Name);
        
        /// <summary>
        ///  class function ClassParent(Self: TMessageBase.TMessageBaseClass): ClassReference; static;
        /// </summary>
        /// <returns>
        /// TClass
        /// </returns>
        [TMethod(4u)]
        [return: Borland.Delphi.TAliasType(typeof(ClassReference))]
        public static ClassReference ClassParent(TMessageBaseClass Self) => TObjectHelper.ClassParent(Self);
        
        /// <summary>
        ///  class function ClassInfo(Self: TMessageBase.TMessageBaseClass): Pointer; static;
        /// </summary>
        /// <returns>
        /// Pointer
        /// </returns>
        [TMethod(4u)]
        public static System.Type ClassInfo(TMessageBaseClass Self) => TObjectHelper.ClassInfo(Self);
        
        /// <summary>
        ///  class function InheritsFrom(Self: TMessageBase.TMessageBaseClass; AClass: ClassReference):
        ///    Boolean; static;
        /// </summary>
        /// <returns>
        /// Boolean
        /// </returns>
        [TMethod(4u)]
        public static System.Boolean InheritsFrom(TMessageBaseClass Self, ClassReference AClass)
                => TObjectHelper.InheritsFrom(Self, AClass);
        
        /// <summary>
        ///  class function MethodAddress(Self: TMessageBase.TMessageBaseClass; const Name:
        ///    ShortString): TMethodAddress; static;
        /// </summary>
        /// <returns>
        /// TMethodAddress
        /// </returns>
        [TMethod(4u)]
        public static System.Reflection.MemberInfo MethodAddress(TMessageBaseClass Self, [System.Runtime.InteropServices.In] System.String AName)
                => TObjectHelper.MethodAddress(Self, AName);
        
        /// <summary>
        ///  class function MethodName(Self: TMessageBase.TMessageBaseClass; Address: Pointer):
        ///    ShortString; static;
        /// </summary>
        /// <returns>
        /// ShortString
        /// </returns>
        [TMethod(4u)]
        public static System.String MethodName(TMessageBaseClass Self, System.Reflection.MemberInfo ACode)
                => TObjectHelper.MethodName(Self, ACode);
        
        /// <summary>
        ///  function FieldAddress(const Name: ShortString): Pointer;
        /// </summary>
        /// <returns>
        /// Pointer
        /// </returns>
        public System.Object FieldAddress([System.Runtime.InteropServices.In] System.String AName) => TObjectHelper.FieldAddress(this, AName);
        
        /// <summary>
        ///  procedure Dispatch(var Message);
        /// </summary>
        public void Dispatch(ref System.Object Message) => TObjectHelper.Dispatch(this, ref Message);
        
        /// <summary>
        ///  TMessageBase = class(TObject)
        /// </summary>
        static TMessageBase()
        {
            // Runs the Messages unit's static setup before any message object is created.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
        }
        
        /// <summary>
        /// type TClass = class of TMessageBase;
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        [System.CLSCompliant(false)]
        public class TMessageBaseClass : Borland.Delphi.ClassReference
        {
            public static TMessageBaseClass Instance;
            
            /// <summary>
            ///  TMessageBase = class(TObject)
            /// </summary>
            public TMessageBaseClass() => FInstanceTypeHandle = typeof(TMessageBase).TypeHandle;
            
            /// <summary>
            ///  TMessageBase = class(TObject)
            /// </summary>
            static TMessageBaseClass()
            {
                // The singleton exists before TMessageBase's own static setup is forced to run.
                Instance = new TMessageBase.TMessageBaseClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TMessageBase).TypeHandle);
            }
            
            /// <summary>
            ///  constructor Create;
            /// </summary>
            /// <returns>
            /// TMessageBase
            /// </returns>
            public virtual System.Object Create() => new TMessageBase();
        }
    }
}
