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



	public delegate void TWriterProc(TWriter Writer);

} // Borland.Vcl
