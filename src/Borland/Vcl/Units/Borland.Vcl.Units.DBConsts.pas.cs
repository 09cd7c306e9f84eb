/*
 * Declares 47 resource key strings marked with TResourceKeyString, each built as the prefix
 * Borland.Vcl.DBConsts: followed by the constant's own name. The values are C# constants, so code
 * that reads them gets the string compiled in and does not run this class's static constructor;
 * changing a value therefore needs the code that uses it rebuilt as well. The static constructor
 * only makes sure System is initialized and then calls an empty UnitInitialization. FMTBcd and
 * SqlTimSt both run this class's constructor before their own initialization.
 */
using System.Runtime.CompilerServices;
using Borland.Delphi;

namespace Borland.Vcl.Units
{
	public sealed class DBConsts
	{
		/// <summary>
		/// Because each value ends in its own constant's name, no two keys share a value; a new key
		/// should keep the prefix-plus-name pattern to stay distinct.
		/// </summary>
		[TResourceKeyString]
		public const string SInvalidFieldSize = "Borland.Vcl.DBConsts:SInvalidFieldSize";

		[TResourceKeyString]
		public const string SInvalidFieldKind = "Borland.Vcl.DBConsts:SInvalidFieldKind";

		[TResourceKeyString]
		public const string SUnknownFieldType = "Borland.Vcl.DBConsts:SUnknownFieldType";

		[TResourceKeyString]
		public const string SFieldNameMissing = "Borland.Vcl.DBConsts:SFieldNameMissing";

		[TResourceKeyString]
		public const string SDuplicateFieldName = "Borland.Vcl.DBConsts:SDuplicateFieldName";

		[TResourceKeyString]
		public const string SFieldNotFound = "Borland.Vcl.DBConsts:SFieldNotFound";

		[TResourceKeyString]
		public const string SFieldAccessError = "Borland.Vcl.DBConsts:SFieldAccessError";

		[TResourceKeyString]
		public const string SFieldValueError = "Borland.Vcl.DBConsts:SFieldValueError";

		[TResourceKeyString]
		public const string SFieldRangeError = "Borland.Vcl.DBConsts:SFieldRangeError";

		[TResourceKeyString]
		public const string SBcdFieldRangeError = "Borland.Vcl.DBConsts:SBcdFieldRangeError";

		[TResourceKeyString]
		public const string SInvalidIntegerValue = "Borland.Vcl.DBConsts:SInvalidIntegerValue";

		[TResourceKeyString]
		public const string SInvalidBoolValue = "Borland.Vcl.DBConsts:SInvalidBoolValue";

		[TResourceKeyString]
		public const string SInvalidFloatValue = "Borland.Vcl.DBConsts:SInvalidFloatValue";

		[TResourceKeyString]
		public const string SFieldTypeMismatch = "Borland.Vcl.DBConsts:SFieldTypeMismatch";

		[TResourceKeyString]
		public const string SFieldSizeMismatch = "Borland.Vcl.DBConsts:SFieldSizeMismatch";

		[TResourceKeyString]
		public const string SInvalidVarByteArray = "Borland.Vcl.DBConsts:SInvalidVarByteArray";

		[TResourceKeyString]
		public const string SFieldRequired = "Borland.Vcl.DBConsts:SFieldRequired";

		/// <summary>
		/// The grouping of field, data set, index and link keys is by name only, as every key here
		/// has the same type, attribute and prefix.
		/// </summary>
		[TResourceKeyString]
		public const string SDataSetMissing = "Borland.Vcl.DBConsts:SDataSetMissing";

		[TResourceKeyString]
		public const string SInvalidCalcType = "Borland.Vcl.DBConsts:SInvalidCalcType";

		[TResourceKeyString]
		public const string SDuplicateIndexName = "Borland.Vcl.DBConsts:SDuplicateIndexName";

		[TResourceKeyString]
		public const string SNoIndexForFields = "Borland.Vcl.DBConsts:SNoIndexForFields";

		[TResourceKeyString]
		public const string SIndexNotFound = "Borland.Vcl.DBConsts:SIndexNotFound";

		[TResourceKeyString]
		public const string SCircularDataLink = "Borland.Vcl.DBConsts:SCircularDataLink";

		[TResourceKeyString]
		public const string SLookupInfoError = "Borland.Vcl.DBConsts:SLookupInfoError";

		[TResourceKeyString]
		public const string SDataSourceChange = "Borland.Vcl.DBConsts:SDataSourceChange";

		[TResourceKeyString]
		public const string SDataSetOpen = "Borland.Vcl.DBConsts:SDataSetOpen";

		[TResourceKeyString]
		public const string SNotEditing = "Borland.Vcl.DBConsts:SNotEditing";

		[TResourceKeyString]
		public const string SDataSetClosed = "Borland.Vcl.DBConsts:SDataSetClosed";

		[TResourceKeyString]
		public const string SDataSetEmpty = "Borland.Vcl.DBConsts:SDataSetEmpty";

		[TResourceKeyString]
		public const string SDataSetReadOnly = "Borland.Vcl.DBConsts:SDataSetReadOnly";

		[TResourceKeyString]
		public const string SNestedDataSetClass = "Borland.Vcl.DBConsts:SNestedDataSetClass";

		/// <summary>
		/// STextFalse and STextTrue form a pair whose keys differ only in the part after the colon.
		/// </summary>
		[TResourceKeyString]
		public const string STextFalse = "Borland.Vcl.DBConsts:STextFalse";

		[TResourceKeyString]
		public const string STextTrue = "Borland.Vcl.DBConsts:STextTrue";

		[TResourceKeyString]
		public const string SParameterNotFound = "Borland.Vcl.DBConsts:SParameterNotFound";

		[TResourceKeyString]
		public const string SInvalidVersion = "Borland.Vcl.DBConsts:SInvalidVersion";

		[TResourceKeyString]
		public const string SBadFieldType = "Borland.Vcl.DBConsts:SBadFieldType";

		[TResourceKeyString]
		public const string SProviderSQLNotSupported = "Borland.Vcl.DBConsts:SProviderSQLNotSupported";

		[TResourceKeyString]
		public const string SProviderExecuteNotSupported = "Borland.Vcl.DBConsts:SProviderExecuteNotSupported";

		[TResourceKeyString]
		public const string SDataSetUnidirectional = "Borland.Vcl.DBConsts:SDataSetUnidirectional";

		[TResourceKeyString]
		public const string SUnassignedVar = "Borland.Vcl.DBConsts:SUnassignedVar";

		[TResourceKeyString]
		public const string SRecordNotFound = "Borland.Vcl.DBConsts:SRecordNotFound";

		/// <summary>
		/// SBcdOverflow, SInvalidBcdValue and SBufferNotBCD sit in the unit whose constructor
		/// FMTBcd runs before registering its variant type; as constants they can be read without
		/// that call too.
		/// </summary>
		[TResourceKeyString]
		public const string SBcdOverflow = "Borland.Vcl.DBConsts:SBcdOverflow";

		[TResourceKeyString]
		public const string SInvalidBcdValue = "Borland.Vcl.DBConsts:SInvalidBcdValue";

		[TResourceKeyString]
		public const string SInvalidFormatType = "Borland.Vcl.DBConsts:SInvalidFormatType";

		/// <summary>
		/// SqlTimSt likewise runs this class's constructor before registering its own variant type,
		/// ahead of using these time stamp keys.
		/// </summary>
		[TResourceKeyString]
		public const string SCouldNotParseTimeStamp = "Borland.Vcl.DBConsts:SCouldNotParseTimeStamp";

		[TResourceKeyString]
		public const string SInvalidSqlTimeStamp = "Borland.Vcl.DBConsts:SInvalidSqlTimeStamp";

		[TResourceKeyString]
		public const string SBufferNotBCD = "Borland.Vcl.DBConsts:SBufferNotBCD";

		/// <summary>
		/// Only System needs initializing here, since constants need no setup; this constructor
		/// runs when a non-constant member such as UnitInitialization is first used, or when
		/// another unit calls RunClassConstructor on this type.
		/// </summary>
		static DBConsts()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			DBConsts.UnitInitialization();
		}

		public static void UnitInitialization()
		{
		}
	}
}
