using Borland.Delphi;
using Borland.Vcl;
using NativeInt = System.IntPtr;

namespace Borland.Vcl
{
    /// <summary>
    ///   TMessageCracker = class(TObject)
    /// </summary>
    [TUnitName("Borland.Vcl.Messages")]
    public class TMessageCracker
    {
        
        /// <summary>
        ///   private
        ///   FMessage: TMessage; // Element des Typs TMessage
        /// </summary>
        internal TMessage FMessage;
        
        /// <summary>
        ///   function GetLParam: NativeInt; // unsigned
        /// </summary>
        /// <returns>
        /// NativeInt
        /// </returns>
        [return: THandle]
        protected internal NativeInt GetLParam() => FMessage.LParam;
        
        /// <summary>
        ///   function GetLParamBool: LongBool;
        /// </summary>
        /// <returns>
        /// LongBool
        /// </returns>
        protected internal LongBool GetLParamBool()
        {
            // Any non-zero LParam counts as true.
            LongBool Result = THandleHelper.op_Explicit(LParam); 
            return Result;
        }
        
        /// <summary>
        ///   function GetLParamHandle: NativeInt; // Unsigned!!! 0..$FFFFFFFF
        /// </summary>
        /// <returns>
        /// NativeInt
        /// </returns>
        [return: THandle]
        protected internal NativeInt GetLParamHandle() => LParam;
        
        /// <summary>
        ///   function GetLParamHICON: NativeInt; // Unsigned!!! 0..$FFFFFFFF
        /// </summary>
        /// <returns>
        /// NativeInt
        /// </returns>
        [return: THandle]
        protected internal NativeInt GetLParamHICON() => LParam;
        
        /// <summary>
        ///   function GetLParamHMENU: NativeInt; // Unsigned!!! 0..$FFFFFFFF
        /// </summary>
        /// <returns>
        /// NativeInt
        /// </returns>
        [return: THandle]
        protected internal NativeInt GetLParamHMENU() => LParam;
        
        /// <summary>
        ///   function GetLParamHWND: NativeInt; // Unsigned!!! 0..$FFFFFFFF
        /// </summary>
        /// <returns>
        /// NativeInt
        /// </returns>
        [return: THandle]
        protected internal NativeInt GetLParamHWND() => LParam;
        
        /// <summary>
        ///   function GetLParamLPSTR: PChar;
        /// </summary>
        /// <returns>
        /// PChar
        /// </returns>
        protected internal System.String GetLParamLPSTR() => System.Runtime.InteropServices.Marshal.PtrToStringAuto(LParam);
        
        /// <summary>
        ///   function GetLParamHi: Word;
        /// </summary>
        /// <returns>
        /// Word
        /// </returns>
        protected internal System.UInt16 GetLParamHi() => FMessage.LParamHi;
        
        /// <summary>
        ///   function GetLParamLo: Word;
        /// </summary>
        /// <returns>
        /// Word
        /// </returns>
        protected internal System.UInt16 GetLParamLo() => FMessage.LParamLo;
        
        /// <summary>
        ///   function GetLParamHiSmall: SmallInt;
        /// </summary>
        /// <returns>
        /// SmallInt
        /// </returns>
        protected internal System.Int16 GetLParamHiSmall() => (System.Int16)FMessage.LParamHi;
        
        /// <summary>
        ///   function GetLParamLoSmall: SmallInt;
        /// </summary>
        /// <returns>
        /// SmallInt
        /// </returns>
        protected internal System.Int16 GetLParamLoSmall() => (System.Int16)FMessage.LParamLo;
        
        /// <summary>
        ///   function GetLParamHiWordBool: WordBool;
        /// </summary>
        /// <returns>
        /// WordBool
        /// </returns>
        protected internal WordBool GetLParamHiWordBool() => (WordBool)(System.Int16)(-((LParamHi != 0)?1:0)); // WordBool($FFFF) else WordBool(0)
        
        /// <summary>
        ///   function GetLParamLoWordBool: WordBool;
        /// </summary>
        /// <returns>
        /// WordBool
        /// </returns>
        protected internal WordBool GetLParamLoWordBool() => (WordBool)(System.Int16)(-((LParamLo != 0)?1:0)); // WordBool($FFFF) else WordBool(0)
        
        /// <summary>
        ///   function GetMsg: Cardinal;
        /// </summary>
        /// <returns>
        /// Cardinal
        /// </returns>
        protected internal System.UInt32 GetMsg() => (System.UInt32)FMessage.Msg;
        
        /// <summary>
        ///   function GetResult: NativeInt; // Unsigned!!! 0..$FFFFFFFF
        /// </summary>
        /// <returns>
        /// NativeInt
        /// </returns>
        [return: THandle]
        protected internal NativeInt GetResult() => FMessage.Result;
        
        /// <summary>
        ///   function GetWParam: NativeInt; // unsigned
        /// </summary>
        /// <returns>
        /// NativeInt
        /// </returns>
        [return: THandle]
        protected internal NativeInt GetWParam() => FMessage.WParam;
        
        /// <summary>
        ///   function GetWParamBool: LongBool;
        /// </summary>
        /// <returns>
        /// LongBool
        /// </returns>
        protected internal LongBool GetWParamBool()
        {
            // Any non-zero WParam counts as true.
            LongBool Result = THandleHelper.op_Explicit(WParam); 
            return Result;
        }
        
        /// <summary>
        ///   function GetWParamHDC: NativeInt; // Unsigned!!! 0..$FFFFFFFF
        /// </summary>
        /// <returns>
        /// NativeInt
        /// </returns>
        [return: THandle]
        protected internal NativeInt GetWParamHDC() => WParam;
        
        /// <summary>
        ///   function GetWParamHFONT: NativeInt; // Unsigned!!! 0..$FFFFFFFF
        /// </summary>
        /// <returns>
        /// NativeInt
        /// </returns>
        [return: THandle]
        protected internal NativeInt GetWParamHFONT() => WParam;
        
        /// <summary>
        ///   function GetWParamHMENU: NativeInt; // Unsigned!!! 0..$FFFFFFFF
        /// </summary>
        /// <returns>
        /// NativeInt
        /// </returns>
        [return: THandle]
        protected internal NativeInt GetWParamHMENU() => WParam;
        
        /// <summary>
        ///   function GetWParamHRGN: NativeInt; // Unsigned!!! 0..$FFFFFFFF
        /// </summary>
        /// <returns>
        /// NativeInt
        /// </returns>
        [return: THandle]
        protected internal NativeInt GetWParamHRGN() => WParam;
        
        /// <summary>
        ///   function GetWParamHWND: NativeInt; // Unsigned!!! 0..$FFFFFFFF
        /// </summary>
        /// <returns>
        /// NativeInt
        /// </returns>
        [return: THandle]
        protected internal NativeInt GetWParamHWND() => WParam;
        
        /// <summary>
        ///   function GetWParamLPSTR: PChar;
        /// </summary>
        /// <returns>
        /// PChar
        /// </returns>
        protected internal System.String GetWParamLPSTR() => System.Runtime.InteropServices.Marshal.PtrToStringAuto(WParam);
        
        /// <summary>
        ///   function GetWParamHandle: NativeInt; // Unsigned!!! 0..$FFFFFFFF
        /// </summary>
        /// <returns>
        /// NativeInt
        /// </returns>
        [return: THandle]
        protected internal NativeInt GetWParamHandle() => WParam;
        
        /// <summary>
        ///   function GetWParamHi: Word;
        /// </summary>
        /// <returns>
        /// Word
        /// </returns>
        protected internal System.UInt16 GetWParamHi() => FMessage.WParamHi;
        
        /// <summary>
        ///   function GetWParamLo: Word;
        /// </summary>
        /// <returns>
        /// Word
        /// </returns>
        protected internal System.UInt16 GetWParamLo() => FMessage.WParamLo;
        
        /// <summary>
        ///   function GetWParamHiSmall: SmallInt;
        /// </summary>
        /// <returns>
        /// SmallInt
        /// </returns>
        protected internal System.Int16 GetWParamHiSmall() => (System.Int16)FMessage.WParamHi;
        
        /// <summary>
        ///   function GetWParamLoSmall: SmallInt;
        /// </summary>
        /// <returns>
        /// SmallInt
        /// </returns>
        protected internal System.Int16 GetWParamLoSmall() => (System.Int16)FMessage.WParamLo;
        
        /// <summary>
        ///   function GetWParamHiWordBool: WordBool;
        /// </summary>
        /// <returns>
        /// WordBool
        /// </returns>
        protected internal WordBool GetWParamHiWordBool() => (WordBool)(System.Int16)(-((WParamHi != 0)?1:0)); // WordBool($FFFF) else WordBool(0)
        
        /// <summary>
        ///   function GetWParamLoWordBool: WordBool;
        /// </summary>
        /// <returns>
        /// WordBool
        /// </returns>
        protected internal WordBool GetWParamLoWordBool() => (WordBool)(System.Int16)(-((WParamLo != 0)?1:0)); // WordBool($FFFF) else WordBool(0)
        
        /// <summary>
        ///   procedure SetLParam(const Value: NativeInt); // unsigned
        /// </summary>
        protected internal void SetLParam([System.Runtime.InteropServices.In]
            [THandle]
            NativeInt Value) => FMessage.LParam = Value;
        
        /// <summary>
        ///   procedure SetLParamBool(const Value: LongBool);
        /// </summary>
        protected internal void SetLParamBool([System.Runtime.InteropServices.In]
            LongBool Value)
        {
            // The boolean's 32-bit value is stored, so a true LongBool may be any non-zero
            // pattern, not only 1.
            LParam = THandleHelper.op_Implicit((System.Int32)Value);
        }
        
        /// <summary>
        ///   procedure SetLParamHandle(const Value: NativeInt); // Unsigned!!! 0..$FFFFFFFF
        /// </summary>
        protected internal void SetLParamHandle([System.Runtime.InteropServices.In]
            [THandle]
            NativeInt Value) => LParam = Value;
        
        /// <summary>
        ///   procedure SetLParamHICON(const Value: NativeInt); // Unsigned!!! 0..$FFFFFFFF
        /// </summary>
        protected internal void SetLParamHICON([System.Runtime.InteropServices.In]
            [THandle]
            NativeInt Value) => LParam = Value;
        
        /// <summary>
        ///   procedure SetLParamHMENU(const Value: NativeInt); // Unsigned!!! 0..$FFFFFFFF
        /// </summary>
        protected internal void SetLParamHMENU([System.Runtime.InteropServices.In]
            [THandle]
            NativeInt Value) => LParam = Value;
        
        /// <summary>
        ///   procedure SetLParamHWND(const Value: NativeInt); // Unsigned!!! 0..$FFFFFFFF
        /// </summary>
        protected internal void SetLParamHWND([System.Runtime.InteropServices.In]
            [THandle]
            NativeInt Value) => LParam = Value;
        
        /// <summary>
        ///   procedure SetLParamLPSTR(const Value: PChar);
        /// </summary>
        protected internal void SetLParamLPSTR([System.Runtime.InteropServices.In]
            System.String Value)
        {
            // Writes the string's bytes into memory that LParam already points to; the caller must
            // supply a buffer that large. No terminating zero is written beyond what the byte
            // conversion produces, and a null byte array copies nothing.
            System.Byte[] WB = Borland.Delphi.Units.System.PlatformBytesOf(Value);
            System.Runtime.InteropServices.Marshal.Copy(WB, 0, LParam, WB?.Length ?? 0);
        }
        
        /// <summary>
        ///   procedure SetLParamHi(const Value: Word);
        /// </summary>
        protected internal void SetLParamHi([System.Runtime.InteropServices.In]
            System.UInt16 Value) => FMessage.LParamHi = Value;
        
        /// <summary>
        ///   procedure SetLParamLo(const Value: Word);
        /// </summary>
        protected internal void SetLParamLo([System.Runtime.InteropServices.In]
            System.UInt16 Value) => FMessage.LParamLo = Value;
        
        /// <summary>
        ///   procedure SetLParamHiSmall(const Value: SmallInt);
        /// </summary>
        protected internal void SetLParamHiSmall([System.Runtime.InteropServices.In]
            System.Int16 Value) => FMessage.LParamHi = (System.UInt16)Value;
        
        /// <summary>
        ///   procedure SetLParamLoSmall(const Value: SmallInt);
        /// </summary>
        protected internal void SetLParamLoSmall([System.Runtime.InteropServices.In]
            System.Int16 Value) => FMessage.LParamLo = (System.UInt16)Value;
        
        /// <summary>
        ///   procedure SetLParamHiWordBool(const Value: WordBool);
        /// </summary>
        protected internal void SetLParamHiWordBool([System.Runtime.InteropServices.In]
            WordBool Value) => LParamHi = (System.UInt16)(System.Int16)Value;
        
        /// <summary>
        ///   procedure SetLParamLoWordBool(const Value: WordBool);
        /// </summary>
        protected internal void SetLParamLoWordBool([System.Runtime.InteropServices.In]
            WordBool Value) => LParamLo = (System.UInt16)(System.Int16)Value;
        
        /// <summary>
        ///   procedure SetMsg(const Value: Cardinal);
        /// </summary>
        protected internal void SetMsg([System.Runtime.InteropServices.In]
            System.UInt32 Value) => FMessage.Msg = (System.Int32)Value;
        
        /// <summary>
        ///   procedure SetResult(const Value: NativeInt); // Unsigned!!! 0..$FFFFFFFF
        /// </summary>
        protected internal void SetResult([System.Runtime.InteropServices.In]
            [THandle]
            NativeInt Value) => FMessage.Result = Value;
        
        /// <summary>
        ///   procedure SetWParam(const Value: NativeInt); // unsigned
        /// </summary>
        protected internal void SetWParam([System.Runtime.InteropServices.In]
            [THandle]
            NativeInt Value) => FMessage.WParam = Value;
        
        /// <summary>
        ///   procedure SetWParamBool(const Value: LongBool);
        /// </summary>
        protected internal void SetWParamBool([System.Runtime.InteropServices.In]
            LongBool Value)
        {
            // Stores the boolean's 32-bit value into WParam, clearing any other bits.
            WParam = THandleHelper.op_Implicit((System.Int32)Value);
        }
        
        /// <summary>
        ///   procedure SetWParamHDC(const Value: NativeInt); // Unsigned!!! 0..$FFFFFFFF
        /// </summary>
        protected internal void SetWParamHDC([System.Runtime.InteropServices.In]
            [THandle]
            NativeInt Value) => WParam = Value;
        
        /// <summary>
        ///   procedure SetWParamHFONT(const Value: NativeInt); // Unsigned!!! 0..$FFFFFFFF
        /// </summary>
        protected internal void SetWParamHFONT([System.Runtime.InteropServices.In]
            [THandle]
            NativeInt Value) => WParam = Value;
        
        /// <summary>
        ///   procedure SetWParamHMENU(const Value: NativeInt); // Unsigned!!! 0..$FFFFFFFF
        /// </summary>
        protected internal void SetWParamHMENU([System.Runtime.InteropServices.In]
            [THandle]
            NativeInt Value) => WParam = Value;
        
        /// <summary>
        ///   procedure SetWParamHRGN(const Value: NativeInt); // Unsigned!!! 0..$FFFFFFFF
        /// </summary>
        protected internal void SetWParamHRGN([System.Runtime.InteropServices.In]
            [THandle]
            NativeInt Value) => WParam = Value;
        
        /// <summary>
        ///   procedure SetWParamHWND(const Value: NativeInt); // Unsigned!!! 0..$FFFFFFFF
        /// </summary>
        protected internal void SetWParamHWND([System.Runtime.InteropServices.In]
            [THandle]
            NativeInt Value) => WParam = Value;
        
        /// <summary>
        ///   procedure SetWParamLPSTR(const Value: PChar);
        /// </summary>
        protected internal void SetWParamLPSTR([System.Runtime.InteropServices.In]
            System.String Value)
        {
            // Copies into the buffer WParam points to; the buffer must already exist and be large
            // enough.
            System.Byte[] WB = Borland.Delphi.Units.System.PlatformBytesOf(Value);
            System.Runtime.InteropServices.Marshal.Copy(WB, 0, WParam, WB?.Length ?? 0);
        }
        
        /// <summary>
        ///   procedure SetWParamHandle(const Value: NativeInt); // Unsigned!!!
        ///   0..$FFFFFFFF
        /// </summary>
        protected internal void SetWParamHandle([System.Runtime.InteropServices.In]
            [THandle]
            NativeInt Value) => WParam = Value;
        
        /// <summary>
        ///   procedure SetWParamHi(const Value: Word);
        /// </summary>
        protected internal void SetWParamHi([System.Runtime.InteropServices.In]
            System.UInt16 Value) => FMessage.WParamHi = Value;
        
        /// <summary>
        ///   procedure SetWParamLo(const Value: Word);
        /// </summary>
        protected internal void SetWParamLo([System.Runtime.InteropServices.In]
            System.UInt16 Value) => FMessage.WParamLo = Value;
        
        /// <summary>
        ///   procedure SetWParamHiSmall(const Value: SmallInt);
        /// </summary>
        protected internal void SetWParamHiSmall([System.Runtime.InteropServices.In]
            System.Int16 Value) => FMessage.WParamHi = (System.UInt16)Value;
        
        /// <summary>
        ///   procedure SetWParamLoSmall(const Value: SmallInt);
        /// </summary>
        protected internal void SetWParamLoSmall([System.Runtime.InteropServices.In]
            System.Int16 Value) => FMessage.WParamLo = (System.UInt16)Value;
        
        /// <summary>
        ///   procedure SetWParamHiWordBool(const Value: WordBool);
        /// </summary>
        protected internal void SetWParamHiWordBool([System.Runtime.InteropServices.In]
            WordBool Value) => WParamHi = (System.UInt16)(System.Int16)Value;
        
        /// <summary>
        ///   procedure SetWParamLoWordBool(const Value: WordBool);
        /// </summary>
        protected internal void SetWParamLoWordBool([System.Runtime.InteropServices.In]
            WordBool Value) => WParamLo = (System.UInt16)(System.Int16)Value;
        
        /// <summary>
        ///   property Msg: Cardinal read GetMsg write SetMsg;
        /// </summary>
        protected internal System.UInt32 Msg {
        get => GetMsg(); [param: System.Runtime.InteropServices.In]
        set => SetMsg(value); }
        
        /// <summary>
        ///   property WParam: NativeInt read GetWParam write SetWParam; //
        ///   unsigned
        /// </summary>
        [THandle]
        protected internal NativeInt WParam {
        [return: THandle]
        get => GetWParam(); [param: System.Runtime.InteropServices.In]
        [param: THandle]
        set => SetWParam(value); }
        
        /// <summary>
        ///   property LParam: NativeInt read GetLParam write SetLParam; //
        ///   unsigned
        /// </summary>
        [THandle]
        protected internal NativeInt LParam {
        [return: THandle]
        get => GetLParam(); [param: System.Runtime.InteropServices.In]
        [param: THandle]
        set => SetLParam(value); }
        
        /// <summary>
        ///   property Result: NativeInt read GetResult write SetResult;
        /// </summary>
        [THandle]
        protected internal NativeInt Result {
        [return: THandle]
        get => GetResult(); [param: System.Runtime.InteropServices.In]
        [param: THandle]
        set => SetResult(value); }
        
        /// <summary>
        ///   property WParamLo: Word read GetWParamLo write SetWParamLo;
        /// </summary>
        protected internal System.UInt16 WParamLo {
        get => GetWParamLo(); [param: System.Runtime.InteropServices.In]
        set => SetWParamLo(value); }
        
        /// <summary>
        ///   property WParamHi: Word read GetWParamHi write SetWParamHi;
        /// </summary>
        protected internal System.UInt16 WParamHi {
        get => GetWParamHi(); [param: System.Runtime.InteropServices.In]
        set => SetWParamHi(value); }
        
        /// <summary>
        ///   property LParamLo: Word read GetLParamLo write SetLParamLo;
        /// </summary>
        protected internal System.UInt16 LParamLo {
        get => GetLParamLo(); [param: System.Runtime.InteropServices.In]
        set => SetLParamLo(value); }
        
        /// <summary>
        ///   property LParamHi: Word read GetLParamHi write SetLParamHi;
        /// </summary>
        protected internal System.UInt16 LParamHi {
        get => GetLParamHi(); [param: System.Runtime.InteropServices.In]
        set => SetLParamHi(value); }
        
        /// <summary>
        ///   constructor Create;
        /// </summary>
        public TMessageCracker()=> FMessage = new TMessage();
        
        /// <summary>
        ///   constructor Create(Message: TMessage);
        /// </summary>
        public TMessageCracker(TMessage Message)=> FMessage = Message;
        
        /// <summary>
        ///   property OriginalMessage: TMessage read FMessage;
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public TMessage OriginalMessage {
            get {
                return FMessage;
            }
        }
        
        /// <summary>
        ///   procedure Free;
        /// </summary>
        public void Free() => TObjectHelper.Free(this);
        
        /// <summary>
        ///   function ClassType: ClassReference;
        /// </summary>
        /// <returns>
        /// TClass
        /// </returns>
        [return: TAliasType(typeof(ClassReference))]
        public ClassReference ClassType() => TObjectHelper.ClassType(this);

        /// <summary>
        ///   class function ClassName(Self: TMessageCracker.TMessageCrackerClass): ShortString;
        ///   static;
        /// </summary>
        /// <returns>
        /// ShortString
        /// </returns>
        [TMethod(4u)]
        public static System.String ClassName(TMessageCrackerClass Self) => TObjectHelper.ClassName(Self);
        
        /// <summary>
        ///   class function ClassNameIs(Self: TMessageCracker.TMessageCrackerClass; const Name:
        ///     ShortString): Boolean; static;
        /// </summary>
        /// <returns>
        /// Boolean
        /// </returns>
        [TMethod(4u)]
        public static System.Boolean ClassNameIs(TMessageCrackerClass Self, [System.Runtime.InteropServices.In] System.String Name)
                => TObjectHelper.ClassNameIs(Self, Name);
        
        /// <summary>
        ///   class function ClassParent(Self: TMessageCracker.TMessageCrackerClass): ClassReference;
        ///   static;
        /// </summary>
        /// <returns>
        /// TClass
        /// </returns>
        [TMethod(4u)]
        [return: TAliasType(typeof(ClassReference))]
        public static ClassReference ClassParent(TMessageCrackerClass Self) => TObjectHelper.ClassParent(Self);
        
        /// <summary>
        ///   class function ClassInfo(Self: TMessageCracker.TMessageCrackerClass): Pointer; static;
        /// </summary>
        /// <returns>
        /// Pointer
        /// </returns>
        [TMethod(4u)]
        public static System.Type ClassInfo(TMessageCrackerClass Self) => TObjectHelper.ClassInfo(Self);
        
        /// <summary>
        ///   class function InheritsFrom(Self: TMessageCracker.TMessageCrackerClass; AClass:
        ///     TClass): Boolean; static;
        /// </summary>
        /// <returns>
        /// Boolean
        /// </returns>
        [TMethod(4u)]
        public static System.Boolean InheritsFrom(TMessageCrackerClass Self, ClassReference AClass)
                => TObjectHelper.InheritsFrom(Self, AClass);
        
        /// <summary>
        ///   class function MethodAddress(Self: TMessageCracker.TMessageCrackerClass; const
        ///     Name: ShortString): TMethodAddress; static;
        /// </summary>
        /// <returns>
        /// TMethodAddress
        /// </returns>
        [TMethod(4u)]
        public static System.Reflection.MemberInfo MethodAddress(TMessageCrackerClass Self, [System.Runtime.InteropServices.In] System.String AName)
                => TObjectHelper.MethodAddress(Self, AName);
        
        /// <summary>
        ///   class function MethodName(Self: TMessageCracker.TMessageCrackerClass; Address:
        ///     Pointer): ShortString; static;
        /// </summary>
        /// <returns>
        /// ShortString
        /// </returns>
        [TMethod(4u)]
        public static System.String MethodName(TMessageCrackerClass Self, System.Reflection.MemberInfo ACode)
                => TObjectHelper.MethodName(Self, ACode);
        
        /// <summary>
        ///   function FieldAddress(const Name: ShortString): Pointer;
        /// </summary>
        /// <returns>
        /// Pointer
        /// </returns>
        public System.Object FieldAddress([System.Runtime.InteropServices.In] System.String AName) => TObjectHelper.FieldAddress(this, AName);
        
        /// <summary>
        ///   procedure Dispatch(var Message);
        /// </summary>
        public void Dispatch(ref System.Object Message) => TObjectHelper.Dispatch(this, ref Message);
        
        /// <summary>
        ///   TMessageCracker = class(TObject)
        /// </summary>
        static TMessageCracker()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
        }
        
        /// <summary>
        /// type TClass = class of TMessageCracker;
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        [System.CLSCompliant(false)]
        public class TMessageCrackerClass : Borland.Delphi.ClassReference
        {
            public static TMessageCrackerClass Instance;
            
            /// <summary>
            ///   TMessageCracker = class(TObject)
            /// </summary>
            public TMessageCrackerClass() => FInstanceTypeHandle = typeof(TMessageCracker).TypeHandle;
            
            /// <summary>
            ///   TMessageCracker = class(TObject)
            /// </summary>
            static TMessageCrackerClass()
            {
                Instance = new TMessageCracker.TMessageCrackerClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TMessageCracker).TypeHandle);
            }
            
            /// <summary>
            ///   constructor Create;
            /// </summary>
            /// <returns>
            /// TMessageCracker
            /// </returns>
            public virtual System.Object Create()
            {
                return new TMessageCracker();
            }
            
            /// <summary>
            ///   constructor Create(Message: TMessage);
            /// </summary>
            /// <returns>
            /// TMessageCracker
            /// </returns>
            public virtual System.Object Create(TMessage Message)
            {
                return new TMessageCracker(Message);
            }
        }
    }
}
