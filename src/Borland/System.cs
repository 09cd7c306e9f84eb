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
