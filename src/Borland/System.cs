namespace Borland {
	namespace Delphi {
		/// <summary>
		/// The subrange attribute spans the whole Int32 range, while the sbyte storage only holds
		/// -128 to 127.
		/// </summary>
		[TInt32Subrange(-2147483648, 2147483647, typeof(ByteBool))]
		[TSubrange()]
		public enum ByteBool : sbyte {
			/// <summary>
			/// -1 sets every bit of the sbyte, so MaxValue is numerically below MinValue.
			/// </summary>
			MinValue = 0,
			MaxValue = -1
		}
		
		[TInt32Subrange(-2147483648, 2147483647, typeof(WordBool))]
		[TSubrange()]
		public enum WordBool : short {
			MinValue = 0,
			MaxValue = -1
		}
		
		[TInt32Subrange(-2147483648, 2147483647, typeof(LongBool))]
		[TSubrange()]
		public enum LongBool : int {
			MinValue = 0,
			MaxValue = -1
		}
		
		/// <summary>
		/// One byte of an ANSI string; AnsiString indexes and builds its data from these.
		/// </summary>
		public enum AnsiChar : byte {
			MinValue = 0,
			MaxValue = 255
		}
		
		/// <summary>
		/// Delphi's text file record (TextFile, TTextRec): what a text device opens and closes.
		/// </summary>
		public class Text {
		}
		
		/// <summary>
		/// The text file record of the standard output.
		/// </summary>
		public class TextOutput : Text {
			/// <summary>
			/// Delphi's Output: the process's standard output.
			/// </summary>
			public static TextOutput Output = new TextOutput();
			
			/// <summary>
			/// Write(S:Width): S is right-aligned in a field of Width characters; a shorter
			/// Width leaves S as it is.
			/// </summary>
			public TextOutput WriteWideString(string S, int Width) {
				System.Console.Out.Write((S ?? "").PadLeft(Width));
				return this;
			}
			
			public TextOutput WriteLn() {
				System.Console.Out.WriteLine();
				return this;
			}
		}
		
		/// <summary>
		/// The locale handler that InitializeSystem installs as System.LocaleHandler.
		/// </summary>
		public class VisualCLXLocaleHandler {
		}
		
		public class EAssertionFailed : System.Exception {
			public EAssertionFailed(string Message) : base(Message) { }
			public string ShortMessage;
			public string Filename;
			public int LineNumber;
		}
		
		public class ERuntimeError : System.Exception {
			public ERuntimeError(string Message) : base(Message) { }
		}
		
		/// <summary>
		/// The I/O errors that System.CheckInOutRes raises, one per Delphi I/O result code.
		/// </summary>
		public class EFileNotFound : System.IO.IOException {
			public EFileNotFound(string Message) : base(Message) { }
		}
		
		public class EInvalidFilename : System.IO.IOException {
			public EInvalidFilename(string Message) : base(Message) { }
		}
		
		public class ETooManyOpenFiles : System.IO.IOException {
			public ETooManyOpenFiles(string Message) : base(Message) { }
		}
		
		public class EAccessDenied : System.IO.IOException {
			public EAccessDenied(string Message) : base(Message) { }
		}
		
		public class EEndOfFile : System.IO.IOException {
			public EEndOfFile(string Message) : base(Message) { }
		}
		
		public class EDiskFull : System.IO.IOException {
			public EDiskFull(string Message) : base(Message) { }
		}
		
		public class EFileNotOpenForInput : System.IO.IOException {
			public EFileNotOpenForInput(string Message) : base(Message) { }
		}
		
		public class EFileNotOpenForOutput : System.IO.IOException {
			public EFileNotOpenForOutput(string Message) : base(Message) { }
		}
		
		public class EInvalidInput : System.IO.IOException {
			public EInvalidInput(string Message) : base(Message) { }
		}
		
		/// <summary>
		/// Names the Delphi identifier of a member, such as the constructor CreateNew.
		/// </summary>
		[System.AttributeUsage(System.AttributeTargets.All)]
		public class TIdentifierAttribute : System.Attribute {
			public TIdentifierAttribute(string AName) => Name = AName;
			public string Name;
		}
		
		/// <summary>
		/// The unsigned counterpart of TInt32SubrangeAttribute.
		/// </summary>
		[System.AttributeUsage(System.AttributeTargets.Enum)]
		public class TUInt32SubrangeAttribute : TSubrangeAttribute {
		}
		
		public enum TTextLineBreakStyle : byte {
			tlbsLF,
			tlbsCRLF
		}
		
		public delegate void TVCLFreeNotify(object AInstance);
		public delegate string TVCLGetClassName(System.Type AType, string ASuggestedName);
		public delegate void TVCLInitLocaleOverride();
		public delegate void _FinalizeHandler();
		
		public interface IFreeNotify {
			void BeforeFree();
		}
		
		public interface IProxySystemSupport {
			/// <summary>
			/// An implementation must assign ACode on every path, even when it returns false,
			/// because C# requires it of an out parameter.
			/// </summary>
			bool GetMethodAddress([TAliasType(typeof(ClassReference))] ClassReference AClass, [System.Runtime.InteropServices.In()] string AName, out System.Reflection.MemberInfo ACode);
		}
		
		public interface ITextDeviceFactory {
			int Open(Text t, ushort Mode);
			int Close(Text t);
		}
	}
}
