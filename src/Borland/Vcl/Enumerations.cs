namespace Borland.Vcl {

	public delegate void TThreadMethod();

	/// <summary>
	/// Ordinals are fixed by position; TTypeKinds relies on them to place each bit, so members must
	/// not be reordered or renumbered.
	/// </summary>
	public enum TTypeKind : byte {
		tkUnknown = 0,
		tkInteger = 1,
		tkChar = 2,
		tkEnumeration = 3,
		tkFloat = 4,
		tkString = 5,
		tkSet = 6,
		tkClass = 7,
		tkMethod = 8,
		tkWChar = 9,
		tkLString = 10,
		tkWString = 11,
		tkVariant = 12,
		tkArray = 13,
		tkRecord = 14,
		tkInterface = 15,
		tkInt64 = 16,
		tkDynArray = 17
	};

	/// <summary>
	/// Each flag is 1 shifted left by the matching TTypeKind ordinal, so tkClass (7) maps to 0x80;
	/// adding a kind to one enum without the other breaks that pairing.
	/// </summary>
	[System.Serializable()]
	[System.Flags()]
	[Borland.Delphi.TSetElementType(typeof (TTypeKind))]
	public enum TTypeKinds : uint {
		tkUnknown = 0x1,
		tkInteger = 0x2,
		tkChar = 0x4,
		tkEnumeration = 0x8,
		tkFloat = 0x10,
		tkString = 0x20,
		tkSet = 0x40,
		tkClass = 0x80,
		tkMethod = 0x100,
		tkWChar = 0x200,
		tkLString = 0x400,
		tkWString = 0x800,
		tkVariant = 0x1000,
		tkArray = 0x2000,
		tkRecord = 0x4000,
		tkInterface = 0x8000,
		tkInt64 = 0x10000,
		tkDynArray = 0x20000
	};


	/// <summary>
	/// Values are stored as single bytes in streamed data, so existing numbers must stay unchanged
	/// when new kinds are added.
	/// </summary>
	public enum TValueType : byte {
		vaNull = 0,
		vaList = 1,
		vaInt8 = 2,
		vaInt16 = 3,
		vaInt32 = 4,
		vaExtended = 5,
		vaString = 6,
		vaIdent = 7,
		vaFalse = 8,
		vaTrue = 9,
		vaBinary = 10,
		vaSet = 11,
		vaLString = 12,
		vaNil = 13,
		vaCollection = 14,
		vaSingle = 15,
		vaCurrency = 16,
		vaDate = 17,
		vaWString = 18,
		vaInt64 = 19,
		vaUTF8String = 20,
		vaDouble = 21
	};

	/// <summary>
	/// Order matters only by value; vrNotEqual is used where no ordering exists.
	/// </summary>
	public enum TVariantRelationship : byte {
		vrEqual = 0,
		vrLessThan = 1,
		vrGreaterThan = 2,
		vrNotEqual = 3
	};



	/// <summary>
	/// Storage size and sign of an ordinal type, as TTypeData.OrdType reports it.
	/// </summary>
	public enum TOrdType : byte {
		otSByte = 0,
		otUByte = 1,
		otSWord = 2,
		otUWord = 3,
		otSLong = 4,
		otULong = 5
	};

	/// <summary>
	/// Kind of a floating-point type, as TTypeData.FloatType reports it; ordinals follow Delphi's
	/// (ftExtended and ftComp sit between ftDouble and ftCurr).
	/// </summary>
	public enum TFloatType : byte {
		ftSingle = 0,
		ftDouble = 1,
		ftCurr = 4
	};

	/// <summary>
	/// Whether a method type returns a value.
	/// </summary>
	public enum TMethodKind : byte {
		mkProcedure = 0,
		mkFunction = 1
	};

	/// <summary>
	/// How a parameter is passed; element type of TParamFlags.
	/// </summary>
	public enum TParamFlag : byte {
		pfVar = 0,
		pfConst = 1,
		pfArray = 2,
		pfOut = 5
	};

	[System.Serializable()]
	[System.Flags()]
	[Borland.Delphi.TSetElementType(typeof (TParamFlag))]
	public enum TParamFlags : byte {
		pfNone = 0,
		pfVar = 0x1,
		pfConst = 0x2,
		pfArray = 0x4,
		pfOut = 0x20
	};

	/// <summary>
	/// What TTypeData has already worked out and cached: the ordinal range, the method
	/// parameters.
	/// </summary>
	public enum TCachedDataBit : byte {
		cdMinMaxValue = 0,
		cdMethodParams = 1
	};

	[System.Serializable()]
	[System.Flags()]
	[Borland.Delphi.TSetElementType(typeof (TCachedDataBit))]
	public enum TCachedDataBits : byte {
		cdNone = 0,
		cdMinMaxValue = 0x1,
		cdMethodParams = 0x2
	};

	/// <summary>
	/// The method-kind values that TMethodAttribute records: class (static) methods carry 4.
	/// </summary>
	public static class MethodKind {
		public const uint StaticMethod = 4u;
		public const uint mkClassProcedure = 4u;
	}

	/// <summary>
	/// Whether a SysUtils string comparison or case mapping uses the invariant culture or the
	/// user's current culture.
	/// </summary>
	public enum TLocaleOptions : byte {
		loInvariantLocale = 0,
		loUserLocale = 1
	};

	/// <summary>
	/// What a character of an edit mask stands for.
	/// </summary>
	public enum TMaskCharType : byte {
		mcNone = 0,
		mcLiteral = 1,
		mcIntlLiteral = 2,
		mcDirective = 3,
		mcMask = 4,
		mcMaskOpt = 5,
		mcFieldSeparator = 6,
		mcField = 7
	};

	/// <summary>
	/// The edit-mask directives in force at a position of the mask (Delphi's set of
	/// TMaskDirective: mdReverseDir, mdUpperCase, mdLowerCase, mdLiteralChar).
	/// </summary>
	[System.Serializable()]
	[System.Flags()]
	public enum TMaskDirectives : byte {
		mdNone = 0,
		mdReverseDir = 0x1,
		mdUpperCase = 0x2,
		mdLowerCase = 0x4,
		mdLiteralChar = 0x8
	};

	/// <summary>
	/// The kinds of registry value TRegistry reads and writes; anything else is rdUnknown.
	/// </summary>
	public enum TRegDataType : byte {
		rdUnknown = 0,
		rdString = 1,
		rdExpandString = 2,
		rdInteger = 3,
		rdBinary = 4
	};

	public delegate void TWriterProc(TWriter Writer);

} // Borland.Vcl
