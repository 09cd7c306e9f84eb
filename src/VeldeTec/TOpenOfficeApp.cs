/*
 * Byte-sized enumeration whose only member is oaWriter, valued 0.
 */
namespace VeldeTec {

	public enum TOpenOfficeApp : byte {
		oaWriter = 0
	};
} // VeldeTec
