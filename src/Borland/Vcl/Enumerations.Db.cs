namespace Borland.Vcl {
	public enum TUpdateKind : byte {
		ukModify = 0,
		ukInsert = 1,
		ukDelete = 2
	}
	public enum TUpdateStatus : byte {
		usUnmodified = 0,
		usModified = 1,
		usInserted = 2,
		usDeleted = 3
	}

	/// <summary>
	/// Field data types; ordinals fixed by position (FieldTypeNames, DefaultFieldClasses and the TBlobType subrange index by them).
	/// </summary>
	public enum TFieldType : byte {
		ftUnknown = 0,
		ftString = 1,
		ftSmallint = 2,
		ftInteger = 3,
		ftWord = 4,
		ftBoolean = 5,
		ftFloat = 6,
		ftCurrency = 7,
		ftBCD = 8,
		ftDate = 9,
		ftTime = 10,
		ftDateTime = 11,
		ftBytes = 12,
		ftVarBytes = 13,
		ftAutoInc = 14,
		ftBlob = 15,
		ftMemo = 16,
		ftGraphic = 17,
		ftFmtMemo = 18,
		ftParadoxOle = 19,
		ftDBaseOle = 20,
		ftTypedBinary = 21,
		ftCursor = 22,
		ftFixedChar = 23,
		ftWideString = 24,
		ftLargeint = 25,
		ftADT = 26,
		ftArray = 27,
		ftReference = 28,
		ftDataSet = 29,
		ftOraBlob = 30,
		ftOraClob = 31,
		ftVariant = 32,
		ftInterface = 33,
		ftIDispatch = 34,
		ftGuid = 35,
		ftTimeStamp = 36,
		ftFMTBcd = 37,
		ftFixedWideChar = 38,
		ftWideMemo = 39,
		ftOraTimeStamp = 40,
		ftOraInterval = 41
	}

	/// <summary>
	/// The subrange ftBlob..ftWideMemo of TFieldType, with the same ordinals, so a blob field's
	/// DataType converts to it by a plain cast.
	/// </summary>
	public enum TBlobType : byte {
		ftBlob = 15,
		ftMemo = 16,
		ftGraphic = 17,
		ftFmtMemo = 18,
		ftParadoxOle = 19,
		ftDBaseOle = 20,
		ftTypedBinary = 21,
		ftCursor = 22,
		ftFixedChar = 23,
		ftWideString = 24,
		ftLargeint = 25,
		ftADT = 26,
		ftArray = 27,
		ftReference = 28,
		ftDataSet = 29,
		ftOraBlob = 30,
		ftOraClob = 31,
		ftVariant = 32,
		ftInterface = 33,
		ftIDispatch = 34,
		ftGuid = 35,
		ftTimeStamp = 36,
		ftFMTBcd = 37,
		ftFixedWideChar = 38,
		ftWideMemo = 39
	}

	public enum TFieldKind : byte {
		fkData = 0,
		fkCalculated = 1,
		fkLookup = 2,
		fkInternalCalc = 3,
		fkAggregate = 4
	}
	/// <summary>
	/// Set of TFieldKind: each flag is 1 shifted left by the element's ordinal.
	/// </summary>
	[System.Serializable()]
	[System.Flags()]
	[Borland.Delphi.TSetElementType(typeof (TFieldKind))]
	public enum TFieldKinds : byte {
		fkNone = 0,
		fkData = 0x1,
		fkCalculated = 0x2,
		fkLookup = 0x4,
		fkInternalCalc = 0x8,
		fkAggregate = 0x10
	}

	public enum TDataSetState : byte {
		dsInactive = 0,
		dsBrowse = 1,
		dsEdit = 2,
		dsInsert = 3,
		dsSetKey = 4,
		dsCalcFields = 5,
		dsFilter = 6,
		dsNewValue = 7,
		dsOldValue = 8,
		dsCurValue = 9,
		dsBlockRead = 10,
		dsInternalCalc = 11,
		dsOpening = 12
	}

	public enum TDataEvent : byte {
		deFieldChange = 0,
		deRecordChange = 1,
		deDataSetChange = 2,
		deDataSetScroll = 3,
		deLayoutChange = 4,
		deUpdateRecord = 5,
		deUpdateState = 6,
		deCheckBrowseMode = 7,
		dePropertyChange = 8,
		deFieldListChange = 9,
		deFocusControl = 10,
		deParentScroll = 11,
		deConnectChange = 12,
		deReconcileError = 13,
		deDisabledStateChange = 14
	}

	public enum TBlobStreamMode : byte {
		bmRead = 0,
		bmWrite = 1,
		bmReadWrite = 2
	}

	public enum TLocateOption : byte {
		loCaseInsensitive = 0,
		loPartialKey = 1
	}
	/// <summary>
	/// Set of TLocateOption: each flag is 1 shifted left by the element's ordinal.
	/// </summary>
	[System.Serializable()]
	[System.Flags()]
	[Borland.Delphi.TSetElementType(typeof (TLocateOption))]
	public enum TLocateOptions : byte {
		loNone = 0,
		loCaseInsensitive = 0x1,
		loPartialKey = 0x2
	}

	public enum TFilterOption : byte {
		foCaseInsensitive = 0,
		foNoPartialCompare = 1
	}
	/// <summary>
	/// Set of TFilterOption: each flag is 1 shifted left by the element's ordinal.
	/// </summary>
	[System.Serializable()]
	[System.Flags()]
	[Borland.Delphi.TSetElementType(typeof (TFilterOption))]
	public enum TFilterOptions : byte {
		foNone = 0,
		foCaseInsensitive = 0x1,
		foNoPartialCompare = 0x2
	}

	public enum TIndexOption : byte {
		ixPrimary = 0,
		ixUnique = 1,
		ixDescending = 2,
		ixCaseInsensitive = 3,
		ixExpression = 4,
		ixNonMaintained = 5
	}
	/// <summary>
	/// Set of TIndexOption: each flag is 1 shifted left by the element's ordinal.
	/// </summary>
	[System.Serializable()]
	[System.Flags()]
	[Borland.Delphi.TSetElementType(typeof (TIndexOption))]
	public enum TIndexOptions : byte {
		ixNone = 0,
		ixPrimary = 0x1,
		ixUnique = 0x2,
		ixDescending = 0x4,
		ixCaseInsensitive = 0x8,
		ixExpression = 0x10,
		ixNonMaintained = 0x20
	}

	public enum TFieldAttribute : byte {
		faHiddenCol = 0,
		faReadonly = 1,
		faRequired = 2,
		faLink = 3,
		faUnNamed = 4,
		faFixed = 5
	}
	/// <summary>
	/// Set of TFieldAttribute: each flag is 1 shifted left by the element's ordinal.
	/// </summary>
	[System.Serializable()]
	[System.Flags()]
	[Borland.Delphi.TSetElementType(typeof (TFieldAttribute))]
	public enum TFieldAttributes : byte {
		faNone = 0,
		faHiddenCol = 0x1,
		faReadonly = 0x2,
		faRequired = 0x4,
		faLink = 0x8,
		faUnNamed = 0x10,
		faFixed = 0x20
	}

	public enum TProviderFlag : byte {
		pfInUpdate = 0,
		pfInWhere = 1,
		pfInKey = 2,
		pfHidden = 3
	}
	/// <summary>
	/// Set of TProviderFlag: each flag is 1 shifted left by the element's ordinal.
	/// </summary>
	[System.Serializable()]
	[System.Flags()]
	[Borland.Delphi.TSetElementType(typeof (TProviderFlag))]
	public enum TProviderFlags : byte {
		pfNone = 0,
		pfInUpdate = 0x1,
		pfInWhere = 0x2,
		pfInKey = 0x4,
		pfHidden = 0x8
	}

	public enum TParamType : byte {
		ptUnknown = 0,
		ptInput = 1,
		ptOutput = 2,
		ptInputOutput = 3,
		ptResult = 4
	}

	public enum TGetMode : byte {
		gmCurrent = 0,
		gmNext = 1,
		gmPrior = 2
	}

	public enum TGetResult : byte {
		grOK = 0,
		grBOF = 1,
		grEOF = 2,
		grError = 3
	}

	public enum TBookmarkFlag : byte {
		bfCurrent = 0,
		bfBOF = 1,
		bfEOF = 2,
		bfInserted = 3
	}

	/// <summary>
	/// Set of resync options (rmExact = ordinal 0, rmCenter = ordinal 1), one bit per option.
	/// </summary>
	[System.Serializable()]
	[System.Flags()]
	public enum TResyncMode : byte {
		rmNone = 0,
		rmExact = 0x1,
		rmCenter = 0x2
	}

	public enum TDataAction : byte {
		daFail = 0,
		daAbort = 1,
		daRetry = 2
	}

	/// <summary>
	/// Filter-expression operators of the DBCommon unit; the ordinals are the node codes of a compiled filter.
	/// </summary>
	public enum TCANOperator : byte {
		coNOTDEFINED = 0,
		coISBLANK = 1,
		coNOTBLANK = 2,
		coEQ = 3,
		coNE = 4,
		coGT = 5,
		coLT = 6,
		coGE = 7,
		coLE = 8,
		coNOT = 9,
		coAND = 10,
		coOR = 11,
		coTUPLE2 = 12,
		coFIELD2 = 13,
		coCONST2 = 14,
		coMINUS = 15,
		coADD = 16,
		coSUB = 17,
		coMUL = 18,
		coDIV = 19,
		coMOD = 20,
		coREM = 21,
		coSUM = 22,
		coCOUNT = 23,
		coMIN = 24,
		coMAX = 25,
		coAVG = 26,
		coCONT = 27,
		coUDF2 = 28,
		coCONTINUE2 = 29,
		coLIKE = 30,
		coIN = 31,
		coLIST2 = 32,
		coUPPER = 33,
		coLOWER = 34,
		coFUNC2 = 35,
		coLISTELEM2 = 36,
		coASSIGN = 37
	}

	public enum TAutoRefreshFlag : byte {
		arNone = 0,
		arAutoInc = 1,
		arDefault = 2
	}

	public enum TGroupPosInd : byte {
		gbFirst = 0,
		gbMiddle = 1,
		gbLast = 2
	}

	public enum TPSCommandType : byte {
		ctUnknown = 0,
		ctQuery = 1,
		ctTable = 2,
		ctStoredProc = 3,
		ctSelect = 4,
		ctInsert = 5,
		ctUpdate = 6,
		ctDelete = 7,
		ctDDL = 8
	}

	public enum TDBScreenCursor : byte {
		dcrDefault = 0,
		dcrHourGlass = 1,
		dcrSQLWait = 2,
		dcrOther = 3
	}

	public enum TAlignment : byte {
		taLeftJustify = 0,
		taRightJustify = 1,
		taCenter = 2
	}
}
